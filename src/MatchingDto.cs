/*
 * Groups scalar fields with lists of the sibling chara, border and ranking-user DTOs into one
 * settable object, with no logic of its own.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class MatchingDto
{
    public MatchingDto()
    {
    }

    public int Rank
    {
        get;
        set;
    }

    public int VoteCount
    {
        get;
        set;
    }

    public IVFMessage Grade
    {
        get;
        set;
    }

    public int BestMatchCharaId
    {
        get;
        set;
    }

    public IVFMessage UpdateDate
    {
        get;
        set;
    }

    /// <summary>
    /// Null until assigned, as are the other two lists, so check before iterating.
    /// </summary>
    public IList<MatchingCharaDto> CharaList
    {
        get;
        set;
    }

    public IList<MatchingBorderDto> BorderList
    {
        get;
        set;
    }

    public IList<LoveRankingUserDto> UserRankList
    {
        get;
        set;
    }

    /// <summary>
    /// Nothing here links this id to an entry in CharaList.
    /// </summary>
    public int DisplayCharaId
    {
        get;
        set;
    }

    public int DisplayBorderId
    {
        get;
        set;
    }

    public IVFMessage AnnounceDate
    {
        get;
        set;
    }

    public bool IsCalculating
    {
        get;
        set;
    }

    public IVFTexture MyFile
    {
        get;
        set;
    }
}

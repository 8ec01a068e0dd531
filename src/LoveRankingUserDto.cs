/// <summary>
/// Holds one entry of a ranking list as settable properties with no logic. MatchingDto.UserRankList
/// holds these, and every property keeps its default (0, false or null) until assigned.
/// </summary>
public class LoveRankingUserDto
{
    public LoveRankingUserDto()
    {
    }

    public int Rank
    {
        get;
        set;
    }

    public LANNEZO.Core.IVFMessage UserName
    {
        get;
        set;
    }

    public LANNEZO.Core.IVFMessage Grade
    {
        get;
        set;
    }

    public int VoteCount
    {
        get;
        set;
    }

    public bool IsMyRank
    {
        get;
        set;
    }

    public LANNEZO.Core.IVFTexture MyFile
    {
        get;
        set;
    }

    public int PrevBorder
    {
        get;
        set;
    }
}

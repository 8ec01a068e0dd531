/*
 * Plain data holders for a status popup, with no logic of their own. An episode DTO holds an icon
 * and a list of episode type DTOs, and each episode type DTO holds a character icon, a release
 * flag and a list of chapter DTOs. The status DTO stands apart.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 恋もよう画面のDTO
/// </summary>
public class StatusPopupLovePartChapterDto
{
    public StatusPopupLovePartChapterDto()
    {
    }
    public int ChapterTypeId
    {
        get;
        set;
    }
    public bool ChapterClearFlag
    {
        get;
        set;
    }
}
/// <summary>
/// Top of the episode, episode type, chapter nesting. The constructor is empty, so the list stays
/// null until a caller assigns it.
/// </summary>
public class StatusPopupLovePartEpisodeDto
{
    public StatusPopupLovePartEpisodeDto()
    {
    }
    public IVFTexture IconImage
    {
        get;
        set;
    }
    public IList<StatusPopupLovePartEpisodeTypeDto> EpisodeTypeDtoList
    {
        get;
        set;
    }
}
public class StatusPopupLovePartEpisodeTypeDto
{
    public StatusPopupLovePartEpisodeTypeDto()
    {
    }
    public bool CharacterReleaseFlag
    {
        get;
        set;
    }
    public IVFTexture CharaIcon
    {
        get;
        set;
    }
    public IList<StatusPopupLovePartChapterDto> ChapterDtoList
    {
        get;
        set;
    }
}
/// <summary>
/// Unlike the other DTOs, it gives icons as file name strings rather than IVFTexture values.
/// </summary>
public class StatusPopupLovePartStatusDto
{
    public StatusPopupLovePartStatusDto()
    {
    }
    public string SeazonIconFileName
    {
        get;
        set;
    }
    public string CharaNameIconFileName
    {
        get;
        set;
    }
    public bool CharacterReleaseFlag
    {
        get;
        set;
    }
    public bool IsGoodEndClear
    {
        get;
        set;
    }
    public bool IsHappyEndClear
    {
        get;
        set;
    }
}

/*
 * Holds one row of per-character data for the event story selection screen as plain settable
 * properties: an id, icon, standing-pose, info and story-and-reward images, a coming-soon flag
 * with its title and body, and a sort number.
 */
using LANNEZO.Core;


/// <summary>
/// イベントストーリー選択ボタンデータ取得に使用する
/// </summary>
public class EventStorySelectionCharaInfoDto
{
    /// <summary>
    ///  コンストラクタ
    /// </summary>
    public EventStorySelectionCharaInfoDto()
    {
    }
    
    /// <summary>
    /// The scene checks this against the cleared id list and writes it to the story's choice number
    /// when this character is picked.
    /// </summary>
    public int EventCharaInfoId
    {
        get;
        set;
    }
    
    public IVFTexture CharaIconFile
    {
        get;
        set;
    }
    
    public IVFTexture CharaStandingPoseFile
    {
        get;
        set;
    }
    
    public IVFTexture CharaInfoFile1
    {
        get;
        set;
    }
    
    public IVFTexture CharaInfoFile2
    {
        get;
        set;
    }

    public IVFTexture CharaInfoFile3
    {
        get;
        set;
    }

    public IVFTexture CharaInfoFile4
    {
        get;
        set;
    }

    public IVFTexture StoryAndRewardFile
    {
        get;
        set;
    }

    public bool ComingSoonFlag
    {
        get;
        set;
    }

    public string ComingSoonTitle
    {
        get;
        set;
    }
    
    public string ComingSoonBody
    {
        get;
        set;
    }

    public int SortNumber
    {
        get;
        set;
    }
}

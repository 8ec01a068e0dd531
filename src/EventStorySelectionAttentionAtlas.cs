using LANNEZO.Core;

/// <summary>
/// ストーリー選択画面画像アトラス
/// </summary>
public class EventStorySelectionAttentionAtlas 
{
    /// <summary>
    /// リソースのアトラス
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new VFAtlas("StoryMapDoubtAttentionAtlas", ResourceDirectory.StoryMapDoubtAttentionAtlas);

    /// <summary>
    /// OKボタン
    /// </summary>
    public static readonly IVFSprite ButtonOK = ResourceAtlas.GetSprite("button_popup_ok");

    /// <summary>
    /// NGボタン
    /// </summary>
    public static readonly IVFSprite ButtonNG = ResourceAtlas.GetSprite("button_popup_no");

    /// <summary>
    /// 小鉦
    /// </summary>
    public static readonly IVFSprite Charm = ResourceAtlas.GetSprite("object_popup_charm_knight_right");


    /// <summary>
    /// リプレイ
    /// </summary>
    public static readonly IVFTexture ReplayConfirm = new DlTexture("bg_event_story_selection_replay_confirm.png");

    /// <summary>
    /// プロローグ
    /// </summary>
    public static readonly IVFTexture PrologueStart = new DlTexture("bg_event_story_selection_start_confirm.png");

    /// <summary>
    /// キャラ選択
    /// </summary>
    public static readonly IVFTexture CharaSelectConfirm = new DlTexture("bg_event_story_selection_chara_select_confirm.png");

    /// <summary>
    /// リプレイのキャラ選択
    /// </summary>
    public static readonly IVFTexture ReplayCharaSelectConfirm = new DlTexture("bg_event_story_selection_replay_chara_select_confirm.png");
}

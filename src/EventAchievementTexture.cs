using LANNEZO.Core;

/// <summary>
/// イベント終了報酬画面テクスチャ。
/// </summary>
public class EventAchievementTexture
{
    /// <summary>
    /// 背景。
    /// </summary>
    public static readonly IVFTexture Background = new DlTexture("bg_event_common.png");

    /// <summary>
    /// ポップアップ背景。
    /// </summary>
    public static readonly IVFTexture PopupBase = new DlTexture("bg_event_achievement_result_base.png");

    /// <summary>
    /// 次へボタン。
    /// </summary>
    public static readonly IVFTexture NextButton = new DlTexture("button_event_get_otokofile_next.png");

    /// <summary>
    /// 終了詳細ボタン。
    /// </summary>
    public static readonly IVFTexture EndDetailButton = new DlTexture("button_event_achievement_end_judge_detail.png");

    /// <summary>
    /// ポップアップ共通枠。
    /// </summary>
    public static readonly IVFTexture PopupBg = new DlTexture("object_eventresultjudge_frame.png");
}

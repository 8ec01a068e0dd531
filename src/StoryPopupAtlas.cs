/*
 * Defines the story-popup sprite atlas as one shared instance plus named sprites for the ticket
 * use and shortage popups, their buttons and the daily-ticket on and off indicators. Each sprite
 * is a nested Sprite that binds its name to ResourceAtlas. ResourceAtlas must stay declared above
 * the sprite fields, because static initializers run in textual order and each Sprite passes it to
 * its base constructor. The two overrides supply the atlas name and its local directory.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>ストーリー・ポップアップ画像アトラスの定義およびパスをまとめたクラス。</summary>
public class StoryPopupAtlas : AbstractVFResourceAtlas
{
    /// <summary>アトラス名</summary>
    private const string AtlasName = "StoryPopupAtlas";
    /// <summary>アトラスのインスタンス</summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new StoryPopupAtlas();

    #region Backgrounds

    /// <summary>使用確認のパネル</summary>
    public static readonly IVFSprite UsageBackground = new Sprite("bg_popup_confirm_ticket_use");
    /// <summary>不足確認のパネル</summary>
    public static readonly IVFSprite ShortageBackground = new Sprite("bg_popup_ticket_shortage");

    #endregion

    #region Buttons

    /// <summary>インセンティブ画面へのリンク</summary>
    public static readonly IVFSprite LinkToIncentive = new Sprite("button_popup_ticket_shortage_link_incentive");
    /// <summary>進むボタン</summary>
    public static readonly IVFSprite ContinueButton = new Sprite("button_tutorial_popup_continue");

    #endregion

    #region Indicators

    /// <summary>未消化チケット</summary>
    public static readonly IVFSprite RemainDailyTicket = new Sprite("object_story_popup_daily_ticket_on");
    /// <summary>使用済みチケット</summary>
    public static readonly IVFSprite UsedDailyTicket = new Sprite("object_story_popup_daily_ticket_off");

    #endregion

    /// <summary>アトラス名を取得します。</summary>
    protected override string Name
    {
        // This returns the same constant for every instance, so the name does not vary per object.
        get { return AtlasName; }
    }
    /// <summary>アトラスのローカルディレクトリを取得します。</summary>
    protected override IVFLocalDirectory LocalDir
    {
        // The directory comes from the shared ResourceDirectory entry for this atlas.
        get { return ResourceDirectory.StoryPopupAtlas; }
    }

    /// <summary>ストーリー・ポップアップ スプライトの定義およびパスを一定化するクラス。</summary>
    private class Sprite : VFSprite
    {
        /// <summary>スプライトのコンストラクタです。</summary>
        /// <param name="name">スプライト名</param>
        public Sprite(string name)
            : base(ResourceAtlas, name)
        {
        }
    }
}

/*
 * Builds the story map achievement popup from a base image, the current collected count, minimum
 * counts per rank and a logo, all supplied by the caller. Create calls CreatePanelBuilder, which
 * puts a mask under a background. The background then gets a close button, three text labels, the
 * logo, and one border label for each entry in rankHurdle. Closing uses a captured flag: the close
 * button sets it and IsDestroy returns it. Rank labels go to fixed slots on a two-by-two grid, so
 * the order of the dictionary does not change where they appear.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// イベントストーリーマップ収集率報酬ポップアップ画面作成ヘルパー
/// </summary>
public static class EventStoryMapAchivementPopupBuildHelper
{
    /// <summary>
    /// 画面表示名と深度
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// マスク
        /// </summary>
        Mask,
        /// <summary>
        /// 背景連想画像
        /// </summary>
        Background,
        /// <summary>
        /// ロゴ
        /// </summary>
        Logo,
        /// <summary>
        /// ラベル
        /// </summary>
        Label,

        /// <summary>閉じるボタン</summary>
        CloseButton,
    }

    /// <summary>
    /// 作成
    /// </summary>
    /// <param name="popupBase">作成パネル画像ファイル</param>
    /// <param name="count">ファイル収集数</param>
    /// <param name="rankHurdle">ランク別ボーダー</param>
    /// <param name="logo">ロゴ</param>
    public static void Create(IVFTexture popupBase, int count, IDictionary<AchievementRank, int> rankHurdle, IVFTexture logo)
    {
        // All inputs are read while the builder tree is assembled, before Create runs. Changing
        // rankHurdle after this call therefore does not change the labels that were already added.
        CreatePanelBuilder(popupBase, count, rankHurdle, logo).Create();
    }

    /// <summary>
    /// PanelBuilder
    /// </summary>
    /// <param name="popupBase">作成パネル画像ファイル</param>
    /// <param name="count">ファイル収集数</param>
    /// <param name="rankHurdle">ランク別ボーダー</param>
    /// <param name="logo">ロゴ</param>
    /// <returns>PanelBuilder</returns>
    static IVFGameObjectBuilder CreatePanelBuilder(IVFTexture popupBase, int count, IDictionary<AchievementRank, int> rankHurdle, IVFTexture logo)
    {
        // The flag starts false and close sets it true. Each call has its own captured local, so
        // two popups never share a flag.
        bool isExist = false;
        System.Action close = () => isExist = true;

        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.CommonPopup;
        panelBuilder.Children.Add(CreateMask());
        // Arguments go in the order CreateBackground expects, which differs from this method's own
        // order: base texture, count, close, rankHurdle, logo.
        panelBuilder.Children.Add(CreateBackground(popupBase, count, close, rankHurdle, logo));
        panelBuilder.IsDestroy += () => isExist;
        return panelBuilder;
    }

    /// <summary>
    /// マスク
    /// </summary>
    /// <returns>マスク</returns>
    static VFGameObjectBuilder CreateMask()
    {
        // The sliced sprite is stretched to ScreenUtil.MaskWidth and MaskHeight instead of its own
        // size. It is added to the panel before the background.
        var maskBuilder = new VFGameObjectBuilder();
        maskBuilder.NameAndDepth = Depth.Mask;
        maskBuilder.Sprite = PopUpAtlas.CommonMaskBackground;
        maskBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        maskBuilder.LocalPosition = new VFPosition(VFPositionType.Center);
        maskBuilder.Height = ScreenUtil.MaskHeight;
        maskBuilder.Width = ScreenUtil.MaskWidth;
        return maskBuilder;
    }

    /// <summary>
    /// 背景
    /// </summary>
    /// <param name="texture">作成パネル画像ファイル</param>
    /// <param name="count">ファイル収集数</param>
    /// <param name="close">閉じる処理</param>
    /// <param name="rankHurdle">ランク別ボーダー</param>
    /// <param name="logo">ロゴ</param>
    /// <returns>背景</returns>
    static IVFGameObjectBuilder CreateBackground(IVFTexture texture, int count, System.Action close, IDictionary<AchievementRank, int> rankHurdle, IVFTexture logo)
    {
        var background = new VFGameObjectBuilder(); background.NameAndDepth = Depth.Background;
        // The background image is the caller's popupBase. No fallback is set, so the caller
        // decides it.
        background.Texture = texture;
        background.Animation = new PopupAnimation();
        background.Children.Add(CreateCloseButtonBuilder(close));
        background.Children.Add(CreateGetItemNameLabelBuilder());
        background.Children.Add(CreateGetNowItemCountLabelBuilder(count));
        background.Children.Add(CreateGetItemCountFormatLabelBuilder());
        background.Children.Add(CreateLogoBuilder(logo));
        // rankHurdle must not be null, because foreach reads it directly. An empty dictionary adds
        // no border labels.
        foreach (KeyValuePair<AchievementRank, int> achievementRank in rankHurdle)
        {
            // S and A go on the upper row at y -163, with x -128 and x 43. B and C use the same x
            // values on the row at y -221. S is coloured with SiteSettings.SiteColorMain and the
            // others with #474747. Any other key is skipped.
            switch (achievementRank.Key)
            {
                case AchievementRank.S:
                    background.Children.Add(CreateHurdleLabelBuilder(achievementRank.Value, new VFPosition(-128f, -163f), SiteSettings.SiteColorMain));
                    break;
                case AchievementRank.A:
                    background.Children.Add(CreateHurdleLabelBuilder(achievementRank.Value, new VFPosition(43f, -163f), StringUtil.HexToColor("#474747", null)));
                    break;
                case AchievementRank.B:
                    background.Children.Add(CreateHurdleLabelBuilder(achievementRank.Value, new VFPosition(-128f, -221f), StringUtil.HexToColor("#474747", null)));
                    break;
                case AchievementRank.C:
                    background.Children.Add(CreateHurdleLabelBuilder(achievementRank.Value, new VFPosition(43f, -221f), StringUtil.HexToColor("#474747", null)));
                    break;
                default:
                    break;
            }
            
        }
        return background;
    }

    /// <summary>
    /// ロゴ生成
    /// </summary>
    /// <param name="logo">ロゴ</param>
    /// <returns>ロゴ</returns>
    static VFGameObjectBuilder CreateLogoBuilder(IVFTexture logo)
    {
        // The logo is offset 10 units down from the background's origin and is added after the
        // three text labels.
        var background = new VFGameObjectBuilder(); background.NameAndDepth = Depth.Logo;
        background.Texture = logo;
        background.LocalPosition = new VFPosition(0f, -10f);

        return background;
    }

    /// <summary>
    /// 文言：おとこファイル生成
    /// </summary>
    /// <returns>ラベル</returns>
    private static VFLabelBuilder CreateGetItemNameLabelBuilder()
    {
        // The text comes from Message.OtokoFileLabel. SpacingX of -3 draws the characters closer
        // than the font's default spacing.
        var label = new VFLabelBuilder(); label.NameAndDepth = Depth.Label;
        label.Message = Message.OtokoFileLabel;
        label.Height = 50;
        label.Width = 225;
        label.FontSize = 17;
        label.SpacingX = -3;
		label.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor, null);
        label.Alignment = NGUIText.Alignment.Left;
        label.Overflow = UILabel.Overflow.ClampContent;
        label.Position = new VFPosition(15f, -83f);

        return label;
    }

    /// <summary>文言：現在の画像枚数</summary>
    /// <param name="GetItemCount">現在の画像枚数</param>
    /// <returns>ラベル</returns>
    private static VFLabelBuilder CreateGetNowItemCountLabelBuilder(int GetItemCount)
    {
        // The count is bold and right-aligned in a 100-wide box at x 15, so counts of different
        // lengths, such as 7 and 120, end at the same right edge.
        var label = new VFLabelBuilder(); label.NameAndDepth = Depth.Label;
        label.Message = StringUtil.AddBoldTags(new VFMessage(GetItemCount.ToString()));
        label.Height = 50;
        label.Width = 100;
        label.FontSize = 35;
		label.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor, null);
        label.Alignment = NGUIText.Alignment.Right;
        label.Overflow = UILabel.Overflow.ClampContent;
        label.Position = new VFPosition(15f, -78f);

        return label;
    }

    /// <summary>文言：全ファイル数</summary>
    /// <returns>ラベル</returns>
    private static VFLabelBuilder CreateGetItemCountFormatLabelBuilder()
    {
        // This label shows Message.FileCount.Message as fixed text. The count is not inserted here
        // and appears only in the separate count label.
        var label = new VFLabelBuilder(); label.NameAndDepth = Depth.Label;
        label.Message = StringUtil.AddBoldTags(new VFMessage(Message.FileCount.Message));
        label.Height = 50;
        label.Width = 225;
        label.FontSize = 27;
		label.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor, null);
        label.Alignment = NGUIText.Alignment.Left;
        label.Overflow = UILabel.Overflow.ClampContent;
        label.Position = new VFPosition(178, -78f);

        return label;
    }

    /// <summary>文言：ランク別ボーダー</summary>
    /// <param name="hurdle">ボーダー値</param>
    /// <param name="position">配置座標</param>
    /// <param name="fontColor">フォントカラー</param>
    /// <returns>ラベル</returns>
    private static VFLabelBuilder CreateHurdleLabelBuilder(int hurdle, VFPosition position, UnityEngine.Color fontColor)
    {
        // GetBoldAndFormatNumberMessage produces the displayed border value. This label sets
        // LocalPosition from the caller, while the text labels above set Position.
        var label = new VFLabelBuilder(); label.NameAndDepth = Depth.Label;
        label.Message = StringUtil.GetBoldAndFormatNumberMessage(hurdle);
        label.Height = 22;
        label.Width = 44;
        label.FontSize = 22;
        label.FontColor = fontColor;
        label.Alignment = NGUIText.Alignment.Center;
        label.LocalPosition = position;

        return label;
    }

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    /// <param name="close">閉じる処理</param>
    /// <returns>ボタン</returns>
    static VFButtonBuilder CreateCloseButtonBuilder(System.Action close)
    {
        // The button plays SE_02 and runs close on click, which sets the flag that IsDestroy
        // reports. It sits at (5, -320) relative to the background.
        var closeButton = new VFButtonBuilder(); closeButton.NameAndDepth = Depth.CloseButton;
        closeButton.Sprite = PopUpAtlas.ButtonPopupClose;
        closeButton.LocalPosition = new VFPosition(5, -320);
        closeButton.SE = ResourceSE.SE_02;
        closeButton.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        closeButton.OnClick += close;

        return closeButton;
    }
}

/*
 * Builds the forecast-result popup from a ForecastResultDto. Create stores the DTO in a static
 * field and then builds one panel tree whose child builders read that field while they are being
 * constructed. The panel holds a screen-sized mask and a background carrying the close button, a
 * hit or miss image, two columns of horse-name images, the popup frame and two numeric labels.
 * Closing works through a local flag captured both by the close button's click handler and by the
 * panel's IsDestroy predicate.
 */
using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// 完璧結果発表PopUp画面の作成
/// </summary>
public static class ForecastResultPopupBuildHelper
{
    /// <summary>
    /// UI構成
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Each value is passed to NameAndDepth of one child builder; the declared order gives
        /// ordinals 0 to 7, in the order numbered by the trailing comments.
        /// </summary>
        Mask, //1大背景半透明
        Background, //2背景全体
        PopupBase, //3的中お知らせ全体
        Result, //4的中無
        CharaName, //5馬の名前
        PerfectUserCountLabel, //6完璧人数テキスト
        PerfectRateLabel, //7的中率テキスト
        CloseButton, //8閉じるボタン
    }

    /// <summary>
    /// 上の場所位置
    /// </summary>
    private const float TopPosY = 10;

    /// <summary>
    /// 上下の場所位置
    /// </summary>
    private const float Interval = 70;

    /// <summary>
    /// 左の場所の場所位置
    /// </summary>
    private const float LeftPosX = -50;

    /// <summary>
    /// 右の場所の場所位置
    /// </summary>
    private const float RightPosX = 108;

    /// <summary>
    /// Story的中お知らせ数値
    /// </summary>
    private static ForecastResultDto Dto;

    /// <summary>
    /// Storyの的中お知らせPopUp画面の作成
    /// </summary>
    public static void Create(ForecastResultDto dto)
    {
        // Dto must be assigned before the builders run, because the background builder and every
        // child builder read it instead of taking it as a parameter.
        Dto = dto;
        CreatePanelBuilder().Create();
    }

    /// <summary>
    /// Story的中お知らせPopUp画面の作成
    /// </summary>
    private static IVFGameObjectBuilder CreatePanelBuilder()
    {
        // Each call creates a fresh flag captured by two closures: the close button's handler sets
        // it and the panel's IsDestroy predicate returns it, so this popup reports itself
        // destroyable once its own close button is clicked.
        bool isDestroy = false;

        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.JudgeForecastResultPopup;

        builder.Children.Add(CreateMaskBuilder()); //中央の透過

        builder.Children.Add(CreateBackgroundBuilder(() =>
            {
                isDestroy = true;
            })); //中央背景

        // The predicate reads the captured flag each time it is evaluated, not the false value it
        // holds at this point.
        builder.IsDestroy += () => isDestroy;

        return builder;
    }

    /// <summary>
    /// 中央背景の大きさに半透明の背景を作る
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ForecastResultPopupBuildHelper.Depth.Mask;
        builder.Sprite = StoryMapDoubtEndExplainAtlas.Mask;
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        return builder;
    }

    /// <summary>
    /// Story的中PopUp画面の作成
    /// </summary>
    private static IVFGameObjectBuilder CreateBackgroundBuilder(System.Action close)
    {

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ForecastResultPopupBuildHelper.Depth.Background;
        builder.Texture = MatchingTexture.PopupBaseTall;
        builder.LocalPosition = new VFPosition(0, 37, 0);
        builder.Animation = new PopupAnimation();
        // The close delegate from CreatePanelBuilder is handed down to the button, linking its
        // click to the panel's destroy flag.
        builder.Children.Add(CreateCloseButtonBuilder(close)); //Close

        //的中お知らせ
        builder.Children.Add(CreateResultImageBuilder()); //的中無

        //予想写真と名前
        for (int i = 0; i < Dto.UserForecast.Count; i++)
        {
            // Rows step down from TopPosY by Interval: index 0 at y 10, index 1 at -60, index 2 at
            // -130, with the user's picks in the left column at x -50. The loop follows the list
            // length, so each extra entry moves another 70 further down.
            builder.Children.Add(CreateForecastCharaNameBuilder(Dto.UserForecast[i], TopPosY - Interval * i)); //1位、2位、3位
        }

        for (int i = 0; i < Dto.Result.Count; i++)
        {
            // Race results reuse the same row positions in the right column at x 108, so the pick
            // and the actual horse with the same index sit side by side.
            builder.Children.Add(CreateResultCharaNameBuilder(Dto.Result[i], TopPosY - Interval * i)); //1位、2位、3位
        }
        builder.Children.Add(CreatePopupBaseBuilder()); //PopUp背景

        //完璧先行馬券的中
        builder.Children.Add(CreatePerfectUserCountLabelBuilder()); //的中人数
        builder.Children.Add(CreatePerfectRateLabelBuilder()); //的中率

        return builder;
    }

    /// <summary>
    /// PopUpの背景画像作成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreatePopupBaseBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ForecastResultPopupBuildHelper.Depth.PopupBase;
        builder.Texture = MatchingTexture.ForecastResultPopup;

        return builder;
    }

    /// <summary>
    /// 的中無
    /// </summary>
    private static IVFGameObjectBuilder CreateResultImageBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ForecastResultPopupBuildHelper.Depth.Result;
        // IsSuccess alone selects the banner: the perfect texture when true, the miss texture
        // otherwise.
        builder.Texture = Dto.IsSuccess
            ? MatchingTexture.ForecastResultPerfect
            : MatchingTexture.ForecastResultMiss;
        builder.LocalPosition = new VFPosition(0, 207, 0);

        return builder;
    }

    /// <summary>
    /// 予想馬の名前画像
    /// </summary>
    private static IVFGameObjectBuilder CreateForecastCharaNameBuilder(int charaId, float positionY)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ForecastResultPopupBuildHelper.Depth.CharaName;
        // The file name is built from the id, so id 12 loads object_chara_name_straight_12.png;
        // both name builders use this pattern and differ only in x position.
        builder.Texture = new DlTexture(string.Format("object_chara_name_straight_{0}.png", charaId));
        builder.LocalPosition = new VFPosition(LeftPosX, positionY, 0);

        return builder;
    }

    /// <summary>
    /// 結果馬の名前画像
    /// </summary>
    private static IVFGameObjectBuilder CreateResultCharaNameBuilder(int charaId, float positionY)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ForecastResultPopupBuildHelper.Depth.CharaName;
        builder.Texture = new DlTexture(string.Format("object_chara_name_straight_{0}.png", charaId));
        builder.LocalPosition = new VFPosition(RightPosX, positionY, 0);

        return builder;
    }

    /// <summary>
    /// 完璧先行馬券が的中した人数テキスト
    /// </summary>
    private static IVFGameObjectBuilder CreatePerfectUserCountLabelBuilder()
    {

        var builder = new VFLabelBuilder();
        builder.NameAndDepth = ForecastResultPopupBuildHelper.Depth.PerfectUserCountLabel;
        // The count is shown as its plain integer text, and ShrinkContent scales the text down
        // when it would not fit the 110 by 24 box.
        builder.Message = new VFMessage(Dto.PerfectUserCount.ToString());
        builder.FontSize = 24;
        builder.Height = 24;
        builder.Width = 110;
        builder.LocalPosition = new VFPosition(62, -326, 0);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        builder.FontColor = SiteSettings.SiteColorMain;
        return builder;
    }

    /// <summary>
    /// 完璧先行馬券的中率テキスト
    /// </summary>
    private static IVFGameObjectBuilder CreatePerfectRateLabelBuilder()
    {

        var builder = new VFLabelBuilder();
        builder.NameAndDepth = ForecastResultPopupBuildHelper.Depth.PerfectRateLabel;
        // The rate is rendered with ToString alone, so a value of 85 appears as 85 with no unit
        // added here.
        builder.Message = new VFMessage(Dto.PerfectRate.ToString());
        builder.FontSize = 24;
        builder.Height = 24;
        builder.Width = 110;
        builder.LocalPosition = new VFPosition(35, -353, 0);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        builder.FontColor = SiteSettings.SiteColorMain;

        return builder;
    }

    /// <summary>
    /// 閉じるボタン作成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder(System.Action close)
    {

        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ForecastResultPopupBuildHelper.Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(5, -389, 0);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.SE = ResourceSE.SE_02;
        // Besides the pressed-scale effect and sound, the click runs the close delegate, which
        // sets the panel's destroy flag.
        builder.OnClick += close;

        return builder;
    }
}

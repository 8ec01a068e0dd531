/*
 * Shows a popup of the player's coin holdings once the data has loaded. Create only starts
 * PossessionCoinDao; the panel is built in the DAO callback from the returned PossessionCoinDto.
 * The panel holds a mask and a popup background, and the background carries labels for paid coins,
 * free coins and the most recent expiring count, plus a close button and a decorative sprite. An
 * expiry date label is added only when that count is positive. Closing works through a captured
 * flag that the close button sets and the panel's IsDestroy predicate reads.
 */
using UnityEngine;
using System;
using LANNEZO.Core;

/// <summary>
/// 所持コインパネルBuilderヘルパークラス
/// </summary>
public class PossessionCoinBuildHelper
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public PossessionCoinBuildHelper()
    {
    }

    /// <summary>
    /// 描画処理
    /// </summary>
    public void Create()
    {
        // The DAO receives the instance method as its callback, so nothing is drawn until the data
        // arrives and PossessionCoinDaoCallback runs.
        var dao = new PossessionCoinDao(this.PossessionCoinDaoCallback);
        dao.Execute();
    }

    //
    // ここから下はprivateメソッドです。
    //

    /// <summary>
    /// Daoコールバック
    /// </summary>
    /// <param name="dto">Dto</param>
    private void PossessionCoinDaoCallback(PossessionCoinDto dto)
    {
        // CreatePanel only assembles builders; calling Create on the result is what builds the
        // panel.
        this.CreatePanel(dto).Create();
    }

    /// <summary>
    /// 所持コインパネルの作成
    /// </summary>
    /// <param name="dto">所持コインDto</param>
    /// <returns>パネルビルダー</returns>
    private IVFPanelBuilder CreatePanel(PossessionCoinDto dto)
    {
        // Local flag captured by both lambdas below; it is false until the close button runs
        // panelCloseAction.
        bool isPanelDestroy = false;
        Action panelCloseAction = () =>
        {
            isPanelDestroy = true;
        };

        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.PossessionCoin;
        // Assigned with =, so this predicate replaces any delegate already set on IsDestroy.
        panelBuilder.IsDestroy = () => { return isPanelDestroy; };
        // The mask is added before the background.
        panelBuilder.Children.Add(CreateMaskBuilder());
        panelBuilder.Children.Add(CreateBackgroundBuilder(dto, panelCloseAction));

        return panelBuilder;
    }

    /// <summary>
    /// 所持コイン背景の作成
    /// </summary>
    /// <param name="dto">所持コインDto</param>
    /// <param name="panelCloseAction">パネルを閉じる処理</param>
    /// <returns>所持コイン背景ビルダー</returns>
    private static IVFGameObjectBuilder CreateBackgroundBuilder(PossessionCoinDto dto, Action panelCloseAction)
    {

        var builder = new VFGameObjectBuilder();
        builder.Texture = ShopTexture.PossessionBackground;
        builder.Position = new VFPosition(0, 30f, 0);
        builder.NameAndDepth = Depth.Background;
        builder.Children.Add(CreatePurchasedCoinLabelBuilder(dto.PayCoinCount));
        builder.Children.Add(CreateFreeCoinLabelBuilder(dto.FreeCoinCount));
        // The expiry date line appears only for a positive count, while the count label below is
        // always added. With MostRecentLimitCoinCount 0, the panel shows a 0 count line and no
        // date line.
        if (0 < dto.MostRecentLimitCoinCount)
        {
            // The date string goes through TimeUtil.FormatJpnDate, and the notice text is appended
            // after it.
            builder.Children.Add(CreateFreeCoinLostDateLabelBuilder(dto.MostRecentLimitCoinDate));
        }
        builder.Children.Add(CreateFreeCoinLostNumLabelBuilder(dto.MostRecentLimitCoinCount));
        builder.Children.Add(CreateCloseButtonBuilder(panelCloseAction));
        builder.Children.Add(CreateCharmObjectBuilder());
        builder.Animation = new PopupAnimation();

        return builder;

    }

    /// <summary>
    /// 所持コインLabel作成
    /// </summary>
    /// <param name="purchasedCoin">所持コイン</param>
    /// <returns>所持コインLabelビルダー</returns>
    private static IVFGameObjectBuilder CreatePurchasedCoinLabelBuilder(int purchasedCoin)
    {
        var builder = new VFLabelBuilder();
        builder.Position = new VFPosition(0f, 144f, 0f);
        builder.NameAndDepth = Depth.FreeCoin;

        // The number is formatted by StringUtil.FormatNumber and the shop coin suffix is appended,
        // giving one string per label.
        builder.Message = new VFMessage(StringUtil.FormatNumber(purchasedCoin) + Message.ShopCoinNumberFormat.Message);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 22;
        builder.FontColor = Color.black;
        builder.Alignment = NGUIText.Alignment.Center;
        // Height grows to fit the text within a fixed width of 150, capped at one line by MaxLine.
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.MaxLine = 1;
        builder.Width = 150;

        return builder;
    }


    /// <summary>
    /// 無償コインLabel作成
    /// </summary>
    /// <param name="freeCoin">無償コイン</param>
    /// <returns>無償コインLabelビルダー</returns>
    private static IVFGameObjectBuilder CreateFreeCoinLabelBuilder(int freeCoin)
    {
        var builder = new VFLabelBuilder();
        builder.Position = new VFPosition(0f, 47f, 0f);
        builder.NameAndDepth = Depth.FreeCoin;

        builder.Message = new VFMessage(StringUtil.FormatNumber(freeCoin) + Message.ShopCoinNumberFormat.Message);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 22;
        builder.FontColor = Color.black;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.MaxLine = 1;
        builder.Width = 150;

        return builder;
    }

    /// <summary>
    /// 無償コイン消失日時Labelの作成
    /// </summary>
    /// <param name="freeCoinLostDate">無償コイン消失日時</param>
    /// <returns>無償コイン消失日時Labelビルダー</returns>
    private static IVFGameObjectBuilder CreateFreeCoinLostDateLabelBuilder(string freeCoinLostDate)
    {
        var builder = new VFLabelBuilder();
        builder.Position = new VFPosition(0f, -66f, 0f);
        builder.NameAndDepth = Depth.FreeCoin;

        builder.Message = new VFMessage(TimeUtil.FormatJpnDate(freeCoinLostDate) + Message.FreeCoinLostDateNotice.Message);
        builder.Font = ResourceFont.MainFont;
        // A smaller font and a wider 320 width than the count labels, since this line holds a date
        // plus a notice.
        builder.FontSize = 16;
        builder.FontColor = Color.black;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.MaxLine = 1;
        builder.Width = 320;

        return builder;
    }

    /// <summary>
    /// 無償コイン消失枚数Labelビルダーの作成
    /// </summary>
    /// <param name="freeCoinLostNum">無償コイン消失枚数</param>
    /// <returns>無償コイン消失枚数Labelビルダー</returns>
    private static IVFGameObjectBuilder CreateFreeCoinLostNumLabelBuilder(int freeCoinLostNum)
    {
        var builder = new VFLabelBuilder();
        // Placed 40 units below the date label at -66, so the two lines stack under the free coin
        // label.
        builder.Position = new VFPosition(0f, -106f, 0f);
        builder.NameAndDepth = Depth.FreeCoin;

        builder.Message = new VFMessage(StringUtil.FormatNumber(freeCoinLostNum) + Message.ShopCoinNumberFormat.Message);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 22;
        builder.FontColor = Color.black;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.MaxLine = 1;
        builder.Width = 150;

        return builder;
    }
    /// <summary>
    /// 閉じるボタンの作成
    /// </summary>
    /// <param name="panelCloseAction">パネルを閉じる処理</param>
    /// <returns>閉じるボタンビルダー</returns>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action panelCloseAction) {
        var builder = new VFButtonBuilder();
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(0f, -252f, 0f);
        builder.NameAndDepth = Depth.CloseButton;
        builder.SE = ResourceSE.SE_02;
        // Each press runs the shared scale-up effect on the created button object.
        builder.AddSetting += (GameObject gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // The click is forwarded to the closure from CreatePanel, which sets the flag that
        // IsDestroy returns.
        builder.OnClick += () =>
        {
            panelCloseAction();
        };
        return builder;
    }

    /// <summary>
    /// おしるしオブジェクトの作成
    /// </summary>
    /// <returns>おしるしオブジェクトビルダー</returns>
    private static IVFGameObjectBuilder CreateCharmObjectBuilder()
    {
        // Runs on the created object and sets its UIWidget pivot to Top, so the y of 240 is
        // measured from the sprite's top edge; it relies on the object carrying a UIWidget.
        var builder = new VFGameObjectBuilder((gameObject) => { 
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        });

        builder.NameAndDepth = Depth.Charm;
        builder.Sprite = ShopAtlas.ObjectPopupCharmKnigtRight;
        builder.Position = new VFPosition(146.5f, 240f, 0f);
        // CharmLeftAnimation plays on this sprite separately from the background's PopupAnimation.
        builder.Animation = new CharmLeftAnimation();

        return builder;
    }

    /// <summary>
    /// マスクビルダーの作成
    /// </summary>
    /// <returns>マスクビルダー</returns>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        // Sized from ScreenUtil.MaskHeight and MaskWidth, not from the display size.
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;

        return builder;
    }

    /// <summary>
    /// Depth群
    /// </summary>
    private enum Depth
    {
        /// <summary>マスク</summary>
        Mask = 0,

        /// <summary>背景</summary>
        Background = 1,

        /// <summary>おしるし</summary>
        Charm = 2,

        /// <summary>課金したコイン</summary>
        PurchasedCoin = 3,

        /// <summary>無償コイン</summary>
        FreeCoin = 4,

        /// <summary>無償コイン消失日時</summary>
        FreeCoinVanishingDate = 5,

        /// <summary>無償コイン消失枚数</summary>
        FreeCoinVanishingNum = 6,

        /// <summary>閉じるボタン</summary>
        CloseButton = 7
    }
}

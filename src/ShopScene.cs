/*
 * Builds the shop selection screen: the scene reports its BGM, a DAO list of footer-banner DAOs
 * plus a ShopDao, and a panel list holding a background panel and a footer banner panel. Building
 * the background panel resets the static IsAgeChoiceDone, creates the common header and footer
 * straight away, and nests one button builder per shop section under a background texture. The
 * ticket and coin buttons open the age choice until IsAgeChoiceDone is true. The button layout
 * depends on SubmissionFlag and IncentiveOpenFlag, read from SessionManager.UserStatus when the
 * scene is built.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ショップ画面
/// </summary>
public class ShopScene : AbstractVFScene {

    /// <summary>
    /// ショップ画面に年齢確認をする事ができたか否か
    /// </summary>
    public static bool IsAgeChoiceDone = false;

    #region プロパティ

    /// <summary>
    /// 定義されたシーンのBGMを返す
    /// </summary>
    /// <returns>BGMリソース</returns>
    public override IVFResourceBGM BGM {
        get { return ResourceBGM.BGM01; }
    }

    /// <summary>
    /// 定義されたDaoのリストを返す
    /// </summary>
    /// <returns>Daoのリスト</returns>
    protected override IList<IVFDao> DaoList {

        get {
            // The banner helper builds the list from AddDaoList for the Android footer banner, and
            // the shop DAO is appended after it; its callback body is empty, so this scene does
            // nothing with its result.
            var list = BannerBuildHelper.GetDaoList(AddDaoList, BannerType.FooterAndroid);
            list.Add(new ShopDao((result) => {}));

            return list;
        }
    }

    /// <summary>
    /// 定義されたパネルビルダーのリストを返す
    /// </summary>
    /// <returns>パネルビルダーのリスト</returns>
    public override IList<IVFPanelBuilder> PanelList {

        // Each read builds new builders and, through CreatePanelBuilder, resets IsAgeChoiceDone
        // and creates the header and footer again, so reading it twice repeats those side effects.
        get {
            IList<IVFPanelBuilder> list = new List<IVFPanelBuilder>();
            list.Add(CreatePanelBuilder());
            list.Add(BannerBuildHelper.CreateBannerPanel(BannerType.FooterAndroid));
            return list;
        }
    }
    #endregion // プロパティ

    /// <summary>
    /// パネルビルダーを作成する
    /// </summary>
    /// <returns>パネルビルダー</returns>
    private IVFPanelBuilder CreatePanelBuilder() {

        // Resetting here means each build of the shop screen starts with the age choice not done;
        // within this class the flag is only ever set to false, so the ticket and coin buttons
        // keep routing through CreateAgeChoice until other code sets it.
        IsAgeChoiceDone = false;

        // ビルダー
        var builder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.Background,
        };

        // 背景
        builder.Children.Add(CreateDisplayBackgroundBuilder());
        // The header and footer are created immediately with Create() rather than added to the
        // returned builder, so they are not among its children.
        HeaderBuildHelper.CreateCommonHeaderPanel().Create();
        // While the judge result scene is displayed the footer uses DoubtPartMilumeInfoSceneState;
        // otherwise it uses AllButtonsEnableState.
        if (SessionManager.Judge.IsJudgeResultSceneDisplay) {
            FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory,
                FooterBuildHelper.DoubtPartMilumeInfoSceneState).Create();
        } else {
            FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory,
                FooterBuildHelper.AllButtonsEnableState).Create();
        }

        // ビルダーを返す
        return builder;
    }

    /// <summary>
    /// 表示用背景ビルダーを作成する
    /// </summary>
    /// <returns>ビルダー</returns>
    private IVFGameObjectBuilder CreateDisplayBackgroundBuilder() {

        // ビルダー
        var builder = new VFGameObjectBuilder {
            NameAndDepth = ShopObjects.Back,
            Texture = ShopTexture.Background,
            LocalPosition = new VFPosition(0, 9, 0),
        };

        // 子リストに追加する

        // 追加ボタン
        builder.Children.Add(CreateButtonTicket());

        // コイン購入
        builder.Children.Add(CreateButtonAgeChoice());

        // 物語交換所
        builder.Children.Add(CreateButtonMotedoExchange());

        // ストーリ交換
        builder.Children.Add(CreateButtonStoryExchange());

        // お得な商品タブ
        if (SessionManager.UserStatus.IncentiveOpenFlag == true) {
            // The bargain button is added only when IncentiveOpenFlag is true, so the background
            // holds five buttons or six.
            builder.Children.Add(CreateButtonBirgain());
        }

        // コイン内訳表示
        builder.Children.Add(CreateButtonPossessionCoin());

        // ビルダーを返す
        return builder;
    }

    /// <summary>
    /// 追加ボタンを作成する
    /// </summary>
    /// <returns>ビルダー</returns>
    private IVFGameObjectBuilder CreateButtonTicket() {

        // ビルダー
        var builder = new VFButtonBuilder {
            NameAndDepth = ShopObjects.ButtonTicket,
            Sprite = ShopAtlas.ButtonTicketPurchase,
            SE = ResourceSE.SE_01
        };
        // With SubmissionFlag false and IncentiveOpenFlag true, the buttons are set through
        // Position at y 221, 143, 65 and -13 (78 units apart), then bargain at -111 and coin
        // breakdown at -217; otherwise LocalPosition is used at 203, 115, 27, -63 and -195.
        if ((!SessionManager.UserStatus.SubmissionFlag) && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            builder.Position = new VFPosition(0, 221, 0);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0, 203, 0);
        }
        builder.AddSetting += (gameObject) => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // A new ShopBuildHelper is made on each click; once IsAgeChoiceDone is true the ticket
        // shop opens directly, otherwise the age choice is shown with 1 as its second argument,
        // while the coin button passes 2.
        builder.OnClick += () => {
            ShopBuildHelper shop = new ShopBuildHelper();
            if (IsAgeChoiceDone)
            {
                shop.CreateTicketShop(true);
            }
            else
            {
                shop.CreateAgeChoice(true, 1);
            }

        };

        // ちけと初心者設定注意
        if (SessionManager.Shop.IsBegginerTicketSetAttention == true) {
            // The balloon is added only if the flag is set when the scene is built; once the flag
            // clears, the balloon's IsDestroy check removes it.
            builder.Children.Add(CreateTicketBegginerSetAttention());
        }
        // ビルダーを返す
        return builder;
    }
    /// <summary>
    /// コイン購入ボタンを作成する
    /// </summary>
    /// <returns>ビルダー</returns>
    private IVFGameObjectBuilder CreateButtonAgeChoice() {

        // ビルダー
        var builder = new VFButtonBuilder {
            NameAndDepth = ShopObjects.ButtonCoin,
            Sprite = ShopAtlas.ButtonCoinPurchase,
            SE = ResourceSE.SE_01
        };
        // Same two-layout rule as the ticket button, giving y 143 or 115, one slot below it.
        if ((!SessionManager.UserStatus.SubmissionFlag) && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            builder.Position = new VFPosition(0, 143, 0);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0, 115, 0);
        }
        builder.AddSetting += (gameObject) => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // Mirrors the ticket button: the coin shop once IsAgeChoiceDone is true, otherwise the age
        // choice with 2.
        builder.OnClick += () => {
            ShopBuildHelper shop = new ShopBuildHelper();

            if (IsAgeChoiceDone)
            {
                shop.CreateCoinShop(true);
            }
            else
            {
                shop.CreateAgeChoice(true, 2);
            }
            
        };

        // こいん初心者設定注意
        if (SessionManager.Shop.IsBegginerCoinSetAttention == true) {
            builder.Children.Add(CreateCoinBegginerSetAttention());
        }

        // ビルダーを返す
        return builder;
    }

    /// <summary>
    /// 物語交換所ボタンを作成する
    /// </summary>
    /// <returns>ビルダー</returns>
    private IVFGameObjectBuilder CreateButtonMotedoExchange() {

        // ビルダー
        var builder = new VFButtonBuilder {
            NameAndDepth = ShopObjects.ButtonMotedoExchange,
            Sprite = ShopAtlas.ButtonMotedoExchange,
            SE = ResourceSE.SE_01
        };
        if ((!SessionManager.UserStatus.SubmissionFlag) && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            builder.Position = new VFPosition(0, 65, 0);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0, 27, 0);
        }
        builder.AddSetting += (gameObject) => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += () => {
            ShopBuildHelper shop = new ShopBuildHelper();
            
            // The current event-scene display flag is copied into IsEventMotedoTabSelect before
            // CreateMotedoShop runs, so each click refreshes it; unlike the ticket and coin
            // buttons there is no age check.
            SessionManager.Shop.IsEventMotedoTabSelect = SessionManager.Event.IsEventSceneDisplay;

            shop.CreateMotedoShop(true);
        };

        // ビルダーを返す
        return builder;
    }

    /// <summary>
    /// ストーリー交換ボタンを作成する
    /// </summary>
    /// <returns>ビルダー</returns>
    private IVFGameObjectBuilder CreateButtonStoryExchange() {

        // ビルダー
        var builder = new VFButtonBuilder {
            NameAndDepth = ShopObjects.ButtonStoryExchange,
            Sprite = ShopAtlas.ButtonStoryExchange,
            SE = ResourceSE.SE_01
        };
        if ((!SessionManager.UserStatus.SubmissionFlag) && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            builder.Position = new VFPosition(0, -13, 0);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0, -63, 0);
        }
        builder.AddSetting += (gameObject) => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += () => {
            ShopBuildHelper shop = new ShopBuildHelper();
            // Opens the story shop directly, with no age check.
            shop.CreateStoryShop(true);
        };

        // ビルダーを返す
        return builder;
    }

    /// <summary>
    /// お得な商品タブボタン一式を作成する
    /// </summary>
    /// <returns>ビルダー</returns>
    private IVFGameObjectBuilder CreateButtonBirgain() {

        // ビルダー
        var builder = new VFButtonBuilder {
            NameAndDepth = ShopObjects.ButtonBargain,
            Sprite = ShopAtlas.ButtonBargainCorner,
            Position = new VFPosition(0, -111, 0),
            SE = ResourceSE.SE_01
        };

        builder.AddSetting += (gameObject) => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // Opens the bargain corner directly; its comment child sits 41 units above the button.
        builder.OnClick += () => {
            ShopBuildHelper shop = new ShopBuildHelper();
            
            shop.CreateBirgainCorner(true);
        };

        // 子リストに追加する

        // お得な商品タブボタンのコメント
        builder.Children.Add(CreateBirgainButtonCommentBuilder());

        // ビルダーを返す
        return builder;
    }
    /// <summary>
    /// お得な商品タブボタンのコメントビルダーを作成する
    /// </summary>
    /// <returns>ビルダー</returns>
    private IVFGameObjectBuilder CreateBirgainButtonCommentBuilder() {

        // ビルダー
        var builder = new VFGameObjectBuilder {
            NameAndDepth = ShopObjects.BirgainButtonComment,
            Sprite = ShopAtlas.BargainCornerComment,
            LocalPosition = new VFPosition(0, 41, 0),
        };

        // ビルダーを返す
        return builder;
    }
    /// <summary>
    /// コイン内訳表示ボタンを作成する
    /// </summary>
    /// <returns>ビルダー</returns>
    private IVFGameObjectBuilder CreateButtonPossessionCoin()
    {
   
        // ビルダー
        var builder = new VFButtonBuilder
        {
            NameAndDepth = ShopObjects.ButtonBreakdownItemCoin,
            Sprite = ShopAtlas.ButtonBreakdownItemCoin,
            SE = ResourceSE.SE_01
        };
        // In the incentive layout this button drops to -217, below the bargain slot at -111;
        // otherwise it sits at -195.
        if ((!SessionManager.UserStatus.SubmissionFlag) && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            builder.Position = new VFPosition(0, -217, 0);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0, -195, 0);
        }
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += () =>
        {
            // Opens the coin breakdown through PossessionCoinBuildHelper rather than
            // ShopBuildHelper, in both layouts.
            PossessionCoinBuildHelper possession = new PossessionCoinBuildHelper();
            possession.Create();
        };

        // 子リストに追加する

        builder.Children.Add(CreateButtonPossessionCoinCaption());

        // ビルダーを返す
        return builder;
    }

    /// <summary>
    /// コイン所持キャプションを作成する
    /// </summary>
    /// <returns>ビルダー</returns>
    private IVFGameObjectBuilder CreateButtonPossessionCoinCaption()
    {

        // ビルダー
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = ShopObjects.BirgainButtonComment,
            Texture = ShopTexture.PossessionCoinCaption,
            // 座標設定
            LocalPosition = new VFPosition(0, 41, 0),
        };

        // ビルダーを返す
        return builder;
    }

    /// <summary>
    /// Builds the beginner balloon for the ticket button: the setting callback pivots its widget at
    /// the bottom right, it sits at (-146, 22) relative to the button, has no box collider so it
    /// takes no clicks, and plays AppearScaleAnimation.
    /// </summary>
    private IVFGameObjectBuilder CreateTicketBegginerSetAttention() {

        var builder = new VFGameObjectBuilder((gameObject) => {
                var widget = gameObject.GetComponent<UIWidget>();
                widget.pivot = UIWidget.Pivot.BottomRight;
            }) {
            NameAndDepth = ShopObjects.BegginerSetAttention,
            HasBoxCollider = false,
            Texture = ShopTexture.BegginerSetAttention,
            LocalPosition = new VFPosition(-146, 22, 0),
            Animation = new AppearScaleAnimation(),
        };
        // IsDestroy returns true once IsBegginerTicketSetAttention is false, so clearing that
        // session flag removes the balloon.
        builder.IsDestroy += () => {
            return !SessionManager.Shop.IsBegginerTicketSetAttention;
        };

        return builder;
    }

    /// <summary>
    /// Same balloon for the coin button, tied to IsBegginerCoinSetAttention; both share the
    /// BegginerSetAttention name and depth but sit under different buttons.
    /// </summary>
    private IVFGameObjectBuilder CreateCoinBegginerSetAttention() {

        var builder = new VFGameObjectBuilder((gameObject) => {
                var widget = gameObject.GetComponent<UIWidget>();
                widget.pivot = UIWidget.Pivot.BottomRight;
            }) {
            NameAndDepth = ShopObjects.BegginerSetAttention,
            HasBoxCollider = false,
            Texture = ShopTexture.BegginerSetAttention,
            LocalPosition = new VFPosition(-146, 22, 0),
            Animation = new AppearScaleAnimation(),
        };
        builder.IsDestroy += () => {
            return !SessionManager.Shop.IsBegginerCoinSetAttention;
        };

        return builder;
    }

    /// <summary>
    /// Members supply NameAndDepth for the objects built here; the caption under the coin breakdown
    /// button reuses BirgainButtonComment.
    /// </summary>
    private enum ShopObjects {
        Back,
        ButtonTicket,
        ButtonCoin,
        ButtonMotedoExchange,
        ButtonStoryExchange,
        ButtonBargain,
        BirgainButtonComment,
        ButtonBreakdownItemCoin,
        BegginerSetAttention,
    }
}

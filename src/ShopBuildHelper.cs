/*
 * Builds the shop screens as trees of VF builders: ticket, coin, motedo exchange, story episode
 * and campaign corner tabs, each with a tab row, a background and a scroll view of item rows whose
 * buttons run purchase, exchange or campaign flows. Each public entry point sets HasTabs, starts a
 * DAO fetch and builds its panel under ShopBaseBuildHelper.ShopBaseGameObject only inside the DAO
 * callback. Rows are stacked by the CurrentPositionFrame counters, which every CreateBuilderList
 * overload reads through a frame builder and then lowers. Switching tabs sets IsDestroy so the
 * current panels tear down, then starts a new ShopBuildHelper. Static fields carry the drum
 * selection, the drum animation state and the last built campaign and story backgrounds from one
 * instance to the next.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;
using TapjoyUnity;

/// <summary>
/// A plain class rather than a MonoBehaviour, so its download coroutine runs on
/// VFSceneManager.SceneController and its per-frame drum animation runs through a panel Update
/// delegate. Instance fields hold the data for one shop screen; changing tabs builds a new instance
/// instead of refilling this one.
/// </summary>
public class ShopBuildHelper
{
	/// <summary>
	/// Every panel and background built here reads this flag through an IsDestroy lambda at run
	/// time, so setting it true tears them all down together. The panels' AfterDestroy sets it back
	/// to false. Tab clicks, the coin shortage alerts and RedrawMotedoShop set it just before they
	/// build a replacement instance.
	/// </summary>
	public bool IsDestroy;
	/// <summary>
	/// CoinItemList, TicketList and MotedoList are assigned only when the fetch returns a non-empty
	/// list, right before the panel that loops over them is built, so their icon loops never run on
	/// a null list.
	/// </summary>
	IList<CoinItemDto> CoinItemList;
    IList<TicketShopDto> TicketList;
    IList<MotedoShopDto> MotedoList;
    /// <summary>
    /// Assigned only for a non-empty episode list, so it stays null on an empty fetch, and the drum
    /// then shows a placeholder line with no OK button. StoryDetailList stays null until an episode
    /// is chosen, so the story scroll view starts with no rows.
    /// </summary>
    IList<StoryShopEpisodeDto> StoryEpisodeTitleList;
    IList<StoryShopEpisodeDetailDto> StoryDetailList;
    /// <summary>
    /// RedrawBargainCornerScrollView can replace this with whatever the fetch returns, including
    /// null; CreateScrollViewBuilder adds campaign rows only when it is non-null.
    /// </summary>
    IList<IncentiveCampaignDto> IncentiveList;
    IList<DownloadResource> IncentivePictureDownloadList;
    /// <summary>
    /// Decides whether the tab row and tab plate are added. Each public entry point sets it before
    /// starting its fetch, and the builder methods read it later inside the DAO callback.
    /// </summary>
    bool HasTabs;
    /// <summary>
    /// Static so a redraw from any instance attaches its new scroll view to the campaign background
    /// that was created last. It is set in that background's AddSetting once the game object
    /// exists.
    /// </summary>
    static GameObject BargainCornerGameObject;
    /// <summary>
    /// Placement that the TapjoyMovie button enables on and shows. It is created in
    /// CreateBirgainCorner and again after each campaign redraw. The button lambdas read this field
    /// when they run, so they use the newest placement rather than the one that existed when the
    /// button was built.
    /// </summary>
    TJPlacement placement;

    //ドラムの選択を一時的に記録しています
    public static int SelectedAnswerIndex = -1;
    // Drum状態
    private static DrumPanelAnimeStatus AnimeStatus = DrumPanelAnimeStatus.IdleInvisible;
    // フレーム初期表示位置
    private float CurrentPositionFrame = 190;
    // フレーム初期表示位置
    private float CurrentPositionFrameBargain = 170;
    /// <summary>
    /// Static target for the story detail scroll view. The story background sets it when created,
    /// and both the drum OK button and the post-exchange reload attach their rebuilt scroll view
    /// and scroll bar to it.
    /// </summary>
    static GameObject StoryShopGameObject;

    /// <summary>
    /// Slide states of the drum picker, advanced once per frame by the Update delegate in
    /// CreateStoryShopDrumPanelBuilder. Each Start state resets angle and progress for a single
    /// frame and then moves on. SlideIn and SlideOut step the angle by 3 degrees until it reaches
    /// its end value and then settle in IdleVisible or IdleInvisible.
    /// </summary>
    enum DrumPanelAnimeStatus
    {
        IdleVisible = 0,        //可視時待機
        IdleInvisible = 1,      //非表示時待機
        SlideInStart = 2,       //開く
        SlideIn = 3,
        SlideOutStart = 4,      //閉じる
        SlideOut = 5
    }

    /// <summary>
    /// Decodes the int passed back by TwitterBuildHelper.StartFollow in AfterFollowResult: 0
    /// failure, 1 success, 2 no account, 3 not granted. Any other value reaches the switch's
    /// default branch.
    /// </summary>
    enum FollowResult
    {
        FollowFailed = 0,
        Success,
        NoAccount,
        NoGranted
    }

    /// <summary>
    /// Lookup keys passed to VFJsonDictionary.GetString and GetInt when the coin and ticket buy
    /// buttons read a purchase response.
    /// </summary>
    enum Key
    {
        result,
        ERROR_CODE
    }

    /// <summary>
    /// Builds the scroll view for one tab and fills it with rows, each placed by the current
    /// position counter. Coin and Ticket use a 380 by 578 view. Motedo uses the same view unless an
    /// event is open; then it uses the 519 high view shifted down 27.5, which is also the size
    /// Bargain always uses. Story and Bargain add rows only when their list is non-null. A tab type
    /// with no case returns null.
    /// </summary>
    IVFGameObjectBuilder CreateScrollViewBuilder(ShopTabTypes.TabType type)
    {
        VFScrollViewBuilder scroll = null;

        switch (type)
        {
            case ShopTabTypes.TabType.Coin:
                scroll = ShopScrollViewBuildHelper.CreateScrollView(380, 578);
                scroll.Children.AddRange(CreateCoinIcons());
                break;
            case ShopTabTypes.TabType.Ticket:
                scroll = ShopScrollViewBuildHelper.CreateScrollView(380, 578);
                scroll.Children.AddRange(CreateTicketIcons());
                break;
            case ShopTabTypes.TabType.Motedo:
                // This matches CreateMotedoShopBuilder, which also switches to the short
                // background texture while an event is open, so the shorter view fits the shorter
                // background.
                if (SessionManager.Event.IsEventOpen)
                {
                    scroll = ShopScrollViewBuildHelper.CreateScrollView(380, 519, new VFPosition(0, -27.5f, 0));
                }
                else
                {
                    scroll = ShopScrollViewBuildHelper.CreateScrollView(380, 578);
                }
                scroll.Children.AddRange(CreateMotedoIcons());
                break;
            case ShopTabTypes.TabType.Story:
                // Story uses its own height of 530 and an offset of -20, between the full and the
                // short views.
                scroll = ShopScrollViewBuildHelper.CreateScrollView(380, 530, new VFPosition(0, -20, 0));
                // This list is null on a fresh story screen, because details are fetched only
                // after an episode is chosen on the drum. The first build therefore gives an empty
                // view.
                if (StoryDetailList != null)
                {
                    scroll.Children.AddRange(CreateStoryIcons());
                }
                break;
            case ShopTabTypes.TabType.Bargain:
                scroll = ShopScrollViewBuildHelper.CreateScrollView(380, 519, new VFPosition(0, -27.5f, 0));
                if(IncentiveList != null)
                {
                    scroll.Children.AddRange(CreateBirgainIcons());
                }
                break;
        }

        return scroll;
    }

    /// <summary>
    /// Centred 480 by 480 object at the Dummy depth. No sprite, texture or click handler is set
    /// here.
    /// </summary>
    IVFGameObjectBuilder CreateDummyButton()
    {
        VFGameObjectBuilder dummy = new VFGameObjectBuilder();
        dummy.NameAndDepth = ShopDepth.Dummy;
        dummy.LocalPosition = new VFPosition(VFPositionType.Center);
        dummy.Width = 480;
        dummy.Height = 480;
        return dummy;
    }

    /// <summary>
    /// One 379 by 170 ticket row placed at the current value of CurrentPositionFrame; the calling
    /// CreateBuilderList lowers the counter afterwards. Its children are the icon, rate name,
    /// formatted caption, yen price tag and buy button, all positioned relative to the frame.
    /// </summary>
    IVFGameObjectBuilder CreateTicketFrame(TicketShopDto dto)
    {
        VFGameObjectBuilder frame = new VFGameObjectBuilder();
        frame.NameAndDepth = ShopDepth.Frame;
        frame.Sprite = ShopAtlas.Frame;
        frame.SpriteType = UIBasicSprite.Type.Sliced;
        frame.Width = 379;
        frame.Height = 170;
        frame.LocalPosition = new VFPosition(0, CurrentPositionFrame, 0);

        frame.Children.Add(CreateTicketIcon(dto.Icon));
        frame.Children.Add(CreateTicketNumberLabel(dto.TicketRateName));
        // The price goes in as the caption's first format argument and the ticket count as the
        // second.
        frame.Children.Add(CreateTicketCaptionLabel(dto.Price, dto.TicketNumber, dto.Caption));
        frame.Children.Add(CreateTicketPriceTag(dto.Price));
        frame.Children.Add(CreateTicketBuyButton(dto));
        return frame;
    }

    /// <summary>
    /// Same 379 by 170 row layout as the ticket row. The caption formats CoinNumber into Caption,
    /// and the yen tag shows Price.
    /// </summary>
    IVFGameObjectBuilder CreateCoinFrame(CoinItemDto dto)
    {
        VFGameObjectBuilder frame = new VFGameObjectBuilder();
        frame.NameAndDepth = ShopDepth.Frame;
        frame.Sprite = ShopAtlas.Frame;
        frame.SpriteType = UIBasicSprite.Type.Sliced;
        frame.Width = 379;
        frame.Height = 170;
        frame.LocalPosition = new VFPosition(0, CurrentPositionFrame, 0);

        frame.Children.Add(CreateCoinIcon(dto.Icon));
        frame.Children.Add(CreateCoinNumberLabel(dto.CoinRateName));
        frame.Children.Add(CreateCoinCaptionLabel(dto.CoinNumber, dto.Caption));
        frame.Children.Add(CreateCoinPriceTag(dto.Price));
        frame.Children.Add(CreateCoinBuyButton(dto));
        return frame;
    }

    /// <summary>
    /// Same row layout. Here the price tag shows CoinNumber, the coin cost of the exchange, on the
    /// coin tag sprite instead of a yen amount.
    /// </summary>
    IVFGameObjectBuilder CreateMotedoFrame(MotedoShopDto dto)
    {
        VFGameObjectBuilder frame = new VFGameObjectBuilder();
        frame.NameAndDepth = ShopDepth.Frame;
        frame.Sprite = ShopAtlas.Frame;
        frame.SpriteType = UIBasicSprite.Type.Sliced;
        frame.Width = 379;
        frame.Height = 170;
        frame.LocalPosition = new VFPosition(0, CurrentPositionFrame, 0);

        frame.Children.Add(CreateMotedoIcon(dto.Icon));
        frame.Children.Add(CreateMotedoNumberLabel(dto.Name));
        frame.Children.Add(CreateMotedoCaptionLabel(dto.Caption));
        frame.Children.Add(CreateMotedoPriceTag(dto.CoinNumber));
        frame.Children.Add(CreateMotedoBuyButton(dto));
        return frame;
    }

    /// <summary>
    /// Story rows reuse the 170 high layout. A purchased or cleared episode gets a completion mask
    /// on top, and its purchase button is built without a collider.
    /// </summary>
    IVFGameObjectBuilder CreateStoryFrame(StoryShopEpisodeDetailDto dto)
    {
        VFGameObjectBuilder frame = new VFGameObjectBuilder();
        frame.NameAndDepth = ShopDepth.Frame;
        frame.Sprite = ShopAtlas.Frame;
        frame.SpriteType = UIBasicSprite.Type.Sliced;
        frame.Width = 379;
        frame.Height = 170;
        frame.LocalPosition = new VFPosition(0, CurrentPositionFrame, 0);

        frame.Children.Add(CreateStoryIcon(dto.Icon));
        frame.Children.Add(CreateStoryTitleLabel(dto.Name));
        // An int plus a string concatenates, so CoinCount 300 and Caption "X" give the text
        // "300X".
        frame.Children.Add(CreateStoryCaptionLabel(dto.CoinCount + dto.Caption));
        frame.Children.Add(CreateStoryPriceTag(dto.CoinCount));
        frame.Children.Add(CreateStoryPurchaseButton(dto));

        if (dto.IsPurchasedOrCleared)
        {
            frame.Children.Add(CreateStoryCompleteMaskButton());
        }

        return frame;
    }

    /// <summary>
    /// Campaign rows are 130 high and placed by CurrentPositionFrameBargain, the counter that steps
    /// by 130. Which buttons appear depends on IncentiveFlag, IncentiveConversionPointId and
    /// whether the app named by AppScheme is installed. All of these are checked once, when the row
    /// is built, not when it is tapped.
    /// </summary>
    IVFGameObjectBuilder CreateBargainFrame(IncentiveCampaignDto dto)
    {
        VFGameObjectBuilder frame = new VFGameObjectBuilder();
        frame.NameAndDepth = ShopDepth.Frame;
        frame.Sprite = ShopAtlas.Frame;
        frame.SpriteType = UIBasicSprite.Type.Sliced;
        frame.Width = 379;
        frame.Height = 130;
        frame.LocalPosition = new VFPosition(0, CurrentPositionFrameBargain, 0);

        frame.Children.Add(CreateAppIcon(dto.IconFileName));
        frame.Children.Add(CreateBargainSubjectLabel(dto.Subject));
        frame.Children.Add(CreateAppCaptionLabel(dto.Body));

        //達成状況のチェック
        if (dto.IncentiveFlag) //プレイヤー達成済
        {
            //特殊パターンの処理：動画視聴設定のdsicodeでは動画ボタンがWEBサイトへの遷移になる
            if (dto.IncentiveConversionPointId == 7)
            {
                frame.Children.Add(CreateAfterMovieFinishButton(dto));
                frame.Children.Add(CreateCompleteMaskButtonForMovie());
                frame.Children.Add(CreateDetailButton(dto));
            }
            else
            {
                // An achieved campaign with any other id gets only the centred completion mask; no
                // action or detail button is added to the row.
                frame.Children.Add(CreateCompleteMaskButton());
            }
        //特殊パターンの処理：インストール設定で既に遷移したユーザには詳細がWEBサイトへの遷移になる
        }
        else //特殊パターンの処理
        {
            // The detail button appears only when the app is not installed and the id is not 5.
            // For example, an installed app or id 5 leaves the row with just the action button.
            if (!InstallAppInfoUtil.CheckOwn(dto.AppScheme) && dto.IncentiveConversionPointId != 5)
            {
                frame.Children.Add(CreateDetailButton(dto));
            }
            frame.Children.Add(CreateActionButton(dto));
        }

        return frame;
    }

    /// <summary>
    /// Every CreateBuilderList overload calls this after adding one frame, so frames stack downward
    /// from the field initializers. Shop rows land at 190, 20, -150, -320, a step of 170 that
    /// equals the frame height, so rows touch. Bargain rows land at 170, 40, -90, a step of 130.
    /// Both counters move on every call; a new instance starts them at 190 and 170, and each list
    /// reload resets the counter it uses.
    /// </summary>
    void MoveNextPosition()
    {
        CurrentPositionFrame -= 170;
        CurrentPositionFrameBargain -= 130;
    }

    #region コインショップ脱出対応
    /// <summary>
    /// タブ背景
    /// </summary>
    /// <returns></returns>
    IVFGameObjectBuilder CreateShopBackgroundTabPlate()
    {
        VFGameObjectBuilder background = new VFGameObjectBuilder();
        background.NameAndDepth = ShopDepth.TabBack;

        // The same condition appears in every tab builder. With SubmissionFlag false and
        // IncentiveOpenFlag true, the five-tab sprites and positions that include the campaign tab
        // are used; otherwise the Tab4 sprites are used. The plate and all tabs have to agree on
        // this condition or the tabs will not line up with the plate.
        if(!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            background.Sprite = ShopAtlas.ShopBackgroundTabPlate;
        }
        else
        {
            background.Sprite = ShopAtlas.ShopBackground4TabPlate;
        }
        background.LocalPosition = new VFPosition(0, 326, 0);

        return background;
    }

    /// <summary>
    /// 年齢確認エリア
    /// </summary>
    public IVFPanelBuilder CreateAgeChoice(bool hasTabs, int shopCategory)
    {
        // Stores HasTabs and returns a panel builder without creating it. The panel reads
        // IsDestroy at run time and resets it after destruction.
        HasTabs = hasTabs;
        VFPanelBuilder Panel = new VFPanelBuilder();
        Panel.NameAndDepth = PanelDepth.Shop;
        Panel.Children.Add(CreateAgeChoiceBuilder(shopCategory));
        Panel.IsDestroy = () => IsDestroy;
        Panel.AfterDestroy = () => IsDestroy = false;
        return Panel;
    }

    /// <summary>
    /// Builds the same panel as CreateAgeChoice but keeps the HasTabs value already on this
    /// instance.
    /// </summary>
    IVFPanelBuilder CreateAgeChoicePanelBuilder(int shopCategory)
    {
        VFPanelBuilder Panel = new VFPanelBuilder();
        Panel.NameAndDepth = PanelDepth.Shop;
        Panel.Children.Add(CreateAgeChoiceBuilder(shopCategory));
        Panel.IsDestroy = () => IsDestroy;
        Panel.AfterDestroy = () => IsDestroy = false;
        return Panel;
    }

    IVFGameObjectBuilder CreateAgeChoiceBuilder(int shopCategory)
    {
        VFGameObjectBuilder back = new VFGameObjectBuilder();
        back.NameAndDepth = ShopDepth.Background;
        back.Sprite = PopUpAtlas.BgPopupMiddle;
        back.LocalPosition = new VFPosition(0, 9, 0);
        // The age popup is created right here, while the builder is being assembled, not when the
        // returned builder is later created.
        ShopPopupBuildHelper.CreateAgeChoicePopup(HasTabs, shopCategory);
        back.IsDestroy = () => IsDestroy;
        // Behind the popup the tab row shows the campaign tab as selected and has no story tab.
        // The campaign scroll view is added too; on a fresh instance IncentiveList is null, so
        // that view has no rows.
        back.Children.Add(CreateTicketShopTab(false));
        back.Children.Add(CreateCoinShopTab(false));
        back.Children.Add(CreateMotedoShopTab(false));
        back.Children.Add(CreateBirgainCornerTab(true));
        back.Children.Add(CreateScrollViewBuilder(ShopTabTypes.TabType.Bargain));
        return back;
    }

    #endregion

    #region 広告独自　キャンペーン対応
    /// <summary>
    /// ビルドキャンペーン
    /// </summary>
    /// <returns></returns>
    public void CreateBirgainCorner(bool hasTabs)
    {
		// The placement is created and, when the SDK is connected, asked for content before the
		// campaign list is fetched. By the time rows exist, the TapjoyMovie button's IsEnabled
		// check can ask it whether content is ready.
		placement = TJPlacement.CreatePlacement (TapjoySettings.NameOfPlacement);
		if (Tapjoy.IsConnected) 
		{
			placement.RequestContent ();
		}
        HasTabs = hasTabs;
        ShopBaseBuildHelper.Create();
        // CampaignType is set to 1 in the session before every campaign fetch, both here and in
        // RedrawBargainCornerScrollView.
        SessionManager.Shop.CampaignType = 1;
        var dao = new IncentiveCampaignDao((IList<IncentiveCampaignDto> dataList) =>
        {

            // A null or empty list builds nothing, leaving only the shop base created above.
            if (dataList != null && dataList.Count != 0)
            {
                IncentiveList = dataList;
                CreateBirgainCornerPanelBuilder()
                    .Create(ShopBaseBuildHelper.ShopBaseGameObject);
            }
        });

        dao.Execute();
    }

    /// <summary>
    /// ビルドキャンペーン　パネル
    /// </summary>
    /// <returns></returns>
    IVFPanelBuilder CreateBirgainCornerPanelBuilder()
    {
        VFPanelBuilder Panel = new VFPanelBuilder();
        Panel.NameAndDepth = PanelDepth.Shop;
        Panel.Children.Add(CreateBirgainCornerBuilder());
        Panel.IsDestroy = () => IsDestroy;
        Panel.AfterDestroy = () => IsDestroy = false;
        return Panel;
    }

    /// <summary>
    /// ビルドキャンペーン　ベース
    /// </summary>
    /// <returns></returns>
    IVFGameObjectBuilder CreateBirgainCornerBuilder()
    {
        // Background of the campaign corner, using the short scroll texture. With tabs on, the
        // campaign tab is added as the selected tab only when the five-tab condition holds;
        // otherwise the four other tabs appear with none selected.
        VFGameObjectBuilder back = new VFGameObjectBuilder();
        back.NameAndDepth = ShopDepth.ShopBackGround;
        back.Texture = ShopTexture.ScrollShortBackground;
        back.LocalPosition = new VFPosition(0, -13, 0);
        back.IsDestroy = () => IsDestroy;
        back.HasBoxCollider = false;

        if (HasTabs)
        {
            back.Children.Add(CreateTicketShopTab(false));
            back.Children.Add(CreateCoinShopTab(false));
            back.Children.Add(CreateMotedoShopTab(false));
            back.Children.Add(CreateStoryShopTab(false));

            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
            {
                back.Children.Add(CreateBirgainCornerTab(true));
            }

            back.Children.Add(CreateShopBackgroundTabPlate());
        }       

        // Records the created background in the static field so later redraws can attach a new
        // scroll view to it.
        back.AddSetting += (gameObject) => BargainCornerGameObject = gameObject;

        //ドゥビトーナ
        back.Children.Add(CreateDoubtynaBuilder());

        //アテンションのボタン
        back.Children.Add(CreateAttentionButtonBuilder());

        //スクロールビューの作成
        back.Children.Add(CreateScrollViewBuilder(ShopTabTypes.TabType.Bargain));
        // The bar sits at 195, -28 to match the shorter view; the first coin, ticket and story
        // builds use the helper's default bar position.
        back.Children.Add(ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder(new VFPosition(195, -28, 0)));


        return back;
    }

    /// <summary>
    /// ビルドキャンペーン　ドゥビトーナ
    /// </summary>
    /// <returns></returns>
    IVFGameObjectBuilder CreateDoubtynaBuilder()
    {
        // Fixed decorative texture at 108, 271 in the header area of the campaign corner.
        VFGameObjectBuilder doubtyna = new VFGameObjectBuilder();
        doubtyna.NameAndDepth = ShopDepth.Doubtyna;
        doubtyna.Texture = ShopTexture.Doutyna;
        doubtyna.LocalPosition = new VFPosition(108, 271, 0);
        return doubtyna;
    }

    /// <summary>
    /// ビルドキャンペーン　アテンションリンク
    /// </summary>
    /// <returns></returns>
    IVFGameObjectBuilder CreateAttentionButtonBuilder()
    {
        // Header button at -76, 262 that opens the attention web view through
        // BargainAttentionWebViewBuildHelper, with the press scale effect and click sound.
        VFButtonBuilder attention = new VFButtonBuilder();
        attention.NameAndDepth = ShopDepth.ShopHeader;
        attention.Sprite = ShopAtlas.BargainCornerAttention;
		attention.AddSetting += ButtonUtility.PressedScaleUpEffect;
		attention.Position = new VFPosition(-76f, 262f, 0f);
        attention.SE = ResourceSE.SE_01;
        attention.OnClick += () =>
        {
            BargainAttentionWebViewBuildHelper.Create();
        };
        return attention;
    }

    /// <summary>
    /// ビルドキャンペーン　タブ
    /// </summary>
    /// <returns></returns>
    IVFGameObjectBuilder CreateBirgainCornerTab(bool isTabOn)
    {
        // The selected tab sits at y 351 and has no click handler. The unselected tab sits at 329;
        // its click marks this instance for destruction and opens the campaign corner with tabs on
        // a new instance. Unlike the coin and ticket tabs, it does not check whether the age
        // choice is done.
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = ShopDepth.TabBargain;

        if (isTabOn)
        {
            button.Sprite = ShopAtlas.TabBargainOn;
            button.LocalPosition = new VFPosition(166, 351, 0);
        }
        else
        {
            button.Sprite = ShopAtlas.TabBargainOff;
            button.LocalPosition = new VFPosition(166, 329, 0);
            button.SE = ResourceSE.SE_01;
            button.OnClick += () =>
            {
                IsDestroy = true;
                var coinShop = new ShopBuildHelper();
                coinShop.CreateBirgainCorner(true);
            };
        }

        return button;
    }

    /// <summary>
    /// ビルドキャンペーン　一覧の作成
    /// </summary>
    /// <returns></returns>
    IList<IVFGameObjectBuilder> CreateBirgainIcons()
    {
        // Builds one row per campaign in list order. Each CreateBuilderList call lowers the
        // bargain counter by 130, so the fourth campaign lands at -220. IncentiveList must be
        // non-null here; CreateScrollViewBuilder checks that before calling.
        var list = new List<IVFGameObjectBuilder>();
        foreach (var birgain in IncentiveList)
        {
            list.AddRange(CreateBuilderList(birgain));
        }
        return list;
    }

    /// <summary>
    /// ビルドキャンペーン　アプリアイコン
    /// </summary>
    /// <returns></returns>
    IVFGameObjectBuilder CreateAppIcon(string iconName)
    {
        // The icon starts with a local white placeholder texture. Once the game object exists, a
        // download from SrcServer.Incentive + "/" + the file name replaces it. The coroutine has
        // to run on the scene controller because this class cannot start one itself.
        VFGameObjectBuilder icon = new VFGameObjectBuilder();
        icon.NameAndDepth = ShopDepth.Icon;
        icon.Texture = new VFTexture("whiteBG.png");
        icon.Width = 100;
        icon.Height = 100;
        icon.LocalPosition = new VFPosition(-130, 4, 0);
        icon.HasBoxCollider = false;
        icon.AddSetting += (GameObject gameObject) =>
        {
            var URL = SrcServer.Incentive + "/" + iconName;
            UITexture texture = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(DrawWWWImage(URL, texture));
        };
        return icon;
    }


    /// <summary>
    /// Yields the request once per frame until isDone, then assigns the downloaded texture to the
    /// UITexture. The using block disposes the request only after that assignment.
    /// </summary>
    IEnumerator DrawWWWImage (string imageUrl, UITexture texture)
    {
        using(WWW www = new WWW(imageUrl))
        {
            while(!www.isDone) yield return www;
            texture.mainTexture = www.texture;
        }
    }

    /// <summary>
    /// ビルドキャンペーン　詳細ボタン
    /// </summary>
    /// <returns></returns>
    IVFGameObjectBuilder CreateDetailButton(IncentiveCampaignDto dto)
    {
        // The click opens the campaign popup and passes it a delegate that leads to the store
        // confirmation for StoreUrl, so the store step runs only if the popup invokes it.
        VFButtonBuilder detail = new VFButtonBuilder();
        detail.Sprite = ShopAtlas.ButtonBargainWhatApp;
        detail.NameAndDepth = ShopDepth.Detail;
        detail.LocalPosition = new VFPosition(-2f, -30f, 0f);
        detail.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);

        Action gotoStoreDelegate = () => GotoAppliStore(dto.StoreUrl);
        detail.OnClick += () => ShopBargainPopupBuildHelper.Create(dto, gotoStoreDelegate);

        detail.SE = ResourceSE.SE_01;
        return detail;
    }

    /// <summary>
    /// ビルドキャンペーン　件名
    /// </summary>
    /// <returns></returns>
    IVFGameObjectBuilder CreateBargainSubjectLabel(string subject)
    {
        // Bold subject line, 300 wide, drawn in the site colour from SiteSettings and left aligned
        // at 80, 44 in the row.
        VFLabelBuilder text = new VFLabelBuilder();
        text.NameAndDepth = ShopDepth.Subject;
        text.Height = 50;
        text.Width = 300;
        text.Message = StringUtil.AddBoldTags(new VFMessage(subject));
        text.Font = ResourceFont.MainFont;
        text.FontSize = 22;
        text.Alignment = NGUIText.Alignment.Left;
        text.FontColor = SiteSettings.SiteColor.HexToColor();
        text.LocalPosition = new VFPosition(80, 44, 0);
        return text;
    }

    /// <summary>
    /// ビルドキャンペーン　本文
    /// </summary>
    /// <returns></returns>
    IVFGameObjectBuilder CreateAppCaptionLabel(string text)
    {
        // Body text, 250 wide, at font size 15 and cut to at most two lines.
        VFLabelBuilder caption = new VFLabelBuilder();
        caption.NameAndDepth = ShopDepth.Text;
        caption.Height = 50;
        caption.Width = 250;
        caption.Message = new VFMessage(text);
        caption.Font = ResourceFont.MainFont;
        caption.FontSize = 15;
        caption.Alignment = NGUIText.Alignment.Left;
        caption.LocalPosition = new VFPosition(56, 14, 0);
        caption.MaxLine = 2;
        return caption;
    }

    /// <summary>
    /// ビルドキャンペーン　アクションボタン
    /// </summary>
    /// <returns></returns>
    IVFGameObjectBuilder CreateActionButton(IncentiveCampaignDto dto)
    {
        // Picks the sprite and click behaviour by casting IncentiveConversionPointId to
        // Incentivetype.Type. Every case except TapjoyMovie first stores the campaign id in the
        // session and runs IncentiveCampaignActivationDao, and its real action runs in that DAO's
        // callback. An id that matches no case returns a button with position, depth and press
        // effect set but no sprite or click handler.
        VFButtonBuilder action = new VFButtonBuilder();
		action.NameAndDepth = ShopDepth.ActionButton;
		action.LocalPosition = new VFPosition(118, -28, 0);

        if (dto.IncentiveConversionPointId != 1 || dto.IncentiveConversionPointId != 7) 
		{
			action.SE = ResourceSE.SE_01;
		}

		action.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);

        switch ((Incentivetype.Type)dto.IncentiveConversionPointId)
        {
            // Music stops before the movie and restarts in the movie callback whether playback
            // succeeded or not. On success the session gets ContentsId and ConversionPointId for
            // IncentiveConversionDao. Only a true conversion result shows the completion popup and
            // reloads the campaign list.
            case Incentivetype.Type.MoviePlay:
                action.Sprite = ShopAtlas.ButtonBargainPlay;
                action.OnClick += () =>
                {
                    SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
                    var dao1 = new IncentiveCampaignActivationDao((bool ret) =>
                    {
                        ResourceBGM.BGM01.Stop();

                        MovieHelper.CreateMovieForServer (SrcServer.Incentive, dto.MovieName, false, (bool movieResult) =>
						{
							if (movieResult)
							{
								SessionManager.Shop.ContentsId = dto.ContentsId;
								SessionManager.Shop.ConversionPointId = dto.IncentiveConversionPointId;

								var dao2 = new IncentiveConversionDao((bool result) =>
								{
									if (result)
									{
										ShopPopupBuildHelper.CreateMovieCompletePopup();
										RedrawBargainCornerScrollView();
									}
								});

								dao2.Execute();
							}

                            ResourceBGM.BGM01.Play();

						});
                    });
                    dao1.Execute();
                };
                break;

            // An installed app gets an open button that confirms and then launches the app by its
            // scheme. Otherwise the row gets an install button that confirms and then goes to
            // StoreUrl. Ownership is the value checked when the row was built.
            case Incentivetype.Type.Install:
                if(InstallAppInfoUtil.CheckOwn(dto.AppScheme))
                {
                    action.Sprite = ShopAtlas.ButtonBargainOpen;
                    action.OnClick += () =>
                    {
                        SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
                        var dao = new IncentiveCampaignActivationDao((bool ret) =>
                        {
                            OpenInstallApp(dto.AppScheme);
                        });
                        dao.Execute();
                    };
                }
                else
                {
                    action.Sprite = ShopAtlas.ButtonBargainInstall;
                    action.OnClick += () =>
                    {
                        SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
                        var dao = new IncentiveCampaignActivationDao((bool ret) =>
                        {
                            GotoAppliStore(dto.StoreUrl);
                        });
                        dao.Execute();
                    };
                }
                break;

            // Same open-or-install choice as the Install case, including the check of app
            // ownership at build time.
            case Incentivetype.Type.PrologueRead:
                if (InstallAppInfoUtil.CheckOwn(dto.AppScheme))
                {
                    action.Sprite = ShopAtlas.ButtonBargainOpen;
                    action.OnClick += () =>
                    {
                        SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
                        var dao = new IncentiveCampaignActivationDao((bool ret) =>
                        {
                            OpenInstallApp(dto.AppScheme);
                        });
                        dao.Execute();
                    };
                }
                else
                {
                    action.Sprite = ShopAtlas.ButtonBargainInstall;
                    action.OnClick += () =>
                    {
                        SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
                        var dao = new IncentiveCampaignActivationDao((bool ret) =>
                        {
                            GotoAppliStore(dto.StoreUrl);
                        });
                        dao.Execute();
                    };
                }
                break;

            // Same open-or-install pattern again, with the same sprites and the same calls.
            case Incentivetype.Type.Purchase:
                if (InstallAppInfoUtil.CheckOwn(dto.AppScheme))
                {
                    action.Sprite = ShopAtlas.ButtonBargainOpen;
                    action.OnClick += () =>
                    {
                        SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
                        var dao = new IncentiveCampaignActivationDao((bool ret) =>
                        {
                            OpenInstallApp(dto.AppScheme);
                        });
                        dao.Execute();
                    };
                }
                else
                {
                    action.Sprite = ShopAtlas.ButtonBargainInstall;
                    action.OnClick += () =>
                    {
                        SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
                        var dao = new IncentiveCampaignActivationDao((bool ret) =>
                        {
                            GotoAppliStore(dto.StoreUrl);
                        });
                        dao.Execute();
                    };
                }
                break;

            // The share helper receives the campaign and RedrawBargainCornerScrollView as its
            // callback.
            case Incentivetype.Type.FacebookShare:
                action.Sprite = ShopAtlas.ButtonBargainShare;
                action.OnClick += () =>
                {
                    SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
                    var dao = new IncentiveCampaignActivationDao((bool ret) =>
                    {
                        FacebookShareHelper facebook = new FacebookShareHelper();
                        facebook.Create(dto, RedrawBargainCornerScrollView);
                    });
                    dao.Execute();
                };
                break;

            // This case uses a texture, not an atlas sprite. StoreUrl is passed as the follow
            // target, and the int that comes back is handled by AfterFollowResult with this
            // campaign.
            case Incentivetype.Type.Twitter:
                action.Texture = ShopTexture.TwitterFollow;
                action.OnClick += () =>
                {
                    SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
                    var dao = new IncentiveCampaignActivationDao((bool ret) =>
                    {
                        TwitterBuildHelper.StartFollow(dto.StoreUrl ,(int result) => AfterFollowResult(dto, result));
                    });
                    dao.Execute();
                };
                break;

            // Same stop-music, movie, conversion and redraw flow as MoviePlay.
            case Incentivetype.Type.SpecialMovie:
                action.Sprite = ShopAtlas.ButtonBargainPlay;
                action.OnClick += () =>
                {
                    SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
                    var daoEx = new IncentiveCampaignActivationDao((bool ret) =>
                    {
						ResourceBGM.BGM01.Stop();

                        MovieHelper.CreateMovieForServer (SrcServer.Incentive, dto.MovieName, false, (bool movieResult) =>
                        {
                            if (movieResult)
							{
								SessionManager.Shop.ContentsId = dto.ContentsId;
								SessionManager.Shop.ConversionPointId = dto.IncentiveConversionPointId;

								var dao2 = new IncentiveConversionDao((bool result) =>
								{
									if (result)
									{
										ShopPopupBuildHelper.CreateMovieCompletePopup();
										RedrawBargainCornerScrollView();
									}
								});

								dao2.Execute();
							}

                            ResourceBGM.BGM01.Play();
                        });
                    });
                    daoEx.Execute();
                };
                break;
			// Enabled only while the current placement reports content ready. Unlike the other
			// cases, it writes ContentsId, ConversionPointId and CampaignId to the session
			// straight away and runs no activation or conversion DAO here; it only shows the
			// placement's content.
			case Incentivetype.Type.TapjoyMovie:
				action.Sprite = ShopAtlas.ButtonBargainPlay;
				action.IsEnabled += () => placement.IsContentReady();
				action.OnClick += () =>
				{
					SessionManager.Shop.ContentsId = dto.ContentsId;
					SessionManager.Shop.ConversionPointId = dto.IncentiveConversionPointId;
					SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
					SessionManager.Shop.ContentsId = dto.ContentsId;
					placement.ShowContent();
				};
				break;

        }
        return action;
    }

    /// <summary>
    /// ビルドキャンペーン　インストール後用アクションボタン
    /// </summary>
    /// <returns></returns>
    IVFGameObjectBuilder CreateAfterMovieFinishButton(IncentiveCampaignDto dto)
    {
        // Used for achieved campaigns with id 7. It shows the install sprite and goes straight to
        // the store confirmation for StoreUrl, with no activation or conversion call.
        VFButtonBuilder action = new VFButtonBuilder();
        action.NameAndDepth = ShopDepth.ActionButton;
        action.LocalPosition = new VFPosition(118, -28, 0);
        action.SE = ResourceSE.SE_01;

        action.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);

        action.Sprite = ShopAtlas.ButtonBargainInstall;
        action.OnClick += () =>
        {
            GotoAppliStore(dto.StoreUrl);
        };

        return action;
    }

    /// <summary>
    /// On success, it writes the campaign's ContentsId and ConversionPointId to the session and
    /// reports the conversion. Both a true and a false conversion result reload the campaign list,
    /// after a completion or a failure popup. Every other result only shows a message; an unknown
    /// value such as 4 shows the follow failure message.
    /// </summary>
    void AfterFollowResult(IncentiveCampaignDto dto, int result)
    {
        switch ((FollowResult)result)
        {
            case FollowResult.FollowFailed:
                PopupBuildHelper.CreateCommonOKPopup(Message.FollowFailed);
                break;

            case FollowResult.Success:
                SessionManager.Shop.ContentsId = dto.ContentsId;
                SessionManager.Shop.ConversionPointId = dto.IncentiveConversionPointId;

                var dao = new IncentiveConversionDao((bool conversion_result) =>
                {
                    if (conversion_result)
                    {
                        ShopPopupBuildHelper.CreateFollowCompletePopup(Message.FollowComplete.Message);
                        RedrawBargainCornerScrollView();
                    }
                    else
                    {
                        PopupBuildHelper.CreateCommonOKPopup(Message.FollowFailed);
                        RedrawBargainCornerScrollView();
                    }
                });
                dao.Execute();
                break;

            case FollowResult.NoAccount:
                PopupBuildHelper.CreateCommonOKPopup(Message.NoTwitterAppli);
                break;

            case FollowResult.NoGranted:
                PopupBuildHelper.CreateCommonOKPopup(Message.NoGranted);
                break;
            default:
                PopupBuildHelper.CreateCommonOKPopup(Message.FollowFailed);
                break;
        }
    }

    /// <summary>
    /// Asks for confirmation in a yes/no popup. On yes, it rewrites one substring in the scheme,
    /// opens the result through VLinkPlugin with the site's contents id and stored uid, and then
    /// quits the application. The rewrite works on the parameter captured by the lambda, so it
    /// happens only when the user confirms.
    /// </summary>
    void OpenInstallApp(string url_scheme)
    {
        PopupBuildHelper.CreateCommonYesNoPopup
        (
            CreateOpenInstallAppPopupLabelBuilderList(),
            PopUpAtlas.ButtonPopupYes,
            PopUpAtlas.ButtonPopupNO,
            () =>
                {
                    //ユーザ拡張を置き換える
                    if(url_scheme.Contains("zldk"))
                    {
                        // string.Replace changes every occurrence, so a scheme that contains the
                        // substring twice has both replaced.
                        url_scheme = url_scheme.Replace("zldk", "2ldk");
                    }
                VLinkPlugin.OpenStoreLink (url_scheme, "9", SiteSettings.ContentsId, UserPrefs.DlapUid);
                    UnityEngine.Application.Quit();
                }
        );
    }

    /// <summary>
    /// Static because the label uses only shared message and site settings; it returns a one-item
    /// list for the popup's body.
    /// </summary>
    static IList<IVFGameObjectBuilder> CreateOpenInstallAppPopupLabelBuilderList()
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        list.Add(CreateOpenInstallAppLabel());

        return list;
    }

    /// <summary>
    /// Adds NGUI bold markup in front of the launch confirmation text. The label is 296 by 172, up
    /// to eight lines, in the site colour.
    /// </summary>
    static IVFGameObjectBuilder CreateOpenInstallAppLabel()
    {
        VFLabelBuilder label = new VFLabelBuilder();
        label.NameAndDepth = PopupDepth.Label;
        label.LocalPosition = new VFPosition(0, 40, 0);
        label.Message = new VFMessage("[b]" + Message.BargainAppLaunchConfirm.Message);
        label.Height = 172;
        label.Width = 296;
        label.Font = ResourceFont.MainFont;
        label.FontSize = 20;
        label.MaxLine = 8;
        label.FontColor = SiteSettings.SiteColor.HexToColor();
        return label;
    }

    /// <summary>
    /// Same confirm-then-quit pattern as OpenInstallApp, but it records an analytics event with the
    /// store URL and the user's RegStep before opening the link, and it does not rewrite the URL.
    /// </summary>
    void GotoAppliStore(string store_url)
    {
        PopupBuildHelper.CreateCommonYesNoPopup
        (
            CreateGotoAppliStorePopupLabelBuilderList(),
            PopUpAtlas.ButtonPopupYes,
            PopUpAtlas.ButtonPopupNO,
            () =>
            {
                FiveRocksSettings.TrackEvent(FiveRocksSettings.Category.ToStoreFromBirgain, store_url, SessionManager.UserStatus.RegStep);

                VLinkPlugin.OpenStoreLink(store_url, "9", SiteSettings.ContentsId, UserPrefs.DlapUid);
                UnityEngine.Application.Quit();
            }
        );
    }

    /// <summary>
    /// Static one-item body list for the store confirmation popup, built the same way as the launch
    /// one.
    /// </summary>
    static IList<IVFGameObjectBuilder> CreateGotoAppliStorePopupLabelBuilderList()
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        list.Add(CreateGotoAppliStoreLabel());

        return list;
    }

    /// <summary>
    /// Same layout as the launch label, but with the web site message.
    /// </summary>
    static IVFGameObjectBuilder CreateGotoAppliStoreLabel()
    {
        VFLabelBuilder label = new VFLabelBuilder();
        label.NameAndDepth = PopupDepth.Label;
        label.LocalPosition = new VFPosition(0, 40, 0);
        label.Message = new VFMessage("[b]" + Message.ShowWebSite.Message);
        label.Height = 172;
        label.Width = 296;
        label.Font = ResourceFont.MainFont;
        label.FontSize = 20;
        label.MaxLine = 8;
        label.FontColor = SiteSettings.SiteColor.HexToColor();
        return label;
    }

    /// <summary>
    /// ビルドキャンペーン　終了済みマーク
    /// </summary>
    /// <returns></returns>
    IVFGameObjectBuilder CreateCompleteMaskButton()
    {
        // Centred overlay sprite at 0, 4 with no collider. It is placed over finished campaign
        // rows.
        VFGameObjectBuilder mask = new VFGameObjectBuilder();
        mask.NameAndDepth = ShopDepth.MaskBargainComplete;
        mask.Sprite = ShopAtlas.MaskBargainComplete;
        mask.LocalPosition = new VFPosition(00, 4, 0);
        mask.HasBoxCollider = false;
        return mask;
    }

    /// <summary>
    /// Texture overlay at 51, 32 next to the live store button in id 7 rows, instead of the centred
    /// sprite used for other finished campaigns.
    /// </summary>
    IVFGameObjectBuilder CreateCompleteMaskButtonForMovie()
    {
        VFGameObjectBuilder mask = new VFGameObjectBuilder();
        mask.NameAndDepth = ShopDepth.MaskBargainComplete;
        mask.Texture = ShopTexture.MovieComplete;
        mask.LocalPosition = new VFPosition(51, 32, 0);
        mask.HasBoxCollider = false;
        return mask;
    }

    /// <summary>
    /// ビルドキャンペーン　リフレッシュ
    /// </summary>
    /// <returns></returns>
    public void RedrawBargainCornerScrollView()
    {
        // Destroys the current scroll view and fetches campaigns again with CampaignType 1. It
        // then resets the bargain counter and attaches a new scroll view and bar to the static
        // BargainCornerGameObject, and recreates the placement last. The callback does not check
        // the list, so a null list leaves the rebuilt view empty.
        ShopScrollViewBuildHelper.SetDestroy();
        SessionManager.Shop.CampaignType = 1;
        var dao = new IncentiveCampaignDao((IList<IncentiveCampaignDto> dataList) =>
        {
            IncentiveList = dataList;
            // Without this reset, the rows would continue below the old ones: after three rows the
            // counter is -220, and the new first row would land there.
            CurrentPositionFrameBargain = 170;
            CreateScrollViewBuilder(ShopTabTypes.TabType.Bargain)
                .Create(BargainCornerGameObject);
            ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder(new VFPosition(195, -28, 0))
                .Create(BargainCornerGameObject);
            placement = TJPlacement.CreatePlacement(TapjoySettings.NameOfPlacement);
            if (Tapjoy.IsConnected) {
                placement.RequestContent ();
            }
        });

        dao.Execute();
    }

    /// <summary>
    /// CreateBargainFrame reads the counter while building the frame, and only afterwards does
    /// MoveNextPosition lower it. Reversing the two calls would shift every row down by one step.
    /// </summary>
    IList<IVFGameObjectBuilder> CreateBuilderList(IncentiveCampaignDto dto)
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        
        list.Add(CreateBargainFrame(dto));

        MoveNextPosition();

		return list;
    }
    #endregion

    #region コインショップ追加
    /// <summary>
    /// Sets IsAgeChoiceDone before fetching, so later coin and ticket tab clicks skip the age
    /// popup. The panel is built only for a non-empty list.
    /// </summary>
    public void CreateCoinShop(bool hasTabs)
    {
        HasTabs = hasTabs;
        ShopBaseBuildHelper.Create();
        ShopScene.IsAgeChoiceDone = true;
        var dao = new CoinShopDao((IList<CoinItemDto> dataList) =>
        {
            if (dataList != null && dataList.Count != 0)
            {
                CoinItemList = dataList;
                CreateCoinShopPanelBuilder()
                    .Create(ShopBaseBuildHelper.ShopBaseGameObject);
            }
        });

        dao.Execute();
    }

    IVFPanelBuilder CreateCoinShopPanelBuilder()
    {
        VFPanelBuilder Panel = new VFPanelBuilder();
        Panel.NameAndDepth = PanelDepth.Shop;
        Panel.Children.Add(CreateCoinShopBuilder());
        Panel.IsDestroy = () => IsDestroy;
        Panel.AfterDestroy = () => IsDestroy = false;
        return Panel;
    }

    IVFGameObjectBuilder CreateCoinShopBuilder()
    {
        // Background with the coin tab selected. The campaign tab is added unselected only under
        // the five-tab condition, and the scroll bar uses the helper's default position.
        VFGameObjectBuilder back = new VFGameObjectBuilder();
        back.NameAndDepth = ShopDepth.ShopBackGround;
        back.Texture = ShopTexture.ShopBackground;
        back.LocalPosition = new VFPosition(0, -13, 0);
        back.IsDestroy = () => IsDestroy;
        back.HasBoxCollider = false;

        if (HasTabs)
        {
            back.Children.Add(CreateTicketShopTab(false));
            back.Children.Add(CreateCoinShopTab(true));
            back.Children.Add(CreateMotedoShopTab(false));
            back.Children.Add(CreateStoryShopTab(false));

            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
            {
                back.Children.Add(CreateBirgainCornerTab(false));
            }

            back.Children.Add(CreateShopBackgroundTabPlate());
        }

        back.Children.Add(CreateScrollViewBuilder(ShopTabTypes.TabType.Coin));
        back.Children.Add(ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder());

        return back;
    }

    /// <summary>
    /// The five-tab layout puts this tab at x -79 and the four-tab layout at -51; selected tabs sit
    /// at y 351 and unselected ones at 329. Only an unselected tab gets a sound and a click. The
    /// click marks this screen for destruction and then either shows the age choice with the coin
    /// category or opens the coin shop directly.
    /// </summary>
    IVFGameObjectBuilder CreateCoinShopTab(bool isTabOn)
    {
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = ShopDepth.TabShop;

        if (isTabOn)
        {
            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
            {
                button.Sprite = ShopAtlas.TabCoinShopOn;
                button.LocalPosition = new VFPosition(-79, 351, 0);
            }
            else
            {
                button.Sprite = ShopAtlas.Tab4CoinShopOn;
                button.LocalPosition = new VFPosition(-51, 351, 0);
            }
        }
        else
        {
            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
            {
                button.Sprite = ShopAtlas.TabCoinShopOff;
                button.LocalPosition = new VFPosition(-79, 329, 0);
            }
            else
            {
                button.Sprite = ShopAtlas.Tab4CoinShopOff;
                button.LocalPosition = new VFPosition(-51, 329, 0);
            }
            button.SE = ResourceSE.SE_01;
            button.OnClick += () =>
            {
                IsDestroy = true;
                var coinShop = new ShopBuildHelper();

                if (!ShopScene.IsAgeChoiceDone)
                {
                    // Only in the age choice branch is the shared shop base also marked for
                    // destruction.
                    ShopBaseBuildHelper.IsBaseDestroy = true;
                    coinShop.CreateAgeChoice(true, (int)ShopCategory.Type.Coin);
                }
                else
                {
                    coinShop.CreateCoinShop(true);
                }
            };
        }

        return button;
    }

    /// <summary>
    /// Builds one row per coin item in list order, each 170 below the last, starting from the
    /// counter's current value.
    /// </summary>
    IList<IVFGameObjectBuilder> CreateCoinIcons()
    {
        var list = new List<IVFGameObjectBuilder>();
        foreach (var coin in CoinItemList)
        {
            list.AddRange(CreateBuilderList(coin));
        }
        return list;
    }

    /// <summary>
    /// Icon texture at -117, 2 on the left of the row, with no collider.
    /// </summary>
    IVFGameObjectBuilder CreateCoinIcon(IVFTexture icon)
    {
        VFGameObjectBuilder coin = new VFGameObjectBuilder();
        coin.NameAndDepth = ShopDepth.Icon;
        coin.Texture = icon;
        coin.LocalPosition = new VFPosition(-117, 2, 0);
        coin.HasBoxCollider = false;
        return coin;
    }

    /// <summary>
    /// Bold rate name in the site colour at the top right of the row.
    /// </summary>
    IVFGameObjectBuilder CreateCoinNumberLabel(string coin)
    {
        VFLabelBuilder text = new VFLabelBuilder();
        text.NameAndDepth = ShopDepth.CoinNumber;
        text.Height = 50;
        text.Width = 300;
        text.Message = StringUtil.AddBoldTags(new VFMessage(coin));
        text.Font = ResourceFont.MainFont;
        text.FontSize = 21;
        text.Alignment = NGUIText.Alignment.Left;
        text.FontColor = SiteSettings.SiteColor.HexToColor();
        text.LocalPosition = new VFPosition(105, 51, 0);
        return text;
    }

    /// <summary>
    /// Caption is a format string; a Caption of "{0} coins" with CoinNumber 500 gives "500 coins".
    /// </summary>
    IVFGameObjectBuilder CreateCoinCaptionLabel(int coin, string text)
    {
        VFLabelBuilder caption = new VFLabelBuilder();
        caption.NameAndDepth = ShopDepth.Text;
        caption.Height = 50;
        caption.Width = 230;
        caption.Message = new VFMessage(string.Format(text, coin));
        caption.Font = ResourceFont.MainFont;
        caption.FontSize = 16;
        caption.Alignment = NGUIText.Alignment.Left;
        caption.LocalPosition = new VFPosition(69, 16, 0);
        caption.MaxLine = 2;
        return caption;
    }

    /// <summary>
    /// Yen tag sprite at -2, -40 with the price label as its child.
    /// </summary>
    IVFGameObjectBuilder CreateCoinPriceTag(int price)
    {
        VFGameObjectBuilder tag = new VFGameObjectBuilder();
        tag.NameAndDepth = ShopDepth.PriceTag;
        tag.Sprite = ShopAtlas.PriceTagYen;
        tag.LocalPosition = new VFPosition(-2, -40, 0);
        tag.HasBoxCollider = false;
        tag.Children.Add(CreateCoinPriceLabel(price));
        return tag;
    }

    /// <summary>
    /// Right-aligned black price text at -22, 0 inside its tag.
    /// </summary>
    IVFGameObjectBuilder CreateCoinPriceLabel(int price)
    {
        VFLabelBuilder text = new VFLabelBuilder();
        text.NameAndDepth = ShopDepth.PriceLabel;
        text.Message = new VFMessage(price.FormatNumber());
        text.Font = ResourceFont.MainFont;
        text.Alignment = NGUIText.Alignment.Right;
        text.FontSize = 18;
        text.FontColor = Color.black;
        text.LocalPosition = new VFPosition(-22, 0, 0);
        return text;
    }

    /// <summary>
    /// A product that is not purchasable gets no collider, so the button takes no taps. A tap
    /// checks reachability first, then the coin cap, and then starts the store purchase, with the
    /// loading indicator shown until the result comes back.
    /// </summary>
    IVFGameObjectBuilder CreateCoinBuyButton(CoinItemDto dto)
    {
        VFButtonBuilder buy_button = new VFButtonBuilder();
        buy_button.NameAndDepth = ShopDepth.Buy;
        buy_button.Sprite = ShopAtlas.Buy;
		buy_button.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
        buy_button.LocalPosition = new VFPosition(115, -35, 0);
        buy_button.SE = ResourceSE.SE_01;

        if (!dto.IsPurchase)
        {
            buy_button.HasBoxCollider = false;
        }

        buy_button.OnClick += delegate ()
        {
            // Only NotReachable is rejected; any kind of connection continues to the cap check.
            NetworkReachability network = Application.internetReachability;
            switch (network)
            {
                case NetworkReachability.NotReachable:
                    PopupBuildHelper.CreateCommonOKPopup(Message.NetworkMissed);
                    return;
            }
            
            // Cap check: with 900 coins, a 200 coin product and a limit of 1000, the total of 1100
            // is over the limit and only the popup appears. A total exactly at the limit is
            // allowed.
            if (SessionManager.UserStatus.CoinCount + dto.CoinNumber > SessionManager.Shop.CoinLimit)
            {
                IVFMessage m = new VFMessage(string.Format(Message.PurchaseCoinLimitOver.Message, new object[0]));
                PopupBuildHelper.CreateCommonOKPopup(m);
            }
            else
            {
                VFLoadingIndicator.Show();

                PurchaseHelper.Create(dto.ProductId, delegate (VFJsonDictionary dic)
                {
                    VFLoadingIndicator.Hide();
                    // A null response hides the indicator, writes a log line and returns without
                    // any message to the user.
                    if (dic == null)
                    {
                        Debug.Log("dic is null.");
                        return;
                    }

                    // Shared response data is checked with a Retry and a Finish that do nothing
                    // and a FinishAndMove that moves to the given scene.
                    var async_task = new VFAsyncTaskOperation();

                    async_task.Retry = () => { };
                    async_task.Finish = () => { };
                    async_task.FinishAndMove = (IVFScene scene) => scene.Move();
                    DaoHelper.CheckCommonData(dic, async_task);

                    // The result string decides success. The error code is read in every case but
                    // used only on failure.
                    string result = dic.GetString(Key.result);
                    int error_code = dic.GetInt(Key.ERROR_CODE);
                    if (VFStringUtil.ToBool(result))
                    {
                        // On success the header is refreshed and the purchase is reported to
                        // analytics with the product id and price.
                        HeaderBuildHelper.Update();

						if (FiveRocksSettings.IsFiveRocks) {
							FiveRocksSettings.Purchase(dto.ProductId, dto.Price);
						}

						//半角数字のみの文字列
                        AdjustSettings.AdjustPurchaseSend(dto.AnalyticsToken, dto.Price.ToString());

                        //初回購入のイベント
                        AdjustSettings.TrackEventFirstPurchase();

                        // The completion popup's callback marks the whole shop base for
                        // destruction, not only this panel.
                        ShopPopupBuildHelper.CreateCoinPurchaseCompletePopup(() => ShopBaseBuildHelper.IsBaseDestroy = true);
                    }
                    else
                    {
                        // Codes 200 and 1003 share one message, and 1002 shares the default. Any
                        // unlisted code shows the generic coin failure message.
                        switch (error_code)
                        {
                            //クライアント不正購入
                            case 200:
                            case 1003:
                                PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseClientInvalid);
                                break;

                            //ユーザキャンセル
                            case 1004:
                                PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseUserCancel);
                                break;

                            //サーバレジート不正・システム側からの返答無し
                            case 1005:
                                ShopPopupBuildHelper.CreatePurchaseInvalidPopup();
                                break;

                            //レシートは有効だが決済時エラー
                            case 1006:
                                PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseCoinPaymentNotAllowed);
                                break;

                            //購入成功相当 Web側から応答を受信しなかった場合
                            case 1007:
                                PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseCoinUnresponseWeb);
                                break;

                            //通信エラー
                            case 1001:
                                PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseCoinNetworkError);
                                break;

                            //その他の購入失敗
                            case 1002:
                            default:
                                PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseCoinFailed);
                                break;
                        }
                    }
                });
            }
        };
        return buy_button;
    }

    /// <summary>
    /// Same frame-then-move order as the other overloads, using the coin frame.
    /// </summary>
    IList<IVFGameObjectBuilder> CreateBuilderList(CoinItemDto coin)
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        
        list.Add(CreateCoinFrame(coin));
        MoveNextPosition();

        return list;
    }
    #endregion

    #region モテド交換所追加
    /// <summary>
    /// The event motedo list is fetched only when an event is open and the event sub-tab is
    /// selected; otherwise the normal list is fetched. Either way the panel is built only for a
    /// non-empty list. IsEventMotedoTabSelect stays in the session across rebuilds.
    /// </summary>
    public void CreateMotedoShop(bool hasTabs)
    {
        HasTabs = hasTabs;
        ShopBaseBuildHelper.Create();

        if (SessionManager.Event.IsEventOpen && SessionManager.Shop.IsEventMotedoTabSelect)
        {
            var eventMotedoDao = new EventMotedoShopDao((IList<MotedoShopDto> dataList) =>
            {
                if (dataList != null && dataList.Count != 0)
                {
                    MotedoList = dataList;
                    CreateMotedoShopPanelBuilder()
                        .Create(ShopBaseBuildHelper.ShopBaseGameObject);
                }
            });
            eventMotedoDao.Execute();
        }
        else
        {
            var dao = new MotedoShopDao((IList<MotedoShopDto> dataList) =>
            {
                if (dataList != null && dataList.Count != 0)
                {
                    MotedoList = dataList;
                    CreateMotedoShopPanelBuilder()
                        .Create(ShopBaseBuildHelper.ShopBaseGameObject);
                }
            });
            dao.Execute();
        }
    }

    IVFPanelBuilder CreateMotedoShopPanelBuilder()
    {
        VFPanelBuilder Panel = new VFPanelBuilder();
        Panel.NameAndDepth = PanelDepth.Shop;
        Panel.Children.Add(CreateMotedoShopBuilder());
        Panel.IsDestroy = () => IsDestroy;
        Panel.AfterDestroy = () => IsDestroy = false;
        return Panel;
    }

    /// <summary>
    /// While an event is open, two sub-tabs at y 268 choose between the normal and the event list,
    /// and the session flag decides which one looks selected. The short background here and the 519
    /// high scroll view both apply whenever an event is open.
    /// </summary>
    IVFGameObjectBuilder CreateMotedoShopBuilder()
    {
        VFGameObjectBuilder back = new VFGameObjectBuilder();
        back.NameAndDepth = ShopDepth.ShopBackGround;
        if (SessionManager.Event.IsEventOpen)
        {
            back.Texture = ShopTexture.ScrollShortBackground;
        }
        else
        {
            back.Texture = ShopTexture.ShopBackground;
        }

        back.LocalPosition = new VFPosition(0, -13, 0);
        back.IsDestroy = () => IsDestroy;
        back.HasBoxCollider = false;

        if (HasTabs)
        {
            back.Children.Add(CreateTicketShopTab(false));
            back.Children.Add(CreateCoinShopTab(false));
            back.Children.Add(CreateMotedoShopTab(true));
            back.Children.Add(CreateStoryShopTab(false));

            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
            {
                back.Children.Add(CreateBirgainCornerTab(false));
            }

            back.Children.Add(CreateShopBackgroundTabPlate());
        }

        if (SessionManager.Event.IsEventOpen)
        {
            if (SessionManager.Shop.IsEventMotedoTabSelect)
            {
                back.Children.Add(CreateEventMotedoTabMotedo(false));
                back.Children.Add(CreateEventMotedoTabEventMotedo(true));
            }
            else
            {
                back.Children.Add(CreateEventMotedoTabMotedo(true));
                back.Children.Add(CreateEventMotedoTabEventMotedo(false));
            }
        }

        back.Children.Add(CreateScrollViewBuilder(ShopTabTypes.TabType.Motedo));
        back.Children.Add(ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder(new VFPosition(195, -28, 0)));
        return back;
    }

    /// <summary>
    /// This tab sits at x 3 in the five-tab layout and at 51 in the four-tab one. Its click passes
    /// this instance's HasTabs to the new screen, whereas the other tabs pass true.
    /// </summary>
    IVFGameObjectBuilder CreateMotedoShopTab(bool isTabOn)
    {
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = ShopDepth.TabMotedo;

        if (isTabOn)
        {
            if(!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
            {
                button.Sprite = ShopAtlas.TabMotedoShopOn;
                button.LocalPosition = new VFPosition(3, 351, 0);
            }
            else
            {
                button.Sprite = ShopAtlas.Tab4MotedoShopOn;
                button.LocalPosition = new VFPosition(51, 351, 0);
            }
        }
        else
        {
            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
            {
                button.Sprite = ShopAtlas.TabMotedoShopOff;
                button.LocalPosition = new VFPosition(3, 329, 0);
            }
            else
            {
                button.Sprite = ShopAtlas.Tab4MotedoShopOff;
                button.LocalPosition = new VFPosition(51, 329, 0);
            }
            button.SE = ResourceSE.SE_01;
            button.OnClick += () =>
            {
                IsDestroy = true;
                var coinShop = new ShopBuildHelper();
                coinShop.CreateMotedoShop(HasTabs);
            };
        }
        return button;
    }

    /// <summary>
    /// Builds one row per motedo rate in list order, stacked 170 apart.
    /// </summary>
    IList<IVFGameObjectBuilder> CreateMotedoIcons()
    {
        var list = new List<IVFGameObjectBuilder>();
        foreach (var motedo in MotedoList)
        {
            list.AddRange(CreateBuilderList(motedo));
        }
        return list;
    }

    /// <summary>
    /// Icon texture at -117, 2 with no collider, as in the coin and ticket rows.
    /// </summary>
    IVFGameObjectBuilder CreateMotedoIcon(IVFTexture icon)
    {
        VFGameObjectBuilder motedo = new VFGameObjectBuilder();
        motedo.NameAndDepth = ShopDepth.Icon;
        motedo.Texture = icon;
        motedo.LocalPosition = new VFPosition(-117, 2, 0);
        motedo.HasBoxCollider = false;
        return motedo;
    }

    /// <summary>
    /// Bold name in the site colour at the top right of the row.
    /// </summary>
    IVFGameObjectBuilder CreateMotedoNumberLabel(string motedoName)
    {
        VFLabelBuilder text = new VFLabelBuilder();
        text.NameAndDepth = ShopDepth.CoinNumber;
        text.Height = 50;
        text.Width = 300;
        text.Message = StringUtil.AddBoldTags(new VFMessage(motedoName));
        text.Font = ResourceFont.MainFont;
        text.FontSize = 21;
        text.Alignment = NGUIText.Alignment.Left;
        text.FontColor = SiteSettings.SiteColor.HexToColor();
        text.LocalPosition = new VFPosition(105, 51, 0);
        return text;
    }

    /// <summary>
    /// Caption text used as given, at most two lines; unlike the coin and ticket captions, it is
    /// not formatted.
    /// </summary>
    IVFGameObjectBuilder CreateMotedoCaptionLabel(string caption)
    {
        VFLabelBuilder text = new VFLabelBuilder();
        text.NameAndDepth = ShopDepth.Text;
        text.Height = 50;
        text.Width = 230;
        text.Message = new VFMessage(caption);
        text.Font = ResourceFont.MainFont;
        text.FontSize = 16;
        text.Alignment = NGUIText.Alignment.Left;
        text.LocalPosition = new VFPosition(69, 16, 0);
        text.MaxLine = 2;
        return text;
    }

    /// <summary>
    /// Coin tag sprite, since the row's cost is in coins.
    /// </summary>
    IVFGameObjectBuilder CreateMotedoPriceTag(int price)
    {
        VFGameObjectBuilder tag = new VFGameObjectBuilder();
        tag.NameAndDepth = ShopDepth.PriceTag;
        tag.Sprite = ShopAtlas.PriceTagCoin;
        tag.LocalPosition = new VFPosition(-2, -40, 0);
        tag.HasBoxCollider = false;
        tag.Children.Add(CreateMotedoPriceLabel(price));
        return tag;
    }

    /// <summary>
    /// Right-aligned black cost text inside the coin tag.
    /// </summary>
    IVFGameObjectBuilder CreateMotedoPriceLabel(int price)
    {
        VFLabelBuilder text = new VFLabelBuilder();
        text.NameAndDepth = ShopDepth.PriceLabel;
        text.Message = new VFMessage(price.FormatNumber());
        text.Font = ResourceFont.MainFont;
        text.Alignment = NGUIText.Alignment.Right;
        text.FontSize = 18;
        text.FontColor = Color.black;
        text.LocalPosition = new VFPosition(-22, 0, 0);
        return text;
    }

    /// <summary>
    /// Unlike the coin and ticket buttons, availability is bound to IsEnabled from IsPurchase
    /// instead of removing the collider. A tap compares the coin balance with CoinNumber. With 50
    /// coins and a cost of 80 it shows the shortage alert, whose button leads to the coin shop, or
    /// to the age choice if that is not done. With exactly 80 coins it goes on to confirmation.
    /// </summary>
    IVFGameObjectBuilder CreateMotedoBuyButton(MotedoShopDto dto)
    {
        VFButtonBuilder action = new VFButtonBuilder();
        action.NameAndDepth = ShopDepth.Buy;
        action.Sprite = ShopAtlas.Change;
        action.LocalPosition = new VFPosition(115, -35, 0);
        action.SE = ResourceSE.SE_01;
        action.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
        action.IsEnabled += () => dto.IsPurchase;

        action.OnClick += delegate ()
        {
            if (SessionManager.UserStatus.CoinCount < dto.CoinNumber)
            {
                ShopPopupBuildHelper.CreateAlertPopup(
                    Message.CoinShortage,
                    new VFMessage(string.Format(Message.RequireAndNowCoin.Message, dto.CoinNumber.FormatNumber(), SessionManager.UserStatus.CoinCount.FormatNumber())),
                    ShopAtlas.PopupButtonGoCoinShop,
                    () =>
                    {
                        IsDestroy = true;
                        ShopBuildHelper SBHObj = new ShopBuildHelper();
                        if (!ShopScene.IsAgeChoiceDone)
                        {
                            ShopBaseBuildHelper.IsBaseDestroy = true;
                            SBHObj.CreateAgeChoice(HasTabs, (int)ShopCategory.Type.Coin);
                        }
                        else
                        {
                            SBHObj.CreateCoinShop(HasTabs);
                        }
                    }
                );
            }
            else
            {
                // チェック：イベント期間中で、「モテド交換」タブが選択されているか
                if (SessionManager.Event.IsEventOpen && SessionManager.Shop.IsEventMotedoTabSelect)
                {
                    // The event rate id goes into the session before the confirmation popup opens.
                    // RedrawMotedoShop is passed as the popup's callback.
                    SessionManager.Shop.EventMotedoRateId = dto.MotedoRateId;
                    ShopPopupBuildHelper.CreateEventMotedoExchangeComfirmPopup(
                            dto.CoinNumber,
                            dto.MotedoNumber,
                            SessionManager.UserStatus.CoinCount,
                            RedrawMotedoShop
                    );
                }
                else
                {
                    // A normal exchange stores MotedoRateId and passes no redraw callback to its
                    // popup.
                    SessionManager.Shop.MotedoRateId = dto.MotedoRateId;
                    ShopPopupBuildHelper.CreateMotedoExchangeComfirmPopup(dto.CoinNumber, dto.MotedoNumber, SessionManager.UserStatus.CoinCount);
                }
            }
        };

        return action;
    }

    /// <summary>
    /// Both event sub-tabs stay clickable even when selected. A click sets the session flag and
    /// rebuilds the motedo screen on a new instance, which then fetches the list that matches the
    /// flag.
    /// </summary>
    IVFGameObjectBuilder CreateEventMotedoTabMotedo(bool isTabOn)
    {
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = ShopDepth.ShopHeader;

        if (isTabOn)
        {
            button.Sprite = ShopAtlas.EventMotedoTabMotedoOn;
        }
        else
        {
            button.Sprite = ShopAtlas.EventMotedoTabMotedoOff;
        }
        button.LocalPosition = new VFPosition(-80, 268, 0);
        button.SE = ResourceSE.SE_01;
        button.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
        button.OnClick += () =>
        {
            SessionManager.Shop.IsEventMotedoTabSelect = false;
            IsDestroy = true;
            var coinShop = new ShopBuildHelper();
            coinShop.CreateMotedoShop(HasTabs);
        };
        return button;
    }

    /// <summary>
    /// Same as the motedo sub-tab, but it sets the flag to true and sits at x 87.
    /// </summary>
    IVFGameObjectBuilder CreateEventMotedoTabEventMotedo(bool isTabOn)
    {
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = ShopDepth.ShopHeader;

        if (isTabOn)
        {
            button.Sprite = ShopAtlas.EventMotedoTabEveMotedoOn;
        }
        else
        {
            button.Sprite = ShopAtlas.EventMotedoTabEveMotedoOff;
        }
        button.LocalPosition = new VFPosition(87, 268, 0);
        button.SE = ResourceSE.SE_01;
        button.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
        button.OnClick += () =>
        {
            SessionManager.Shop.IsEventMotedoTabSelect = true;
            IsDestroy = true;
            var coinShop = new ShopBuildHelper();
            coinShop.CreateMotedoShop(HasTabs);
        };
        return button;
    }

    /// <summary>
    /// Rebuilds the whole motedo screen, tab row included, rather than only the scroll view, and
    /// keeps this instance's HasTabs.
    /// </summary>
    public void RedrawMotedoShop()
    {
        IsDestroy = true;
        var coinShop = new ShopBuildHelper();
        coinShop.CreateMotedoShop(HasTabs);
    }

    IList<IVFGameObjectBuilder> CreateBuilderList(MotedoShopDto motedo)
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        
        list.Add(CreateMotedoFrame(motedo));
        MoveNextPosition();

        return list;
    }
    #endregion

    #region ストーリー追加
    /// <summary>
    /// Unlike the other shops, the story panel is built even when the episode list is null or
    /// empty; the title list then stays null. CreateStoryShopPanelBuilder creates its own panel, so
    /// its return value is not needed here.
    /// </summary>
    public void CreateStoryShop(bool hasTabs)
    {
        HasTabs = hasTabs;
        ShopBaseBuildHelper.Create();

        var dao = new StoryEpisodeListDao((IList<StoryShopEpisodeDto> dataList) =>
        {
            if (dataList != null && dataList.Count != 0)
            {
                StoryEpisodeTitleList = dataList;
            }
            CreateStoryShopPanelBuilder();
        });

        dao.Execute();
    }

    #region 構築用メソッド
    /// <summary>
    /// Creates the panel under the shop base as well as returning the builder. Its children are the
    /// tabbed background with the story scroll view and select button, the drum panel, and the
    /// bottom mask panel.
    /// </summary>
    IVFPanelBuilder CreateStoryShopPanelBuilder()
    {
        VFPanelBuilder Panel = new VFPanelBuilder();
        Panel.NameAndDepth = PanelDepth.Shop;
        Panel.IsDestroy = () => IsDestroy;
        Panel.AfterDestroy = () => IsDestroy = false;
        Panel.Children.Add(CreateStoryShopBuilder());

        Panel.Children.Add(CreateStoryShopDrumPanelBuilder());
        Panel.Children.Add(CreateStoryShopDrumMaskPanelBuilder());

        Panel.Create(ShopBaseBuildHelper.ShopBaseGameObject);

        return Panel;
    }

    /// <summary>
    /// angle, progress, destX, destY and totalMoveY are locals captured by the Update and
    /// UpdatePosition lambdas, so they keep their values from frame to frame for this panel. Before
    /// the first update totalMoveY is 0, so the panel sits at y 0.
    /// </summary>
    IVFPanelBuilder CreateStoryShopDrumPanelBuilder()
    {
        float angle = 90.0f;
        float progress = 1.0f;
        float destX = 0.0f;
        float destY = 0.0f;
        float totalMoveY = 0.0f;

        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.ShopDrumScrollBase;

        List<IVFMessage> messages = new List<IVFMessage>();

        // Each episode name becomes one drum line, in list order, so the drum index matches the
        // list index.
        if (StoryEpisodeTitleList != null)
        {
            foreach (var dto in StoryEpisodeTitleList)
            {
                messages.Add(new VFMessage(dto.Name));
            }
        }
        else
        {
            // Without titles, the drum gets this single fixed line, and no OK button is added
            // below.
            messages.Add(new VFMessage("購入できるストーリーがありません"));
        }
        panel.Children.Add(CreateStoryShopDrumBuilder());
        panel.Children.Add(ShopDrumScrollBuildHelper.Create(messages, new VFPosition(0, -137, 0), DrumSelected));

        if (StoryEpisodeTitleList != null)
        {
            panel.Children.Add(CreateStoryShopDrumOKButtonBuilder());
        }

        panel.IsDestroy = () => IsDestroy;

        // Creating the panel puts the static state into SlideInStart, so the drum slides in as
        // soon as the story screen appears.
        panel.AddSetting += (GameObject gameObject) =>
            {
                AnimeStatus = DrumPanelAnimeStatus.SlideInStart;
            };

        panel.Update += () =>
        {
            switch (AnimeStatus)
            {
                case DrumPanelAnimeStatus.SlideInStart:
                    // Starts the slide fully lowered: 500 below its place, with angle 90 and
                    // progress 1.
                    totalMoveY = 500.0f;
                    angle = 90.0f;
                    progress = 1.0f;
                    AnimeStatus = DrumPanelAnimeStatus.SlideIn;
                    break;

                case DrumPanelAnimeStatus.SlideIn:
                    // Each frame lowers the angle by 3, so the slide lasts 30 frames. After 10
                    // frames the angle is 60, progress is sin 60 ≈ 0.866 and y is about -433,
                    // easing towards 0.
                    angle -= 3.0f;
                    progress = Mathf.Sin(angle * Mathf.Deg2Rad);
                    if (angle <= 0)
                    {
                        AnimeStatus = DrumPanelAnimeStatus.IdleVisible;
                    }
                    break;

                case DrumPanelAnimeStatus.SlideOutStart:
                    // Starts the slide-out from the shown pose. totalMoveY keeps the 500 set when
                    // the drum slid in.
                    angle = 0.0f;
                    progress = 0.0f;
                    AnimeStatus = DrumPanelAnimeStatus.SlideOut;
                    break;

                case DrumPanelAnimeStatus.SlideOut:
                    // The angle rises by 3 per frame from 0 to 90, so the drum moves from 0 down
                    // to -500 over 30 frames and then waits hidden.
                    angle += 3.0f;
                    progress = Mathf.Sin(angle * Mathf.Deg2Rad);
                    if (angle >= 90) 
                    {
                        AnimeStatus = DrumPanelAnimeStatus.IdleInvisible;
                    }
                    break;
            }
        };

        // y = destY - totalMoveY × progress; with progress 0.5 the drum sits 250 below its place.
        panel.UpdatePosition += () => new VFPosition(destX, destY - (totalMoveY * progress), 0);

        return panel;
    }

    /// <summary>
    /// Separate panel holding the bottom mask, at its own depth above the drum scroll.
    /// </summary>
    IVFPanelBuilder CreateStoryShopDrumMaskPanelBuilder()
    {
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.ShopDrumScrollMask;
        panel.Children.Add(CreateStoryShopDrumBottomMaskBuilder());
        panel.IsDestroy = () => IsDestroy;
        panel.AfterDestroy = () => IsDestroy = false;
        return panel;
    }

    /// <summary>
    /// Records the created object in the static StoryShopGameObject so that detail reloads can
    /// attach to it.
    /// </summary>
    IVFGameObjectBuilder CreateStoryShopBuilder()
    {
        VFGameObjectBuilder back = new VFGameObjectBuilder();
        back.NameAndDepth = ShopDepth.ShopBackGround;
        back.Texture = ShopTexture.ShopBackground;
        back.LocalPosition = new VFPosition(0, -13, 0);
        back.IsDestroy = () => IsDestroy;
        back.AddSetting += (GameObject obj) => StoryShopGameObject = obj;
        back.HasBoxCollider = false;

        if (HasTabs)
        {
            back.Children.Add(CreateTicketShopTab(false));
            back.Children.Add(CreateCoinShopTab(false));
            back.Children.Add(CreateMotedoShopTab(false));
            back.Children.Add(CreateStoryShopTab(true));

            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
            {
                back.Children.Add(CreateBirgainCornerTab(false));
            }

            back.Children.Add(CreateShopBackgroundTabPlate());
        }

        back.Children.Add(CreateScrollViewBuilder(ShopTabTypes.TabType.Story));
        back.Children.Add(ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder());
        // The select button is added last and can bring the drum back once it has slid out.
        back.Children.Add(CreateStoryShopSelectStoryBuilder());

        return back;
    }

    /// <summary>
    /// This tab sits at x 85 in the five-tab layout and at 153 in the four-tab one. Its click opens
    /// a new story shop with tabs.
    /// </summary>
    IVFGameObjectBuilder CreateStoryShopTab(bool isTabOn)
    {
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = ShopDepth.TabStory;

        if (isTabOn)
        {
            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
            {
                button.Sprite = ShopAtlas.TabStoryShopOn;
                button.LocalPosition = new VFPosition(85, 351, 0);
            }
            else
            {
                button.Sprite = ShopAtlas.Tab4StoryShopOn;
                button.LocalPosition = new VFPosition(153, 351, 0);
            }
        }
        else
        {
            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
            {
                button.Sprite = ShopAtlas.TabStoryShopOff;
                button.LocalPosition = new VFPosition(85, 329, 0);
            }
            else
            {
                button.Sprite = ShopAtlas.Tab4StoryShopOff;
                button.LocalPosition = new VFPosition(153, 329, 0);
            }
            button.SE = ResourceSE.SE_01;
            button.OnClick += () =>
            {
                IsDestroy = true;
                var coinShop = new ShopBuildHelper();
                coinShop.CreateStoryShop(true);
            };
        }
        return button;
    }

    /// <summary>
    /// Builds one row per episode detail in list order, stacked 170 apart from the current counter.
    /// </summary>
    IList<IVFGameObjectBuilder> CreateStoryIcons()
    {
            var list = new List<IVFGameObjectBuilder>();
            foreach (var storyDto in StoryDetailList)
            {
                list.AddRange(CreateBuilderList(storyDto));
            }
            return list;
    }

    IVFGameObjectBuilder CreateStoryIcon(IVFTexture icon)
    {
        VFGameObjectBuilder coin = new VFGameObjectBuilder();
        coin.NameAndDepth = ShopDepth.Icon;
        coin.Texture = icon;
        coin.LocalPosition = new VFPosition(-117, 2, 0);
        coin.HasBoxCollider = false;
        return coin;
    }

    IVFGameObjectBuilder CreateStoryTitleLabel(string caption)
    {
        VFLabelBuilder text = new VFLabelBuilder();
        text.NameAndDepth = ShopDepth.CoinNumber;
        text.Height = 50;
        text.Width = 300;
        text.Message = StringUtil.AddBoldTags(new VFMessage(caption));
        text.Font = ResourceFont.MainFont;
        text.FontSize = 21;
        text.Alignment = NGUIText.Alignment.Left;
        text.FontColor = SiteSettings.SiteColor.HexToColor();
        text.LocalPosition = new VFPosition(105, 51, 0);
        return text;
    }

    IVFGameObjectBuilder CreateStoryCaptionLabel(string comment)
    {
        VFLabelBuilder caption = new VFLabelBuilder();
        caption.NameAndDepth = ShopDepth.Text;
        caption.Height = 50;
        caption.Width = 230;
        caption.Message = new VFMessage(comment);
        caption.Font = ResourceFont.MainFont;
        caption.FontSize = 16;
        caption.Alignment = NGUIText.Alignment.Left;
        caption.LocalPosition = new VFPosition(69, 16, 0);
        caption.MaxLine = 2;
        return caption;
    }

    IVFGameObjectBuilder CreateStoryPriceTag(int price)
    {
        VFGameObjectBuilder tag = new VFGameObjectBuilder();
        tag.NameAndDepth = ShopDepth.PriceTag;
        tag.Sprite = ShopAtlas.PriceTagCoin;
        tag.LocalPosition = new VFPosition(-2, -40, 0);
        tag.HasBoxCollider = false;
        tag.Children.Add(CreateStoryPriceLabel(price));
        return tag;
    }

    IVFGameObjectBuilder CreateStoryPriceLabel(int price)
    {
        VFLabelBuilder text = new VFLabelBuilder();
        text.NameAndDepth = ShopDepth.PriceLabel;
        text.Message = new VFMessage(price.FormatNumber());
        text.Font = ResourceFont.MainFont;
        text.Alignment = NGUIText.Alignment.Right;
        text.FontSize = 18;
        text.FontColor = Color.black;
        text.LocalPosition = new VFPosition(-22, 0, 0);
        return text;
    }

    /// <summary>
    /// A purchased or cleared episode loses its collider, so its row takes no taps. Otherwise a tap
    /// checks the coin balance and then opens an exchange confirmation with an action that reloads
    /// the details.
    /// </summary>
    IVFGameObjectBuilder CreateStoryPurchaseButton(StoryShopEpisodeDetailDto dto)
    {
        VFButtonBuilder action = new VFButtonBuilder();
        action.NameAndDepth = ShopDepth.Buy;
        action.Sprite = ShopAtlas.Change;
        action.LocalPosition = new VFPosition(115, -35, 0);
        action.SE = ResourceSE.SE_01;
        action.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);

        if (dto.IsPurchasedOrCleared)
        {
            action.HasBoxCollider = false;
        }

        action.OnClick += () =>
        {
            // 交換に必要な金額と保持している金額を比較 
            if (SessionManager.UserStatus.CoinCount < dto.CoinCount)
            {
                // The amounts are passed here as raw ints, while the motedo alert formats them
                // with FormatNumber.
                ShopPopupBuildHelper.CreateAlertPopup(
                    Message.CoinShortage,
                    new VFMessage(string.Format(Message.RequireAndNowCoin.Message, dto.CoinCount, SessionManager.UserStatus.CoinCount)),
                     ShopAtlas.PopupButtonGoCoinShop, () =>
                     {
                         IsDestroy = true;
                         ShopBuildHelper SBHObj = new ShopBuildHelper();
                         if (!ShopScene.IsAgeChoiceDone)
                         {
                             ShopBaseBuildHelper.IsBaseDestroy = true;
                             SBHObj.CreateAgeChoice(HasTabs, (int)ShopCategory.Type.Coin);
                         }
                         else
                         {
                             SBHObj.CreateCoinShop(HasTabs);
                         }
                     }
                );
            }
            else
            {
                // Exactly one exchange type is chosen: a nonzero EpilogueSetRateId comes first,
                // then a nonzero EpilogueRateId, and otherwise the episode rate. For example, a
                // row with EpilogueSetRateId 0 and EpilogueRateId 12 puts 12 in the session's
                // EpilogueRateId and uses the Epilogue type.
                int confirm = (int)ShopStoryBuildHelper.ExchangeType.Concept;
                IVFMessage confirmMessage = null;
                int StorySelect = 0;
                // エピローグセット購入
                if (dto.EpilogueSetRateId != 0)
                {
                    SessionManager.StoryMap.PurchaseEpilogueSetRateId = dto.EpilogueSetRateId; //成功時に再取得するため、ここでセット
                    confirmMessage = Message.StoryExchangeCompleteEpisode1;
                    confirm = (int)ShopStoryBuildHelper.ExchangeType.EpilogueSet;
                }
                else if (dto.EpilogueRateId !=0)
                {
                    SessionManager.Shop.EpilogueRateId = dto.EpilogueRateId;
                    confirmMessage = Message.StoryExchangeCompleteEpisode1;
                    confirm = (int)ShopStoryBuildHelper.ExchangeType.Epilogue;
                }
                else
                {
                    SessionManager.Shop.EpisodeRateId = dto.EpisodeRateId;
                    confirmMessage = Message.StoryExchangeCompleteEpisode2;
                    confirm = (int)ShopStoryBuildHelper.ExchangeType.Story;
                    // Only the episode case computes StorySelect, from the title selected on the
                    // drum: SummaryIndex 3 gives 2. SelectedAnswerIndex has to be a valid index
                    // into StoryEpisodeTitleList at this point.
                    StorySelect = StoryEpisodeTitleList[SelectedAnswerIndex].SummaryIndex - 1;
                }
                // Runs after a confirmed exchange. It destroys the current story scroll view,
                // reloads the details for the selected episode and attaches the new view and a bar
                // at 195, -22 to StoryShopGameObject.
                Action exchangeDelegateAction =
                    () =>
                    {
                        ShopScrollViewBuildHelper.SetDestroy();
                        SessionManager.Shop.EpisodeId = StoryEpisodeTitleList[SelectedAnswerIndex].EpisodeId;
                        SessionManager.Shop.EpisodeTypeId = StoryEpisodeTitleList[SelectedAnswerIndex].EpisodeTypeId;

                        var Dao = new StoryEpisodeDetailListDao(
                            (IList<StoryShopEpisodeDetailDto> dataList) =>
                            {
                                StoryDetailList = dataList;
                                // Without this reset, new rows would continue below the old list;
                                // after four rows the counter stands at -490.
                                CurrentPositionFrame = 190;
                                CreateScrollViewBuilder(ShopTabTypes.TabType.Story)
                                    .Create(StoryShopGameObject);
                                ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder(new VFPosition(195, -22, 0))
                                    .Create(StoryShopGameObject);
                            }
                        );
                        Dao.Execute();
                    };
                // The delegate reads SelectedAnswerIndex when it runs, so moving the drum between
                // tapping and confirming changes which episode gets reloaded.
                ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(dto.Name, dto.CoinCount, SessionManager.UserStatus.CoinCount, confirmMessage, StorySelect, confirm, exchangeDelegateAction);
            }
        };
        return action;
    }

    /// <summary>
    /// Centred story completion overlay at 0, 4 with no collider.
    /// </summary>
    IVFGameObjectBuilder CreateStoryCompleteMaskButton()
    {
        VFGameObjectBuilder mask = new VFGameObjectBuilder();
        mask.NameAndDepth = ShopDepth.MaskStoryComplete;
        mask.Sprite = ShopAtlas.MaskStoryComplete;
        mask.LocalPosition = new VFPosition(00, 4, 0);
        mask.HasBoxCollider = false;
        return mask;
    }

    /// <summary>
    /// Same frame-then-move order as the other overloads, using the story frame.
    /// </summary>
    IList<IVFGameObjectBuilder> CreateBuilderList(StoryShopEpisodeDetailDto storyDto)
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        
        list.Add(CreateStoryFrame(storyDto));
        MoveNextPosition();

        return list;
    }
    #endregion

    #region 構築・ロジック用メソッド　ドラムピッカー関係
    /// <summary>
    /// Callback passed to the drum helper. It stores the index in the static field that the OK
    /// button and the exchange flow read. Until it fires, the value is -1 or whatever an earlier
    /// screen left there, because the field is static.
    /// </summary>
    static void DrumSelected(int result)
    {
        SelectedAnswerIndex = result;
    }

    /// <summary>
    /// The select button reopens the drum only from IdleInvisible; taps during a slide or while the
    /// drum is shown do nothing.
    /// </summary>
    IVFGameObjectBuilder CreateStoryShopSelectStoryBuilder()
    {
        VFButtonBuilder action = new VFButtonBuilder();
        action.NameAndDepth = ShopDepth.OKButton;
        action.Texture = ShopTexture.ButtonStorySelect;
        action.LocalPosition = new VFPosition(0, 277, 0);
        action.OnClick += () =>
        {
            if (AnimeStatus == DrumPanelAnimeStatus.IdleInvisible)
            {
                AnimeStatus = DrumPanelAnimeStatus.SlideInStart;
            }
        };

        return action;
    }

    /// <summary>
    /// Drum background at -137, the same position given to the drum scroll helper.
    /// </summary>
    IVFGameObjectBuilder CreateStoryShopDrumBuilder()
    {
        VFGameObjectBuilder background = new VFGameObjectBuilder();
        background.NameAndDepth = ShopDepth.Background;
        background.Texture = ShopTexture.ShopDrumScrollBackground;
        background.LocalPosition = new VFPosition(0, -137, 0);
        return background;
    }

    /// <summary>
    /// Added only when titles exist. A tap destroys the current story scroll view, stores the
    /// selected episode's ids in the session, starts the detail fetch and then sets SlideOutStart.
    /// </summary>
    IVFGameObjectBuilder CreateStoryShopDrumOKButtonBuilder()
    {
        VFButtonBuilder action = new VFButtonBuilder();
        action.NameAndDepth = ShopDepth.OKButton;
        action.Sprite = ShopAtlas.ButtonDrumOK;
        action.LocalPosition = new VFPosition(0, -288, 0);
        action.SE = ResourceSE.SE_01;
        action.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
        action.OnClick += () =>
        {
            ShopScrollViewBuildHelper.SetDestroy();
            // Indexes the title list with the static selection, so this needs DrumSelected to have
            // stored an index within the list.
            SessionManager.Shop.EpisodeId = StoryEpisodeTitleList[SelectedAnswerIndex].EpisodeId;
            SessionManager.Shop.EpisodeTypeId = StoryEpisodeTitleList[SelectedAnswerIndex].EpisodeTypeId;

            var dao = new StoryEpisodeDetailListDao(
                (IList<StoryShopEpisodeDetailDto> dataList) =>
                {
                    StoryDetailList = dataList;
                    CurrentPositionFrame = 190;
                    
                    CreateScrollViewBuilder(ShopTabTypes.TabType.Story)
                        .Create(StoryShopGameObject);
                    ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder(new VFPosition(195, -22, 0))
                        .Create(StoryShopGameObject);
                }
            );
            dao.Execute();

            AnimeStatus = DrumPanelAnimeStatus.SlideOutStart;
        };

        return action;
    }

    /// <summary>
    /// Bottom mask sprite at -363 with no collider.
    /// </summary>
    IVFGameObjectBuilder CreateStoryShopDrumBottomMaskBuilder()
    {
        VFGameObjectBuilder mask = new VFGameObjectBuilder();
        mask.NameAndDepth = ShopDepth.MaskStoryBottom;
        mask.Sprite = ShopAtlas.MaskStoryBottom;
        mask.LocalPosition = new VFPosition(0, -363, 0);
        mask.HasBoxCollider = false;
        return mask;
    }
    #endregion
    #endregion

    #region チケット購入追加
    /// <summary>
    /// Like CreateCoinShop: it marks the age choice done, fetches tickets and builds the panel only
    /// for a non-empty list.
    /// </summary>
    public void CreateTicketShop(bool hasTabs)
    {
        HasTabs = hasTabs;
        ShopBaseBuildHelper.Create();
        ShopScene.IsAgeChoiceDone = true;
        var dao = new TicketShopDao((IList<TicketShopDto> dataList) =>
        {
            if (dataList != null && dataList.Count != 0)
            {
                TicketList = dataList;
                CreateTicketShopPanelBuilder()
                    .Create(ShopBaseBuildHelper.ShopBaseGameObject);
            }
        });

        dao.Execute();
    }

    IVFPanelBuilder CreateTicketShopPanelBuilder()
    {
        VFPanelBuilder Panel = new VFPanelBuilder();
        Panel.NameAndDepth = PanelDepth.Shop;
        Panel.Children.Add(CreateTicketShopBuilder());
        Panel.IsDestroy = () => IsDestroy;
        Panel.AfterDestroy = () => IsDestroy = false;
        return Panel;
    }

    /// <summary>
    /// Background with the ticket tab selected. The campaign tab is added unselected only under the
    /// five-tab condition.
    /// </summary>
    IVFGameObjectBuilder CreateTicketShopBuilder()
    {
        VFGameObjectBuilder back = new VFGameObjectBuilder();
        back.NameAndDepth = ShopDepth.ShopBackGround;
        back.Texture = ShopTexture.ShopBackground;
        back.LocalPosition = new VFPosition(0, -13, 0);
        back.IsDestroy = () => IsDestroy;
        back.HasBoxCollider = false;

        if (HasTabs)
        {
            back.Children.Add(CreateTicketShopTab(true));
            back.Children.Add(CreateCoinShopTab(false));
            back.Children.Add(CreateMotedoShopTab(false));
            back.Children.Add(CreateStoryShopTab(false));

            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
            {
                back.Children.Add(CreateBirgainCornerTab(false));
            }

            back.Children.Add(CreateShopBackgroundTabPlate());
        }

        back.Children.Add(CreateScrollViewBuilder(ShopTabTypes.TabType.Ticket));
        back.Children.Add(ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder());

        return back;
    }

    /// <summary>
    /// This tab sits at x -162 in the five-tab layout and at -153 in the four-tab one. An
    /// unselected click shows the age choice with the ticket category if it is not done yet, and
    /// otherwise opens the ticket shop.
    /// </summary>
    IVFGameObjectBuilder CreateTicketShopTab(bool isTabOn)
    {
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = ShopDepth.TabTicket;

        if (isTabOn)
        {
            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
            {
                button.Sprite = ShopAtlas.TabTicketOn;
                button.LocalPosition = new VFPosition(-162, 351, 0);
            }
            else
            {
                button.Sprite = ShopAtlas.Tab4TicketOn;
                button.LocalPosition = new VFPosition(-153, 351, 0);
            }
        }
        else
        {
            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
            {
                button.Sprite = ShopAtlas.TabTicketOff;
                button.LocalPosition = new VFPosition(-162, 329, 0);
            }
            else
            {
                button.Sprite = ShopAtlas.Tab4TicketOff;
                button.LocalPosition = new VFPosition(-153, 329, 0);
            }
            button.SE = ResourceSE.SE_01;
            button.OnClick += () =>
            {
                IsDestroy = true;
                var coinShop = new ShopBuildHelper();
                if (!ShopScene.IsAgeChoiceDone)
                {
                    ShopBaseBuildHelper.IsBaseDestroy = true;
                    coinShop.CreateAgeChoice(true, (int)ShopCategory.Type.Ticket);
                }
                else
                {
                    coinShop.CreateTicketShop(true);
                }
            };
        }

        return button;
    }

    /// <summary>
    /// Builds one row per ticket rate in list order, stacked 170 apart.
    /// </summary>
    IList<IVFGameObjectBuilder> CreateTicketIcons()
    {
        var list = new List<IVFGameObjectBuilder>();
        foreach (var motedo in TicketList)
        {
            list.AddRange(CreateBuilderList(motedo));
        }
        return list;
    }

    /// <summary>
    /// Icon texture at -117, 2 with no collider.
    /// </summary>
    IVFGameObjectBuilder CreateTicketIcon(IVFTexture icon)
    {
        VFGameObjectBuilder coin = new VFGameObjectBuilder();
        coin.NameAndDepth = ShopDepth.Icon;
        coin.Texture = icon;
        coin.LocalPosition = new VFPosition(-117, 2, 0);
        coin.HasBoxCollider = false;
        return coin;
    }

    /// <summary>
    /// Bold rate name in the site colour.
    /// </summary>
    IVFGameObjectBuilder CreateTicketNumberLabel(string ticketRateName)
    {
        VFLabelBuilder text = new VFLabelBuilder();
        text.NameAndDepth = ShopDepth.CoinNumber;
        text.Height = 50;
        text.Width = 300;
        text.Message = StringUtil.AddBoldTags(new VFMessage(ticketRateName));
        text.Font = ResourceFont.MainFont;
        text.FontSize = 21;
        text.Alignment = NGUIText.Alignment.Left;
        text.FontColor = SiteSettings.SiteColor.HexToColor();
        text.LocalPosition = new VFPosition(105, 51, 0);
        return text;
    }

    /// <summary>
    /// Format string with the price as {0} and the ticket count as {1}: a Caption of "{1} for {0}"
    /// with price 120 and 3 tickets reads "3 for 120".
    /// </summary>
    IVFGameObjectBuilder CreateTicketCaptionLabel(int coin, int ticket, string text)
    {
        VFLabelBuilder caption = new VFLabelBuilder();
        caption.NameAndDepth = ShopDepth.Text;
        caption.Height = 50;
        caption.Width = 230;
        caption.Message = new VFMessage(string.Format(text, coin, ticket));
        caption.Font = ResourceFont.MainFont;
        caption.FontSize = 16;
        caption.Alignment = NGUIText.Alignment.Left;
        caption.LocalPosition = new VFPosition(69, 16, 0);
        caption.MaxLine = 2;
        return caption;
    }

    /// <summary>
    /// Yen tag sprite with the ticket price label as its child.
    /// </summary>
    IVFGameObjectBuilder CreateTicketPriceTag(int price)
    {
        VFGameObjectBuilder tag = new VFGameObjectBuilder();
        tag.NameAndDepth = ShopDepth.PriceTag;
        tag.Sprite = ShopAtlas.PriceTagYen;
        tag.LocalPosition = new VFPosition(-2, -40, 0);
        tag.HasBoxCollider = false;
        tag.Children.Add(CreateTicketPriceLabel(price));
        return tag;
    }

    /// <summary>
    /// Right-aligned black price text inside the yen tag.
    /// </summary>
    IVFGameObjectBuilder CreateTicketPriceLabel(int price)
    {
        VFLabelBuilder text = new VFLabelBuilder();
        text.NameAndDepth = ShopDepth.PriceLabel;
        text.Message = new VFMessage(price.FormatNumber());
        text.Font = ResourceFont.MainFont;
        text.Alignment = NGUIText.Alignment.Right;
        text.FontSize = 18;
        text.FontColor = Color.black;
        text.LocalPosition = new VFPosition(-22, 0, 0);
        return text;
    }

    /// <summary>
    /// Same flow as the coin buy button, with the ticket cap and ticket messages; its depth is
    /// TicketExchange instead of Buy.
    /// </summary>
    IVFGameObjectBuilder CreateTicketBuyButton(TicketShopDto dto)
    {
        VFButtonBuilder buy_button = new VFButtonBuilder();
        buy_button.NameAndDepth = ShopDepth.TicketExchange;
        buy_button.Sprite = ShopAtlas.Buy;
		buy_button.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
        buy_button.LocalPosition = new VFPosition(115, -35, 0);
        buy_button.SE = ResourceSE.SE_01;

        if (!dto.IsPurchase)
        {
            buy_button.HasBoxCollider = false;
        }

        buy_button.OnClick += delegate ()
        {
            NetworkReachability network = Application.internetReachability;
            switch (network)
            {
                case NetworkReachability.NotReachable:
                    PopupBuildHelper.CreateCommonOKPopup(Message.NetworkMissed);
                    return;
            }

            // Cap check: 8 tickets held plus a 5 ticket product against a limit of 10 gives 13,
            // which is over the limit, so only the popup shows.
            if (SessionManager.UserStatus.TicketCount + dto.TicketNumber > SessionManager.Shop.TicketLimit)
            {
                IVFMessage m = new VFMessage(string.Format(Message.TicketExchangeMaxOver.Message, new object[0]));
                PopupBuildHelper.CreateCommonOKPopup(m);
            }
            else
            {
                VFLoadingIndicator.Show();

                PurchaseHelper.Create(dto.ProductId, delegate (VFJsonDictionary dic)
                {
                    VFLoadingIndicator.Hide();
                    if (dic == null)
                    {
                        Debug.Log("dic is null.");
                        return;
                    }

                    var async_task = new VFAsyncTaskOperation();

                    async_task.Retry = () => { };
                    async_task.Finish = () => { };
                    async_task.FinishAndMove = (IVFScene scene) => scene.Move();
                    DaoHelper.CheckCommonData(dic, async_task);

                    string result = dic.GetString(Key.result);
                    int error_code = dic.GetInt(Key.ERROR_CODE);
                    if (VFStringUtil.ToBool(result))
                    {
                        HeaderBuildHelper.Update();

						if (FiveRocksSettings.IsFiveRocks) {
							FiveRocksSettings.Purchase(dto.ProductId, dto.Price);
						}

						//半角数字のみの文字列
                        AdjustSettings.AdjustPurchaseSend(dto.AnalyticsToken, dto.Price.ToString());

                        //初回購入のイベント
                        AdjustSettings.TrackEventFirstPurchase();

                        // The popup's callback marks the shop base for destruction and, when
                        // SessionManager.Story.IsFromBetweenStory is set, opens the popup asking
                        // about using a ticket.
                        ShopPopupBuildHelper.CreateTicketPurchaseCompletePopup(() => 
                        {
                            ShopBaseBuildHelper.IsBaseDestroy = true;
                            if (SessionManager.Story.IsFromBetweenStory) 
                            {
                                StoryPopupBuildHelper.CreateAskUsingTicketPopup();
                            }
                        });
                        
                    }
                    else
                    {
                        // Same code mapping as the coin flow, but each branch shows the ticket
                        // version of its message.
                        switch (error_code)
                        {
                            //クライアント不正購入
                            case 200:
                            case 1003:
                                PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseClientInvalid);
                                break;

                            //ユーザキャンセル
                            case 1004:
                                PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseUserCancel);
                                break;

                            //サーバレジート不正・システム側からの返答無し
                            case 1005:
                                ShopPopupBuildHelper.CreatePurchaseInvalidPopup();
                                break;

                            //レシートは有効だが決済時エラー
                            case 1006:
                                PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseTicketPaymentNotAllowed);
                                break;

                            //購入成功相当 Web側から応答を受信しなかった場合
                            case 1007:
                                PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseTicketUnresponseWeb);
                                break;

                            //通信エラー
                            case 1001:
                                PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseTicketNetworkError);
                                break;

                            //その他の購入失敗
                            case 1002:
                            default:
                                PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseTicketFailed);
                                break;
                        }
                    }
                });
            }
        };
        return buy_button;
    }

    /// <summary>
    /// The ticket frame reads the counter before MoveNextPosition lowers it by 170.
    /// </summary>
    IList<IVFGameObjectBuilder> CreateBuilderList(TicketShopDto ticket)
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        
        list.Add(CreateTicketFrame(ticket));
        MoveNextPosition();

        return list;
    }
    #endregion
}

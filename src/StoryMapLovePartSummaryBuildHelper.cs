/*
 * Builds the love-part summary screen for one episode type. It shows the selected episode's
 * background, header, purchase or read buttons and navigation buttons, and opens the episode
 * scroll strip beneath it. Create copies the matching type's episode list into
 * StoryMap.LoveEpisodeDtoData. Every builder then reads the entry at
 * StoryMap.LoveSummaryEpisodeIndex, so the screen always reflects that one index. When the strip
 * changes the index, ChangeCharaBackground flags the current screen for destruction and rebuilds
 * it. Leaving the screen works the same way: a button creates the next screen and then sets
 * IsDestroy, together with the strip's flag when returning to the love part.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StoryMapLovePartSummaryBuildHelper
{
    /// <summary>
    /// Remembered between calls so that a Create with no argument, as ChangeCharaBackground makes,
    /// rebuilds the same episode type.
    /// </summary>
    public static int  CurrentEpisodeTypeId = 0;
    /// <summary>
    /// Shared by the panel and its background builder; both destroy themselves when it is true, and
    /// AfterDestroy clears it.
    /// </summary>
    public static bool IsDestroy = false;
    private enum Depth
    {
        Background=0,
        Header,
        FirstChapterFreeReadButton,
        StoryGoChapterButton,
        StoryPurchaseButton,
        StoryGoAlbumButton,
        HisTrueFaceButton,
        BackButton,
        ScrollViewBackground,
        PurchaseButtonText,
    }

    public static void Create(int episodeTypeId = 0)
    {
        // 0 means keep the previously stored type rather than switch.
        if(episodeTypeId!=0){
            CurrentEpisodeTypeId = episodeTypeId;
        }
        // Reset first, so that if no type matches the list stays empty instead of keeping the
        // previous type's episodes.
        SessionManager.StoryMap.LoveEpisodeDtoData = new List<StoryMapLoveEpisodeDto>();
        for (int index = 0; index < SessionManager.StoryMap.LoveEpisodeTypeDtoList.Count; index++)
        {
            // No break: if several entries share the id, the last one wins.
            if (SessionManager.StoryMap.LoveEpisodeTypeDtoList[index].EpisodeTypeId == CurrentEpisodeTypeId)
            {
                SessionManager.StoryMap.LoveEpisodeDtoData = SessionManager.StoryMap.LoveEpisodeTypeDtoList[index].EpisodeDtoList;
            }
        }

        IVFGameObjectBuilder gameObjectBuilder = CreatePanel();
        gameObjectBuilder.Create(StoryMapScene.SceneBasePanelGameObject, null);
        // The strip's Create does nothing if a strip already exists, so rebuilding the summary
        // keeps the current scroll.
        StoryMapLovePartEpisodeScrollBuildHelper.Create();

        // Set after building; the strip's centring callback reads NowPlace to decide whether to
        // call ChangeCharaBackground.
        SessionManager.StoryMap.NowPlace = StorymapNowPlace.Summary;
    }
    public static void ChangeCharaBackground(int summaryDtoIndex)
    {
        // The rebuild reads every value from LoveSummaryEpisodeIndex, which the strip's centring
        // callback sets before calling here.
        IsDestroy = true;
        Create();
    }
    public static void ExecStoryEpisodeExchange()
    {
        // セッションに必要データを登録
        SessionManager.Shop.EpisodeRateId = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeRateId;
        SessionManager.Shop.EpisodeId     = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeId;
        SessionManager.Shop.EpisodeTypeId = CurrentEpisodeTypeId;

        // The shop session fields are filled before this check, so they are set on both paths. The
        // comparison is strict: with price 300, 300 coins reach the confirm popup, while 299 shows
        // the shortage popup.
        if (SessionManager.UserStatus.CoinCount < 
            SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].Price)
        {
            // コイン不足ポップアップ
            CreateCoinShortagePopUp(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].Price);
            return;
        }
        // The confirm popup receives the episode name, price, current coins, a completion message
        // and the selected index.
        ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].Name,
            SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].Price,
            SessionManager.UserStatus.CoinCount,
            Message.StoryExchangeCompleteEpisode2, SessionManager.StoryMap.LoveSummaryEpisodeIndex);
    }
    private static void CreateCoinShortagePopUp(int price)
    {
        IVFMessage  message       = Message.CoinShortage;
        // The detail text fills the RequireAndNowCoin format with the price first and the current
        // coin count second, each run through StringUtil.FormatNumber.
        IVFMessage  detailMessage = new VFMessage(string.Format(Message.RequireAndNowCoin.Message, StringUtil.FormatNumber(price), StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount)));
        IVFSprite   sprite        = ShopAtlas.PopupButtonGoCoinShop;
        System.Action onYesAction = () =>
        {
            ShopBuildHelper shopBuildHelper = new ShopBuildHelper();

            // Until the age choice is done, the Yes button leads to the age choice instead of the
            // coin shop.
            if (!ShopScene.IsAgeChoiceDone)
            {
                // The shop base flag is set before the age choice is created.
                ShopBaseBuildHelper.IsBaseDestroy = true;
                shopBuildHelper.CreateAgeChoice(true, 2);
            }
            else
            {
                shopBuildHelper.CreateCoinShop(true);
            }
        };
        ShopPopupBuildHelper.CreateAlertPopup(message, detailMessage, sprite, onYesAction);
    }

    private static IVFPanelBuilder CreatePanel()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Base;

        panelBuilder.Children.Add(CreateBackgroundBuilder());

        // 自身を破棄する時の条件
        panelBuilder.IsDestroy += () => IsDestroy;

        // 自身を破棄した時に呼ばれるメソッド
        panelBuilder.AfterDestroy += () =>
        {
            // Clearing the flag lets the next summary panel, built after this destroy, stay on
            // screen.
            IsDestroy = false;
        };

        return panelBuilder;
    }
    private static VFGameObjectBuilder CreateBackgroundBuilder()
    {
        UITexture imageTexture= null;

        // The tutorial starts during building, and clearing FreePlayEnd keeps it to once per time
        // the flag is set.
        if (SessionManager.StoryMap.FreePlayEnd)
        {
            StoryMapTutorialHelper.Create();
            SessionManager.StoryMap.FreePlayEnd = false;
            StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TL01MiniPopup);
        }

        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth        = Depth.Background;
        builder.Texture             = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].ImageFileName;
        builder.Position            = new VFPosition(0f, -43f, 0f);
        builder.AddSetting         += (gameObject) =>
        {
            imageTexture       = gameObject.GetComponent<UITexture>();
            // The background starts almost transparent and fades in through the Update handler.
            imageTexture.alpha = 0.2f;
        };
        // Adds 0.04 per update while alpha is below 1, so going from 0.2 to 1.0 takes about 20
        // updates.
        builder.Update             += () => { if (imageTexture.alpha < 1.0f) imageTexture.alpha += 0.04f; };
        // The buttons, header and scroll background are children of the background, so their
        // LocalPositions are offsets from it.
        builder.Children.Add(CreateHeaderBuilder());
        builder.Children.Add(Create1stChapterFreeReadButtonBuilder());
        builder.Children.Add(CreateStoryPurchaseButtonBuilder());
        builder.Children.Add(CreateStoryGoChapterButtonBuilder());
        builder.Children.Add(CreateStoryGoAlbumButtonBuilder());
        builder.Children.Add(CreateHisTrueFaceButtonBuilder());
        builder.Children.Add(CreateBackButtonBuilder());
        builder.Children.Add(CreateScrollViewBackgroundBuilder());

        // 自身を破棄する時の条件
        builder.IsDestroy += () => IsDestroy;
        // 自身を破棄した時に呼ばれるメソッド
        builder.AfterDestroy += () => IsDestroy = false;

        return builder;
    }
    private static VFGameObjectBuilder CreateHeaderBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth  = Depth.Header;
        builder.Texture       = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].HeaderFileName;
        builder.LocalPosition = new VFPosition(0f, 301f, 0f);
        return builder;
    }
    private static VFGameObjectBuilder Create1stChapterFreeReadButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.FirstChapterFreeReadButton;
        builder.Texture      = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].FreeReadButtonFileName;
        // The PurchaseFlag check pairs buttons into slots. Unpurchased episodes show free-read at
        // x = -138 and purchase at x = 52; purchased ones move both off screen and show go-chapter
        // and go-album in those slots.
        if (SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PurchaseFlag)
        {
            builder.LocalPosition = ScreenUtil.OffscreenPosition;
        }
        else
        {
            builder.LocalPosition = new VFPosition(-138f, -194f, 0f);
        }
        builder.SE            = ResourceSE.SE_01;
        builder.AddSetting    += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () => 
        {
            // The chapter screen is created before the summary is flagged. The strip is not
            // flagged, so it stays, and its centring then goes to RedrawChapterHeart.
            StoryMapLovePartChapterBuildHelper.Create(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeId);
            IsDestroy = true;
        };
        return builder;
    }
    private static VFGameObjectBuilder CreateStoryPurchaseButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.StoryPurchaseButton;
        builder.Texture      = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PayButtonFileName;
        if (SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PurchaseFlag)
        {
            builder.LocalPosition = ScreenUtil.OffscreenPosition;
        }
        else
        {
            builder.LocalPosition = new VFPosition(52f, -194f, 0f);
        }
        builder.SE            = ResourceSE.SE_01;
        builder.AddSetting    += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () => 
        {
            ExecStoryEpisodeExchange();
        };
        // The price label is a child of the purchase button, so it moves off screen with it.
        builder.Children.Add(CreateStoryPurchaseButtonTextLabelBuilder());
        return builder;
    }
    private static IVFGameObjectBuilder CreateStoryPurchaseButtonTextLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth     = Depth.PurchaseButtonText;
        // The price is shown with a plain ToString, without the FormatNumber formatting used in
        // the shortage popup.
        builder.Message          = new VFMessage(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].Price.ToString());
        builder.FontSize         = 19;
        builder.Height           = 30;
        builder.Width            = 100;
        builder.FontColor        = Color.white;
        builder.LocalPosition    = new VFPosition(3f, -15f, 0f);
        builder.Alignment        = NGUIText.Alignment.Center;
        // ClampContent keeps the text inside the 100 by 30 area.
        builder.Overflow         = UILabel.Overflow.ClampContent;
        return builder ;
    }
    private static VFGameObjectBuilder CreateStoryGoChapterButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth    = Depth.StoryGoChapterButton;
        builder.Sprite          = StoryMapAtlas.GoChapterButton;
        // Purchased episodes place this button in the free-read slot at x = -138; otherwise it is
        // moved off screen.
        if (SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PurchaseFlag)
        {
            builder.LocalPosition = new VFPosition(-138f, -194f, 0f);
        }
        else
        {
            builder.LocalPosition = ScreenUtil.OffscreenPosition;
        }
        builder.SE              = ResourceSE.SE_01;
        builder.AddSetting      += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () => 
        {
            StoryMapLovePartChapterBuildHelper.Create(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeId);
            IsDestroy = true;
        };
        return builder;
    }
    private static VFGameObjectBuilder CreateStoryGoAlbumButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth    = Depth.StoryGoAlbumButton;
        builder.Sprite          = StoryMapAtlas.GoAlbumButton;
        // Purchased episodes place this button in the purchase slot at x = 52.
        if (SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PurchaseFlag)
        {
            builder.LocalPosition = new VFPosition(52f, -194f, 0f);
        }
        else
        {
            builder.LocalPosition = ScreenUtil.OffscreenPosition;
        }
        builder.SE              = ResourceSE.SE_01;
        builder.AddSetting      += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () => 
        {
            // AlbumEpisodeId must be set before the album is created. The summary is not flagged,
            // so it remains underneath.
            SessionManager.StoryMap.AlbumEpisodeId = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeId;
            StoryMapAlbumBuildHelper.Create();
        };
        return builder;
    }
    private static VFGameObjectBuilder CreateHisTrueFaceButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth    = Depth.HisTrueFaceButton;
        builder.Sprite          = StoryMapAtlas.HisTrueFaceButton;
        builder.LocalPosition   = new VFPosition(192f, -193f, 0f);
        builder.SE              = ResourceSE.SE_01;
        builder.AddSetting      += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // Shown at all times regardless of purchase; opens the character detail screen with the
        // selected episode's detail image file.
        builder.OnClick += () => StoryMapLovePartCharDetailBuildHelper.Create(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeDetailButtonFileName);
        return builder;
    }
    private static VFGameObjectBuilder CreateBackButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth    = Depth.BackButton;
        builder.Sprite          = StoryMapAtlas.BackButton;
        builder.LocalPosition   = new VFPosition(200f, 300f, 0f);
        // Uses SE_02, unlike the other buttons on this screen, which use SE_01.
        builder.SE              = ResourceSE.SE_02;
        builder.AddSetting      += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () => 
        {
            // Back builds the love part screen, then flags both this summary and the episode strip
            // for destruction.
            StoryMapLovePartBuildHelper.Create();
            IsDestroy = true;
            StoryMapLovePartEpisodeScrollBuildHelper.IsEpisodeScrollDestroy = true;
        };
        return builder;
    }
    private static VFGameObjectBuilder CreateScrollViewBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth  = Depth.ScrollViewBackground;
        builder.Sprite        = StoryMapAtlas.EpisodeScrollBackground;
        // Placed below the background's centre, behind the episode strip's area.
        builder.LocalPosition = new VFPosition(0f, -264f, 0f);
        return builder;
    }
}

/*
 * Builds the screen where the player picks between a good and a happy event ending. The Dao
 * callback stores the loaded data in Dto, and PanelList adds the base panel only after that data
 * has arrived. The base panel holds two tabbed bodies. Their tab buttons register their
 * GameObjects in TabObjects, so ChangeTab can swap which tab pair and which body is visible. Each
 * body has a proceed button that writes a choice number into the story session and continues the
 * story. The happy button works only while the current score meets the required score, and the
 * current-score label copies fresh session scores into Dto, which is the value that check reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO;
using LANNEZO.Core;

public class EventEndSelectScene : AbstractVFScene
{
    /// <summary>
    /// Set only by the Dao callback and null until loading finishes. Every Create...Builder method
    /// dereferences it, so they may run only after it is set.
    /// </summary>
    private EventEndSelectDto Dto;

    /// <summary>
    /// Hides the base class member named Depth. Each member serves as a NameAndDepth value,
    /// numbered in order from Background = 0, so inserting a member shifts the value of every
    /// member after it.
    /// </summary>
    private new enum Depth
    {
        Background = 0,
        HeaderBanner,
        GoodBase,
        HappyBase,
        EventMotedo,
        OffGoodTab,
        OffHappyTab,
        OnGoodTab,
        OnHappyTab,
        GoodBody,
        HappyBody,
        CurrentMotedoLabel,
        RequireMotedoLabel,
        ProceedButton,
        CoinButton,
        Banner
    }

    /// <summary>
    /// Filled by CreateTabBuilder's AddSetting. ChangeTab indexes all four tab keys, so it throws
    /// KeyNotFoundException if any tab has not been set up yet.
    /// </summary>
    private Dictionary<Depth, GameObject> TabObjects =
        new Dictionary<Depth, GameObject>();

    /// <summary>
    /// Assigned by the body builders' creation callbacks and toggled by the tab clicks; null until
    /// the bodies exist.
    /// </summary>
    private GameObject GoodBodyObject;
    private GameObject HappyBodyObject;

    /// <summary>
    /// True once the current score reaches the requirement. With a requirement of 1000, a current
    /// score of 1000 gives true and 999 gives false.
    /// </summary>
    public bool IsHappyEndEnabled
    {
        get
        {
            return Dto.CurrentEventMotedo >= Dto.HappyRequireEventMotedo;
        }
    }

    /// <summary>
    /// Each read creates a new Dao whose callback stores the loaded data in Dto.
    /// </summary>
    protected override IVFDao Dao
    {
        get
        {
            return new EventEndSelectDao(
                (EventEndSelectDto dto) =>
                {
                    Dto = dto;
                });
        }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM01; }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {

            var panelList = new List<IVFPanelBuilder>();
            panelList.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory,
                          FooterBuildHelper.AllButtonsEnableState));

            // Without data, only the header and footer are built, because every base-panel builder
            // reads Dto.
            if (Dto != null)
            {
                panelList.Add(CreateBasePanelBuilder());
            }
            
            return panelList;
        }
    }

    IVFPanelBuilder CreateBasePanelBuilder()
    {
        Debug.Log("SessionManager.Story.IsFromBetweenStory : " + SessionManager.Story.IsFromBetweenStory.ToString());
        // Logs the story flag, then clears it each time the base panel is built.
        SessionManager.Story.IsFromBetweenStory = false;
        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Base;

        panelBuilder.Children.Add(CreateBackgroundBuilder());
        panelBuilder.Children.Add(CreateHeaderBannerBuilder());
        panelBuilder.Children.Add(CreateGoodBaseBuilder());
        panelBuilder.Children.Add(CreateHappyBaseBuilder());
        panelBuilder.Children.Add(CreateFlickBannerBaseBuilder());

        return panelBuilder;
    }

    IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var go = new VFGameObjectBuilder();
        go.NameAndDepth = Depth.Background;
        go.Texture = Dto.BackgroundImage;

        return go;
    }

    IVFGameObjectBuilder CreateHeaderBannerBuilder()
    {
        var go = new VFGameObjectBuilder();
        go.NameAndDepth = Depth.HeaderBanner;
        go.Texture = Dto.HeaderBannerImage;
        go.Position = new VFPosition(0, 296, 0);

        return go;
    }

    IVFGameObjectBuilder CreateGoodBaseBuilder()
    {
        var go = new VFGameObjectBuilder();
        go.NameAndDepth = Depth.GoodBase;

        // The good "on" tab starts hidden and has no click handler. The clickable good "off" tab
        // starts visible, so the screen opens with the happy tab selected.
        go.Children.Add(
            CreateTabBuilder(Depth.OnGoodTab,
                             EventEndSelectAtlas.GoodOnTab,
                             new VFPosition(-71, 181, 0),
                             false));
        
        // Shows the good body, hides the happy body, then swaps the tab pair. Both body fields
        // must already be set by their builders.
        Action callback = () =>
        {
            GoodBodyObject.SetActive(true);
            HappyBodyObject.SetActive(false);
            ChangeTab(Depth.OffGoodTab);
        };

        go.Children.Add(
            CreateTabBuilder(Depth.OffGoodTab,
                             EventEndSelectAtlas.GoodOffTab,
                             new VFPosition(-109, 175.8f, 0),
			                 true,
                             callback));

        go.Children.Add(CreateGoodBodyBuilder());

        return go;
    }

    IVFGameObjectBuilder CreateHappyBaseBuilder()
    {
        var go = new VFGameObjectBuilder();
        go.NameAndDepth = Depth.HappyBase;


        // The happy "on" tab keeps the default isInitActive of true, and its "off" counterpart
        // starts hidden, matching the happy side being selected at start.
        go.Children.Add(
            CreateTabBuilder(Depth.OnHappyTab,
                             EventEndSelectAtlas.HappyOnTab,
                             new VFPosition(76, 182, 0)));

        Action callback = () =>
        {
            GoodBodyObject.SetActive(false);
            HappyBodyObject.SetActive(true); 
            ChangeTab(Depth.OffHappyTab);
        };

        go.Children.Add(
            CreateTabBuilder(Depth.OffHappyTab,
                             EventEndSelectAtlas.HappyOffTab,
                             new VFPosition(111, 175.5f, 0),
			                 false,
                                          callback));

        go.Children.Add(CreateHappyBodyBuilder());

        return go;
    }

    /// <summary>
    /// Pairs the current-score label (x 77, magenta) with the required-score label (x -83, gray)
    /// inside the happy body.
    /// </summary>
    IVFGameObjectBuilder CreateEventMotedoBaseBuilder()
    {
        var go = new VFGameObjectBuilder();
        go.NameAndDepth = Depth.EventMotedo;

        go.Children.Add(CreateCurrentEventMotedoLabelBuilder());
        go.Children.Add(CreateRequireEventMotedoLabelBuilder());

        return go;
    }

    IVFGameObjectBuilder CreateFlickBannerBaseBuilder()
    {
        var go = new VFGameObjectBuilder();
        go.NameAndDepth = Depth.Banner;
        go.Position = new VFPosition(-4f, -243f, 0f);

       // Banners come from Dto.BonusRequestBannerImageList, and IsButton false makes them
       // non-clickable.
       var flickBannerBuilder = new FlickBannerBuildDto()
        {
            BannerList = Dto.BonusRequestBannerImageList,
            OnGuideTexture = EventMypageTexture.FlickBannerGuideOn,
            OffGuideTexture = EventMypageTexture.FlickBannerGuideOff,
            IsButton = false,
            GuideUnderDistance = 12
        };

         go.Children.Add(
            FlickBannerBuildHelper.Create(flickBannerBuilder));
        
        return go;
    }
    IVFGameObjectBuilder CreateGoodBodyBuilder()
    {
        // Captures the created GameObject so the tab callbacks can toggle it later.
        Action<GameObject> getGo =
            (GameObject gameObject) => { GoodBodyObject = gameObject; };

        var go = new VFGameObjectBuilder(getGo);

        go.NameAndDepth = Depth.GoodBody;
        go.Texture = Dto.GoodBodyImage;
        go.Position = new VFPosition(0f, 0f, 0f);
        go.Children.Add(CreateProceedGoodButtonBuilder());

        // The good body starts hidden; only a click on the good "off" tab shows it.
        go.AddSetting = (gameobject) =>
        { gameobject.SetActive(false); };

        return go;
    }

    IVFGameObjectBuilder CreateHappyBodyBuilder()
    {
        // Unlike the good body, this body has no AddSetting that hides it at start.
        Action<GameObject> getGo =
            (GameObject gameObject) => { HappyBodyObject = gameObject; };

        var go = new VFGameObjectBuilder(getGo);

        go.NameAndDepth = Depth.HappyBody;
        go.Texture = Dto.HappyBodyImage;
        go.Position = new VFPosition(0f, 0f, 0f);
        go.Children.Add(CreateEventMotedoBaseBuilder());
        go.Children.Add(CreateEventMotedoCoinPurchaseButtonBuilder());
        go.Children.Add(CreateProceedHappyButtonBuilder());

        return go;
    }

    /// <summary>
    /// Builds one tab button. The click handler is attached only when a callback is given, so both
    /// "on" tabs ignore clicks.
    /// </summary>
    IVFGameObjectBuilder CreateTabBuilder(
        Depth key,
        IVFSprite tabSprite,
        VFPosition position,
        bool isInitActive = true,
        Action callback = null)
    {
        var tab = new VFButtonBuilder();
        tab.NameAndDepth = key;
        tab.Sprite = tabSprite;
        tab.Position = position;

        if (callback != null)
        {
            tab.OnClick += callback;
        }
        // Runs once the GameObject exists. It records the object under key for ChangeTab and
        // applies the initial visibility. Dictionary.Add throws if the same key is registered
        // twice on this scene instance.
        tab.AddSetting = (gameobject) =>
        {
            TabObjects.Add(key, gameobject);
            gameobject.SetActive(isInitActive);
        };

        return tab;
    }

    /// <summary>
    /// Takes the key of the clicked "off" tab. It hides that tab, shows its "on" counterpart, and
    /// returns the other side to its "off" look. For example, OffGoodTab hides OffGoodTab and
    /// OnHappyTab and shows OnGoodTab and OffHappyTab. Any other key only hides that one tab.
    /// </summary>
    void ChangeTab(Depth key)
    {
        TabObjects[key].SetActive(false);

        if (key == Depth.OffGoodTab)
        {
            TabObjects[Depth.OnGoodTab].SetActive(true);
            TabObjects[Depth.OffHappyTab].SetActive(true);
            TabObjects[Depth.OnHappyTab].SetActive(false);
        }
        else if (key == Depth.OffHappyTab)
        {
            TabObjects[Depth.OnHappyTab].SetActive(true);
            TabObjects[Depth.OffGoodTab].SetActive(true);
            TabObjects[Depth.OnGoodTab].SetActive(false);
        }
    }

    IVFGameObjectBuilder CreateCurrentEventMotedoLabelBuilder()
    {
        var builder = new VFLabelBuilder();

        builder.NameAndDepth = Depth.CurrentMotedoLabel;
        builder.Message = new VFMessage(
            StringUtil.FormatNumber(Dto.CurrentEventMotedo));
        builder.Position = new VFPosition(77f, 10f, 0f);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 24;
        builder.FontColor = Color.magenta;
        builder.Width = 285;
        builder.Height = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ClampContent;

        // Returns null while the session score equals the stored one. Otherwise it first copies
        // the session score into Dto, which can flip IsHappyEndEnabled, then returns the newly
        // formatted number.
        builder.UpdateText += () =>
        {
            if (Dto.CurrentEventMotedo ==
                SessionManager.UserStatus.EventMotedoScore)
            {
                return null;
            }
            Dto.CurrentEventMotedo = SessionManager.UserStatus.EventMotedoScore;

            return new VFMessage(
                StringUtil.FormatNumber(Dto.CurrentEventMotedo));
        };

        return builder;
    }

    IVFGameObjectBuilder CreateRequireEventMotedoLabelBuilder()
    {
        var builder = new VFLabelBuilder();

        builder.NameAndDepth = Depth.RequireMotedoLabel;
        builder.Message =
            new VFMessage(
                StringUtil.FormatNumber(Dto.HappyRequireEventMotedo));
        builder.Position = new VFPosition(-83f, 10f, 0f);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 24;
        builder.FontColor = Color.gray;
        builder.Width = 285;
        builder.Height = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ClampContent;

        return builder;
    }

    IVFGameObjectBuilder CreateEventMotedoCoinPurchaseButtonBuilder()
    {
        var builder = new VFButtonBuilder();

        builder.NameAndDepth =
            Depth.CoinButton;
        builder.Sprite = EventEndSelectAtlas.EventMotedoCoinPurchaseButton;
        builder.SE = ResourceSE.SE_01;
        builder.Position = new VFPosition(-117, -80, 0);
        // Opens the score shop from inside the happy body; any score it changes reaches this
        // screen only through the label refresh above.
        builder.OnClick += () => {
            var shopBuildHelper = new ShopBuildHelper();
            shopBuildHelper.CreateMotedoShop(false);
        };
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return builder;
    }

    IVFGameObjectBuilder CreateProceedGoodButtonBuilder()
    {
        var builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.ProceedButton;
        builder.Sprite = EventEndSelectAtlas.ProceedButton;
        builder.SE = ResourceSE.SE_01;
        builder.Position = new VFPosition(0, -54.5f, 0);
        // The good side writes choice 2 and the happy side writes 1. The value is set before
        // ContinueStory so the story step can read it.
        builder.OnClick += () => { 
            SessionManager.Story.ChoiceNumber = 2;
            StoryManager.ContinueStory();
        };
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return builder;
    }

    IVFGameObjectBuilder CreateProceedHappyButtonBuilder()
    {
        var builder = new VFButtonBuilder();

        // Uses the same depth key as the good proceed button; the two live under different bodies.
        builder.NameAndDepth =
            Depth.ProceedButton;
        builder.Sprite = EventEndSelectAtlas.ProceedButton;
        builder.SE = ResourceSE.SE_01;
        builder.Position = new VFPosition(100, -80, 0);
        // The enabled state follows IsHappyEndEnabled, so it changes only when
        // Dto.CurrentEventMotedo is updated by the current-score label.
        builder.IsEnabled += () => {
            return IsHappyEndEnabled;
        };
        builder.OnClick += () => { 
            // Checked again on click, so the choice is written only while the requirement is met.
            if (!IsHappyEndEnabled){
                return;
            }
            SessionManager.Story.ChoiceNumber = 1;
            StoryManager.ContinueStory();
        };
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return builder;
    }
}

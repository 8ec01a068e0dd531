/*
 * Builds a tabbed status popup for the current story session and rebuilds its content whenever a
 * tab changes. Create resets the shared flags, builds the mask panel holding the popup base, and
 * then starts a data call. That call's callback stores the fetched list in the season's doubt-part
 * helper and builds the update-parts panel into the base object that AddSetting captured. A tab
 * click sets Type, raises the other helpers' scroll-destroy flags and sets IsUpdatePartsDestroy,
 * which makes the update-parts panel destroy itself and build again for the new Type. All state
 * here is static and shared by every call.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public static class DoubtTwoStatusPopupBuildHelper {

    private enum StatusPopupType {
        DoubtPart,
        LovePart,
        PlayDoubtSelect
    }

    /// <summary>
    /// Passed as NameAndDepth for the popup's widgets; each member takes its integer value from its
    /// declaration order, so reordering members changes those values.
    /// </summary>
    private enum Depth {
        Mask,
        TabBackground,
        PopupBackground,
        TabLoveOff,
        TabDoubtOff,
        TabPlayDoubtSelectOff,
        TabLoveOn,
        TabDoubtOn,
        TabPlayDoubtSelectOn,
        MotedoScore,
        TotalMilume,
        Title,
        CloseButton
    }


    /// <summary>
    /// Set by the base panel's AddSetting and used as the parent for every update-parts panel built
    /// or rebuilt; Create clears it so a previous popup's object is not reused.
    /// </summary>
    public static UnityEngine.GameObject PopupBasePanelGameObject;

    /// <summary>
    /// Close flag polled by the mask, update-parts and tab panels; the close button sets it and the
    /// update-parts AfterDestroy sets it back to false.
    /// </summary>
    public static bool IsPopupMaskPanelDestroy;

    /// <summary>
    /// Rebuild request raised by a tab click; the update-parts AfterDestroy clears it before
    /// building the replacement panel.
    /// </summary>
    public static bool IsUpdatePartsDestroy;

    /// <summary>
    /// Holds the EpisodeId from when the popup opened during an Event season, so the close button
    /// can write that value back to SessionManager.Story.EpisodeId.
    /// </summary>
    public static int ReservedEventEpisodeId;

    /// <summary>
    /// Selected tab. Create never resets it, so a reopened popup starts on the tab chosen last; as
    /// a static enum field it starts as DoubtPart, the first member.
    /// </summary>
    private static StatusPopupType Type;

    //現在の保持しているなぞデータ
    private static IList<StatusPopupDoubtPartStatusDto> DoubtStatusList;


    /// <summary>
    /// Read as label text only when a label builder runs, so it must be set before that.
    /// </summary>
    public static string Title { get; set; }
    public static int MotedoScore { get; set; }
    public static int TotalMilume { get; set; }

    /// <summary>
    /// Checks PlayingSeason, while the background texture is chosen by SeasonId; if PlayingSeason
    /// is neither season, the tab area and content branches add nothing.
    /// </summary>
    public static bool IsDoubtOnePlaying {
        get {
            return SessionManager.Story.PlayingSeason == SeasonId.DoubtPart ||
                   SessionManager.Story.PlayingSeason == SeasonId.LovePart;
        }
    }

    public static bool IsDoubtTwoPlaying
    {
        get
        {
            return SessionManager.Story.PlayingSeason == SeasonId.DoubtTwo;
        }
    }



    /// <summary>
    /// Entry point: resets the flags, saves the event episode, shows the mask and base panels, then
    /// fetches the status data whose callback builds the tab content.
    /// </summary>
    public static void Create() {
        PopupBasePanelGameObject = null;
        IsPopupMaskPanelDestroy = false;
        IsUpdatePartsDestroy = false;

        if (SessionManager.Story.SeasonId == SeasonId.Event) {
            ReservedEventEpisodeId = SessionManager.Story.EpisodeId;
        }

        // Built before the data call starts, so the base object from AddSetting can exist by the
        // time DaoCallBack builds into PopupBasePanelGameObject.
        CreatePopupMaskPanelBuilder().Create();

        var dao = new StatusPopupDoubtPartDao(DaoCallBack);
        dao.Execute();
    }

    /// <summary>
    /// Receives the fetched status list. The second-season helper gets it only when
    /// IsDoubtTwoPlaying is true; every other case, including neither season, goes to the
    /// first-season helper. The content panel is built afterwards.
    /// </summary>
    private static void DaoCallBack(IList<StatusPopupDoubtPartStatusDto> dtoList) {

        //ダブル２の場合
        if (IsDoubtTwoPlaying)
        {
            DoubtTwoStatusPopupDoubtPartBuildHelper.DoubtStatusList = dtoList;
        }
        else
        {
            //ダブル１また何もない場合
            StatusPopupDoubtPartBuildHelper.DoubtStatusList = dtoList;
        }

        CreateUpdatePartsPanelBuilder().Create(PopupBasePanelGameObject);
    }

    /// <summary>
    /// Outer panel: a full-screen mask with the popup base above it, destroyed once the close flag
    /// is raised.
    /// </summary>
    private static IVFPanelBuilder CreatePopupMaskPanelBuilder() {
        var builderAction = new VFPanelBuilder();
        builderAction.NameAndDepth = PanelDepth.PopupMask;

        builderAction.Children.Add(CreateCommonMask());
        builderAction.Children.Add(CreatePopupBasePanelBuilder());

        builderAction.IsDestroy += () => IsPopupMaskPanelDestroy;
        builderAction.AfterDestroy += () => { };

        return builderAction;
    }

    /// <summary>
    /// Popup frame holding the background and close button; its AddSetting hands the created object
    /// to both this class and StatusPopupBuildHelper.
    /// </summary>
    private static IVFPanelBuilder CreatePopupBasePanelBuilder() {
        var builderAction = new VFPanelBuilder();
        builderAction.NameAndDepth = PanelDepth.StatusPopup;

        builderAction.Children.Add(CreatePopupBackgroundBuilder());
        builderAction.Children.Add(CreateCloseButton());

        builderAction.AddSetting += (gameObject) => {
            PopupBasePanelGameObject = gameObject;

            //仮 SetupDoubtPartToultip.csで使っているため強引に変更
            StatusPopupBuildHelper.PopupBasePanelGameObject = gameObject;
        };
        builderAction.Animation = new PopupAnimation();

        return builderAction;
    }

    /// <summary>
    /// Background: one texture for SeasonId DoubtPart or LovePart and another for DoubtTwo; any
    /// other SeasonId leaves Texture unset.
    /// </summary>
    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder() {
        var builderAction = new VFGameObjectBuilder();
        builderAction.Position = new VFPosition(0, -13.5f, 0);

        //ダブル１
        if (SessionManager.Story.SeasonId == SeasonId.DoubtPart ||
            SessionManager.Story.SeasonId == SeasonId.LovePart) {
            builderAction.Texture = StatusPopupTexture.BgPopUp;
        }
        else if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
        {
            //ダブル２
            builderAction.Texture = DoubtTwoStatusPopupTexture.BgPopUpStatus;
        }

        // No collider on the background, so it does not claim touches itself; the mask behind it
        // stays the layer that covers the screen.
        builderAction.HasBoxCollider = false;
        builderAction.NameAndDepth = Depth.PopupBackground;

        return builderAction;
    }

    /// <summary>
    /// Mask sized to ScreenUtil's mask dimensions; the Sliced type stretches the sprite's middle
    /// while keeping its borders.
    /// </summary>
    private static VFGameObjectBuilder CreateCommonMask() {
        var builderAction = new VFGameObjectBuilder();

        builderAction.Sprite = PopUpAtlas.CommonMaskBackground;
        builderAction.NameAndDepth = Depth.Mask;
        builderAction.Position = new VFPosition(0, 0, 0);
        builderAction.Height = ScreenUtil.MaskHeight;
        builderAction.Width = ScreenUtil.MaskWidth;

        builderAction.SpriteType = UIBasicSprite.Type.Sliced;

        return builderAction;
    }

    /// <summary>
    /// On click, an Event session first gets back the saved EpisodeId, then the close flag is
    /// raised; the panels' IsDestroy checks act on that flag.
    /// </summary>
    private static VFButtonBuilder CreateCloseButton() {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(5, -370f, 0);
        builder.SE = ResourceSE.SE_02;
        builder.OnClick += () => {
            if (SessionManager.Story.SeasonId == SeasonId.Event) {
                SessionManager.Story.EpisodeId = ReservedEventEpisodeId;
            }
            IsPopupMaskPanelDestroy = true;
        };
        return builder;
    }

    /// <summary>
    /// Builds the tab strip and calls the content helper for the current season and Type. The
    /// helpers' Create calls run at once, while this builder is being assembled, not as its
    /// children. For example, season one with Type LovePart calls
    /// StatusPopupLovePartBuildHelper.Create.
    /// </summary>
    private static IVFPanelBuilder CreateUpdatePartsPanelBuilder() {
        var builderAction = new VFPanelBuilder();
        builderAction.NameAndDepth = PanelDepth.StatusPopupUpdateParts;

        builderAction.Children.Add(CreateTabPanelBuilder());

        //ダブル１
        if (IsDoubtOnePlaying) {
            switch (Type) {
            case StatusPopupType.DoubtPart:
                StatusPopupDoubtPartBuildHelper.Create();
                break;
            case StatusPopupType.LovePart:
                StatusPopupLovePartBuildHelper.Create();
                break;
            case StatusPopupType.PlayDoubtSelect:
                DoubtTwoStatusPopupPlayDoubtSelectBuildHelper.Create();
                break;
            }
        }
       
         //ダブル２
        else if (IsDoubtTwoPlaying)
        {
            switch (Type)
            {
                case StatusPopupType.DoubtPart:
                    DoubtTwoStatusPopupDoubtPartBuildHelper.Create();
                    break;
                case StatusPopupType.LovePart:
                    StatusPopupLovePartBuildHelper.Create();
                    break;
                case StatusPopupType.PlayDoubtSelect:
                    DoubtTwoStatusPopupPlayDoubtSelectBuildHelper.Create();
                    break;
            }
        }

        // Torn down either on close or on a tab change; the tab panel uses the same condition.
        builderAction.IsDestroy += () => IsPopupMaskPanelDestroy || IsUpdatePartsDestroy;
        // Clearing IsUpdatePartsDestroy before building the replacement matters: left true, the
        // new panel's IsDestroy would report true at once. The close flag is reset here so the
        // next Create starts clean.
        builderAction.AfterDestroy += () => {
            if (IsUpdatePartsDestroy) {
                IsUpdatePartsDestroy = false;
                CreateUpdatePartsPanelBuilder().Create(PopupBasePanelGameObject);
            }
            IsPopupMaskPanelDestroy = false;
        };

        return builderAction;
    }

    /// <summary>
    /// One-line centred score label; ShrinkContent scales the text down so it fits 148 by 40
    /// instead of wrapping or clipping.
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder() {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.MotedoScore;
        builder.Message = new VFMessage(MotedoScore.FormatNumber());
        builder.Position = new VFPosition(-95f, 93f, 0f);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 24;
        builder.FontColor = UnityEngine.Color.gray;
        builder.Width = 148;
        builder.Height = 40;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;

        builder.Overflow = UILabel.Overflow.ShrinkContent;

        return builder;
    }

    /// <summary>
    /// Same layout as the score label, mirrored to x = 95.
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentTotalMilumeLabelBuilder() {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.TotalMilume;
        builder.Message = new VFMessage(TotalMilume.FormatNumber());
        builder.Position = new VFPosition(95f, 93f, 0f);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 24;
        builder.FontColor = UnityEngine.Color.gray;
        builder.Width = 148;
        builder.Height = 40;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;

        builder.Overflow = UILabel.Overflow.ShrinkContent;

        return builder;
    }

    /// <summary>
    /// Title label: wider (300 by 45), in black, and also kept to one shrinking line.
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentTitleLabelBuilder() {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Title;
        builder.Message = new VFMessage(Title);
        builder.Position = new VFPosition(33f, 167f, 0f);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 24;
        builder.FontColor = UnityEngine.Color.black;
        builder.Width = 300;
        builder.Height = 45;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;

        builder.Overflow = UILabel.Overflow.ShrinkContent;

        return builder;
    }

    /// <summary>
    /// Holds the tab buttons. Because it is a child of the update-parts panel and has the same
    /// destroy condition, every rebuild recreates the tabs with the new selection.
    /// </summary>
    private static IVFPanelBuilder CreateTabPanelBuilder() {
        var builderAction = new VFPanelBuilder();
        builderAction.NameAndDepth = PanelDepth.StatusPopupTab;
        builderAction.LocalPosition = new VFPosition(0, 0, 0f);

        builderAction.Children.Add(CreateTabAreaBuilder());

        builderAction.IsDestroy += () => IsPopupMaskPanelDestroy || IsUpdatePartsDestroy;

        return builderAction;
    }

    /// <summary>
    /// Lays out the tabs for the season and Type; the selected tab sits at y = 328, seven units
    /// above the others at 321, and the x positions shift around it. Season one, Type DoubtPart,
    /// gives select off at (-127, 321), doubt on at (2, 328) and love off at (130, 321). Season two
    /// shows only two tabs, and Type LovePart adds none there.
    /// </summary>
    private static IVFGameObjectBuilder CreateTabAreaBuilder() {

        var builderAction = new VFGameObjectBuilder();
        builderAction.NameAndDepth = Depth.TabBackground;
        builderAction.LocalPosition = new VFPosition(0, 0, 0f);

        //ダブル１
        if (IsDoubtOnePlaying) {
            switch (Type) {
            case StatusPopupType.PlayDoubtSelect:
                builderAction.Children.Add(CreatePlayDoubtSelectTabBuilder(true, new VFPosition(-103f, 328f, 0)));
                builderAction.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(24f, 321f, 0)));
                builderAction.Children.Add(CreateLovePartTabBuilder(false, new VFPosition(130f, 321f, 0)));
                break;
            case StatusPopupType.DoubtPart:
                builderAction.Children.Add(CreatePlayDoubtSelectTabBuilder(false, new VFPosition(-127f, 321f, 0)));
                builderAction.Children.Add(CreateDougtPartTabBuilder(true, new VFPosition(2f, 328f, 0)));
                builderAction.Children.Add(CreateLovePartTabBuilder(false, new VFPosition(130f, 321f, 0)));
                break;
            case StatusPopupType.LovePart:
                builderAction.Children.Add(CreatePlayDoubtSelectTabBuilder(false, new VFPosition(-127f, 321f, 0)));
                builderAction.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-20f, 321f, 0)));
                builderAction.Children.Add(CreateLovePartTabBuilder(true, new VFPosition(108f, 328f, 0)));
                break;
            }
        }
        else if (IsDoubtTwoPlaying)
        {
            switch (Type)
            {
                //プレイ・ダブル表示選択画面
                case StatusPopupType.PlayDoubtSelect:
                    builderAction.Children.Add(CreatePlayDoubtSelectTabBuilder(true, new VFPosition(-73f, 328f, 0)));
                    builderAction.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(108f, 321f, 0)));
                    break;
                //ダブル画面
                case StatusPopupType.DoubtPart:
                    builderAction.Children.Add(CreatePlayDoubtSelectTabBuilder(false, new VFPosition(-104f, 321f, 0)));
                    builderAction.Children.Add(CreateDougtPartTabBuilder(true, new VFPosition(78f, 328f, 0)));
           
                    break;
            }
        }

        return builderAction;
    }

    /// <summary>
    /// Doubt tab: three-tab art in season one, two-tab art in season two, with on/off art and depth
    /// following isTabON.
    /// </summary>
    private static IVFGameObjectBuilder CreateDougtPartTabBuilder(bool isTabON, VFPosition position) {

        var builderAction = new VFButtonBuilder();
        builderAction.LocalPosition = position;
        builderAction.SE = ResourceSE.SE_01;
        builderAction.Hover = UnityEngine.Color.white;

        //ダブル１
        if (IsDoubtOnePlaying)
        {
            if (isTabON)
            {
                builderAction.Texture = DoubtTwoStatusPopupTexture.Tab3DoubtOn;
                builderAction.NameAndDepth = Depth.TabDoubtOn;
            }
            else
            {
                builderAction.Texture = DoubtTwoStatusPopupTexture.Tab3DoubtOff;
                builderAction.NameAndDepth = Depth.TabDoubtOff;
            }
        }
        // ダブル２
        else if (IsDoubtTwoPlaying){

            if (isTabON)
            {
                builderAction.Texture = DoubtTwoStatusPopupTexture.Tab2DoubtOn;
                builderAction.NameAndDepth = Depth.TabDoubtOn;
            }
            else
            {
                builderAction.Texture = DoubtTwoStatusPopupTexture.Tab2DoubtOff;
                builderAction.NameAndDepth = Depth.TabDoubtOff;
            }
        }
        // Clicking the tab that is already selected does nothing. Otherwise it switches Type, asks
        // the love and select helpers to drop their views, and requests a rebuild of the content
        // panel.
        builderAction.OnClick += () => {
            if (Type != StatusPopupType.DoubtPart) {

                Type = StatusPopupType.DoubtPart;
                StatusPopupLovePartBuildHelper.IsLovePartScrollDestroy = true;
                DoubtTwoStatusPopupPlayDoubtSelectBuildHelper.IsPlayDoubtSelectDestroy = true;
                IsUpdatePartsDestroy = true;
            }
        };
        return builderAction;
    }

    /// <summary>
    /// Love tab: always three-tab art, since only the season-one layout places it.
    /// </summary>
    private static IVFGameObjectBuilder CreateLovePartTabBuilder(bool isTabON, VFPosition position) {

        var builderAction = new VFButtonBuilder();
        builderAction.LocalPosition = position;
        builderAction.SE = ResourceSE.SE_01;
        builderAction.Hover = UnityEngine.Color.white;
        if (isTabON) {
            builderAction.Texture = DoubtTwoStatusPopupTexture.Tab3LoveOn;
            builderAction.NameAndDepth = Depth.TabLoveOn;
        } else {
            builderAction.Texture = DoubtTwoStatusPopupTexture.Tab3LoveOff;
            builderAction.NameAndDepth = Depth.TabLoveOff;
        }
        // Raises the scroll-destroy flags of both seasons' doubt-part helpers, as well as the
        // select helper's flag, so whichever one was built is torn down before the rebuild.
        builderAction.OnClick += () => {

            if (Type != StatusPopupType.LovePart)
            {
                Type = StatusPopupType.LovePart;
                StatusPopupDoubtPartBuildHelper.IsDoubPartScrollDestroy = true;
                DoubtTwoStatusPopupDoubtPartBuildHelper.IsDoubPartScrollDestroy = true;
                DoubtTwoStatusPopupPlayDoubtSelectBuildHelper.IsPlayDoubtSelectDestroy = true;
                IsUpdatePartsDestroy = true;
            }
        };
        return builderAction;
    }

    //プレイ・ダブル選択
    private static IVFGameObjectBuilder CreatePlayDoubtSelectTabBuilder(bool isTabON, VFPosition position) {

        // Select tab: art chosen by season and isTabON, like the doubt tab.
        var builder = new VFButtonBuilder();
        builder.LocalPosition = position;
        builder.SE = ResourceSE.SE_01;
        builder.Hover = UnityEngine.Color.white;
 
        //ダブル１
        if (IsDoubtOnePlaying) {

            if (isTabON) {
                builder.Texture = DoubtTwoStatusPopupTexture.Tab3PlayDoubtSelectOn;
                builder.NameAndDepth = Depth.TabPlayDoubtSelectOn;
            } else {
                builder.Texture = DoubtTwoStatusPopupTexture.Tab3PlayDoubtSelectOff;
                builder.NameAndDepth = Depth.TabPlayDoubtSelectOff;
            }
        }
        // ダブル２
        else if (IsDoubtTwoPlaying) {
            if (isTabON) {
                builder.Texture = DoubtTwoStatusPopupTexture.Tab2PlayDoubtSelectOn;
                builder.NameAndDepth = Depth.TabPlayDoubtSelectOn;

            } else {
                builder.Texture = DoubtTwoStatusPopupTexture.Tab2PlayDoubtSelectOff;
                builder.NameAndDepth = Depth.TabPlayDoubtSelectOff;
            }
        }
        // Switching to the select view raises the love helper's flag and both doubt helpers'
        // scroll flags, then requests a rebuild; a click on the selected tab is ignored.
        builder.OnClick += () => {
            if (Type != StatusPopupType.PlayDoubtSelect) {
                Type = StatusPopupType.PlayDoubtSelect;

                StatusPopupDoubtPartBuildHelper.IsDoubPartScrollDestroy = true;

                //ダブル２の画面もスクロール初期化
                DoubtTwoStatusPopupDoubtPartBuildHelper.IsDoubPartScrollDestroy = true;

                StatusPopupLovePartBuildHelper.IsLovePartScrollDestroy = true;
                IsUpdatePartsDestroy = true;
            }
        };
        return builder;
    }
}

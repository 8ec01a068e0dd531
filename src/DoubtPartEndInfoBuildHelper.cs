/*
 * Builds a popup panel for a story part's end information: a bottom strip with one button and,
 * above it, a momentum scroll view whose clipped content is a background image plus labels for
 * per-rank hurdle values, scores, the early-clear deadline and bonus, and status plates. The
 * public entry points differ in button sprite and click action; the footer and story-map paths
 * first run DoubtPartEndInfoDao and build the panel inside its callback. Closing is driven by the
 * shared static IsDestroy flag, which the panel builder polls through a Func and which the default
 * button action or AllDestroy sets; AfterDestroy clears it and IsDisplay again. Which labels
 * appear, and where, depends on SessionManager.Story.IsFirstPlay as read at build time.
 */
using System.IO;
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class DoubtPartEndInfoBuildHelper {
    /// <summary>
    /// X positions of the four rank columns, shared by the hurdle value labels so each rank's two
    /// values sit in one column, about 100 apart.
    /// </summary>
    const float SRankPositionX = -154f;
    const float ARankPositionX = -55f;
    const float BRankPositionX = 54f;
    const float CRankPositionX = 153f;
    /// <summary>
    /// Row Y values for the two hurdle rows. Both modes keep the rows 49 apart (28.5 - -20.5 and
    /// 24.5 - -24.5); first play just lifts the pair by 4.
    /// </summary>
    const float MotedoPositionFirstPlayY = 28.5f;
    const float MotedoPositionRoundPlayY = 24.5f;
    const float MilumePositionFirstPlayY = -20.5f;
    const float MilumePositionRoundPlayY = -24.5f;

    /// <summary>
    /// Only half of this is used, as both the top and bottom margin of the scroll view (800 each).
    /// </summary>
    const int LpImageHeight = 1600;

    /// <summary>
    /// Within this class it is set true only by CreateFromFooter and reset to false in
    /// AfterDestroy, so it marks a footer-opened panel that has not yet been torn down.
    /// </summary>
    public static bool IsDisplay;

    /// <summary>
    /// Shared close flag: polled by the panel builder through the isDestroy Func, set by AllDestroy
    /// or the default button action, and cleared by each entry point and by AfterDestroy so a new
    /// panel does not close at once.
    /// </summary>
    static bool IsDestroy = false;

    /// <summary>
    /// Recomputed on each read as the body area minus 97; for example, a body area of 1000 gives
    /// 903. It also drives the vertical placement of the background image.
    /// </summary>
    static int ScrollViewHeight {
        get { return (int)ScreenUtil.BodyAreaHeight - 97; }
    }

    private enum ButtonType {
        Start,
        Back,
    }
    /// <summary>
    /// Set by the entry point and read when the button builder is made, to pick the click sound; in
    /// the DAO paths that read happens inside the callback, after Execute has been called.
    /// </summary>
    static ButtonType buttonType;

    /// <summary>
    /// Builds the panel at once with the start button; its click runs
    /// StoryManager.AfterGettingStoryInfoProcess(false) in place of the default action that sets
    /// IsDestroy.
    /// </summary>
    public static void CreateFromStoryManager() {
        IsDestroy = false;
        buttonType = ButtonType.Start;
        var ButtonSprite = DoubtPartEndInfoAtlas.StartStoryButton;
        ((IVFGameObjectBuilder)CreatePanelBuilder(ButtonSprite, () => StoryManager.AfterGettingStoryInfoProcess(false))).Create();
    }
    /// <summary>
    /// Marks the panel as displayed, then fetches story info through the DAO and builds the
    /// back-button panel in its success callback; the bool passed to the callback is not read.
    /// </summary>
    public static void CreateFromFooter() {
        IsDestroy = false;
        IsDisplay = true;

        buttonType = ButtonType.Back;
        Action<bool> GetStoryInfoSucceeded = (result) => {
            var ButtonSprite = DoubtPartEndInfoAtlas.BackToStoryButton;
            ((IVFGameObjectBuilder)CreatePanelBuilder(ButtonSprite)).Create();
        };
        var dao = new DoubtPartEndInfoDao(GetStoryInfoSucceeded);
        dao.Execute();
    }
    /// <summary>
    /// Same flow as CreateFromFooter, with the back-to-story-map sprite, but IsDisplay is left as
    /// it is.
    /// </summary>
    public static void CreateFromStoryMap() {
        IsDestroy = false;
        buttonType = ButtonType.Back;
        Action<bool> getStoryInfoSucceeded = (result) => {
            var buttonSprite = DoubtPartEndInfoAtlas.BackToStoryMapButton;
            ((IVFGameObjectBuilder)CreatePanelBuilder(buttonSprite)).Create();
        };
        var dao = new DoubtPartEndInfoDao(getStoryInfoSucceeded);
        dao.Execute();
    }

    /// <summary>
    /// Requests closing of any panel built here; the builder sees the flag through its isDestroy
    /// Func, and AfterDestroy resets it.
    /// </summary>
    public static void AllDestroy() { 
        IsDestroy = true;
    }

    /// <summary>
    /// Assembles the root panel from the button strip and the scroll view, plus the destroy
    /// predicate and the after-destroy reset. With no buttonAction the button just sets IsDestroy,
    /// which closes the panel. The TD16 tutorial is started here, while the builder is made and
    /// before Create is called on it.
    /// </summary>
    private static IVFPanelBuilder CreatePanelBuilder(IVFSprite buttonSprite, Action buttonAction = null) {
        Func<bool> isDestroy = () => IsDestroy;
        Action action = buttonAction ?? (() => IsDestroy = true);
        var builder = new VFPanelBuilder () {
            NameAndDepth = PanelDepth.ReleaseHurdlePopup,
            Children = {
                CreateButtonBackgroundBuilder(buttonSprite, action),
                CreateScrollViewBuilder(isDestroy),
            },
        };
        // The same closure is handed to the scroll view, so both read the live static flag rather
        // than a value captured at build time.
        builder.IsDestroy += isDestroy;
        // Resets both flags after teardown so the next entry point starts from a closed state.
        builder.AfterDestroy = () => {
            IsDestroy = false;
            IsDisplay = false;
        };
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD16) {
            StoryMapTutorialHelper.Create();
            StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TD16Popup1_1);
        }
        return builder;
    }

    /// <summary>
    /// Full-width sliced strip at y -284 that holds the single button.
    /// </summary>
    private static IVFGameObjectBuilder CreateButtonBackgroundBuilder(IVFSprite buttonSprite,
                                                                      Action action) {
        return new VFGameObjectBuilder () {
            NameAndDepth = Depth.Background,
            Sprite = DoubtPartEndInfoAtlas.ButtonBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(0, -284, 0),
            Width = (int)ScreenUtil.DisplayWidth,
            Children = {
                CreateButtonBuilder(buttonSprite, action),
            },
        };
    }

    private static IVFGameObjectBuilder CreateButtonBuilder (IVFSprite buttonSprite,
                                                             Action action) {
        var builder = new VFButtonBuilder() {
            NameAndDepth = Depth.Button,
            Sprite = buttonSprite,
            SE = (buttonType == ButtonType.Back) ? ResourceSE.SE_02 :
                 (buttonType == ButtonType.Start) ? ResourceSE.SE_01 : null,
            LocalPosition = new VFPosition(4, -9, 0),
        };
        // Delegate combination: on each click the entry point's action runs first, then the footer
        // buttons are restored.
        builder.OnClick += action + new Action(FooterBuildHelper.RevertFooterButtonsState);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    /// <summary>
    /// The 800 top and bottom margins come from LpImageHeight / 2; the view is lifted by 57 and
    /// drags with momentum.
    /// </summary>
    private static IVFPanelBuilder CreateScrollViewBuilder (Func<bool> isDestroy) {
        return new VFScrollViewBuilder() {
            NameAndDepth = PanelDepth.ReleaseHurdleScrollView,
            Height = ScrollViewHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            MarginTop = LpImageHeight / 2,
            MarginBottom = LpImageHeight / 2,
            Position = new VFPosition(0, 57, 0),
            Children = {
                CreateClippingPanelBuilder(isDestroy),
            },
            DragEffect = UIScrollView.DragEffect.Momentum,
        };
    }

    /// <summary>
    /// The background is added first and the label list is appended after it, so the background is
    /// always the first child of the clipping panel.
    /// </summary>
    private static IVFPanelBuilder CreateClippingPanelBuilder(Func<bool> isDestroy) {
        var builder = new VFPanelBuilder() {
            NameAndDepth = PanelDepth.ReleaseHurdlePopup,
            Children = {
                CreatePopupBackgroundBuilder(),
            },
        };
        builder.Children.AddRange(CreateLabelList());
        builder.AddSetting += gameObject => {
            UIPanel panel = gameObject.GetComponent<UIPanel>();
            // Soft clip with zero softness gives a hard edge. The NGUI clip region is (center x,
            // center y, width, height): first play spans y -882 to 298 (-292 ± 590), repeat play
            // -1172 to 298 (-437 ± 735), so both share the top edge and repeat play reaches 290
            // lower for its extra labels and plate.
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.clipSoftness = new Vector2(0f, 0f);
            if (SessionManager.Story.IsFirstPlay){
                panel.baseClipRegion = new Vector4(0f,
                                                   -292f,
                                                   ScreenUtil.DisplayWidth,
                                                   1180f);
            }else{
                panel.baseClipRegion = new Vector4(0f,
                                                   -437f,
                                                   ScreenUtil.DisplayWidth,
                                                   1470f);
            }
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder() {
        // Prefers a file named with a "new_" prefix in front of the hurdle image's file name if
        // one exists in the persistent download directory; otherwise it uses the hurdle's own
        // popup texture.
        string newFileName = "new_" + SessionManager.Story.ReleaseEpilogueHurdle.ReleaseHurdlePopupImage.FileName;
        VFGameObjectBuilder builder = new VFGameObjectBuilder() {
            NameAndDepth = ScrollViewDepth.Background
        };
        if (File.Exists(VFDownloadDirectory.Persistent.Path + "/" + newFileName)) {
            builder.Texture = new DlTexture(newFileName);
        } else {
            builder.Texture = SessionManager.Story.ReleaseEpilogueHurdle.ReleaseHurdlePopupImage;
        }
        builder.AddSetting += (gameObject) => {
            // With a centered pivot, y = ScrollViewHeight/2 - Height/2 places the image's top edge
            // at the top of the scroll height; for example, 903 and 1600 give 451.5 - 800 =
            // -348.5. UIDragScrollView lets drags on the image move the scroll view.
            builder.LocalPosition = new VFPosition(0f, ScrollViewHeight / 2f - builder.Height / 2f, 0f);
            gameObject.AddComponent<UIDragScrollView>();
        };
        return builder;
    }

    /// <summary>
    /// First play shows the hurdle table, deadline and bonus, plus the term-end plate once the term
    /// has ended. Repeat play adds the two score labels, moves the deadline and bonus about 90
    /// lower, and shows the acquired plate in preference to the term-end plate; with neither flag
    /// set, no plate is shown.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreateLabelList() {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();

        //
        // 序章クリアかどうかで表示するものを変える
        //
        if (SessionManager.Story.IsFirstPlay){
            list.Add(CreateHurdleLabels(new VFPosition(0f, 28f, 0f)));
            list.Add(CreateEarlyClearLimitLabelBuilder(new VFPosition(1f, -806f, 0f)));
            list.Add(CreateEarlyBonusLabelBuilder(new VFPosition(-105f, -851f, 0f)));

            // 期限終了プレート
            if (SessionManager.Story.ReleaseEpilogueHurdle.EarlyClearTermEndFlag){
                list.Add(CreateEarlyClearBonusTermEndPlate(new VFPosition(0f, -798f, 0f)));
            }
        }else{
            // The table base sits at y -55 here against 28 in first play, so the whole hurdle
            // table moves 83 lower.
            list.Add(CreateHurdleLabels(new VFPosition(0f, ARankPositionX, 0f)));
            list.Add(CreateMotedoLabelBuilder());
            list.Add(CreateMilumeLabelBuilder());
            list.Add(CreateEarlyClearLimitLabelBuilder(new VFPosition(1f, -894f, 0f)));
            list.Add(CreateEarlyBonusLabelBuilder(new VFPosition(-105f, -940f, 0f)));

            // 早クリ
            if (SessionManager.Story.ReleaseEpilogueHurdle.EarlyClearAcquiredFlag){
                list.Add(CreateEarlyClearBonusAcquiredPlate());

            }else if (SessionManager.Story.ReleaseEpilogueHurdle.EarlyClearTermEndFlag){
                list.Add(CreateEarlyClearBonusTermEndPlate(new VFPosition(0f, -885f, 0f)));
            }
        }

        return list;
    }

    /// <summary>
    /// Container whose local position moves all eight hurdle labels together; the children go S to
    /// C by rank, Motedo before Milume.
    /// </summary>
    private static IVFGameObjectBuilder CreateHurdleLabels (VFPosition localPosition) {
        return new VFGameObjectBuilder () {
            NameAndDepth = ScrollViewDepth.LabelBase,
            LocalPosition = localPosition,
            Children = {
                CreateSRankMotedoBuilder(),
                CreateSRankMilumeBuilder(),
                CreateARankMotedoBuilder(),
                CreateARankMilumeBuilder(),
                CreateBRankMotedoBuilder(),
                CreateBRankMilumeBuilder(),
                CreateCRankMotedoBuilder(),
                CreateCRankMilumeBuilder(),
            },
        };
    }

    /// <summary>
    /// Each of the eight rank builders below shows one hurdle value as text at its rank's column
    /// and its row, taking the first-play or repeat-play row Y from IsFirstPlay; they differ only
    /// in rank and field.
    /// </summary>
    private static IVFGameObjectBuilder CreateSRankMotedoBuilder () {
        return new VFLabelBuilder () {
            NameAndDepth = ScrollViewDepth.Label,
            Message = new VFMessage(SessionManager.Story.ReleaseEpilogueHurdle.SRankHurdleMotedo.ToString()),
            FontSize = 16,
            LocalPosition =
                SessionManager.Story.IsFirstPlay
                  ? new VFPosition(SRankPositionX, MotedoPositionFirstPlayY, 0f)
                  : new VFPosition(SRankPositionX, MotedoPositionRoundPlayY, 0f),
            Height = 25,
            Width = 50,
        };
    }
    private static IVFGameObjectBuilder CreateARankMotedoBuilder () {
        return new VFLabelBuilder () {
            NameAndDepth = ScrollViewDepth.Label,
            Message = new VFMessage(SessionManager.Story.ReleaseEpilogueHurdle.ARankHurdleMotedo.ToString()),
            FontSize = 16,
            LocalPosition =
                SessionManager.Story.IsFirstPlay
                  ? new VFPosition(ARankPositionX, MotedoPositionFirstPlayY, 0f)
                  : new VFPosition(ARankPositionX, MotedoPositionRoundPlayY, 0f),
            Height = 25,
            Width = 50,
        };
    }
    private static IVFGameObjectBuilder CreateBRankMotedoBuilder () {
        return new VFLabelBuilder () {
            NameAndDepth = ScrollViewDepth.Label,
            Message = new VFMessage(SessionManager.Story.ReleaseEpilogueHurdle.BRankHurdleMotedo.ToString()),
            FontSize = 16,
            LocalPosition =
                SessionManager.Story.IsFirstPlay
                  ? new VFPosition(BRankPositionX, MotedoPositionFirstPlayY, 0f)
                  : new VFPosition(BRankPositionX, MotedoPositionRoundPlayY, 0f),
            Height = 25,
            Width = 50,
        };
    }
    private static IVFGameObjectBuilder CreateCRankMotedoBuilder () {
        return new VFLabelBuilder () {
            NameAndDepth = ScrollViewDepth.Label,
            Message = new VFMessage(SessionManager.Story.ReleaseEpilogueHurdle.CRankHurdleMotedo.ToString()),
            FontSize = 16,
            LocalPosition =
                SessionManager.Story.IsFirstPlay
                  ? new VFPosition(CRankPositionX, MotedoPositionFirstPlayY, 0f)
                  : new VFPosition(CRankPositionX, MotedoPositionRoundPlayY, 0f),
            Height = 25,
            Width = 50,
        };
    }

    private static IVFGameObjectBuilder CreateSRankMilumeBuilder () {
        return new VFLabelBuilder () {
            NameAndDepth = ScrollViewDepth.Label,
            Message = new VFMessage(SessionManager.Story.ReleaseEpilogueHurdle.SRankHurdleMilume.ToString()),
            FontSize = 16,
            LocalPosition =
                SessionManager.Story.IsFirstPlay
                  ? new VFPosition(SRankPositionX, MilumePositionFirstPlayY, 0f)
                  : new VFPosition(SRankPositionX, MilumePositionRoundPlayY, 0f),
            Height = 25,
            Width = 50,
        };
    }
    private static IVFGameObjectBuilder CreateARankMilumeBuilder () {
        return new VFLabelBuilder () {
            NameAndDepth = ScrollViewDepth.Label,
            Message = new VFMessage(SessionManager.Story.ReleaseEpilogueHurdle.ARankHurdleMilume.ToString()),
            FontSize = 16,
            LocalPosition =
                SessionManager.Story.IsFirstPlay
                  ? new VFPosition(ARankPositionX, MilumePositionFirstPlayY, 0f)
                  : new VFPosition(ARankPositionX, MilumePositionRoundPlayY, 0f),
            Height = 25,
            Width = 50,
        };
    }
    private static IVFGameObjectBuilder CreateBRankMilumeBuilder () {
        return new VFLabelBuilder () {
            NameAndDepth = ScrollViewDepth.Label,
            Message = new VFMessage(SessionManager.Story.ReleaseEpilogueHurdle.BRankHurdleMilume.ToString()),
            FontSize = 16,
            LocalPosition =
                SessionManager.Story.IsFirstPlay
                  ? new VFPosition(BRankPositionX, MilumePositionFirstPlayY, 0f)
                  : new VFPosition(BRankPositionX, MilumePositionRoundPlayY, 0f),
            Height = 25,
            Width = 50,
        };
    }
    private static IVFGameObjectBuilder CreateCRankMilumeBuilder () {
        return new VFLabelBuilder () {
            NameAndDepth = ScrollViewDepth.Label,
            Message = new VFMessage(SessionManager.Story.ReleaseEpilogueHurdle.CRankHurdleMilume.ToString()),
            FontSize = 16,
            LocalPosition =
                SessionManager.Story.IsFirstPlay
                  ? new VFPosition(CRankPositionX, MilumePositionFirstPlayY, 0f)
                  : new VFPosition(CRankPositionX, MilumePositionRoundPlayY, 0f),
            Height = 25,
            Width = 50,
        };
    }

    // モテ度
    private static IVFGameObjectBuilder CreateMotedoLabelBuilder(){
        // Shown only in repeat play, left of center at (-96, 130); its value comes from
        // UserStatus, while the Milume score beside it comes from the hurdle data.
        return new VFLabelBuilder(){
            NameAndDepth = ScrollViewDepth.Label,
            Message = new VFMessage(SessionManager.UserStatus.MotedoScore.ToString()),
            FontSize = 22,
            LocalPosition = new VFPosition(-96f, 130f, 0f),
            FontColor = Color.gray,
            Height = 22,
            Width = 92,
            Alignment = NGUIText.Alignment.Center,
        };
    }

    // 勢力
    private static IVFGameObjectBuilder CreateMilumeLabelBuilder(){
        return new VFLabelBuilder(){
            NameAndDepth = ScrollViewDepth.Label,
            Message = new VFMessage(SessionManager.Story.ReleaseEpilogueHurdle.MilumeScore.ToString()),
            FontSize = 22,
            LocalPosition = new VFPosition(89f, 130f, 0f),
            FontColor = Color.gray,
            Height = 22,
            Width = 92,
            Alignment = NGUIText.Alignment.Center,
        };
    }

    // 早クリ期限
    private static IVFGameObjectBuilder CreateEarlyClearLimitLabelBuilder(VFPosition position){
        // Shows EarlyClearLimitDate text exactly as stored, centered in a 408-wide box; the caller
        // passes a position that depends on the mode.
        return new VFLabelBuilder(){
            NameAndDepth = ScrollViewDepth.Label,
            Message = new VFMessage(SessionManager.Story.ReleaseEpilogueHurdle.EarlyClearLimitDate),
            FontSize = 24,
            LocalPosition = position,
            FontColor = SiteSettings.SiteColorMain,
            Height = 27,
            Width = 408,
            Alignment = NGUIText.Alignment.Center,
        };
    }

    // ボーナス額
    private static IVFGameObjectBuilder CreateEarlyBonusLabelBuilder(VFPosition position){
        VFLabelBuilder bulder = new VFLabelBuilder(){
            NameAndDepth = ScrollViewDepth.Label,
            FontSize = 43,
            LocalPosition = position,
            FontColor = SiteSettings.SiteColorMain,
            Height = 43,
            Width = 90,
            Alignment = NGUIText.Alignment.Right,
        };

        // A zero bonus shows as "- " instead of 0; any other value goes through ToString, so 500
        // shows as "500", right-aligned in the 90-wide box.
        if (SessionManager.Story.ReleaseEpilogueHurdle.EarlyClearBonus == 0){
            bulder.Message = new VFMessage("- ");
        }else{
            bulder.Message = new VFMessage(SessionManager.Story.ReleaseEpilogueHurdle.EarlyClearBonus.ToString());
        }

        return bulder;
    }


    //
    // スマホアプリのOpenInstall
    //
    private static void OpenInstallApp(string url_scheme) {

        //
        // ポップアップ生成(遷移確認のみのポップアップが出ます
        //
        PopupBuildHelper.CreateCommonYesNoPopup(CreateOpenInstallAppPopupLabelBuilderList(),
                                                PopUpAtlas.ButtonPopupYes,
                                                PopUpAtlas.ButtonPopupNO,
                                                () => {

            // 自主ビルドの場合、schemeを変更
            if (url_scheme.Contains("zldk")){
                // Replace rewrites every occurrence in the string, not just the first. The
                // confirmed callback then opens the rewritten scheme and quits the app; no
                // callback is passed for the No button.
                url_scheme = url_scheme.Replace("zldk", "2ldk");
            }

            // URL Schemeに飛ぶ
            Application.OpenURL(url_scheme);

            // ゲームを落とす
            Application.Quit();
        }, null, PopUpAtlas.CommonMaskBackground);
    }

    /// <summary>
    /// Wraps the single confirmation label in the list form that CreateCommonYesNoPopup takes.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreateOpenInstallAppPopupLabelBuilderList() {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        list.Add(CreateOpenInstallAppLabel());
        return list;
    }

    private static VFLabelBuilder CreateOpenInstallAppLabel(){
        // The "[b]" prefix is NGUI bold markup applied to the whole message; MaxLine 8 bounds
        // wrapping inside the 296x172 box.
        return new VFLabelBuilder() {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0, 40, 0),
            Message = new VFMessage("[b]" + Message.BargainAppLaunchConfirm.Message),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 8,
            FontColor = SiteSettings.SiteColor.HexToColor()
        };
    }

    //
    // ストア遷移
    //
    private static void GotoAppliStore(string store_url) {

        // ポップアップ生成
        PopupBuildHelper.CreateCommonYesNoPopup(CreateGotoAppliStorePopupLabelBuilderList(),
                                                PopUpAtlas.ButtonPopupYes,
                                                PopUpAtlas.ButtonPopupNO, () => {

            //
            // OpenURLする前にFive Tap Rocksトラッキングを行う
            // (遷移確認のみのポップアップが出ます
            //
            FiveRocksSettings.TrackEvent(FiveRocksSettings.Category.ToStoreFromEndInfo,
                                         store_url,
                                         SessionManager.UserStatus.RegStep);

            // Runs after the tracking event is sent with the store URL and the current
            // registration step, and before Application.Quit, so the event is issued before the
            // link opens and the app closes.
            VLinkPlugin.OpenStoreLink(store_url, "9", SiteSettings.ContentsId, UserPrefs.DlapUid);

            // ゲームを落とす
            Application.Quit();
        }, null, PopUpAtlas.CommonMaskBackground);
    }

    /// <summary>
    /// Same single-label list pattern as the install popup, here carrying the web-site message
    /// label.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreateGotoAppliStorePopupLabelBuilderList() {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        list.Add(CreateGotoAppliStoreLabel());
        return list;
    }

    private static VFLabelBuilder CreateGotoAppliStoreLabel(){
        return new VFLabelBuilder() {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0, 40, 0),
            Message = new VFMessage("[b]" + Message.ShowWebSite.Message),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 8,
            FontColor = SiteSettings.SiteColor.HexToColor()
        };
    }

    // 早クリアボーナス受取済プレート
    private static VFGameObjectBuilder CreateEarlyClearBonusAcquiredPlate(){
        // Fixed at y -829 and used only in repeat play, whereas the term-end plate takes its
        // position from the caller (-798 or -885). Neither plate gets a box collider.
        return new VFGameObjectBuilder() {
            Texture = DoubtPartEndInfoTexture.EarlyClearBonusAcquiredPlate,
            NameAndDepth = ScrollViewDepth.EarlyClearPlate,
            LocalPosition = new VFPosition(0f, -829f, 0f),
            HasBoxCollider = false
        };
    }

    // 早クリアボーナス期限終了プレート
    private static VFGameObjectBuilder CreateEarlyClearBonusTermEndPlate(VFPosition position){
        return new VFGameObjectBuilder() {
            Texture = DoubtPartEndInfoTexture.EarlyClearBonusTermEndPlate,
            NameAndDepth = ScrollViewDepth.EarlyClearPlate,
            LocalPosition = position,
            HasBoxCollider = false
        };
    }

    #region Depth

    /// <summary>
    /// Members are passed as NameAndDepth, so their declaration order fixes the value each carries
    /// (Background 0, Button 1); reordering changes what each object is given.
    /// </summary>
    private enum Depth {
        Background,
        Button
    }

    /// <summary>
    /// Same rule for the scroll content, from Background 0 through EarlyClearPlate 4.
    /// </summary>
    private enum ScrollViewDepth {
        Background,
        Banner,
        LabelBase,
        Label,
        EarlyClearPlate,
    }
    #endregion Depth
}

/// <summary>
/// Download textures for the two early-clear plates, created once when the class is first used and
/// shared by every panel build.
/// </summary>
public class DoubtPartEndInfoTexture {
    public static readonly IVFTexture EarlyClearBonusAcquiredPlate     = new DlTexture("object_early_clear_bonus_acquired_plate.png");
    public static readonly IVFTexture EarlyClearBonusTermEndPlate      = new DlTexture("object_early_clear_bonus_term_end_plate.png");
}

/*
 * Builds the story settings menu. It is a footer-height bar with five buttons that slides up from
 * a waiting Y to a display Y, plus a body-area mask. A static Status drives the motion: Show
 * starts SlideIn, and the bar's UpdatePosition callback moves the shared Position by SlideSpeed
 * per second. It switches to Apparent at the top, or to Waiting at the bottom. Create must run
 * before Show, because Position and both Y targets are first computed while the background is
 * built. The settings, fast-forward, auto-forward and history buttons each open their own view,
 * snap Status to Waiting and restore the footer buttons. Close, a mask tap or a downward flick
 * start SlideOut.
 */
using ScriptEngine;
using UnityEngine;
using LANNEZO.Core;
/// <summary>
/// ビルドヘルパ
/// </summary>
public class StorySettingsBuildHelper
{
    private enum Depth
    {
        Mask,
        Background,
        SettingsButton,
        FastForwardButton,
        AutoForwardButton,
        HistoryButton,
        CloseButton,
    }

    /// <summary>
    /// Waiting means parked at WaitingPositionY, SlideIn and SlideOut mean moving, and Apparent
    /// means resting at DisplayPositionY.
    /// </summary>
    public enum StorySettingsStatus {
        Waiting,
        SlideIn,
        Apparent,
        SlideOut,
    }

    /// <summary>
    /// Button x offsets give five evenly spaced slots: -192, -96, 0, 96, 192.
    /// </summary>
    private const float OutsidePositionX = 192;
    private const float InsidePositionX = 96;
    private const float CenterPositionX = 0;
    private const float PositionDefaultZero = 0;
    /// <summary>
    /// Units per second. At a deltaTime of 0.016 the bar moves 8 units per frame.
    /// </summary>
    private const float SlideSpeed = 500;


    /// <summary>
    /// Read by the mask's IsEnabled callback, and forced to false whenever Status is Waiting.
    /// </summary>
    public static bool IsMaskEnabled { get; set; }
    public static StorySettingsStatus Status { get; set; }

    /// <summary>
    /// Shared by the bar's LocalPosition and its UpdatePosition callback, and its Y is rewritten by
    /// Show and every status branch.
    /// </summary>
    private static VFPosition Position;
    private static float DisplayPositionY;
    private static float WaitingPositionY;

    private enum JsonKey {
        choice,
    }

    /// <summary>
    /// Status is set to Waiting after building, so the bar starts parked.
    /// </summary>
    public static void Create() {
        CreateBackgroundPanel().Create();
        Status = StorySettingsStatus.Waiting;
    }

    /// <summary>
    /// Resetting Y first makes the slide start from the waiting position, even if Show is called
    /// during a SlideOut.
    /// </summary>
    public static void Show() {
        Position.Y = WaitingPositionY;
        Status = StorySettingsStatus.SlideIn;
    }

    /// <summary>
    /// Y is not reset here, so the slide-out begins from wherever the bar currently is.
    /// </summary>
    public static void Hide() {
        Status = StorySettingsStatus.SlideOut;
    }

    private static IVFPanelBuilder CreateBackgroundPanel()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.StorySettingsMenu;

        builder.Children.Add(CreateStorySettingsBackgroundBuilder());
        builder.Children.Add(CreateMaskBuilder());

        return builder;
    }

    private static IVFGameObjectBuilder CreateStorySettingsBackgroundBuilder() {
        // The Y targets are computed from ScreenUtil each time the background is built. SlideIn
        // moves Y upward until it reaches DisplayPositionY, which is 5 units below BodyAreaBottom
        // plus half a footer.
        DisplayPositionY = ScreenUtil.BodyAreaBottom + ScreenUtil.FooterHeight / 2 - 5;
        WaitingPositionY = ScreenUtil.DisplayBottom - ScreenUtil.FooterHeight / 2;
        Position = new VFPosition(CenterPositionX, WaitingPositionY, PositionDefaultZero);

        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Sprite = StorySettingsAtlas.MenuBackground;

        builder.Height = (int)ScreenUtil.FooterHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;

        builder.LocalPosition = Position;
        builder.SpriteType = UIBasicSprite.Type.Tiled;

        builder.Children.Add(CreateStorySettingsDetailButtonBuilder());
        builder.Children.Add(CreateFastForwardButtonBuilder());
        builder.Children.Add(CreateAutoForwardButtonBuilder());
        builder.Children.Add(CreateHistoryButtonBuilder());
        builder.Children.Add(CreateCloseButtonBuilder());

        // This runs as the bar's position callback, and the value it returns is the bar's new
        // position.
        builder.UpdatePosition += () => {
            switch(Status) {
                case StorySettingsStatus.SlideIn:
                    // Overshoot is clamped: the frame that reaches or passes DisplayPositionY sets
                    // Y exactly and switches to Apparent.
                    if(Position.Y < DisplayPositionY) {
                        Position.Y += Time.deltaTime * SlideSpeed;
                    } else {
                        Position.Y = DisplayPositionY;
                        Status = StorySettingsStatus.Apparent;
                    }
                    break;

                case StorySettingsStatus.SlideOut:
                    // There is no clamp here, so Y can end slightly below WaitingPositionY. The
                    // switch to Waiting then snaps it back on the next call, and
                    // RevertFooterButtonsState runs once.
                    if(WaitingPositionY < Position.Y) {
                        Position.Y -= Time.deltaTime * SlideSpeed;
                    } else {
                        Status = StorySettingsStatus.Waiting;
                        FooterBuildHelper.RevertFooterButtonsState();
                    }
                    break;

                // While parked, Y is held at the waiting position and the mask is kept off.
                case StorySettingsStatus.Waiting:
                    Position.Y = WaitingPositionY;
                    IsMaskEnabled = false;
                    break;
            }
            return Position;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateStorySettingsDetailButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.SettingsButton;
        builder.Sprite = StorySettingsAtlas.SettingsButton;
        builder.LocalPosition = new VFPosition(-OutsidePositionX, 0, PositionDefaultZero);
        builder.SE = ResourceSE.SE_01;
        // Each action button sets Waiting directly, with no slide-out, and restores the footer
        // buttons after opening its view.
        builder.OnClick += () => {
            StorySettingsDetailBuildHelper.Create();
            Status = StorySettingsStatus.Waiting;
            FooterBuildHelper.RevertFooterButtonsState();
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateFastForwardButtonBuilder() {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.FastForwardButton;
        builder.Sprite = StorySettingsAtlas.FastForwardButton;
        builder.LocalPosition = new VFPosition(-InsidePositionX, 0, PositionDefaultZero);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () => {
            StorySettingsFastForwardBuildHelper.Create();
            StoryManager.StoryDelegateDto.FastForward();
            Status = StorySettingsStatus.Waiting;
            FooterBuildHelper.RevertFooterButtonsState();
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateAutoForwardButtonBuilder() {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.AutoForwardButton;
        builder.Sprite = StorySettingsAtlas.AutoForwardButton;
        builder.LocalPosition = new VFPosition(CenterPositionX, 0, PositionDefaultZero);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () => {
            // Any stored speed that is not one of the three auto speeds is replaced with NORMAL
            // before the overlay reads it to pick its icon.
            if(SessionManager.Story.AutoForwardSpeed != TextSpeed.AUTO_LOW && 
                SessionManager.Story.AutoForwardSpeed != TextSpeed.AUTO_NORMAL && 
                SessionManager.Story.AutoForwardSpeed != TextSpeed.AUTO_HIGH) 
            {
                SessionManager.Story.AutoForwardSpeed = TextSpeed.AUTO_NORMAL;
            }

            StorySettingsAutoForwardBuildHelper.Create();
            StoryManager.StoryDelegateDto.SetTextSpeed(SessionManager.Story.AutoForwardSpeed);
            Status = StorySettingsStatus.Waiting;
            FooterBuildHelper.RevertFooterButtonsState();
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateHistoryButtonBuilder() {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.HistoryButton;
        builder.Sprite = StorySettingsAtlas.HistoryButton;
        builder.LocalPosition = new VFPosition(InsidePositionX, 0, PositionDefaultZero);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () => {
            // The history view is built later, in AfterReceiveHistoryInfo, once the story delegate
            // supplies the JSON.
            StoryManager.StoryDelegateDto.RequestToShowHistory(AfterReceiveHistoryInfo);
            Status = StorySettingsStatus.Waiting;
            FooterBuildHelper.RevertFooterButtonsState();
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder() {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = StorySettingsAtlas.MenuCloseButton;
        builder.LocalPosition = new VFPosition(OutsidePositionX, 0, PositionDefaultZero);
        builder.SE = ResourceSE.SE_02;
        // Only starts the slide-out; the footer buttons are restored when the bar reaches the
        // waiting position.
        builder.OnClick += () => {
            Status = StorySettingsStatus.SlideOut;
        };


        return builder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder() {
        IsMaskEnabled = false;

        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.LocalPosition = ScreenUtil.BodyAreaPosition;
        builder.Height = (int)ScreenUtil.BodyAreaHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        // The mask takes input only while IsMaskEnabled is true.
        builder.IsEnabled += () => {
            return IsMaskEnabled;
        };
        builder.OnClick += () => {
            Status = StorySettingsStatus.SlideOut;
        };
        // The mask detects vertical flicks of at least 20, but only a downward flick closes the
        // menu; an upward flick is ignored.
        builder.OnFlick += (direction) => {
            if(direction == VFFlickDirection.Bottom) {
                Status = StorySettingsStatus.SlideOut;
            }
        };
        builder.FlickType = VFFlickType.TopBottom;
        builder.FlickThreshold = 20;

        return builder;
    }

    /// <summary>
    /// Null or empty JSON shows a connection-error alert that returns to the start scene. JSON that
    /// parses to an array with no entries returns without showing anything.
    /// </summary>
    private static void AfterReceiveHistoryInfo(string json) {
        if(!string.IsNullOrEmpty(json)) {
            VFJsonArray outSideArray = new VFJsonArray(json);
            if(outSideArray == null || outSideArray.Count == 0) {
                return;
            }

            VFJsonArray inSideArray = new VFJsonArray();
            int length = outSideArray.Count;
            // Walks from the newest entry back to the oldest and stops at the first entry
            // containing a choice key, excluding that entry. Example: [a, b(choice), c, d] yields
            // [d, c], newest first.
            for(int i = length; i > 0; --i) {
                VFJsonDictionary dic = outSideArray.GetJsonDic(i-1);
                if (dic.ContainsKey(JsonKey.choice))
                {
                    break;
                }
                inSideArray.Add(dic);  
            }

            StorySettingsHistoryBuildHelper.Create(inSideArray);
        } else {
            // 失敗した場合
            PopupBuildHelper.CreateCommonAlertPopup(Message.ConnectErrorAndBackToTop, () => {
                // Runs from the alert's callback and leaves the story for the start scene.
                Scene.Start.Move();
            }, PopUpAtlas.CommonMaskBackground);
        }
    }
}

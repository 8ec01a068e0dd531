/*
 * Builds the panel shown after an appeal-time result: an optional character image, the downloaded
 * comment image, a tap indicator and a full-screen tap area. Static fields hold the created
 * Character and Letter objects and a destroy flag that the panel polls. Tapping anywhere sets that
 * flag, marks the result animation for destruction and opens the result screen. After the panel is
 * destroyed, the fields are reset.
 */
using UnityEngine;
using LANNEZO.Core;

public class EventAppealTimeImageBuildHelper
{
    public static GameObject Character;
    public static GameObject Letter;

    /// <summary>
    /// The panel's IsDestroy check returns this flag, so setting it to true on tap is what tears
    /// the panel down.
    /// </summary>
    private static bool IsDestroy { get; set; }

    public static void Create()
    {
        // Resetting before building keeps a previous panel's objects and flag from leaking into
        // the new one.
        IsDestroy = false;
        Character = null;
        Letter = null;
        CreateEventAppealTimeImagePanel().Create();
    }

    private enum Depth
    {
        Character,
        Letter,
        TapObject,
        Button,
    }

    static IVFPanelBuilder CreateEventAppealTimeImagePanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.AppealTimeImage;
        // The character image appears only for a Special question or a Normal question judged
        // excellent; otherwise only the letter is shown.
        if (SessionManager.EventAppealTime.EventQuestionType == (int)EventAppealTimeHelper.EventQuestionType.Special ||
            SessionManager.EventAppealTime.IsEventNormalExcellent)
        {
            builder.Children.Add(CreateCharaImageBuilder());
        }
        builder.Children.Add(CreateLetterBuilder());
        builder.Children.Add(CreateTapButtonObjectBuilder());
        builder.Children.Add(CreateTapToNextAreaBuilder());

        builder.IsDestroy += () => { return IsDestroy; };
        // Cleared after destruction so no stale GameObject references survive between panels.
        builder.AfterDestroy += () =>
                {
                    IsDestroy = false;
                    Character = null;
                    Letter = null;
                };
        return builder;
    }

    private static IVFGameObjectBuilder CreateCharaImageBuilder()
    {
        var builder = new VFGameObjectBuilder((gameObject) =>
        {
            Character = gameObject;
        });
        builder.NameAndDepth = Depth.Character;
        // ".png" is appended unless the name already contains it anywhere: "chara" becomes
        // "chara.png", and "chara.png" stays as it is. A null name would throw here.
        builder.Texture = new DlTexture((!SessionManager.EventAppealTime.EventCharaImageFileName.Contains(".png")) ? SessionManager.EventAppealTime.EventCharaImageFileName + ".png" : SessionManager.EventAppealTime.EventCharaImageFileName);
        builder.LocalPosition = new VFPosition(0, 0, 0);
        return builder;
    }

    private static IVFGameObjectBuilder CreateLetterBuilder()
    {
        var builder = new VFGameObjectBuilder((gameObject) =>
        {
            Letter = gameObject;
        });
        builder.NameAndDepth = Depth.Letter;
        builder.Texture = new DlTexture((!SessionManager.EventAppealTime.EventCommentFileName.Contains(".png")) ? SessionManager.EventAppealTime.EventCommentFileName + ".png" : SessionManager.EventAppealTime.EventCommentFileName);
        // The letter starts at the offscreen position instead of on screen.
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        return builder;
    }

    private static IVFGameObjectBuilder CreateTapButtonObjectBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.TapObject;
        builder.Sprite = EventAppealTimeAtlas.EventTapButton;
        builder.Animation = new ButtonEffectAnimation();
        builder.LocalPosition = new VFPosition(189, -390, 0);
        return builder;
    }

    private static IVFGameObjectBuilder CreateTapToNextAreaBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        // The button covers the whole display, so a tap anywhere advances.
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.LocalPosition = new VFPosition(VFPositionType.Center);
        builder.OnClick += () =>
                {
                    // Both flags are set before the result screen is created, so the animation and
                    // this panel are both marked for removal.
                    EventAppealTimeAnimationBuildHelper.IsResultAnimationDestroy = true;
                    IsDestroy = true;
                    EventAppealTimeResultBuildHelper.Create();
                };
        return builder;
    }
}

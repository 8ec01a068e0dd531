/*
 * Builds the auto-forward overlay, a full-width button over the body area that holds an icon
 * showing the current auto-forward speed. Tapping the icon steps the speed NORMAL → HIGH → LOW →
 * NORMAL, sends it to the story through SetTextSpeed, and flags the icon for destruction. The
 * icon's AfterDestroy then builds a new icon under the stored background, so the sprite shows the
 * new speed. Each icon stays opaque for 2 seconds and then fades to 0.2 alpha. The whole panel
 * goes away when the static IsDestroy flag is set, and both static flags are reset after that.
 */
using ScriptEngine;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ビルドヘルパ
/// </summary>
public class StorySettingsAutoForwardBuildHelper
{
    private enum Depth {
        Background,
        Icon,
    }

    /// <summary>
    /// Create sets this to true and the panel's AfterDestroy sets it back to false, so it tracks
    /// whether an overlay built here is alive.
    /// </summary>
    public static bool IsAutoForwardNow { get; set; }
    /// <summary>
    /// The panel's IsDestroy callback returns this switch, so setting it to true from outside
    /// removes the overlay; AfterDestroy clears it so the next Create does not close at once.
    /// </summary>
    public static bool IsDestroy { get; set; }
    
    /// <summary>
    /// The background button's AddSetting stores the created background here, and rebuilt icons are
    /// attached to it; it keeps the most recently created background.
    /// </summary>
    private static GameObject ParentGameObject;

    public static void Create() {
        IsAutoForwardNow = true;
        IsDestroy = false;
        CreateAutoForwardPanel().Create();
    }

    private static IVFPanelBuilder CreateAutoForwardPanel() {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.StorySettingsItem;

        builder.Children.Add(CreateAutoForwardBackgroundBuilder());
        builder.IsDestroy += () => {
            return IsDestroy;
        };
        builder.AfterDestroy += () => {
            IsAutoForwardNow = false;
            IsDestroy = false;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateAutoForwardBackgroundBuilder() {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.LocalPosition = ScreenUtil.BodyAreaPosition;
        builder.Height = (int)ScreenUtil.BodyAreaHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;

        builder.Children.Add(CreateAutoForwardIconBuilder());
        builder.AddSetting += (gameObject) => {
            ParentGameObject = gameObject;
        };   

        return builder;
    }

    private static IVFGameObjectBuilder CreateAutoForwardIconBuilder() {
        // These locals are captured by the lambdas below and each call gets its own copies, so a
        // rebuilt icon starts opaque with a fresh 2-second timer.
        bool isIconDestroy = false;
        bool isIconSkelton = false;
        float timer = 2f;

        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Icon;

        builder.Alpha = 1f;

        // Any speed other than NORMAL or HIGH falls through to the slow icon, which matches the
        // click handler sending any other value to NORMAL.
        switch (SessionManager.Story.AutoForwardSpeed) {
            case TextSpeed.AUTO_NORMAL:
                builder.Sprite = StorySettingsAtlas.AutoForwardNormalIcon;
                break;

            case TextSpeed.AUTO_HIGH:
                builder.Sprite = StorySettingsAtlas.AutoForwardFastIcon;
                break;

            case TextSpeed.AUTO_LOW:
            default:
                builder.Sprite = StorySettingsAtlas.AutoForwardSlowIcon;
                break;
        }

        // The icon fades only once the timer has run out. Alpha drops by deltaTime on each call
        // from 1 down to 0.2, which takes about 0.8 s, and 0.2 is returned after that. The last
        // step can undershoot: 0.21 − 0.05 returns 0.16 once.
        builder.UpdateAlpha += () => {
            if (isIconSkelton) {
                if (builder.Alpha > 0.2f) {
                    builder.Alpha -= Time.deltaTime;
                    return builder.Alpha;
                } else {
                    return 0.2f;
                }
            } else {
                return builder.Alpha;
            }
        };

        // The timer counts down only while the icon is opaque, so isIconSkelton latches true after
        // 2 s and never resets on this instance.
        builder.Update += () => {
            if (!isIconSkelton) {
                timer -= Time.deltaTime;
            }

            if (timer < 0) {
                isIconSkelton = true;
            }
        };

        builder.LocalPosition = new VFPosition(190, 310, 0);
        // The speed cycles NORMAL → HIGH → LOW → NORMAL, and an unrecognised value restarts at
        // NORMAL.
        builder.OnClick += () => {
            switch (SessionManager.Story.AutoForwardSpeed) {
                case TextSpeed.AUTO_NORMAL:
                    SessionManager.Story.AutoForwardSpeed = TextSpeed.AUTO_HIGH;
                    break;

                case TextSpeed.AUTO_HIGH:
                    SessionManager.Story.AutoForwardSpeed = TextSpeed.AUTO_LOW;
                    break;

                case TextSpeed.AUTO_LOW:
                default:
                    SessionManager.Story.AutoForwardSpeed = TextSpeed.AUTO_NORMAL;
                    break;
            }

            // Marking the icon destroyed triggers AfterDestroy, which swaps in a new icon whose
            // sprite reflects the updated speed.
            isIconDestroy = true;
            StoryManager.StoryDelegateDto.SetTextSpeed(SessionManager.Story.AutoForwardSpeed);
        };

        builder.IsDestroy += () => {
            return isIconDestroy;
        };

        // This relies on ParentGameObject having been set by the background's AddSetting, and the
        // replacement icon carries its own click, fade and rebuild handlers.
        builder.AfterDestroy += () => {
            CreateAutoForwardIconBuilder().Create(ParentGameObject);
        };

        return builder;
    }
}

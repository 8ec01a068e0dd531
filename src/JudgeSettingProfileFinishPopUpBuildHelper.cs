/*
 * Builds and shows a pop-up with a finished setting profile: birth year, month and day, age and
 * job, over a full-screen mask, with a charm and a close button. Create stores the profile in a
 * static field and then builds a panel tree whose label builders read that field, so the profile
 * must be set before the tree is built. A shared static flag tells the panel when to go away. It
 * is cleared when the panel is built and set by the close button, which also moves to the
 * comment-send scene.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class JudgeSettingProfileFinishPopUpBuildHelper
{
    /// <summary>
    /// Values are passed as NameAndDepth to name each child object and give it a depth; every label
    /// shares Label.
    /// </summary>
    private enum Depth
    {
        Mask,
        PopupBackground,
        Charm,
        OKButton,
        CloseButton,
        RandomButton,
        ItemBackground,
        PleaseInputText,
        InputBackground,
        JobInfoInput,
        Label,
    }

    /// <summary>
    /// Read by the label builders while the tree is built; each Create call overwrites it, so only
    /// one profile is held at a time.
    /// </summary>
    private static SettingProfileDto Profile;

    /// <summary>
    /// Polled through the panel's IsDestroy delegate rather than passed to it.
    /// </summary>
    private static bool IsDestroy;

    static JudgeSettingProfileFinishPopUpBuildHelper()
    {
    }

    public static void Create(SettingProfileDto profile)
    {
        // Assigned first because the label builders in CreatePanel dereference Profile as soon as
        // their initializers run.
        Profile = profile;
        (CreatePanel() as IVFGameObjectBuilder)
            .Create(null);
    }

    private static IVFPanelBuilder CreatePanel()
    {
        var builder = new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.CommentSendPopUp,
            Children =
            {
                CreateMaskBuilder(),
                CreateProfileEditBackground(),
            },
        };
        // Reset on every build so a new panel is not reported as destroyed because an earlier
        // close left the flag true.
        IsDestroy = false;
        // The lambda reads the static field each time it is called, so a later change by the close
        // button is seen.
        builder.IsDestroy += () =>
        {
            return IsDestroy;
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight ,
            Width = ScreenUtil.MaskWidth ,
        };
    }

    private static VFGameObjectBuilder CreateProfileEditBackground()
    {
        var builder = new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.PopupBackground,
            Texture = JudgeCommentSendTexture.ProfileFinishPopUpBackground,
            Position = new VFPosition(0, +26, 0),
            Animation = new PopupAnimation(),
            Children =
            {
                 CreateCharmObjectBuilder(),
                 CreateCloseButton(),
                 CreateJobLabelBuilder(),
                 CreateBirthYearLabelBuilder(),
                 CreateBirthMonthLabelBuilder(),
                 CreateBirthDayLabelBuilder(),
                 CreateAgeLabelBuilder(),
            }
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateCharmObjectBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
            {
                var widget = gameObject.GetComponent<UIWidget>();
                // A top pivot makes the charm's position refer to its top edge instead of its
                // centre.
                widget.pivot = UIWidget.Pivot.Top;
            })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-147.5f, +238, 0),
            Animation = new CharmRightAnimation(),
        };
    }

    private static IVFGameObjectBuilder CreateBirthYearLabelBuilder()
    {
        // The birth year, month and day labels sit in one row at y = 145 (x = -88, -16 and 48),
        // right-aligned inside their widths.
        return new VFLabelBuilder(null)
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(Profile.BirthYear),
            FontSize = 25,
            Position = new VFPosition(-88, +145, 0),
            FontColor = SiteSettings.SiteColorMain, 
            Width = 70,
            Height = 25,
            Alignment = NGUIText.Alignment.Right,
        };
    }

    private static IVFGameObjectBuilder CreateBirthMonthLabelBuilder()
    {
        return new VFLabelBuilder(null)
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(Profile.BirthMonth),
            FontSize = 25,
            Position = new VFPosition(-16, +145, 0),
            FontColor = SiteSettings.SiteColorMain, 
            Width = 50,
            Height = 25,
            Alignment = NGUIText.Alignment.Right,
        };
    }

    private static IVFGameObjectBuilder CreateBirthDayLabelBuilder()
    {
        return new VFLabelBuilder(null)
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(Profile.BirthDay),
            FontSize = 25,
            Position = new VFPosition(48, +145, 0),
            FontColor = SiteSettings.SiteColorMain,  
            Width = 50,
            Height = 25,
            Alignment = NGUIText.Alignment.Right,
        };
    }

    private static IVFGameObjectBuilder CreateAgeLabelBuilder()
    {
        return new VFLabelBuilder(null)
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(Profile.Age.ToString()),
            FontSize = 25,
            LocalPosition = new VFPosition(-36, +10, 0),
            FontColor = SiteSettings.SiteColorMain, 
            Width = 66,
            Height = 25,
            Alignment = NGUIText.Alignment.Right,
        };
    }

    private static IVFGameObjectBuilder CreateJobLabelBuilder()
    {
        var builder = new VFLabelBuilder(null);

        builder.NameAndDepth = Depth.Label;
        // A non-empty JobDetail wins; for null or "" the label falls back to the name of the
        // selected job.
        if (!string.IsNullOrEmpty(Profile.JobDetail))
        {
            builder.Message = new VFMessage(Profile.JobDetail);
        }
        else
        {
            builder.Message = new VFMessage(Profile.SelectJob.JobName);
        }
        builder.FontSize = 25;
        builder.Position = new VFPosition(0, -75, 0);
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Width = 300;
        builder.Height = 25;
        return builder;
}

    private static VFButtonBuilder CreateCloseButton()
    {
        var builder = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(0, -250, 0),
            SE = ResourceSE.SE_02,
        };
        // Adds the shared press effect that scales the button up while it is pressed.
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += () =>
        {
            // The flag is set before the scene move so the panel's destroy check returns true when
            // it next runs.
            IsDestroy = true;
            Scene.JudgeCommentSend.Move();
        };
        return builder;
    }
}

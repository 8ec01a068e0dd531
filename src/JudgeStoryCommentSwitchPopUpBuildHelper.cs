/*
 * Builds the popup that turns story comment display on or off, writing the choice directly to
 * SessionManager.JudgeStory.IsJudgeStoryCommentDisplay. The ON and OFF buttons and the check image
 * register update callbacks that re-read that flag, so a click on either button changes all three.
 * The popup closes through the static IsDestroy field, which Create resets, the close button sets
 * and the panel's IsDestroy predicate returns.
 */
using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// コメント表示設定PopUp画面の作成
/// </summary>
public static class JudgeStoryCommentSwitchPopUpBuildHelper
{
    /// <summary>
    /// UI構成
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Values are shared between builders: the ON, OFF and close buttons all use Button.
        /// </summary>
        Mask, //1大背景半透明
        Background, //2背景全体
        Charm, //3おまじないキャラ背景以外
        Button, //4ボタン
        Thumbnail, //5チェックマーク
    }

    public static void Create()
    {
        // IsDestroy is static and is still true after an earlier popup was closed; without this
        // reset the new panel's predicate would report it destroyable at once.
        IsDestroy = false;
        CreateCommentPopUpPanel().Create();
    }

    /// <summary>
    /// Story上部コメント表示設定PopUp画面の作成
    /// </summary>
    private static IVFGameObjectBuilder CreateCommentPopUpPanel()
    {
        var builder = new VFPanelBuilder();

        builder.Position = new VFPosition(VFPositionType.Center);
        builder.NameAndDepth = PanelDepth.PopupMask;

        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateJudgePopUpBackground());

        // The lambda reads the static field on each evaluation, so the close button's later
        // assignment is seen.
        builder.IsDestroy += () => IsDestroy;

        return builder;
    }

    /// <summary>
    /// コメント表示設定PopUp画面の作成
    /// </summary>
    private static IVFGameObjectBuilder CreateJudgePopUpBackground()
    {
        var builder = new VFGameObjectBuilder();
        builder.Texture = new DlTexture("bg_judge_story_comment_setting_popup.png");
        builder.Animation = new PopupAnimation();
        builder.NameAndDepth = Depth.Background;
        builder.Position = new VFPosition(0, 50, 0);
        builder.Children.Add(CreateJudgeSettingCloseButton()); //閉じるボタン
        builder.Children.Add(CreateJudgePopUpOnbutton()); //ON
        builder.Children.Add(CreateJudgePopUpNobutton()); //OFF
        builder.Children.Add(CreateJudgeThumbnailTexture()); //チェックマーク

        builder.Children.Add(CreateCharm()); //おまじない
        return builder;
    }

    /// <summary>
    /// popUpの背景の大きさに半透明の背景を作る
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateMask()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.Position = new VFPosition(VFPositionType.Center);
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        return builder;
    }

    /// <summary>
    /// Storyおまじない設定PopUp画面の作成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCharm()
    {

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Charm;
        // Decorative sprite placed at (140, 260) and animated by CharmRightAnimation.
        builder.Position = new VFPosition(140, 260, 0);
        builder.Sprite = StorySettingsAtlas.ObjectPopupCharmKnigtRight;
        builder.Animation = new CharmRightAnimation();

        return builder;
    }

    /// <summary>
    /// ON(File)ボタン
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateJudgePopUpOnbutton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Position = new VFPosition(-55, -80, 0);
        // The initial sprite mirrors the current setting, and the UpdateSprite callback below
        // makes the same choice again, so after a click on OFF this button switches to its invalid
        // sprite.
        if (SessionManager.JudgeStory.IsJudgeStoryCommentDisplay)
        {
            builder.Sprite = StorySettingsAtlas.ValidOnButton;
        }
        else
        {
            builder.Sprite = StorySettingsAtlas.InvalidOnButton;
        }
        builder.UpdateSprite += () =>
        {
            return SessionManager.JudgeStory.IsJudgeStoryCommentDisplay
                ? StorySettingsAtlas.ValidOnButton
                : StorySettingsAtlas.InvalidOnButton;
        };
        //コメント表示設定する
        builder.OnClick += () => { SessionManager.JudgeStory.IsJudgeStoryCommentDisplay = true; };

        return builder;
    }

    /// <summary>
    /// OFF（File）ボタン
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateJudgePopUpNobutton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Position = new VFPosition(55, -80, 0);

        // The OFF button uses the inverse mapping: with display on it shows InvalidOffButton, and
        // once its click sets the flag to false the callbacks give ValidOffButton here and
        // InvalidOnButton on the ON button.
        if (SessionManager.JudgeStory.IsJudgeStoryCommentDisplay)
        {
            builder.Sprite = StorySettingsAtlas.InvalidOffButton;
        }
        else
        {
            builder.Sprite = StorySettingsAtlas.ValidOffButton;
        }
        builder.UpdateSprite += () =>
        {
            return SessionManager.JudgeStory.IsJudgeStoryCommentDisplay
                ? StorySettingsAtlas.InvalidOffButton
                : StorySettingsAtlas.ValidOffButton;
        };
        //コメント表示設定する
        builder.OnClick += () => { SessionManager.JudgeStory.IsJudgeStoryCommentDisplay = false; };
        return builder;
    }

    /// <summary>
    /// チェックマーク画像作成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateJudgeThumbnailTexture()
    {
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0, 60, 0);
        builder.NameAndDepth = Depth.Thumbnail;
        builder.Texture = new DlTexture("object_judge_story_comment_setting_view_on.png");
        // This callback ties the check image to the setting, loading the _on file when display is
        // enabled and the _off file otherwise.
        builder.UpdateTexture += () =>
            {
                return SessionManager.JudgeStory.IsJudgeStoryCommentDisplay
                    ? new DlTexture("object_judge_story_comment_setting_view_on.png")
                    : new DlTexture("object_judge_story_comment_setting_view_off.png");
            };

        return builder;
    }

    /// <summary>
    /// Close
    /// </summary>
    private static IVFGameObjectBuilder CreateJudgeSettingCloseButton()
    {
        var builder = new VFButtonBuilder();

        builder.LocalPosition = new VFPosition(0, -280, 0);
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        // Only this handler sets the static IsDestroy to true; the ON and OFF buttons write the
        // session flag immediately, so the chosen setting stays in effect when the popup closes.
        builder.OnClick += () => { IsDestroy = true; };

        return builder;
    }

    /// <summary>
    /// コメント表示設定の画面を消すか
    /// </summary>
    private static bool IsDestroy = false;
}

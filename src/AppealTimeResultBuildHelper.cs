/*
 * Builds the appeal-time result screen as a tree of panel, object, label, button and prefab
 * builders, picking art and positions from SessionManager.AppealTime, SessionManager.UserStatus
 * and CurrentQuestionType when the builders are created. Create resets the static flags and calls
 * AppealTimeHelper.GetAppealInfo, and CreateAppealTimeResultPanel returns the root panel, whose
 * IsDestroy callback reads the static IsDestroy flag that the top button sets. Tapping the retry
 * button with enough stamina sets IsShrink. The per-frame scale callback of the stamina icon whose
 * index equals the current stamina then shrinks that icon, and AfterShrinkFinished clears the flag
 * and moves to the appeal-time scene. The score and free-stamina labels keep the last value shown
 * and only return new text when the session value changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO;
using LANNEZO.Core;

public class AppealTimeResultBuildHelper
{
    /// <summary>
    /// Each builder is tagged with one of these members through NameAndDepth, and several builders
    /// share Base, Frame, Label or Button.
    /// </summary>
    private enum Depth
    {
        Background,
        RandomChara,
        ResultObjects,
        Base,
        Frame,
        OffIcon,
        OnIcon,
        StaminaCountBase,
        Button,
        FeverIconBadgeOn,
        FeverIconBadgeOff,
        FeverIcon,
        Label,
        FeverBanner
    }

    /// <summary>
    /// Static and shared by every panel built here: the top button sets it, the panel's IsDestroy
    /// callback reads it, and AfterDestroy clears it.
    /// </summary>
    public static bool IsDestroy { get; set; }
    /// <summary>
    /// Read only when choosing layout positions, where 1 and 2 move the character, the result icon
    /// and the score frame.
    /// </summary>
    public static int CurrentQuestionType { get; set; }
    /// <summary>
    /// True from a successful retry tap until AfterShrinkFinished runs, and read every frame by
    /// each on-icon's scale callback.
    /// </summary>
    private static bool IsShrink { get; set; }

    /// <summary>
    /// Resets both flags before fetching appeal info, so leftover state from an earlier screen
    /// cannot trigger destroy or a shrink.
    /// </summary>
    public static void Create()
    {
        IsDestroy = false;
        IsShrink = false;

        AppealTimeHelper.GetAppealInfo(false);
    }

    public static IVFPanelBuilder CreateAppealTimeResultPanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.AppealTimeResult;
        builder.Children.Add(CreateAppealTimeResultBuilder());
        // The panel polls this lambda, so the static flag is read at call time and not when the
        // panel is built.
        builder.IsDestroy += () => IsDestroy;
        // Clears both flags after teardown, so the next panel built from this helper starts with
        // no pending destroy or shrink.
        builder.AfterDestroy += delegate
        {
            IsDestroy = false;
            IsShrink = false;
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateAppealTimeResultBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;

        // SuccessType 1 selects the Good art, and any other value falls through to the Excellent
        // art, as it does in the icon and fever banner builders.
        if (SessionManager.AppealTime.SuccessType == 1)
        {
            builder.Texture = AppealTimeTexture.ResultGoodBackground;
        }
        else
        {
            builder.Texture = AppealTimeTexture.ResultExcellentBackground;
        }
        
        // The background is sized to the full display, with the float size truncated to int.
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.LocalPosition = new VFPosition(VFPositionType.Center);

        builder.Children.Add(CreateRandomCharaBuilder());
        builder.Children.Add(CreateResultIconBuilder());
        builder.Children.Add(CreateAppealAgainButtonBaseBuilder());
        builder.Children.Add(CreateRandomCommentBaseBuilder());
        builder.Children.Add(CreateGotMotedoScoreFrameBuilder());
        builder.Children.Add(CreateCurrentMotedoScoreFrameBuilder());
        builder.Children.Add(CreateTopButtonBuilder());

        // The fever banner is added only when a fever starts with this result, and it is placed
        // last among the children.
        if (SessionManager.AppealTime.FeverStartFlag)
        {
            builder.Children.Add(CreateFeverBannerAreaBuilder());
        }

        // Reaching this screen at tutorial step TD12 marks the motedo-mission-clear tutorial.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
        {
            MotedoMissionTutorialHelper.SetTutorialNumber(
                MotedoMissionTutorialHelper.TutorialMotedoMission.TD12MotedoMissionClear);
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateRandomCharaBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.RandomChara;
        // ".png" is appended only when the name does not already contain it anywhere, for example
        // "chara01" becomes "chara01.png" and "chara01.png" stays the same.
        builder.Texture = new DlTexture(SessionManager.AppealTime.IconFileName.Contains(".png")
                                            ? SessionManager.AppealTime.IconFileName
                                            : (SessionManager.AppealTime.IconFileName + ".png"));

        // Only a Good result with question type 1 uses (145, -29), and every other combination
        // shares (119, 50).
        if (SessionManager.AppealTime.SuccessType == 1)
        {
            if (CurrentQuestionType == 1)
            {
                builder.Position = new VFPosition(145, -29);
            }
            else
            {
                builder.Position = new VFPosition(119, 50);
            }
        }
        else
        {
            builder.Position = new VFPosition(119, 50);
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateResultIconBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ResultObjects;

        if (SessionManager.AppealTime.SuccessType == 1)
        {
            builder.Sprite = AppealTimeAtlas.ResultGoodIcon;
            // Follows the same rule as the character: Good with question type 1 moves the icon to
            // x = 2, and all other cases use x = -87.
            if (CurrentQuestionType == 1)
            {
                builder.Position = new VFPosition(2, 163);
            }
            else
            {
                builder.Position = new VFPosition(-87, 163);
            }
        }
        else
        {
            builder.Sprite = AppealTimeAtlas.ResultExcellentIcon;
            builder.Position = new VFPosition(-87, 163);
        }
        return builder;
    }

    private static IVFGameObjectBuilder CreateAppealAgainButtonBaseBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Base;
        builder.Sprite = AppealTimeAtlas.StartButtonBase;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = 132;
        builder.Width = 480;
        builder.Position = new VFPosition(0, -201);

        builder.Children.Add(CreateAppealAgainButtonBuilder());
        builder.Children.Add(CreateButtonKiraBuilder());
        // Adds one empty stamina slot per MaxStamina point, and each slot carries its own lit
        // icon.
        builder.Children.AddRange(CreateOffIconsBuilderList());

        // The free-stamina badge is decided once at build time, so stamina that becomes free later
        // does not add the badge to this panel.
        if (SessionManager.UserStatus.FreeStamina > 0)
        {
            builder.Children.Add(CreateFreeStaminaCountFrameBuilder());
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateAppealAgainButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = AppealTimeAtlas.AppealAgainButton;
        builder.LocalPosition = new VFPosition(3, 15);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // With enough stamina the tap only raises IsShrink, and the on-icon animation performs the
        // scene move. Otherwise the coin check picks which shortage popup to show.
        builder.OnClick += delegate
        {
            if (AppealTimeHelper.CheckStaminaEnough())
            {
                IsShrink = true;

                // スタミナ0時点でフリースタ使用成功時、スタミナ表示が変わらないのでその救済措置
                if (SessionManager.UserStatus.Stamina == 0)
                {
                    // At stamina 0 no on-icon is visible and none has iconIndex 0 (indices start
                    // at 1), so the shrink callback would never fire. The free stamina is deducted
                    // here and the transition is run directly.
                    SessionManager.UserStatus.FreeStamina -= 1;
                    AfterShrinkFinished();
                }
            }
            //スタミナ不足
            else if (AppealTimeHelper.CheckCoinEnough())
            {
                AppealTimePopupBuildHelper.CreateStaminaShortagePopup();
            }
            //スタミナとモテ値不足
            else
            {
                AppealTimePopupBuildHelper.CreateStaminaAndCoinShortagePopup();
            }
        };

        // Both badges are placed at the same spot on the button, and only during a fever start.
        if (SessionManager.AppealTime.FeverStartFlag)
        {
            builder.Children.Add(AppealTimeHelper.CreateFeverIconBadgeOn(Depth.FeverIconBadgeOn, new VFPosition(-137, 40)));
            builder.Children.Add(AppealTimeHelper.CreateFeverIconBadgeOff(Depth.FeverIconBadgeOff, new VFPosition(-137, 40)));
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateButtonKiraBuilder()
    {
        var builder = new VFPrefabBuilder();
        var prefab = new AppealTimeStartButtonEffectPrefab();

        builder.Name = "AppealTimeStartButtonEffect";
        builder.Prefab = prefab;
        builder.LocalPosition = new VFPosition(3, 15);
        return builder;
    }

    private static IList<IVFGameObjectBuilder> CreateOffIconsBuilderList()
    {
        var builderList = new List<IVFGameObjectBuilder>();
        // Runs inclusively from 1 to MaxStamina, so each icon index matches a stamina count, and a
        // MaxStamina of 0 or less gives an empty list.
        for (int i = 1; i <= SessionManager.AppealTime.MaxStamina; i++)
        {
            builderList.Add(CreateOffIconBuilder(i));
        }

        return builderList;
    }

    private static IVFGameObjectBuilder CreateOffIconBuilder(int index)
    {
        float iconWidth = 32;
        float interval = 7;
        float iconAreaWidth = iconWidth + interval;
        // Centers the row and then nudges it 4 units right. For example, with MaxStamina 5,
        // areaWidth = 5*32 + 4*7 = 188, positionX = -94 + 16 + 4 = -74, and the icons sit at -74,
        // -35, 4, 43 and 82.
        float areaWidth = iconWidth * SessionManager.AppealTime.MaxStamina
            + interval * (SessionManager.AppealTime.MaxStamina - 1);
        float positionX = -((areaWidth) / 2f) + (iconWidth / 2f) + 4;
        float positionY = -42;

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.OffIcon;
        builder.Sprite = AppealTimeAtlas.StaminaOffIcon;
        builder.LocalPosition = new VFPosition(positionX + (iconAreaWidth * (index - 1)), positionY);

        builder.Children.Add(CreateStaminaOnIconBuilder(index));

        return builder;
    }

    private static IVFGameObjectBuilder CreateStaminaOnIconBuilder(int iconIndex)
    {
        // The closure captures scale, so each icon keeps its own shrinking scale from frame to
        // frame.
        var scale = Vector3.one;
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.OnIcon;
        builder.Sprite = AppealTimeAtlas.StaminaOnIcon;
        builder.LocalScale = scale;
        builder.LocalPosition = new VFPosition(0, 0);
        // An icon is lit while stamina reaches its index, so stamina 3 lights icons 1 to 3.
        builder.IsVisible += () => SessionManager.UserStatus.Stamina >= iconIndex;
        builder.UpdateScale += delegate()
        {
            // Only the highest lit icon shrinks. ShrinkStaminaOnIcon returns the next scale and
            // receives AfterShrinkFinished as its completion callback.
            if (SessionManager.UserStatus.Stamina == iconIndex && IsShrink)
            {
                scale = AppealTimeHelper.ShrinkStaminaOnIcon(scale, AfterShrinkFinished);
            }

            return scale;
        };

        return builder;
    }

    private static void AfterShrinkFinished()
    {
        // The flag is cleared first so that no scale callback keeps shrinking, and then the start
        // animation is requested before moving scenes.
        IsShrink = false;
        SessionManager.AppealTime.IsStartAnimation = true;
        Scene.AppealTime.Move();
    }

    private static IVFGameObjectBuilder CreateRandomCommentBaseBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Base;
        builder.Sprite = AppealTimeAtlas.RandomCommentBase;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = 100;
        builder.Width = 274;
        builder.Position = new VFPosition(-90, -72);

        builder.Children.Add(CreateRandomCommentLabelBuilder());

        return builder;
    }

    private static IVFGameObjectBuilder CreateRandomCommentLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        // The comment body has the user's name substituted before display, and the label wraps to
        // at most 3 lines.
        builder.Message = new VFMessage(StringUtil.ReplaceUserName(SessionManager.AppealTime.RandomCommentBody));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 16;
        builder.Height = 100;
        builder.Width = 230;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.MaxLine = 3;
        builder.FontColor = Color.black;
        builder.LocalPosition = new VFPosition(0, 0);

        return builder;
    }

    private static IVFGameObjectBuilder CreateGotMotedoScoreFrameBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Frame;
        builder.Sprite = AppealTimeAtlas.GotMotedoScoreFrame;
        // Question type 2, or a normal excellent result, shifts the frame 22 units right (x = -91
        // instead of -113).
        if (CurrentQuestionType == 2 || SessionManager.AppealTime.IsNormalExcellent)
        {
            builder.Position = new VFPosition(-91, 50);
        }
        else 
        {
            builder.Position = new VFPosition(-113, 50);
        }

        builder.Children.Add(CreateGotMotedoScoreLabelBuilder());

        if (SessionManager.AppealTime.FeverStartFlag)
        {
            builder.Children.Add(CreateFeverIcon());
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateGotMotedoScoreLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(SessionManager.AppealTime.ReceivedMotedo.ToString());
        builder.Font = ResourceFont.MainFont;

        // Scores below 100 use size 40 and larger scores use 32, so 99 shows at 40 and 100 at 32.
        if (SessionManager.AppealTime.ReceivedMotedo < 100)
        {
            builder.FontSize = 40;
        }
        else
        {
            builder.FontSize = 32;
        }

        builder.Height = 80;
        builder.Width = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.FontColor = Color.white;
        builder.LocalPosition = new VFPosition(10, 0);

        return builder;
    }

    /// <summary>
    /// フィーバー開始演出中のフィーバー中アイコン
    /// </summary>
    public static IVFGameObjectBuilder CreateFeverIcon()
    {
        // The icon sits at (-7, 30) inside the got-score frame that adds it during a fever start.
        var builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = Depth.FeverIcon;
        builder.Sprite = AppealTimeAtlas.AppealTimeResultFever;
        builder.LocalPosition = new VFPosition (-7, 30);

        return builder;
    }

    private static IVFGameObjectBuilder CreateCurrentMotedoScoreFrameBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Frame;
        builder.Sprite = AppealTimeAtlas.ResultCurrentMotedoScoreFrame;
        builder.Position = new VFPosition(-98, 1);

        builder.Children.Add(CreateCurrentMotedoScoreLabelBuilder());

        return builder;
    }

    private static IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder()
    {
        // This value is captured by the UpdateText closure as the last value shown, so later
        // changes are detected by comparing against it.
        int currentMotedoScore = SessionManager.UserStatus.MotedoScore;

        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 23;
        builder.Height = 40;
        builder.Width = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        builder.LocalPosition = new VFPosition(56, 0);
        // Returns null while the score is unchanged, and returns formatted text once per change
        // after updating the cached value.
        builder.UpdateText += delegate()
        {
            if (currentMotedoScore == SessionManager.UserStatus.MotedoScore)
            {
                return null;
            }

            currentMotedoScore = SessionManager.UserStatus.MotedoScore;
            return new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
        };

        return builder;
    }

    // +2などと表示させる＋付きの数値フォント
    private static IVFGameObjectBuilder CreateFreeStaminaCountFrameBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.StaminaCountBase;
        builder.Sprite = AppealTimeAtlas.StaminaCountBase;
        builder.LocalPosition = new VFPosition(139, -42);

        builder.Children.Add(CreateFreeStaminaCountLabelBuilder());

        return builder;
    }

    private static IVFGameObjectBuilder CreateFreeStaminaCountLabelBuilder()
    {
        var freeStaminaCount = SessionManager.UserStatus.FreeStamina;
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.Height = 30;
        builder.Width = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        builder.LocalPosition = new VFPosition(0, 0);

        // The label starts blank when there is no free stamina, and otherwise shows a plus sign
        // with the count, such as "+2".
        if (freeStaminaCount > 0)
        {
            builder.Message = new VFMessage("+" + StringUtil.FormatNumber(freeStaminaCount));
        }
        else
        {
            builder.Message = new VFMessage(" ");
        }

        // After any change the label always shows "+" and the new count, for example going from 2
        // to 1 shows "+1".
        builder.UpdateText += delegate()
        {
            if (freeStaminaCount == SessionManager.UserStatus.FreeStamina)
            {
                return null;
            }
            freeStaminaCount = SessionManager.UserStatus.FreeStamina;
            return new VFMessage("+" + StringUtil.FormatNumber(freeStaminaCount));
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateTopButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = AppealTimeAtlas.TopButton;
        builder.LocalPosition = new VFPosition(196, 317);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += delegate
        {
            // Raising IsDestroy makes the panel's callback report true, and the top screen is then
            // built through AppealTimeTopBuildHelper.Create.
            IsDestroy = true;
            AppealTimeTopBuildHelper.Create();
        };

        return builder;
    }

    /// <summary>
    /// フィーバー中のフィーバー開始演出用物置
    /// </summary>
    private static IVFGameObjectBuilder CreateFeverBannerAreaBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.FeverBanner;

        // The banner art follows SuccessType: 1 uses the success art and any other value uses the
        // excellent art. The banner is anchored 300 units below center.
        if (SessionManager.AppealTime.SuccessType == 1)
        {
            builder.Texture = AppealTimeTexture.FeverBannerAreaSuccess;
        }
        else
        {
            builder.Texture = AppealTimeTexture.FeverBannerAreaExcellent;
        }
         
        builder.LocalPosition = new VFPosition(0, -300);

        return builder;
    }
}

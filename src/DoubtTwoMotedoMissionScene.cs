/*
 * Builds a scene that compares the user's current score with the story's hurdle score and shows
 * either a cleared or an uncleared layout. PanelList returns the header, footer and background
 * panels, plus a start-animation panel until that animation has finished. Static flags link the
 * builders to the prefab's animation callback. When the animation ends, IsStartAnimationEnd and
 * AnimationDestroyFlag become true; this destroys the animation panel and keeps it out of later
 * PanelList results. SceneDestroyFlag is reset in Init and again after the background panel is
 * destroyed. The layout is chosen once when the builder is made, while the score labels keep
 * polling SessionManager through UpdateText.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class DoubtTwoMotedoMissionScene : AbstractVFScene
{
    private enum Depth
    {
        Background,
        CurrentMotedoScoreLabel,
        RequiredMotedoScoreLabel,
        DiffMotedoScoreLabel,
        ChallengeButton,
        BirgainCornerButton,
        AppealTimeButton,
        MotedoShopButton,
        AnimationPrefab,
        AnimationMask,
    }

    /// <summary>
    /// Static, so these values persist across instances of the scene. IsStartAnimationEnd starts
    /// false, so the first PanelList includes the start animation, and it stays true after the
    /// animation ends.
    /// </summary>
    public static bool IsStartAnimationEnd;
    public static bool AnimationDestroyFlag;
    public static bool SceneDestroyFlag;

    public DoubtTwoMotedoMissionScene()
    {
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.D2BGM01;
        }
    }

    /// <summary>
    /// Each read builds fresh builders. The animation panel, when included, is added before the
    /// header, footer and background.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var builderList = new List<IVFPanelBuilder>();
            if (!IsStartAnimationEnd)
            {
                builderList.Add(CreateStartAnimationMaskPanelBuilder());
            }

            builderList.Add(HeaderBuildHelper.CreateStoryHeaderPanel());
            builderList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.MotedoMissionSceneState));
            builderList.Add(CreateBackgroundPanel());
            return builderList;
        }
    }

    /// <summary>
    /// Resetting SceneDestroyFlag here keeps a value left true by an earlier visit from destroying
    /// the new background panel as soon as it is checked.
    /// </summary>
    public override void Init()
    {
        SceneDestroyFlag = false;
        if (SessionManager.Story.IsFromBetweenStory)
        {
            SessionManager.Story.IsFromBetweenStory = false;
        }
    }

    #region Background

    /// <summary>
    /// The panel is destroyed once SceneDestroyFlag reads true. AfterDestroy sets the flag back to
    /// false so the next background panel does not start out marked for destruction.
    /// </summary>
    private IVFPanelBuilder CreateBackgroundPanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Background;
        builder.Children.Add(CreateDoubtTwoMotedoMissionBuilder());
        builder.IsDestroy += delegate
        {
            return SceneDestroyFlag;
        };
        builder.AfterDestroy += delegate
        {
            SceneDestroyFlag = false;
        };
        return builder;
    }

    /// <summary>
    /// The layout is uncleared only when the hurdle is strictly greater than the score. With hurdle
    /// 5000 and score 5000, ClearPartsSetting runs. The bargain corner button is added in both
    /// cases.
    /// </summary>
    private IVFGameObjectBuilder CreateDoubtTwoMotedoMissionBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Position = new VFPosition(0f, 0f, 0f);
        builder.Children.Add(CreateBirgainCornerButtonBuilder());

        if (SessionManager.Story.HurdleMotedoScore > SessionManager.UserStatus.MotedoScore)
        {
            UnClearPartSetting(builder);
        }
        else
        {
            ClearPartsSetting(builder);
        }
        return builder;
    }

    /// <summary>
    /// The uncleared layout has three labels (current, required, difference) and the appeal-time
    /// and shop buttons, placed higher than in the cleared layout.
    /// </summary>
    private void UnClearPartSetting(VFGameObjectBuilder builder)
    {
        builder.Sprite = DoubtTwoMotedoMissionAtlas.BgUnClear;
        builder.Children.Add(CreateCurrentMotedoScoreLabelBuilder(new VFPosition(117f, 85f, 0f)));
        builder.Children.Add(CreateRequiredMotedoScoreLabelBuilder(new VFPosition(-121f, 85f, 0f)));
        builder.Children.Add(CreateDiffMotedoScoreLabelBuilder(new VFPosition(-51f, 31f, 0f)));
        builder.Children.Add(CreateAppealTimeButtonBuilder());
        builder.Children.Add(CreateMotedoShopButtonBuilder());
    }

    /// <summary>
    /// The cleared layout has no difference label; it keeps the two score labels, moved lower, and
    /// adds the challenge button.
    /// </summary>
    private void ClearPartsSetting(VFGameObjectBuilder builder)
    {
        builder.Sprite = DoubtTwoMotedoMissionAtlas.BgClear;
        builder.Children.Add(CreateCurrentMotedoScoreLabelBuilder(new VFPosition(107f, 45f, 0f)));
        builder.Children.Add(CreateRequiredMotedoScoreLabelBuilder(new VFPosition(-111f, 45f, 0f)));
        builder.Children.Add(CreateChallengeButtonBuilder());
    }

    private IVFGameObjectBuilder CreateRequiredMotedoScoreLabelBuilder(VFPosition position)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.RequiredMotedoScoreLabel;
        builder.Message = new VFMessage(StringUtil.FormatNumber(SessionManager.Story.HurdleMotedoScore));
        builder.Position = position;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 24;
        builder.FontColor = Color.gray;
        builder.Width = 285;
        builder.Height = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;
    }

    /// <summary>
    /// currentMotedoScore is captured by the UpdateText closure. While the session score equals it,
    /// the closure returns null; when the score changes, it stores the new value and returns a
    /// freshly formatted message, so the next call returns null again.
    /// </summary>
    private IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder(VFPosition position)
    {
        var currentMotedoScore = SessionManager.UserStatus.MotedoScore;

        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.CurrentMotedoScoreLabel;
        builder.Message = new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
        builder.Position = position;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 24;
        builder.FontColor = Color.magenta;
        builder.Width = 285;
        builder.Height = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ShrinkContent;

        builder.UpdateText += delegate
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

    private IVFGameObjectBuilder CreateDiffMotedoScoreLabelBuilder(VFPosition position)
    {
        // The difference is clamped at zero. For example, hurdle 3000 and score 3500 give -500,
        // which is shown as 0.
        var diffMotedoScore = SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.MotedoScore;
        if (diffMotedoScore < 0)
        {
            diffMotedoScore = 0;
        }

        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.DiffMotedoScoreLabel;
        builder.Message = new VFMessage(StringUtil.FormatNumber(diffMotedoScore));
        builder.Position = position;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 24;
        builder.FontColor = Color.magenta;
        builder.Width = 220;
        builder.Height = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ShrinkContent;

        builder.UpdateText += delegate
        {
            if (diffMotedoScore == SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.MotedoScore)
            {
                return null;
            }

            // The new difference is recomputed and clamped the same way as when the label was
            // created.
            diffMotedoScore = SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.MotedoScore;
            if (diffMotedoScore < 0)
            {
                diffMotedoScore = 0;
            }

            return new VFMessage(StringUtil.FormatNumber(diffMotedoScore));
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateChallengeButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.ChallengeButton;
        builder.Sprite = DoubtTwoMotedoMissionAtlas.Challenge;
        builder.Position = new VFPosition(0f, -85f, 0f);
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Normal = Color.white;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += delegate
        {
            // Clicking the button hands off to ClearAnimation on the helper; the scene itself
            // changes no state here.
            DoubtTwoMotedoMissionBuildHelper.ClearAnimation();
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateBirgainCornerButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.BirgainCornerButton;
        builder.Position = new VFPosition(2f, -259f, 0f);

        // インセンティブ開放及び未提出でインセンティブを受け取っていない場合
        if (!(SessionManager.UserStatus.SubmissionFlag) && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            builder.Texture = new DlTexture("button_motedomission_link_incentive.png");
            builder.OnClick += delegate
            {
                var helper = new ShopBuildHelper();
                helper.CreateBirgainCorner(false);
            };
        }
        else
        {
            builder.Hover = Color.white;
            builder.Pressed = Color.white;
            builder.Normal = Color.white;
        
            // This is the same strict comparison used to pick the layout, so the texture always
            // matches the cleared or uncleared background.
            if (SessionManager.Story.HurdleMotedoScore > SessionManager.UserStatus.MotedoScore)
            {
                builder.Texture = MotedoMissionTexture.UnclearIncentiveOff;
            }
            else
            {
                builder.Texture = MotedoMissionTexture.ClearIncentiveOff;
            }
        }
        return builder;
    }

    private IVFGameObjectBuilder CreateAppealTimeButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.AppealTimeButton;
        builder.Sprite = DoubtTwoMotedoMissionAtlas.AppealTime;
        builder.Position = new VFPosition(-121f, -79f, 0f);
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Normal = Color.white;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += delegate
        {
            Scene.DoubtTwoAppealTime.Move();
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateMotedoShopButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.MotedoShopButton;
        builder.Sprite = DoubtTwoMotedoMissionAtlas.MotedoShop;
        builder.Position = new VFPosition(130f, -68f, 0f);
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Normal = Color.white;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += delegate
        {
            var helper = new ShopBuildHelper();
            // 必ず日常モテ道ショップを開く
            SessionManager.Shop.IsEventMotedoTabSelect = false;
            helper.CreateMotedoShop(false);    
        };
        return builder;
    }
    #endregion

    #region AnimationPanel

    /// <summary>
    /// Both flags are reset each time this panel is built, so a new animation starts with them
    /// false. The panel is destroyed once AnimationDestroyFlag becomes true.
    /// </summary>
    private IVFPanelBuilder CreateStartAnimationMaskPanelBuilder()
    {
        IsStartAnimationEnd = false;
        AnimationDestroyFlag = false;
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.AnimationBehindHeaderAndFooter;
        builder.Position = new VFPosition(0, 0, 0);
        builder.Children.Add(CreateStartPrefabBuilder());
        builder.Children.Add(CreateAnimationMaskPanel());

        builder.IsDestroy += delegate
        {
            return AnimationDestroyFlag;
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateStartPrefabBuilder()
    {
        // Runs with the instantiated prefab. The prefab must contain a VFAnimationController and
        // an Animation with a clip; otherwise the lookups return null and the calls on them throw.
        // The end callback sets both static flags, and the scene controller hosts the coroutine
        // that starts playback.
        var builder = new VFPrefabBuilder(gameObject =>
            {
                var animationController = gameObject.GetComponentInChildren<VFAnimationController>();
                animationController.OnAnimationEnd += delegate
                {
                    IsStartAnimationEnd = true;
                    AnimationDestroyFlag = true;
                };

                var animation = gameObject.GetComponentInChildren<Animation>();
                VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
            });
        var prefab = new DoubtTwoMotedoMissionStartPrefab();
        builder.Prefab = prefab;
        builder.NameAndDepth = Depth.AnimationPrefab;
        // Keeps the prefab's scale fixed at 1 on every axis.
        builder.UpdateScale += delegate
        {
            return Vector3.one;
        };
        return builder;
    }

    private IVFPanelBuilder CreateAnimationMaskPanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.EffectMask;
        builder.Position = new VFPosition(0, 0, 0);
        builder.Children.Add(CreateAnimationMaskBuilder());
        return builder;
    }

    /// <summary>
    /// A full-display-size object on the EffectMask panel, placed inside the animation panel, so it
    /// is destroyed together with it.
    /// </summary>
    private IVFGameObjectBuilder CreateAnimationMaskBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.AnimationMask;
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        return builder;
    }

    /// <summary>
    /// Waits 0.05 seconds and then plays the clip by its own name; animation.clip must not be null.
    /// </summary>
    private static IEnumerator AnimationCoroutine(Animation animation)
    {
        yield return new WaitForSeconds(0.05f);
        animation.Play(animation.clip.name);
    }
    #endregion
}

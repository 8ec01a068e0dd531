/*
 * Builds the mission screen, which compares the user's EventMotedoScore with the story's
 * HurdleEventMotedoScore. PanelList adds a one-time start animation, a header, a footer and a
 * background panel. The background panel picks an uncleared or cleared layout once, at build time;
 * after that, only the score labels follow score changes, through their UpdateText delegates.
 * Three static flags connect the builders with their destroy checks. The animation's end callback
 * sets IsStartAnimationEnd and AnimationDestroyFlag, and SceneDestroyFlag decides when the
 * background panel goes away. The buttons lead to the shop, the BirgainCorner screen, the
 * EventAppealTime scene or ClearAnimation.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LANNEZO.Core;

public class EventMotedoMissionScene : AbstractVFScene
{
    /// <summary>
    /// Declaration order sets each child's value, from Background 0 up to AnimationMask 10.
    /// </summary>
    private enum Depth
    {
        Background,
        CurrentEventMotedoScoreLabel,
        RequiredEventMotedoScoreLabel,
        DiffEventMotedoScoreLabel,
        ChallengeButton,
        Charm,
        BirgainCornerButton,
        AppealTimeButton,
        EventMotedoShopButton,
        AnimationPrefab,
        AnimationMask
    }

    /// <summary>
    /// These flags are static, so they are shared by every instance and outlive a single scene.
    /// IsStartAnimationEnd is set to true only when the start animation ends, and set to false only
    /// inside the builder that PanelList calls while it is still false. Once the animation has
    /// played, later builds leave it out.
    /// </summary>
    public static bool IsStartAnimationEnd;
    public static bool AnimationDestroyFlag;
    public static bool SceneDestroyFlag;

    public EventMotedoMissionScene() : base()
    {
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM01;
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            IList<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();

            // アニメーション
            if (!IsStartAnimationEnd)
            {
                // The animation panel is added before the header and footer. Its own depth,
                // AnimationBehindHeaderAndFooter, decides what draws over it.
                panelList.Add(CreateStartAnimationMaskPanelBuilder());
            }

            // ヘッダー
            panelList.Add(HeaderBuildHelper.CreateStoryHeaderPanel());

            // フッター
            panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.MotedoMissionSceneState));

            // センター画面
            panelList.Add(CreateBackgroundPanel());

            return panelList;
        }
    }

    // Init関数内でUVFに起因せずシーンに関係する初期処理を行う
    public override void Init()
    {
        // The flag is cleared on entry so that a true value left from an earlier visit cannot
        // destroy the new background panel straight away.
        SceneDestroyFlag = false;

        // ストーリーアンケート後の本シーン用フラグを折る
        if(SessionManager.Story.IsFromBetweenStory)
        {
            SessionManager.Story.IsFromBetweenStory = false;
        }
    }

    private IVFPanelBuilder CreateBackgroundPanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Background;
        builder.Children.Add(CreateEventMotedoMissionBuilder());

        builder.IsDestroy += delegate()
        {
            // Whatever sets SceneDestroyFlag to true removes this panel. AfterDestroy then clears
            // the flag so the next build starts from false.
            return SceneDestroyFlag;
        };

        builder.AfterDestroy += delegate ()
        {
            SceneDestroyFlag = false;
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateEventMotedoMissionBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = EventMotedoMissionScene.Depth.Background;
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Position = new VFPosition(0f, 0f, 0f);

        builder.Children.Add(this.CreateBirgainCornerButtonBuilder());

        // 現在のEventMotedoスコアがリーグライン未満の場合
        if (SessionManager.Story.HurdleEventMotedoScore > SessionManager.UserStatus.EventMotedoScore)
        {
            // The uncleared layout shows the current, required and difference labels higher up,
            // along with the AppealTime and shop buttons.
            UnClearPartSetting(builder);
        }
        // 現在のEventMotedoスコアがリーグライン以上の場合
        else
        {
            // The cleared layout drops the difference label and the two buttons. It shows the
            // Challenge button and the charm, and its two score labels sit lower.
            ClearPartsSetting(builder);
        }
        return builder;
    }

    private void UnClearPartSetting(VFGameObjectBuilder builder)
    {
        // 背景画像
        builder.Sprite = EventMotedoMissionAtlas.BgUnClear;

        // 現在のEventMotedoの点数表示
        builder.Children.Add(CreateCurrentEventMotedoScoreLabelBuilder(new VFPosition(117f, 85f, 0f)));

        // クリアに必要なEventMotedoの点数表示
        builder.Children.Add(CreateRequiredEventMotedoScoreLabelBuilder(new VFPosition(-121f, 85f, 0f)));

        // クリアに必要な差分EventMotedo点数
        builder.Children.Add(CreateDiffEventMotedoScoreLabelBuilder(new VFPosition(-51f, 31f, 0f)));

        // 呼び出しボタン
        builder.Children.Add(CreateAppealTimeButtonBuilder());

        //EventMotedoshopボタン
        builder.Children.Add(CreateEventMotedoShopButtonBuilder());
    }

    private void ClearPartsSetting(VFGameObjectBuilder builder)
    {
        // 背景画像
        builder.Sprite = EventMotedoMissionAtlas.BgClear;

        // 現在のEventMotedoの点数
        builder.Children.Add(CreateCurrentEventMotedoScoreLabelBuilder(new VFPosition(107f, 45f, 0f)));

        // クリアに必要なEventMotedoの点数
        builder.Children.Add(CreateRequiredEventMotedoScoreLabelBuilder(new VFPosition(-111f, 45f, 0f)));

        // チャレンジボタン
        builder.Children.Add(CreateChallengeButtonBuilder());

        // チャーム
        builder.Children.Add(CreateCharmBuilder());
    }

    // チャーム
    private IVFGameObjectBuilder CreateCharmBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = EventMotedoMissionScene.Depth.Charm;
        builder.Sprite = EventMotedoMissionAtlas.Charm;
        builder.Position = new VFPosition(124f, -88f, 0f);

        return builder;
    }

    // クリアに必要なEventMotedoの点数
    private IVFGameObjectBuilder CreateRequiredEventMotedoScoreLabelBuilder(VFPosition position)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = EventMotedoMissionScene.Depth.RequiredEventMotedoScoreLabel;
        builder.Message = new VFMessage(StringUtil.FormatNumber(SessionManager.Story.HurdleEventMotedoScore));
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

    // 現在のEventMotedoスコア
    private IVFGameObjectBuilder CreateCurrentEventMotedoScoreLabelBuilder(VFPosition position)
    {
        // The score read at build time is captured and then used by UpdateText. The delegate
        // returns null while the session score still matches. When the score differs, it stores
        // the new score and returns a new formatted message.
        var eventMotedoScore = SessionManager.UserStatus.EventMotedoScore;
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = EventMotedoMissionScene.Depth.CurrentEventMotedoScoreLabel;
        builder.Message = new VFMessage(StringUtil.FormatNumber(eventMotedoScore));
        builder.Position = position;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 24;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Width = 285;
        builder.Height = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ShrinkContent;

        builder.UpdateText += delegate()
        {
            if (eventMotedoScore == SessionManager.UserStatus.EventMotedoScore)
            {
                return null;
            }

            // 前回のスコアと違う場合、テキストを更新する
            eventMotedoScore = SessionManager.UserStatus.EventMotedoScore;
            return new VFMessage(StringUtil.FormatNumber(eventMotedoScore));
        };

        return builder;
    }

    // クリアに必要な差分EventMotedo点数
    private IVFGameObjectBuilder CreateDiffEventMotedoScoreLabelBuilder(VFPosition position)
    {
        // The difference is the hurdle minus the score, floored at 0. For example, 1000 − 800
        // gives 200, and 1000 − 1200 gives −200, which is shown as 0.
        int diffEventMotedoScore = SessionManager.Story.HurdleEventMotedoScore - SessionManager.UserStatus.EventMotedoScore;
        if (diffEventMotedoScore < 0)
        {
            diffEventMotedoScore = 0;
        }

        var builder = new VFLabelBuilder();
        builder.NameAndDepth = EventMotedoMissionScene.Depth.DiffEventMotedoScoreLabel;
        builder.Message = new VFMessage(StringUtil.FormatNumber(diffEventMotedoScore));
        builder.Position = position;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 24;
        builder.FontColor = Color.magenta;
        builder.Width = 220;
        builder.Height = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ShrinkContent;

        builder.UpdateText += delegate()
        {
            // The stored value is compared with a fresh difference. When they differ, the same
            // floor at 0 is applied before formatting.
            if (diffEventMotedoScore == (SessionManager.Story.HurdleEventMotedoScore - SessionManager.UserStatus.EventMotedoScore))
            {
                return null;
            }

            // 前回のスコアと違う場合、テキストを更新する
            diffEventMotedoScore = SessionManager.Story.HurdleEventMotedoScore - SessionManager.UserStatus.EventMotedoScore;
            if (diffEventMotedoScore < 0)
            {
                diffEventMotedoScore = 0;
            }

            return new VFMessage(StringUtil.FormatNumber(diffEventMotedoScore));
        };

        return builder;
    }

    // チャレンジボタン
    private IVFGameObjectBuilder CreateChallengeButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = EventMotedoMissionScene.Depth.ChallengeButton;
        builder.Sprite = EventMotedoMissionAtlas.Challenge;
        builder.Position = new VFPosition(0f, -85, 0f);
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Normal = Color.white;
        builder.SE = ResourceSE.SE_01;

        // クリック時のエフェクトの追加
        builder.AddSetting += delegate(GameObject gameObject) {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += delegate()
        {
            // The Challenge button exists only in the cleared layout.
            EventMotedoMissionBuildHelper.ClearAnimation();
        };

        return builder;
    }

    // エンバックバナー
    private IVFGameObjectBuilder CreateBirgainCornerButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = EventMotedoMissionScene.Depth.BirgainCornerButton;
        builder.Position = new VFPosition(2f, -259f, 0f);

        // アンケート無回答、かつ、エンバック開放中の場合
        if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            builder.Texture = new DlTexture("button_motedomission_link_incentive.png");

            builder.OnClick += delegate()
            {
                var shopBuildHelper = new ShopBuildHelper();
                shopBuildHelper.CreateBirgainCorner(false);
            };
        }
        else
        {
            // In every other case the banner gets white tints and no OnClick. Its texture follows
            // the same hurdle comparison used for the layout.
            builder.Hover = Color.white;
            builder.Pressed = Color.white;
            builder.Normal = Color.white;

            if (SessionManager.Story.HurdleEventMotedoScore > SessionManager.UserStatus.EventMotedoScore)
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

    // 呼び出しボタン
    private IVFGameObjectBuilder CreateAppealTimeButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = EventMotedoMissionScene.Depth.AppealTimeButton;
        builder.Sprite = EventMotedoMissionAtlas.AppealTime;
        builder.Position = new VFPosition(-121f, -79f, 0f);
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Normal = Color.white;
        builder.SE = ResourceSE.SE_01;

        // クリック時のエフェクトの追加
        builder.AddSetting += delegate(GameObject gameObject) {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += delegate()
        {
            Scene.EventAppealTime.Move();
        };

        return builder;
    }

    // EventMotedoショップボタン
    private IVFGameObjectBuilder CreateEventMotedoShopButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = EventMotedoMissionScene.Depth.EventMotedoShopButton;
        builder.Sprite = EventMotedoMissionAtlas.MotedoShop;
        builder.Position = new VFPosition(130f, -68f, 0f);
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Normal = Color.white;
        builder.SE = ResourceSE.SE_01;

        // クリック時のエフェクトの追加
        builder.AddSetting += delegate(GameObject gameObject) {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += delegate()
        {
            var shopBuildHelper = new ShopBuildHelper();
            // The event tab flag is set before CreateMotedoShop is called.
            SessionManager.Shop.IsEventMotedoTabSelect = true;
            shopBuildHelper.CreateMotedoShop(false);
        };

        return builder;
    }

    // スタート演出
    #region Start
    private IVFPanelBuilder CreateStartAnimationMaskPanelBuilder()
    {
        // Both flags are reset whenever this panel is built. The panel stays until the animation's
        // end callback sets AnimationDestroyFlag.
        IsStartAnimationEnd = false;
        AnimationDestroyFlag = false;

        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.AnimationBehindHeaderAndFooter;
        builder.Position = new VFPosition(0f, 0f, 0f);
        builder.Children.Add(CreateStartPrefabBuilder());
        builder.Children.Add(CreateAnimationMaskPanel());

        builder.IsDestroy += delegate()
        {
            return AnimationDestroyFlag;
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateStartPrefabBuilder()
    {
        var builder = new VFPrefabBuilder(delegate(GameObject gameObject)
        {
            // The callback looks up the first VFAnimationController and the first Animation among
            // the prefab's children. It assumes both exist. When the animation ends, the callback
            // sets both flags, which removes this panel and keeps later PanelList builds from
            // adding it again.
            var finishAnimeCallBack = gameObject.GetComponentInChildren<VFAnimationController>();
            finishAnimeCallBack.OnAnimationEnd += delegate ()
            {
                IsStartAnimationEnd = true;
                AnimationDestroyFlag = true;
            };

            var animation = gameObject.GetComponentInChildren<Animation>();
            // The coroutine runs on the scene controller rather than the prefab.
            VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
        });

        var emerriPrefab = new EventMotedoMissionStartPrefab();
        builder.Prefab = emerriPrefab;

        builder.NameAndDepth = EventMotedoMissionScene.Depth.AnimationPrefab;
        builder.UpdateScale += delegate()
        {
            // The scale is pinned to one.
            return Vector3.one;
        };
        return builder;
    }


    private IVFPanelBuilder CreateAnimationMaskPanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.EffectMask;
        builder.Position = new VFPosition(0f, 0f, 0f);

        builder.Children.Add(CreateAnimationMaskBuilder());

        return builder;
    }

    /// <summary>
    /// The mask panel has no sprite or texture, only a display-sized rectangle at EffectMask depth.
    /// </summary>
    private IVFGameObjectBuilder CreateAnimationMaskBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = EventMotedoMissionScene.Depth.AnimationMask;
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        return builder;
    }

    private static IEnumerator AnimationCoroutine(Animation animation)
    {
        // The clip starts by name after a 0.05 second wait rather than in the same frame the
        // prefab is set up.
        yield return new WaitForSeconds(0.05f);

        animation.Play(animation.clip.name);
    }
    #endregion
}

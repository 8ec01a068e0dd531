/*
 * Builds the goal-judgement screen: a backdrop, a popup frame and a Next button on one panel, with
 * Dto filled by the Dao callback. The frame's clear-condition title and value are built with it.
 * Half a second after the frame exists, the miss-count title types in, and 0.8 s after it finishes
 * the user's miss count shrinks into place. Another 0.8 s later, a success or miss effect prefab
 * is created, chosen by comparing UserMissCount with ClearCondition. The Next button hands control
 * back to the story flow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ゴール判定画面。
/// </summary>
public class EventResultJudgeScene : AbstractVFScene
{
    /// <summary>
    /// 表示深度。
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// 背景。
        /// </summary>
        Background,

        /// <summary>
        /// フレーム。
        /// </summary>
        Frame,

        /// <summary>
        /// ミス回数タイトル。
        /// </summary>
        MissCountTitleLabel,

        /// <summary>
        /// ミス回数。
        /// </summary>
        MissCountLabel,

        /// <summary>
        /// クリア条件タイトル。
        /// </summary>
        ClearConditionTitleLabel,

        /// <summary>
        /// クリア条件。
        /// </summary>
        ClearConditionLabel,

        /// <summary>
        /// 次へボタン。
        /// </summary>
        NextButton,

        /// <summary>
        /// エフェクト。
        /// </summary>
        Effect,
    }

    /// <summary>
    /// フレーム中心のPos。
    /// </summary>
    private const float CenterPosX = -5f;

    /// <summary>
    /// DTO。
    /// </summary>
    private EventResultJudgeDto Dto;

    /// <summary>
    /// デフォルトの文字スケール。
    /// </summary>
    private static readonly float DefaultLabelScale = 1f / VFSettingManager.Config.LabelMagnification;

    /// <summary>
    /// 外部ゲームオブジェクトのDao取得。
    /// </summary>
    protected override IVFDao Dao
    {
        get
        {
            // Each read builds a new Dao, and its callback is where Dto is set.
            return new EventResultJudgeDao(
                dto =>
                {
                    Dto = dto;
                }
            );
        }
    }

    /// <summary>
    /// パネルリスト。
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var panel = new List<IVFPanelBuilder>();
            panel.Add(CreateBackgroundPanelBuilder());
            return panel;
        }
    }

    /// <summary>
    /// シーンのBGM。
    /// </summary>
    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM08;
        }
    }

    /// <summary>
    /// イベント終了ページ背景。
    /// </summary>
    /// <returns>イベント終了ページ背景。</returns>
    private IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        // The panel has no creation callback. Later objects attach to the frame, or to the parent
        // of the label that triggered them.
        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.Background;
        panel.Children.Add(CreateBackgroundBuilder());
        panel.Children.Add(CreateFrameBuilder());
        panel.Children.Add(CreateNextButtonBuilder());
        return panel;
    }

    /// <summary>
    /// 背景作成。
    /// </summary>
    /// <returns>背景。</returns>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var gameObject = new VFGameObjectBuilder();
        gameObject.NameAndDepth = Depth.Background;
        gameObject.Texture = EventAchievementTexture.Background;
        return gameObject;
    }

    /// <summary>
    /// フレーム作成。
    /// </summary>
    /// <returns>フレーム。</returns>
    private IVFGameObjectBuilder CreateFrameBuilder()
    {
        var frame = new VFGameObjectBuilder(
            gameObject =>
            {
                // The miss-count title is created as a child of the frame 0.5 s after the frame
                // exists. The rest of the reveal follows from that title.
                VFSceneManager.SceneController.StartCoroutine(
                WaitNextAction(0.5f,
                    () =>
                    {
                        CreateMissCountTitleLabelBuilder().Create(gameObject);
                    }
               )
               );
            }
        );
        frame.NameAndDepth = Depth.Frame;
        frame.Texture = EventAchievementTexture.PopupBg;
        // CenterPosX (-5) offsets the frame horizontally, and the labels below subtract it to line
        // up with the frame.
        frame.LocalPosition = new VFPosition(CenterPosX, 44f);
        frame.Children.Add(CreateClearConditionTitleLabelBuilder());
        frame.Children.Add(CreateClearConditionLabelBuilder());
        return frame;
    }

    /// <summary>
    /// ミス回数タイトルラベル作成。
    /// </summary>
    /// <returns>ミス回数タイトルラベル。</returns>
    private IVFGameObjectBuilder CreateMissCountTitleLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.MissCountTitleLabel;
        builder.Message = Message.MissCountTitle;
        builder.Width = 200;
        builder.Height = 16;
        builder.MaxLine = 1;
        builder.SpacingX = -2;
        builder.FontSize = 16;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ClampContent;
        builder.CharactersPerSecond = 25;
        // X = -CenterPosX - 36 = 5 - 36 = -31 in the frame's local space. The condition title at
        // -234 uses the same X.
        builder.LocalPosition = new VFPosition(-CenterPosX - 9 * 4f, -134);
        // The miss count is created only after the title has finished revealing, plus 0.8 s, and
        // only when the reply gave a Dto.
        builder.OnFinished += () =>
        {
            VFSceneManager.SceneController.StartCoroutine(
            WaitNextAction(0.8f,
                    () =>
                    {
                        if (Dto != null)
                        {
                            CreateMissCountLabelBuilder().Create(builder.Parent);
                        }
                    }
               )
               );
        };
        return builder;
    }

    /// <summary>
    /// クリア条件タイトルラベル作成。
    /// </summary>
    /// <returns>クリア条件タイトルラベル。</returns>
    private IVFGameObjectBuilder CreateClearConditionTitleLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ClearConditionTitleLabel;
        builder.Message = Message.MissCountTitle;
        builder.Width = 200;
        builder.Height = 16;
        builder.MaxLine = 1;
        builder.SpacingX = -2;
        builder.FontSize = 16;
        builder.FontColor = StringUtil.HexToColor("#8395a3");
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ClampContent;
        // This title has no CharactersPerSecond and no OnFinished, so it appears at once with the
        // frame and starts nothing.
        builder.LocalPosition = new VFPosition(-CenterPosX - 9 * 4f, -234);
        return builder;
    }

    /// <summary>
    /// ミス回数ラベル作成。
    /// </summary>
    /// <returns>ミス回数ラベル。</returns>
    private IVFGameObjectBuilder CreateMissCountLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.MissCountLabel;
        // The count is shown followed by the counter 回.
        builder.Message = new VFMessage(Dto.UserMissCount + "回");
        builder.Height = 16;
        builder.Width = 60;
        builder.FontSize = 16;
        builder.SpacingX = 2;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += gameObject =>
        {
            // X = 5 + 110 - (Width / 2) / LabelMagnification. For example, Width 40 with
            // magnification 2 gives 5 + 110 - 10 = 105.
            builder.LocalPosition = new VFPosition(-CenterPosX + (110f - (builder.Width / 2f) / VFSettingManager.Config.LabelMagnification), -134);
        };

        var destinationScale = new Vector3(DefaultLabelScale, DefaultLabelScale);
        // The label shrinks from four times DefaultLabelScale to DefaultLabelScale in about 0.1 s,
        // losing the three-times gap at a rate of deltaTime / 0.1.
        var scale = DefaultLabelScale * 4;
        var gapScale = scale - destinationScale.x;
        var isFinish = false;
        builder.UpdateScale += () =>
        {
            if (isFinish)
            {
                return destinationScale;
            }

            scale -= gapScale * Time.deltaTime / 0.1f;

            if (scale < destinationScale.x)
            {
                scale = DefaultLabelScale;
                VFSceneManager.SceneController.StartCoroutine(
                    WaitNextAction(0.8f,
                    () =>
                    {
                        // Dto is non-null here because this label is only created under the Dto
                        // check in the title's callback. Misses at or under the condition count as
                        // success. For example, 3 misses with condition 3 succeeds, and 4 misses
                        // shows the miss effect.
                        if (Dto.UserMissCount <= Dto.ClearCondition)
                        {
                            CreateEffectPrefabBuilder(new EventResultJudgeSuccessPrefab()).Create(builder.Parent);
                        }
                        else
                        {
                            CreateEffectPrefabBuilder(new EventResultJudgeMissPrefab()).Create(builder.Parent);
                        }
                    }
               )
            );
                // The flag keeps the effect from being scheduled again on later frames.
                isFinish = true;
                return destinationScale;
            }

            return new Vector3(scale, scale);
        };
        return builder;
    }

    /// <summary>
    /// エフェクトプレハブ作成。
    /// </summary>
    /// <param name="prefab">プレハブ。</param>
    /// <returns>エフェクトプレハブ。</returns>
    private IVFGameObjectBuilder CreateEffectPrefabBuilder(IVFResource prefab)
    {
        var prefabBuilder = new VFPrefabBuilder();
        prefabBuilder.NameAndDepth = Depth.Effect;
        // The effect is placed at the screen centre rather than relative to its parent.
        prefabBuilder.Position = new VFPosition(VFPositionType.Center);
        prefabBuilder.Prefab = prefab;
        return prefabBuilder;
    }

    /// <summary>
    /// クリア条件ラベル作成。
    /// </summary>
    /// <returns>クリア条件ラベル。</returns>
    private IVFGameObjectBuilder CreateClearConditionLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ClearConditionLabel;
        // Dto is read when this builder is made, which happens while PanelList is being read. The
        // Dao callback must have set Dto before that; an empty reply leaves it null and the label
        // without text.
        if (Dto != null)
        {
            builder.Message = new VFMessage(Dto.ClearCondition + "回以下");
        }
        builder.Height = 16;
        builder.Width = 60;
        builder.FontSize = 16;
        builder.SpacingX = 2;
        builder.FontColor = StringUtil.HexToColor("#8395a3");
        builder.Alignment = NGUIText.Alignment.Right;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += gameObject =>
        {
            // This uses the same right-aligned formula as the miss count, on the -234 row.
            builder.LocalPosition = new VFPosition(-CenterPosX + (110f - (builder.Width / 2f) / VFSettingManager.Config.LabelMagnification), -234);
        };
        return builder;
    }

    /// <summary>
    /// 次へボタン作成。
    /// </summary>
    /// <returns>次へボタン作成。</returns>
    private IVFGameObjectBuilder CreateNextButtonBuilder()
    {
        var next = new VFButtonBuilder();
        next.NameAndDepth = Depth.NextButton;
        next.Texture = EventAchievementTexture.NextButton;
        next.SE = ResourceSE.SE_01;
        // The button lines up horizontally with the frame.
        next.Position = new VFPosition(CenterPosX, -330);
        next.OnClick += () =>
        {
            StoryManager.ContinueStory();
        };
        next.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return next;
    }

    /// <summary>
    /// 次のアクションを待機。
    /// </summary>
    /// <param name="second">待機秒数。</param>
    /// <param name="nextAction">次のアクション。</param>
    /// <returns>コルーチン。</returns>
    private IEnumerator WaitNextAction(float second, Action nextAction)
    {
        // WaitForSeconds uses scaled game time before the next step runs.
        yield return new WaitForSeconds(second);
        nextAction();
    }
}

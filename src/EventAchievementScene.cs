/*
 * Builds the event-end reward screen as one background panel holding a backdrop, an animation
 * prefab and a popup frame. The Dao callback stores the reply in Dto, and the panel's creation
 * callback stores its GameObject in Panel. When the prefab is created, the rank image, the
 * optional decoration and both buttons are created on Panel and handed to the controller inside
 * the prefab, and RankAnimationStart gains a handler that plays the controller's result. Creating
 * the frame starts a timed chain: a line fills, then a label types in, then number and unit labels
 * shrink into place. The last step of that chain raises RankAnimationStart.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// イベント終了報酬画面。
/// </summary>
public class EventAchievementScene : AbstractVFScene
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
        /// ロゴ。
        /// </summary>
        Logo,

        /// <summary>
        /// フレーム。
        /// </summary>
        Frame,

        /// <summary>
        /// 1行目。
        /// </summary>
        FirstLine,

        /// <summary>
        /// 2行目。
        /// </summary>
        SecondLine,

        /// <summary>
        /// クエスチョンハート。
        /// </summary>
        QuestionHeart,

        /// <summary>
        /// デコレーション。
        /// </summary>
        Decoration,

        /// <summary>
        /// ランクハート。
        /// </summary>
        RankHeart,

        /// <summary>
        /// 終了詳細ボタン。
        /// </summary>
        EndDetailButton,

        /// <summary>
        /// 次へボタン。
        /// </summary>
        NextButton,

        /// <summary>
        /// 漢ファイル。
        /// </summary>
        OtokoFileLabel,

        /// <summary>
        /// 漢ファイル数。
        /// </summary>
        OtokoFilePoint,

        /// <summary>
        /// 漢ファイル数ラベル。
        /// </summary>
        OtokoFilePointLabel,

        /// <summary>
        /// アニメーションプレハブ。
        /// </summary>
        AnimationPrefab,
    }

    /// <summary>
    /// DTO。
    /// </summary>
    private EventAchievementDto Dto;

    /// <summary>
    /// ランクのアニメーションイベント。
    /// </summary>
    private Action RankAnimationStart;

    /// <summary>
    /// パネル。
    /// </summary>
    private GameObject Panel;

    /// <summary>
    /// デフォルトの文字スケール。
    /// </summary>
    private static readonly float DefaultLabelScale = 1f / VFSettingManager.Config.LabelMagnification;

    /// <summary>
    /// 画面外の位置。
    /// </summary>
    private static readonly VFPosition OutOfDisplayPos = new VFPosition(10000f, 10000f, 0f);

    /// <summary>
    /// 外部ゲームオブジェクトのDao取得。
    /// </summary>
    protected override IVFDao Dao
    {
        get
        {
            // Each read builds a new Dao. Its callback is the only place Dto is assigned, and the
            // builders below read Dto afterwards.
            return new EventAchievementDao(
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
            // The screen has a single panel, and everything else hangs off it as children or is
            // created later into it.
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
        // The callback keeps the panel's GameObject because the prefab callback creates its rank
        // image, decoration and buttons on Panel, not on the prefab itself.
        var panel = new VFPanelBuilder(
            gameObject =>
            {
                Panel = gameObject;
            }
        );
        panel.NameAndDepth = PanelDepth.Background;
        panel.Children.Add(CreateBackgroundBuilder());
        // Children are added in this order: backdrop, prefab, frame. The chained reveal starts
        // from the frame's creation callback, not from here.
        panel.Children.Add(CreateAnimationPrefabBuilder());
        panel.Children.Add(CreateFrameBuilder());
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
    /// アニメーションプレハブ作成。
    /// </summary>
    /// <returns>アニメーションプレハブ。</returns>
    private IVFGameObjectBuilder CreateAnimationPrefabBuilder()
    {
        var prefab = new VFPrefabBuilder(
            gameObject =>
            {
                // The controller is looked up in the prefab's children, and every piece created
                // below is wired into it through the Create callbacks.
                var controller = gameObject.GetComponentInChildren<EventAchievementAnimationController>();
                // The rank image is created out of view and given to the controller, which
                // positions and animates it.
                CreateRankImageBuilder().Create(Panel,
                    rank =>
                    {
                        controller.Rank = rank;
                    }
                );

                // Decoration is optional. When the reply has none, nothing is created and the
                // controller's Pattern is left untouched.
                if (Dto.Decoration != null)
                {
                    CreateDecorationBuilder().Create(Panel,
                        decoration =>
                        {
                            controller.Pattern = decoration;
                        }
                    );
                }

                // Both buttons are created on Panel, not inside the prefab, and are only handed to
                // the controller here.
                CreateEndDetailButton().Create(Panel,
                    button =>
                    {
                        controller.EndDetailButton = button;
                    }
                );
                CreateNextButton().Create(Panel,
                    button =>
                    {
                        controller.EndSelectButton = button;
                    }
                );

                // This subscribes rather than plays now. The result animation waits until the last
                // label in the reveal chain raises RankAnimationStart.
                RankAnimationStart += () =>
                {
                    controller.PlayAchievementResult();
                };
            }
        );
        prefab.NameAndDepth = Depth.AnimationPrefab;
        // NameAndDepth and Prefab are set after the constructor. The callback above uses only the
        // created GameObject and fields of this scene.
        prefab.Prefab = new EventAchievementPrefab();
        return prefab;
    }

    /// <summary>
    /// ランク画像作成。
    /// </summary>
    /// <returns>ランク画像。</returns>
    private IVFGameObjectBuilder CreateRankImageBuilder()
    {
        var logo = new VFGameObjectBuilder();
        logo.NameAndDepth = Depth.RankHeart;
        // The texture comes from the reply, so Dto must already be set when the prefab callback
        // calls this method.
        logo.Texture = Dto.RankImage;
        // OutOfDisplayPos (10000, 10000) puts the image far off screen until the controller moves
        // it.
        logo.Position = OutOfDisplayPos;

        return logo;
    }

    /// <summary>
    /// デコレーション作成。
    /// </summary>
    /// <returns>デコレーション。</returns>
    private IVFGameObjectBuilder CreateDecorationBuilder()
    {
        var decoration = new VFGameObjectBuilder();
        decoration.NameAndDepth = Depth.Decoration;
        // Only called when Dto.Decoration is non-null (see the check in the prefab callback).
        decoration.Texture = Dto.Decoration;
        decoration.Position = OutOfDisplayPos;
        return decoration;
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
                // The reveal chain starts 0.5 s after the frame exists. The first line is created
                // as a child of the frame, and the appear sound plays with it.
                VFSceneManager.SceneController.StartCoroutine(
                WaitNextAction(0.5f,
                    () =>
                    {
                        // The null callback means nothing about the line is kept. The rest of the
                        // chain is driven by its own Update handler.
                        CreateFirstLineBuilder().Create(gameObject, null);
                        ResourceSE.AchievementAppear.Play();
                    }
               )
            );
            }
        );
        frame.NameAndDepth = Depth.Background;
        frame.Texture = EventAchievementTexture.PopupBase;
        // The frame sits 44 units above its parent's origin. The logo uses -44 so that it lands
        // back at the parent's origin.
        frame.LocalPosition = new VFPosition(0f, 44f);
        frame.Children.Add(CreateEventLogoBuilder());
        return frame;
    }

    /// <summary>
    /// イベントロゴ作成。
    /// </summary>
    /// <returns>イベントロゴ作成。</returns>
    private IVFGameObjectBuilder CreateEventLogoBuilder()
    {
        var logo = new VFGameObjectBuilder();
        logo.NameAndDepth = Depth.Logo;
        // The file name is a fixed prefix joined with the current event id, so each event loads
        // its own logo image.
        logo.Texture = new DlTexture("bg_event_end_status_popup_logo_" + SessionManager.Event.EventId + ".png");
        logo.LocalPosition = new VFPosition(0f, -44f);

        return logo;
    }

    /// <summary>
    /// 漢ファイルラベル作成。
    /// </summary>
    /// <returns>漢ファイルラベル。</returns>
    private IVFGameObjectBuilder CreateOtokoFileLabelBuilder()
    {
        var param = new AchievementParamDto();
        param.PositionY = -100f;
        param.ObjectColor = SiteSettings.SiteColorMain;
        param.NextWaitTime = 0.75f;
        // Setting a next builder makes this label continue the chain. After typing finishes and
        // 0.75 s pass, the number and unit group is created.
        param.NextGameObjectBuilder = CreateEmptyBuilder();
        param.NameAndDepth = Depth.OtokoFileLabel;
        param.FontSize = 20;
        param.Message = Message.OtokoFileLabel;

        // Typing starts from the left, at x = 10.
        return CreateLeftCommonLabelBuilder(param);
    }

    /// <summary>
    /// 漢ファイル数埋め尽くし用作成。
    /// </summary>
    /// <returns>埋め尽くし。</returns>
    private IVFGameObjectBuilder CreateEmptyBuilder()
    {
        // This object has no texture. It only groups the number and unit labels so that one Create
        // call produces both.
        var empty = new VFGameObjectBuilder();
        empty.NameAndDepth = Depth.OtokoFilePoint;
        empty.Children.Add(CreateOtokoFilePointLabelBuilder());
        empty.Children.Add(CreateOtokoFileUnitLabelBuilder());

        return empty;
    }

    /// <summary>
    /// 漢ファイル数ラベル作成。
    /// </summary>
    /// <returns>漢ファイル数。</returns>
    private IVFGameObjectBuilder CreateOtokoFilePointLabelBuilder()
    {
        var param = new AchievementParamDto();
        param.PositionY = -95f;
        param.ObjectColor = SiteSettings.SiteColorMain;
        param.NextWaitTime = 0.5f;
        param.NameAndDepth = Depth.OtokoFilePointLabel;
        param.FontSize = 37;
        // The NGUI [b] tag makes the count bold, and a full-width space follows it.
        param.Message = new VFMessage("[b]" + Dto.OtokoFilePoint + "　");

        return CreateRightCommonLabelBuilder(param);
    }

    /// <summary>
    /// 漢ファイル数ラベル作成。
    /// </summary>
    /// <returns>漢ファイル数。</returns>
    private IVFGameObjectBuilder CreateOtokoFileUnitLabelBuilder()
    {
        var param = new AchievementParamDto();
        param.PositionY = -95f;
        param.ObjectColor = SiteSettings.SiteColorMain;
        param.NextWaitTime = 0.5f;
        param.NameAndDepth = Depth.OtokoFilePointLabel;
        param.FontSize = 33;
        // Neither this label nor the number label sets NextGameObjectBuilder, so each one takes
        // the RankAnimationStart branch when its scale animation ends.
        param.Message = Message.FileCount;

        return CreateRightCommonLabelBuilder(param);
    }

    /// <summary>
    /// 1行目線作成。
    /// </summary>
    /// <returns>1行目線。</returns>
    private IVFGameObjectBuilder CreateFirstLineBuilder()
    {
        var param = new AchievementParamDto();
        param.PositionY = -112f;
        param.ObjectColor = SiteSettings.SiteColorMain;
        param.NextWaitTime = 0.5f;
        // The line's next step is the file label. It is created 0.5 s after the line has filled.
        param.NextGameObjectBuilder = CreateOtokoFileLabelBuilder();
        param.NameAndDepth = Depth.FirstLine;

        var line = CreateCommonLineBuilder(param);

        return line;
    }

    /// <summary>
    /// 終了詳細ボタン作成。
    /// </summary>
    /// <returns>終了詳細ボタン。</returns>
    private IVFGameObjectBuilder CreateEndDetailButton()
    {
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.EndDetailButton;
        button.Texture = EventAchievementTexture.EndDetailButton;
        button.SE = ResourceSE.SE_01;
        button.OnClick += () =>
        {
            // The rank hurdle from the reply is passed to the popup helper, which opens the rank
            // detail view.
            EventEndRankPopupBuildHelper.Create(Dto.RankHurdle);
        };
        button.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return button;
    }

    /// <summary>
    /// 次へボタン作成。
    /// </summary>
    /// <returns>次へボタン。</returns>
    private IVFGameObjectBuilder CreateNextButton()
    {
        var next = new VFButtonBuilder();
        next.NameAndDepth = Depth.NextButton;
        next.Texture = EventAchievementTexture.NextButton;
        next.SE = ResourceSE.SE_01;
        next.OnClick += () =>
        {
            // Leaving the screen is delegated to the story flow.
            StoryManager.ContinueStory();
        };
        next.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return next;
    }

    /// <summary>
    /// 追加で生成する情報。
    /// </summary>
    private class AchievementParamDto
    {
        /// <summary>
        /// 表示深度。
        /// </summary>
        public Enum NameAndDepth
        {
            get;
            set;
        }

        /// <summary>
        /// Y座標。
        /// </summary>
        public float PositionY
        {
            get;
            set;
        }

        /// <summary>
        /// 色。
        /// </summary>
        public Color ObjectColor
        {
            get;
            set;
        }

        /// <summary>
        /// 次に生成するGameObjectのビルダー。
        /// </summary>
        public IVFGameObjectBuilder NextGameObjectBuilder
        {
            get;
            set;
        }

        /// <summary>
        /// 次に生成するまで待機。
        /// </summary>
        public float NextWaitTime
        {
            get;
            set;
        }

        /// <summary>
        /// フォントサイズ。
        /// </summary>
        public int FontSize
        {
            get;
            set;
        }

        /// <summary>
        /// 表示メッセージ。
        /// </summary>
        public IVFMessage Message
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 左側から右側にアニメーションするラベル作成。
    /// </summary>
    /// <param name="param">パラメーター。</param>
    /// <returns>ラベル作成。</returns>
    private VFLabelBuilder CreateLeftCommonLabelBuilder(AchievementParamDto param)
    {
        // The label types in at 25 characters per second. It is clamped to one line in a 200-wide
        // box, left-aligned at x = 10.
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = param.NameAndDepth;
        builder.Message = param.Message;
        builder.Width = 200;
        builder.MaxLine = 1;
        builder.SpacingX = -2;
        builder.FontSize = param.FontSize;
        builder.FontColor = param.ObjectColor;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ClampContent;
        builder.CharactersPerSecond = 25;
        builder.Position = new VFPosition(10, param.PositionY, 0);
        builder.OnFinished += () =>
        {
            // With no next builder, the chain ends silently at this label.
            if (param.NextGameObjectBuilder != null)
            {
                VFSceneManager.SceneController.StartCoroutine(
                    WaitNextAction(param.NextWaitTime,
                    () =>
                    {
                        // The next object is created under the same parent as this label, and the
                        // appear sound plays with it.
                        param.NextGameObjectBuilder.Create(builder.Parent);
                        ResourceSE.AchievementAppear.Play();
                    }
               )
            );
            }
        };
        return builder;
    }

    /// <summary>
    /// 右から左側にアニメーションするラベル作成。
    /// </summary>
    /// <param name="param">パラメーター。</param>
    /// <returns>ラベル作成。</returns>
    private VFLabelBuilder CreateRightCommonLabelBuilder(AchievementParamDto param)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = param.NameAndDepth;
        builder.Message = param.Message;
        builder.Height = param.FontSize;
        // Width starts at 0. With ResizeFreely, the label takes its size from its text.
        builder.Width = 0;
        builder.FontSize = param.FontSize;
        builder.FontColor = param.ObjectColor;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += gameObject =>
        {
            // X = 80 - (Width / 2) / LabelMagnification, which keeps the right edge near x = 80 at
            // default scale. For example, with Width 120 and magnification 2, X = 80 - 30 = 50.
            builder.Position = new VFPosition(80 - (builder.Width / 2f) / VFSettingManager.Config.LabelMagnification, param.PositionY);
        };

        // The target scale is DefaultLabelScale = 1 / LabelMagnification, for example 0.5 when the
        // magnification is 2.
        var destinationScale = new Vector3(DefaultLabelScale, DefaultLabelScale);
        // The label starts at four times its final scale. gapScale (three times the default) is
        // the distance it shrinks.
        var scale = DefaultLabelScale * 4;
        var gapScale = scale - destinationScale.x;
        // These locals are captured by the closure, so each label built by this method has its own
        // animation state.
        var isFinish = false;
        builder.UpdateScale += () =>
        {
            // After the animation ends, every frame returns the final scale, and the next step is
            // never scheduled twice.
            if (isFinish)
            {
                return destinationScale;
            }

            // Each frame removes gapScale * deltaTime / 0.1, so the full shrink takes about 0.1 s.
            // For example, at deltaTime 0.02 each frame removes 0.6 of the default scale.
            scale -= gapScale * Time.deltaTime / 0.1f;

            if (scale < destinationScale.x)
            {
                // The overshoot is snapped back to the exact default scale.
                scale = DefaultLabelScale;
                if (param.NextGameObjectBuilder != null)
                {
                    VFSceneManager.SceneController.StartCoroutine(
                    WaitNextAction(param.NextWaitTime,
                    () =>
                    {
                        param.NextGameObjectBuilder.Create(builder.Parent);
                    }
               )
            );
                }
                else
                {
                    // This is the end of the chain. After NextWaitTime (0.5 s) it raises
                    // RankAnimationStart, which plays the controller's result animation registered
                    // in the prefab callback.
                    VFSceneManager.SceneController.StartCoroutine(
                    WaitNextAction(param.NextWaitTime,
                    () =>
                    {
                        RankAnimationStart();
                    }
               )
            );
                }
                // Setting the flag after scheduling makes the early return above take effect from
                // the next frame on.
                isFinish = true;
                return destinationScale;
            }

            return new Vector3(scale, scale);
        };
        return builder;
    }

    /// <summary>
    /// 横にアニメーションする線を作成。
    /// </summary>
    /// <param name="param">パラメーター。</param>
    /// <returns>線。</returns>
    private VFGameObjectBuilder CreateCommonLineBuilder(AchievementParamDto param)
    {
        // The creation callback sets this sprite. Update reads it, so it relies on the object
        // having been created before Update runs.
        UIBasicSprite uiBasicSprite = null;
        var builder = new VFGameObjectBuilder(
            gameObject =>
            {
                uiBasicSprite = gameObject.GetComponent<UIBasicSprite>();
                uiBasicSprite.fillDirection = UIBasicSprite.FillDirection.Horizontal;
                // The line starts empty and is revealed left to right by raising fillAmount.
                uiBasicSprite.fillAmount = 0f;
            }
        );

        builder.NameAndDepth = param.NameAndDepth;
        builder.Sprite = AchievementAtlas.HorizontalLine;
        builder.SpriteType = UIBasicSprite.Type.Filled;
        builder.ChangeColor = param.ObjectColor;
        builder.Position = new VFPosition(-3, param.PositionY, 0);
        builder.Width = 170;

        // The line's progress state is kept per builder, in the closure.
        float progressRate = 0f;
        var timer = 0f;
        var isFinish = false;

        builder.Update += () =>
        {
            if (isFinish)
            {
                return;
            }

            timer += Time.deltaTime;

            // The fill is linear over 0.1 s. For example, at timer 0.05 the rate is 0.5 and half
            // the line is shown.
            progressRate = timer / 0.1f;

            // On the frame the rate reaches 1, the next step is scheduled once and the rate is
            // clamped so the fill never exceeds 1.
            if (progressRate >= 1f)
            {
                if (param.NextGameObjectBuilder != null)
                {
                    VFSceneManager.SceneController.StartCoroutine(
                    WaitNextAction(param.NextWaitTime,
                    () =>
                    {
                        param.NextGameObjectBuilder.Create(builder.Parent);
                    }
               )
            );
                }
                isFinish = true;
                progressRate = 1f;
            }
            // This runs on the finishing frame too, so the line ends fully filled.
            uiBasicSprite.fillAmount = progressRate * 1f;
        };

        return builder;
    }

    /// <summary>
    /// 次のアクションを待機。
    /// </summary>
    /// <param name="second">待機秒数。</param>
    /// <param name="nextAction">次のアクション。</param>
    /// <returns>コルーチン。</returns>
    private IEnumerator WaitNextAction(float second, Action nextAction)
    {
        // WaitForSeconds counts scaled game time before the action runs.
        yield return new WaitForSeconds(second);
        nextAction();
    }
}

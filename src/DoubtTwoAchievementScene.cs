/*
 * Builds an animated result screen made of one background panel that holds a background texture
 * and an animation prefab. When the prefab's creation callback runs, it creates the frame, two
 * buttons, number image, miss count, score badges, rank image and optional decoration under Panel,
 * each parked off-screen. It hands each one to the prefab's animation controller and starts the
 * controller's opening animation. When the controller raises CutinCallback, a chain of labels and
 * lines is built inside the frame. Each link, once its typing, scale-in or fill finishes, waits a
 * fixed time in a coroutine and creates the next. The final label, which has no next builder,
 * invokes RankAnimationStart, and that is what triggers the controller's result animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 賢者の問い Result画面
/// </summary>
public class DoubtTwoAchievementScene : AbstractVFScene
{
    /// <summary>
    /// 表示物の深度
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Each member's declaration order fixes its numeric value, and builders take it through
        /// NameAndDepth as both object name and depth.
        /// </summary>
        Background,
        Frame,
        PinkLine,
        FirstBlueLine,
        SecondBlueLine,
        QuestionHeart,
        Decoration,
        RankHeart,
        EndDetailButton,
        EndSelectButton,
        DoubtPartScoreLabel,
        DoubtPartScore,
        EarlyClearBonusLabel,
        EarlyLabelBonusScore,
        AppliInsentiveBonusLabel,
        AppliInsentiveBonusScore,
        FirstDoubtMilumeLabel,
        FirstDoubtMilumeScore,
        FirstDoubtMotedoLabel,
        FirstDoubtMotedoScore,
        AnimationCutin,
        DoubtNumber,
        MissBase,
        MissCount,
        CutinMilumeBase,
        CutinMilumeScore
    }

    /// <summary>
    /// アチーブメント画面のパラメーター
    /// </summary>
    private class AchievementParamDto
    {
        /// <summary>
        /// Settings for one link of the score chain, read by the shared left-label, right-label and
        /// line builders. A null NextGameObjectBuilder marks the end of a branch.
        /// </summary>
        public Enum NameAndDepth { get; set; }
        public float PositionY { get; set; }
        public Color ObjectColor { get; set; }
        public IVFGameObjectBuilder NextGameObjectBuilder { get; set; }
        public float NextWaitTime { get; set; }
        public int FontSize { get; set; }
        public IVFMessage Message { get; set; }
    }

    /// <summary>
    /// 読み込み完了した際のデータ
    /// </summary>
    private AchievementDto Dto;

    /// <summary>
    /// 最後のカットインが終わった時のイベント
    /// </summary>
    private Action RankAnimationStart;

    /// <summary>
    /// VFDaoを取得する
    /// </summary>
    protected override IVFDao Dao
    {
        // Each read creates a new AchievementDao, and its callback stores the loaded data in Dto,
        // which nearly every builder below reads.
        get { return new AchievementDao((dto) => Dto = dto); }
    }

    /// <summary>
    /// Assigned by the background panel's creation callback; the prefab callback uses it as the
    /// parent for every screen element it creates.
    /// </summary>
    private GameObject Panel;

    /// <summary>
    /// デフォルトのラベルのスケール
    /// </summary>
    private static readonly float DefaultLabelScale = 1f / VFSettingManager.Config.LabelMagnification;

    /// <summary>
    /// 画面外座標
    /// </summary>
    private static readonly VFPosition OutOfDisplayPos = new VFPosition(10000f, 10000f);

    /// <summary>
    /// Panelのリストを取得する
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // Only one panel is returned. The animation prefab and everything it spawns live under
            // it.
            List<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();

            //背景Panel
            panelList.Add(CreateBackgroundPanelBuilder());

            return panelList;
        }
    }

    /// <summary>
    /// BGMを取得する
    /// </summary>
    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.D2BGM08; }
    }

    /// <summary>
    /// 背景PanelのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        // The callback captures the created panel object so later creation callbacks can parent
        // objects to it.
        VFPanelBuilder builder = new VFPanelBuilder(gameObject =>
        {
            Panel = gameObject;
        });

        builder.NameAndDepth = PanelDepth.Background;

        //背景
        builder.Children.Add(CreateBackgroundBuilder());

        //アチーブメントアニメーション
        builder.Children.Add(CreateAnimationPrefabBuilder());

        return builder;
    }

    /// <summary>
    /// 背景のBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = AchievementTexture.Background;

        return builder;
    }

    /// <summary>
    /// アニメーションPrefabのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateAnimationPrefabBuilder()
    {
        // Everything here runs once the prefab exists, so the controller component can be looked
        // up and filled in before animation starts.
        VFPrefabBuilder builder = new VFPrefabBuilder(gameObject =>
        {
            DoubtTwoAchievementAnimationController controller = gameObject.GetComponentInChildren<DoubtTwoAchievementAnimationController>();

            //フレーム
            CreateFrameBuilder().Create(Panel, frame =>
            {
                // The frame becomes the popup base, and the score chain is created inside it only
                // when the controller raises CutinCallback.
                controller.PopupBase = frame;
                controller.CutinCallback += () => CreateDoubtPartLabelBuilder().Create(frame);
            });

            //詳細ボタン
            CreateEndDetailButton().Create(Panel, button => controller.EndDetailButton = button);

            //選択へボタン
            CreateEndSelectButton().Create(Panel, button => controller.EndSelectButton = button);

            //No数
            CreateDoubtNumberBuilder().Create(Panel, number => controller.DoubtNumber = number);

            //ミス数
            CreateMissWholeBuilder().Create(Panel, miss => controller.DoubtMiss = miss);

            //賢者の問いのミルム
            CreateMilumeParentBuilder(Dto.DoubtPartScore).Create(Panel, milume => controller.DoubtMilume = milume);

            //早取りボーナスのミルム
            if (Dto.EarlyClearBonus > 0)
            {
                // The early-clear badge is created only for a positive bonus; otherwise
                // EarlyBonusMilume is never assigned here.
                CreateOtherMilumeParentBuilder(Dto.EarlyClearBonus).Create(Panel, milume => controller.EarlyBonusMilume = milume);
            }

            //アプリインセンティブのミルム
            if (Dto.InsentiveBonus > 0 && !SessionManager.UserStatus.SubmissionFlag)
            {
                // This badge also needs SubmissionFlag to be false. The text chain, however,
                // checks only whether InsentiveBonus is zero.
                CreateOtherMilumeParentBuilder(Dto.InsentiveBonus).Create(Panel, milume => controller.AppliBonusMilume = milume);
            }

            //ランク画像
            CreateRankImageBuilder().Create(Panel, rank => controller.Rank = rank);

            //ランク画像の背景の彩り
            if (Dto.Decoration != null)
            {
                // Decoration is optional: with no texture in Dto the controller's Pattern is left
                // unassigned.
                CreateDecorationBuilder().Create(Panel, decoration => controller.Pattern = decoration);
            }

            //アニメーション開始
            controller.PlayAchievementStart();
            // The result animation is deferred: it is subscribed here and fired by the last
            // right-aligned label in the score chain.
            RankAnimationStart += () => controller.PlayAchievementResult();
        });

        builder.NameAndDepth = Depth.AnimationCutin;
        builder.Prefab = new DoubtTwoAchievementPrefab();

        return builder;
    }

    /// <summary>
    /// ランク画像のBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateRankImageBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.RankHeart;
        // The rank texture comes from the loaded data. Like the other controller-owned parts, it
        // starts at the off-screen position.
        builder.Texture = Dto.RankImage;
        builder.Position = OutOfDisplayPos;

        return builder;
    }

    /// <summary>
    /// ランク画像の彩りのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateDecorationBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Decoration;
        builder.Texture = Dto.Decoration;
        builder.Position = OutOfDisplayPos;

        return builder;
    }

    /// <summary>
    /// フレームのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateFrameBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Frame;
        builder.Texture = AchievementTexture.Frame;
        builder.Position = OutOfDisplayPos;

        return builder;
    }

    /// <summary>
    /// No数のBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateDoubtNumberBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.DoubtNumber;
        // The number image is also taken from Dto, not from a fixed texture.
        builder.Texture = Dto.DoubtNumberImage;
        builder.Position = OutOfDisplayPos;

        return builder;
    }

    /// <summary>
    /// ミス数全体のBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateMissWholeBuilder()
    {
        // An untextured off-screen parent. Its child badge sits 10 units below it, and the count
        // label sits 54 units right of the badge.
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.MissBase;
        builder.Position = OutOfDisplayPos;
        builder.Children.Add(CreateMissBaseBuilder());

        return builder;
    }

    /// <summary>
    /// ミスの背景のBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateMissBaseBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.MissBase;
        builder.Texture = AchievementTexture.Miss;
        builder.LocalPosition = new VFPosition(0f, -10f);
        builder.Children.Add(CreateMissCountBuilder());

        return builder;
    }

    /// <summary>
    /// ミス数のBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateMissCountBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.MissCount;
        // The miss count is drawn bold inside a 30×40 box. ShrinkContent scales large counts down
        // to fit instead of overflowing.
        builder.Message = StringUtil.GetBoldAndFormatNumberMessage(Dto.Mistake);
        builder.FontSize = 35;
        builder.Height = 40;
        builder.Width = 30;
        builder.FontColor = StringUtil.HexToColor("#04186f");
        builder.LocalPosition = new VFPosition(54f, 0f);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ShrinkContent;

        return builder;
    }

    /// <summary>
    /// 賢者の問いのミルム全体のBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateMilumeParentBuilder(int score)
    {
        // 親を画面外に配置する
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        // An untextured off-screen parent holding the badge. The badge is offset 70 units right,
        // and its score label is offset 220 units left of the badge.
        builder.NameAndDepth = Depth.CutinMilumeBase;
        builder.Position = OutOfDisplayPos;

        // ミルムの背景
        builder.Children.Add(CreateMilumeBaseBuilder(score));

        return builder;
    }

    /// <summary>
    /// ミルムの背景のBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateMilumeBaseBuilder(int score)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.CutinMilumeBase;
        builder.Texture = AchievementTexture.Milume;
        builder.LocalPosition = new VFPosition(70f, 0f);
        // Right alignment in a 200-wide label keeps the digits ending at the same spot whatever
        // the score's length.
        builder.Children.Add(CreateMilumeLabelBuilder(score, new VFPosition(-220f, 5f)));

        return builder;
    }

    /// <summary>
    /// それ以外のミルムのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateOtherMilumeParentBuilder(int score)
    {
        // 親を画面外に配置する
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        // Same shape as the main score badge but with the other texture. Offsets are 110 and -193
        // units, and all bonus badges share this layout.
        builder.NameAndDepth = Depth.CutinMilumeBase;
        builder.Position = OutOfDisplayPos;

        // ミルムの背景
        builder.Children.Add(CreateOtherMilumeBaseBuilder(score));

        return builder;
    }

    /// <summary>
    /// それ以外のミルムの背景のBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateOtherMilumeBaseBuilder(int score)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.CutinMilumeBase;
        builder.Texture = AchievementTexture.MilumeOther;
        builder.LocalPosition = new VFPosition(110f, 0f);
        builder.Children.Add(CreateMilumeLabelBuilder(score, new VFPosition(-193f, 5f)));

        return builder;
    }

    /// <summary>
    /// ミルムのラベルのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateMilumeLabelBuilder(int score, VFPosition localPosition = null)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.CutinMilumeScore;
        builder.Message = StringUtil.GetBoldAndFormatNumberMessage(score);
        builder.FontSize = 120;
        builder.Height = 120;
        builder.Width = 200;
        builder.FontColor = Color.white;
        // A null position falls back to the off-screen point; both callers in this class pass an
        // explicit offset.
        builder.LocalPosition = localPosition ?? OutOfDisplayPos;
        builder.Alignment = NGUIText.Alignment.Right;
        // ClampContent cuts off text that does not fit the 200×120 box at font size 120.
        builder.Overflow = UILabel.Overflow.ClampContent;

        return builder;
    }

    /// <summary>
    /// 「賢者の問い関連」のラベルのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateDoubtPartLabelBuilder()
    {
        // Creates the first link of the score chain. Calling it builds every later builder at once
        // through the NextGameObjectBuilder calls, but only the first is created on screen now.
        // Each of the rest is created when its predecessor finishes.
        AchievementParamDto param = new AchievementParamDto();
        param.PositionY = 48f;
        param.ObjectColor = StringUtil.HexToColor("#e856a7");
        // A left label hands off after 0.35 s so its score can follow. A right label hands off
        // after 0.03 s, so the next row starts almost at once.
        param.NextWaitTime = 0.35f;
        param.NextGameObjectBuilder = CreateDoubtPartScoreBuilder();
        param.NameAndDepth = Depth.DoubtPartScoreLabel;
        param.FontSize = 16;
        param.Message = Message.DoubtPartMilumeScore;

        return CreateLeftCommonLabelBuilder(param);
    }

    /// <summary>
    /// 「賢者の問い関連」の得点のラベルのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateDoubtPartScoreBuilder()
    {
        AchievementParamDto param = new AchievementParamDto();
        param.PositionY = 48f;
        param.ObjectColor = StringUtil.HexToColor("#e856a7");
        param.NextWaitTime = 0.03f;
        param.NextGameObjectBuilder = CreateEarlyClearLabelBuilder();
        param.NameAndDepth = Depth.DoubtPartScore;
        param.FontSize = 16;
        // The plain format is used here, while the pink and blue totals further down use the bold
        // format.
        param.Message = StringUtil.GetFormatNumberMessage(Dto.DoubtPartScore);

        return CreateRightCommonLabelBuilder(param);
    }

    /// <summary>
    /// 「早取りボーナス」のラベルのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateEarlyClearLabelBuilder()
    {
        AchievementParamDto param = new AchievementParamDto();
        param.PositionY = 16f;
        param.ObjectColor = StringUtil.HexToColor("#e856a7");
        param.NextWaitTime = 0.35f;
        param.NextGameObjectBuilder = CreateEarlyClearScoreBuilder();
        param.NameAndDepth = Depth.EarlyClearBonusLabel;
        param.FontSize = 16;
        param.Message = Message.EarlyClearBonus;

        return CreateLeftCommonLabelBuilder(param);
    }

    /// <summary>
    /// 「早取りボーナス」の得点のラベルのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateEarlyClearScoreBuilder()
    {
        AchievementParamDto param = new AchievementParamDto();
        param.PositionY = 16f;
        param.ObjectColor = StringUtil.HexToColor("#e856a7");
        param.NextWaitTime = 0.03f;
        // Picks the branch. With no incentive bonus the chain jumps straight to the pink line;
        // otherwise the incentive label and score come first, and that score then leads to the
        // same pink line.
        param.NextGameObjectBuilder = Dto.InsentiveBonus == 0 ? (IVFGameObjectBuilder)CreatePinkLineBuilder() : CreateInsentiveLabelBuilder();
        param.NameAndDepth = Depth.EarlyLabelBonusScore;
        param.FontSize = 16;
        param.Message = StringUtil.GetFormatNumberMessage(Dto.EarlyClearBonus);

        return CreateRightCommonLabelBuilder(param);
    }

    /// <summary>
    /// 「アプリ 継続ボーナス」のラベルのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateInsentiveLabelBuilder()
    {
        AchievementParamDto param = new AchievementParamDto();
        param.PositionY = -14f;
        param.ObjectColor = StringUtil.HexToColor("#e856a7");
        param.NextWaitTime = 0.35f;
        param.NextGameObjectBuilder = CreateInsentiveScoreBuilder();

        param.NameAndDepth = Depth.AppliInsentiveBonusLabel;
        param.FontSize = 16;
        param.Message = Message.AppliInsentiveBonus;

        return CreateLeftCommonLabelBuilder(param);
    }

    /// <summary>
    /// 「アプリ 継続ボーナス」の得点のラベルのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateInsentiveScoreBuilder()
    {
        AchievementParamDto param = new AchievementParamDto();
        param.PositionY = -14f;
        param.ObjectColor = StringUtil.HexToColor("#e856a7");
        // A zero wait still goes through the coroutine, so the pink line is created on a later
        // frame, not inside this label's scale update.
        param.NextWaitTime = 0f;
        param.NextGameObjectBuilder = CreatePinkLineBuilder();

        param.NameAndDepth = Depth.AppliInsentiveBonusScore;
        param.FontSize = 16;
        param.Message = StringUtil.GetFormatNumberMessage(Dto.InsentiveBonus);

        return CreateRightCommonLabelBuilder(param);
    }

    /// <summary>
    /// ピンク色の横線のBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreatePinkLineBuilder()
    {
        AchievementParamDto param = new AchievementParamDto();
        param.PositionY = -38f;
        param.ObjectColor = StringUtil.HexToColor("#e856a7");
        param.NextWaitTime = 0.03f;
        param.NextGameObjectBuilder = CreateDoubtMilumeLabelBuilder();
        param.NameAndDepth = Depth.PinkLine;

        return CreateCommonLineBuilder(param);
    }

    /// <summary>
    /// 桃色の賢者の問いミルムのラベルのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateDoubtMilumeLabelBuilder()
    {
        AchievementParamDto param = new AchievementParamDto();
        param.PositionY = -62f;
        // From here the colour changes to a deeper pink for the totals block.
        param.ObjectColor = StringUtil.HexToColor("#e3007e");
        param.NextWaitTime = 0.2f;
        param.NextGameObjectBuilder = CreateMilumeSumScoreBuilder();

        param.NameAndDepth = Depth.FirstDoubtMilumeLabel;
        param.FontSize = 16;
        // The localized template gets DoubtNumberText through string.Format, so the template must
        // use placeholder {0}.
        param.Message = new VFMessage(string.Format(Message.AchievementDoubtMilume.Message, Dto.DoubtNumberText));

        return CreateLeftCommonLabelBuilder(param);
    }

    /// <summary>
    /// 桃色の賢者の問いミルムの数のBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateMilumeSumScoreBuilder()
    {
        AchievementParamDto param = new AchievementParamDto();
        param.PositionY = -60f;
        param.ObjectColor = StringUtil.HexToColor("#e3007e");
        param.NextWaitTime = 0.2f;
        param.NextGameObjectBuilder = CreateFirstBlueLineBuilder();

        param.NameAndDepth = Depth.FirstDoubtMilumeScore;
        param.FontSize = 24;
        // The total is drawn at size 24 instead of the 16 used for the breakdown rows, with its
        // own Y so it sits level with the smaller left label.
        param.Message = StringUtil.GetBoldAndFormatNumberMessage(Dto.TotalMilume);

        return CreateRightCommonLabelBuilder(param);
    }

    /// <summary>
    /// 青色の横線のBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateFirstBlueLineBuilder()
    {
        AchievementParamDto param = new AchievementParamDto();
        param.PositionY = -100f;
        param.ObjectColor = StringUtil.HexToColor("#2d5576");
        param.NextWaitTime = 0f;
        param.NextGameObjectBuilder = CreateDoubtMotedoLabelBuilder();
        param.NameAndDepth = Depth.FirstBlueLine;

        VFGameObjectBuilder builder = CreateCommonLineBuilder(param);
        // The second blue line is a child of the first, so it is created and fills at the same
        // moment. Only the first line's completion continues the chain.
        builder.Children.Add(CreateSecondBlueLineBuilder());

        return builder;
    }

    /// <summary>
    /// 青色の賢者の問いモテ度のラベルのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateDoubtMotedoLabelBuilder()
    {
        AchievementParamDto param = new AchievementParamDto();
        param.PositionY = -128f;
        param.ObjectColor = StringUtil.HexToColor("#2d5576");
        param.NextWaitTime = 0.2f;
        param.NextGameObjectBuilder = CreateMotedoSumScoreBuilder();

        param.NameAndDepth = Depth.FirstDoubtMotedoLabel;
        param.FontSize = 18;
        param.Message = new VFMessage(string.Format(Message.AchievementDoubtMotedo.Message, Dto.DoubtNumberText));

        return CreateLeftCommonLabelBuilder(param);
    }

    /// <summary>
    /// 青色の賢者の問いモテ度の数のBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateMotedoSumScoreBuilder()
    {
        AchievementParamDto param = new AchievementParamDto();
        param.PositionY = -136f;
        param.ObjectColor = StringUtil.HexToColor("#2d5576");
        param.NextWaitTime = 0f;
        // Ends the chain. With no next builder, CreateRightCommonLabelBuilder invokes
        // RankAnimationStart once this label finishes scaling in.
        param.NextGameObjectBuilder = null;
        param.NameAndDepth = Depth.FirstDoubtMotedoScore;
        param.FontSize = 24;
        // Unlike the other rows, this value comes from the session's user status, not from Dto.
        param.Message = StringUtil.GetBoldAndFormatNumberMessage(SessionManager.UserStatus.MotedoScore);

        return CreateRightCommonLabelBuilder(param);
    }

    /// <summary>
    /// 青色の横線のBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateSecondBlueLineBuilder()
    {
        AchievementParamDto param = new AchievementParamDto();
        param.PositionY = -153f;
        param.ObjectColor = StringUtil.HexToColor("#2d5576");
        param.NextWaitTime = 0f;
        // A line with no next builder just stops once filled; it does not trigger the rank
        // animation.
        param.NextGameObjectBuilder = null;
        param.NameAndDepth = Depth.SecondBlueLine;

        return CreateCommonLineBuilder(param);
    }

    /// <summary>
    /// 詳細ボタンのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateEndDetailButton()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.EndDetailButton;
        builder.Sprite = AchievementAtlas.EndDetailButton;
        builder.SE = ResourceSE.SE_01;
        // The detail popup gets the whole loaded data object.
        builder.OnClick += () => EndDetailPopupBuildHelper.Create(Dto);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return builder;
    }

    /// <summary>
    /// 選択へ戻るボタンのBuilderを作成する
    /// </summary>
    /// <returns>作成したBuilder</returns>
    private IVFGameObjectBuilder CreateEndSelectButton()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.EndSelectButton;
        builder.Sprite = AchievementAtlas.EndSelectButton;
        builder.SE = ResourceSE.SE_01;
        // Leaves this screen for the select scene.
        builder.OnClick += () => Scene.DoubtTwoEndSelect.Move();
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return builder;
    }

    /// <summary>
    /// 左側に寄せる共通ラベルのビルダーを作成する
    /// </summary>
    /// <param name="param">アチーブメントのパラメーター</param>
    /// <returns>共通ビルダー</returns>
    private VFLabelBuilder CreateLeftCommonLabelBuilder(AchievementParamDto param)
    {
        // A left-aligned label 230 wide at x = -34 that types its text at 30 characters per
        // second.
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = param.NameAndDepth;
        builder.Message = param.Message;
        builder.Width = 230;
        builder.FontSize = param.FontSize;
        builder.FontColor = param.ObjectColor;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ClampContent;
        builder.CharactersPerSecond = 30;
        builder.Position = new VFPosition(-34f, param.PositionY);
        // Only after the typing finishes does the next link get scheduled, and this is the only
        // link type that plays the appear sound when it spawns its successor.
        builder.OnFinished += delegate
        {
            if (param.NextGameObjectBuilder != null)
            {
                // Coroutines run on the scene controller. The next builder is created under the
                // same parent recorded on this builder, so the whole chain stays inside the frame.
                VFSceneManager.SceneController.StartCoroutine(WaitNextAction(param.NextWaitTime, () =>
                {
                    param.NextGameObjectBuilder.Create(builder.Parent);
                    ResourceSE.AchievementAppear.Play();
                }));
            }
        };

        return builder;
    }

    /// <summary>
    /// 右側に寄せる共通ラベルのビルダーを作成する
    /// </summary>
    /// <param name="param">アチーブメントのパラメーター</param>
    /// <returns>共通ビルダー</returns>
    private VFLabelBuilder CreateRightCommonLabelBuilder(AchievementParamDto param)
    {
        // A right-aligned label that grows to its text and shrinks from four times its normal
        // scale. When the shrink ends it either continues the chain or starts the rank animation.
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = param.NameAndDepth;
        builder.Message = param.Message;
        builder.Height = param.FontSize;
        builder.Width = 0;
        builder.FontSize = param.FontSize;
        builder.FontColor = param.ObjectColor;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += delegate (GameObject gameObject)
        {
            // Right-aligns the label near x = 133 using builder.Width as it stands when the
            // setting is applied, divided by two and by the label magnification. With Width still
            // 0, x is exactly 133.
            builder.Position = new VFPosition(133f - builder.Width / 2f / VFSettingManager.Config.LabelMagnification, param.PositionY);
        };
        Vector3 destinationScale = new Vector3(DefaultLabelScale, DefaultLabelScale);
        // The shrink starts at four times the default scale. With a magnification of 2 the default
        // is 0.5, the start is 2.0, and the gap to cover is 1.5.
        float scale = DefaultLabelScale * 4f;
        float gapScale = scale - destinationScale.x;
        bool isFinish = false;
        builder.UpdateScale += () =>
        {
            // After the first arrival the final scale is returned on every later update, and the
            // next-step logic never runs again.
            if (isFinish)
            {
                return destinationScale;
            }

            // The scale drops by the full gap every 0.1 s. With gap 1.5 and 0.016 s frames it
            // drops 0.24 per frame: 2.0 becomes 0.56 after six frames and 0.32 after the seventh,
            // which is below 0.5.
            scale -= gapScale * Time.deltaTime / 0.1f;

            // Overshooting past the target snaps the scale to the exact default, so the label
            // never renders smaller than normal.
            if (scale < destinationScale.x)
            {
                scale = DefaultLabelScale;

                if (param.NextGameObjectBuilder != null)
                {
                    VFSceneManager.SceneController.StartCoroutine(WaitNextAction(param.NextWaitTime, () =>
                    {
                        param.NextGameObjectBuilder.Create(builder.Parent);
                    }));
                }
                else
                {
                    // Reached only by a right label whose next builder is null, which in this
                    // class is only the Motedo total.
                    RankAnimationStart();
                }
                // Setting the flag here keeps the next link or the rank animation from being
                // started a second time.
                isFinish = true;

                return destinationScale;
            }
            else
            {
                return new Vector3(scale, scale);
            }
        };

        return builder;
    }

    /// <summary>
    /// 横線の共通ビルダーを作成する
    /// </summary>
    /// <param name="param">パラメーター</param>
    /// <returns>共通ビルダー</returns>
    private VFGameObjectBuilder CreateCommonLineBuilder(AchievementParamDto param)
    {
        // Filled in by the creation callback below; Update reads it on each frame to grow the
        // line.
        UIBasicSprite uiBasicSprite = null;
        VFGameObjectBuilder builder = new VFGameObjectBuilder(gameObject =>
        {
            uiBasicSprite = gameObject.GetComponent<UIBasicSprite>();
            // The line starts empty; Update then raises fillAmount toward full.
            uiBasicSprite.fillAmount = 0;
        });
        builder.NameAndDepth = param.NameAndDepth;
        builder.Sprite = AchievementAtlas.HorizontalLine;
        // Filled sprites draw only the part given by fillAmount, which lets the 280-wide line
        // appear to be drawn across.
        builder.SpriteType = UIBasicSprite.Type.Filled;
        builder.Width = 280;
        builder.ChangeColor = param.ObjectColor;
        builder.Position = new VFPosition(-3f, param.PositionY);

        float progressRate = 0f;
        float timer = 0f;
        bool isFinish = false;

        builder.Update += delegate
        {
            if (isFinish)
            {
                return;
            }

            timer += Time.deltaTime;
            // The line fills in 0.1 s. For example, after 0.05 s progressRate is 0.5, so half the
            // line is shown.
            progressRate = timer / 0.1f;

            // On the first frame at or past full, the next link is scheduled once, the flag stops
            // further updates, and the rate is clamped to 1 so the sprite is not overfilled.
            if (progressRate >= 1f)
            {
                if (param.NextGameObjectBuilder != null)
                {
                    VFSceneManager.SceneController.StartCoroutine(WaitNextAction(param.NextWaitTime, () =>
                    {
                        param.NextGameObjectBuilder.Create(builder.Parent);
                    }));
                }

                isFinish = true;

                progressRate = 1f;
            }

            uiBasicSprite.fillAmount = progressRate * 1f;
        };

        return builder;
    }

    /// <summary>
    /// 指定時間後に指定アクションを実行する
    /// </summary>
    /// <param name="second">次のアクションに移行するまでの時間</param>
    /// <param name="nextAction">移動後に実行するアクション</param>
    /// <returns>開始時間だけ待機するコルーチン</returns>
    private IEnumerator WaitNextAction(float second, Action nextAction)
    {
        // The action runs only after the wait, and even a zero wait defers it to a later frame
        // instead of running it immediately.
        yield return new WaitForSeconds(second);
        nextAction();
    }
}

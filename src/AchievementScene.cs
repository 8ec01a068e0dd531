/*
 * Builds the achievement result screen once the loaded AchievementDto has been stored. It creates
 * one background panel that holds a background texture and an animation prefab. When the prefab
 * appears, its AchievementAnimationController receives the frame, the buttons, the score plates,
 * the rank image and the optional decoration, and then plays its start animation. When the
 * controller fires its cut-in callback, a chain of labels and lines is built on the frame. Each
 * piece creates the next one after its own short animation and a delay, and the last score invokes
 * RankAnimationStart, which plays the controller's result animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

public class AchievementScene : AbstractVFScene
{
	/// <summary>
	/// Set by the Dao callback; every builder below reads it, so it must be filled before the panel
	/// list is built.
	/// </summary>
	private AchievementDto Dto;
	/// <summary>
	/// Multicast delegate: the prefab callback adds PlayAchievementResult to it, and the chain's
	/// final right-aligned label invokes it.
	/// </summary>
	private Action RankAnimationStart;

	/// <summary>
	/// Captured when the background panel is created; the prefab callback parents most of its
	/// objects to it.
	/// </summary>
	private GameObject Panel;

	/// <summary>
	/// Per-step settings for the label-and-line chain. A null NextGameObjectBuilder ends the chain
	/// at that step, and the line builder ignores FontSize and Message.
	/// </summary>
	private class AchievementParamDto
	{
		public Enum NameAndDepth { get; set; }

		public float PositionY { get; set; }
		public Color ObjectColor { get; set; }
		public IVFGameObjectBuilder NextGameObjectBuilder { get; set; }
		public float NextWaitTime { get; set; }

		public int FontSize { get; set; }
		public IVFMessage Message { get; set; }
	}

	/// <summary>
	/// Members are passed as NameAndDepth to the builders below; the grouping comments mark which
	/// part of the screen uses each one.
	/// </summary>
	private enum Depth
	{
        //Frame
		Background,
		Frame,

        //MenuLine
        PinkLine,
        FirstBlueLine,
        SecondBlueLine,

        //MenuText
        QuestionHeart,
        Decoration,
        RankHeart,

        //Button
        EndDetailButton,
        EndSelectButton,

        //MenuText2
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

        //AnimationCutin
        AnimationCutin,
        DoubtNumber,
        MissBase,
        MissCount,

        CutinMilumeBase,
        CutinMilumeScore,
	}

	/// <summary>
	/// Label scale that cancels the configured label magnification; with a magnification of 2 it is
	/// 0.5.
	/// </summary>
	private static readonly float DefaultLabelScale = 1f / VFSettingManager.Config.LabelMagnification;
	/// <summary>
	/// Objects are created here, far outside the view, before being handed to the animation
	/// controller.
	/// </summary>
	private static readonly VFPosition OutOfDisplayPos = new VFPosition(10000f, 10000f, 0f);

	/// <summary>
	/// Each read returns a new AchievementDao whose callback stores the loaded data in Dto.
	/// </summary>
	protected override IVFDao Dao {
		get {
			return new AchievementDao(dto => {
				this.Dto = dto;
			});
		}
	}

	public override IList<IVFPanelBuilder> PanelList {
		get {
			var builderList = new List<IVFPanelBuilder>();
			builderList.Add(CreateBackgroundPanelBuilder());
			return builderList;
		}
	}

	public override IVFResourceBGM BGM {
		get { return ResourceBGM.BGM08; }
	}

	private IVFPanelBuilder CreateBackgroundPanelBuilder()
	{
		// The tutorial helper is created only at tutorial step TD14, before the panel builder is
		// made.
		if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD14)
		{
			AchievementTutorialHelper.Create();
		}

		// Keeps the created panel object so later builders can use it as their parent.
		var builder = new VFPanelBuilder(gameObject => {
			Panel = gameObject;
		});
		builder.NameAndDepth = PanelDepth.Background;
		builder.Children.Add(CreateBackgroundBuilder());
		builder.Children.Add(CreateAnimationPrefabBuilder());

		return builder;
	}

	private IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Background;
		builder.Texture = AchievementTexture.Background;

		return builder;
	}

	private IVFGameObjectBuilder CreateAnimationPrefabBuilder()
	{
		// Runs once the prefab exists; it creates each cut-in object on Panel and passes it to the
		// controller through the creation callbacks.
		var builder = new VFPrefabBuilder(gameObject => {
			var cutInAnimationController = gameObject.GetComponentInChildren<AchievementAnimationController>();
			CreateFrameBuilder().Create(Panel, frame => {
				cutInAnimationController.PopupBase = frame;
				// The text chain starts only when the controller signals the cut-in, and it is
				// built as a child of the frame.
				cutInAnimationController.CutinCallback += () => {
					CreateDoubtPartLabelBuilder().Create(frame);
				};
			});
			CreateEndDetailButton().Create(Panel, button => {
				cutInAnimationController.EndDetailButton = button;
			});
			CreateEndSelectButton().Create(Panel, button => {
				cutInAnimationController.EndSelectButton = button;
			});
			CreateDoubtNumberBuilder().Create(Panel, number => {
				cutInAnimationController.DoubtNumber = number;
			});
			CreateMissBaseBuilder().Create(Panel, miss => {
				cutInAnimationController.DoubtMiss = miss;
			});
			CreateMilumeBaseBuilder(Dto.DoubtPartScore).Create(Panel, milume => {
				cutInAnimationController.DoubtMilume = milume;
			});

			//早期ボーナスとアプリ普及ボーナスの分
			if (Dto.EarlyClearBonus > 0)
			{
				// The early-clear plate is created only for a positive bonus; the application
				// bonus plate below also requires SubmissionFlag to be false.
				CreateOtherMilumeBaseBuilder(Dto.EarlyClearBonus).Create(Panel, milume => {
					cutInAnimationController.EarlyBonusMilume = milume;
				});
			}
			if(Dto.InsentiveBonus > 0 && !SessionManager.UserStatus.SubmissionFlag)
			{
				CreateOtherMilumeBaseBuilder(Dto.InsentiveBonus).Create(Panel, milume => {
					cutInAnimationController.AppliBonusMilume = milume;
				});
			}

			CreateRankImageBuilder().Create(Panel, rank => {
				cutInAnimationController.Rank = rank;
			});

			//デコレーションスタンプ
			if(Dto.Decoration != null)
			{
				CreateDecorationBuilder().Create(Panel, decoration => {
					cutInAnimationController.Pattern = decoration;
				});
			}

			//チュートリアル14
			if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD14)
			{
				cutInAnimationController.Tutorial += () => AchievementTutorialHelper.SetTutorialNumber(AchievementTutorialHelper.Achievement.TD14Popup1_1);
			}

			// The start animation plays right away; the result animation waits until the chain
			// calls RankAnimationStart.
			cutInAnimationController.PlayAchievementStart();
			RankAnimationStart += () => {
				cutInAnimationController.PlayAchievementResult();
			};
		});
		builder.NameAndDepth = Depth.AnimationCutin;
		builder.Prefab = new AchievementPrefab();

		return builder;
	}

	private IVFGameObjectBuilder CreateRankImageBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.RankHeart;
		builder.Texture = Dto.RankImage;
		builder.Position = OutOfDisplayPos;

		return builder;
	}

	private IVFGameObjectBuilder CreateDecorationBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Decoration;
		builder.Texture = Dto.Decoration;
		builder.Position = OutOfDisplayPos;

		return builder;
	}

	private IVFGameObjectBuilder CreateFrameBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Frame;
		builder.Texture = AchievementTexture.Frame;
		builder.Position = OutOfDisplayPos;

		return builder;
	}

	private IVFGameObjectBuilder CreateDoubtNumberBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.DoubtNumber;
		builder.Texture = Dto.DoubtNumberImage;
		builder.Position = OutOfDisplayPos;

		return builder;
	}

	private IVFGameObjectBuilder CreateMissBaseBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.MissBase;
		builder.Texture = AchievementTexture.Miss;
		builder.Position = OutOfDisplayPos;
		builder.Children.Add(CreateMissCountBuilder());

		return builder;
	}

	private IVFGameObjectBuilder CreateMissCountBuilder()
	{
		// The mistake count sits on the miss plate at local offset (54, 3) and shrinks to fit its
		// 30-wide box.
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.MissCount;
		builder.Message = Dto.Mistake.GetBoldAndFormatNumberMessage();
		builder.FontSize = 40;
		builder.Height = 40;
		builder.Width = 30;
		builder.LocalPosition = new VFPosition(54, 3, 0);
		builder.Alignment = NGUIText.Alignment.Center;
		builder.Overflow = UILabel.Overflow.ShrinkContent;

		return builder;
	}

	private IVFGameObjectBuilder CreateMilumeBaseBuilder(int score)
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.CutinMilumeBase;
		builder.Texture = AchievementTexture.Milume;
		builder.Position = OutOfDisplayPos;
		// The main score plate puts its label at x -220, while the bonus plates use -193.
		builder.Children.Add(CreateMilumeLabelBuilder(score, new VFPosition(-220, 5, 0)));

		return builder;
	}

	//早期ボーナスとアプリ普及ボーナスを作る
	private IVFGameObjectBuilder CreateOtherMilumeBaseBuilder(int score)
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.CutinMilumeBase;
		builder.Texture = AchievementTexture.MilumeOther;
		builder.Position = OutOfDisplayPos;
		builder.Children.Add(CreateMilumeLabelBuilder(score, new VFPosition(-193, 5, 0)));

		return builder;
	}

	private IVFGameObjectBuilder CreateMilumeLabelBuilder(int score, VFPosition localPosition = null)
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.CutinMilumeScore;
		builder.Message = score.GetBoldAndFormatNumberMessage();
		builder.FontSize = 120;
		builder.Height = 120;
		builder.Width = 200;
		builder.FontColor = Color.white;
		// Both callers pass a position, so the off-screen default applies only if a caller omits
		// it.
		builder.LocalPosition = localPosition ?? OutOfDisplayPos;
		builder.Alignment = NGUIText.Alignment.Right;
		builder.Overflow = UILabel.Overflow.ClampContent;

		return builder;
	}

	private IVFGameObjectBuilder CreateDoubtPartLabelBuilder()
	{
		// Heads the chain. Each builder creates its NextGameObjectBuilder in its initializer, so
		// this call builds the whole chain at once and reads all Dto values at that moment: doubt
		// part, early clear, optional application bonus, pink line, milume total, blue lines,
		// motedo total.
		return CreateLeftCommonLabelBuilder(new AchievementParamDto {
			PositionY = 48f,
			ObjectColor = "#e856a7".HexToColor(),
			NextWaitTime = 0.35f,
			NextGameObjectBuilder = CreateDoubtPartScoreBuilder(),
			NameAndDepth = Depth.DoubtPartScoreLabel,
			FontSize = 16,
			Message = Message.DoubtPartMilumeScore,
		});
	}

	private IVFGameObjectBuilder CreateDoubtPartScoreBuilder()
	{
		return CreateRightCommonLabelBuilder(new AchievementParamDto {
			PositionY = 48f,
			ObjectColor = "#e856a7".HexToColor(),
			NextWaitTime = 0.03f,
			NextGameObjectBuilder = CreateEarlyClearLabelBuilder(),
			NameAndDepth = Depth.DoubtPartScore,
			FontSize = 16,
			Message = Dto.DoubtPartScore.GetFormatNumberMessage(),
		});
	}

	private IVFGameObjectBuilder CreateEarlyClearLabelBuilder()
	{
		return CreateLeftCommonLabelBuilder(new AchievementParamDto {
			PositionY = 16f,
			ObjectColor = "#e856a7".HexToColor(),
			NextWaitTime = 0.35f,
			NextGameObjectBuilder = CreateEarlyClearScoreBuilder(),
			NameAndDepth = Depth.EarlyClearBonusLabel,
			FontSize = 16,
			Message = Message.EarlyClearBonus,
		});
	}

	private IVFGameObjectBuilder CreateEarlyClearScoreBuilder()
	{
		return CreateRightCommonLabelBuilder(new AchievementParamDto {
			PositionY = 16f,
			ObjectColor = "#e856a7".HexToColor(),
			NextWaitTime = 0.03f,
			NextGameObjectBuilder = Dto.InsentiveBonus == 0 ? CreatePinkLineBuilder() : CreateInsentiveLabelBuilder(),
			NameAndDepth = Depth.EarlyLabelBonusScore,
			FontSize = 16,
			Message = Dto.EarlyClearBonus.GetFormatNumberMessage(),
		});
	}

	private IVFGameObjectBuilder CreateInsentiveLabelBuilder()
	{
		return CreateLeftCommonLabelBuilder(new AchievementParamDto {
			PositionY = -14f,
			ObjectColor = "#e856a7".HexToColor(),
			NextWaitTime = 0.35f,
			NextGameObjectBuilder = CreateInsentiveScoreBuilder(),
			NameAndDepth = Depth.AppliInsentiveBonusLabel,
			FontSize = 16,
			Message = Message.AppliInsentiveBonus,
		});
	}

	private IVFGameObjectBuilder CreateInsentiveScoreBuilder()
	{
		return CreateRightCommonLabelBuilder(new AchievementParamDto {
			PositionY = -14f,
			ObjectColor = "#e856a7".HexToColor(),
			NextWaitTime = 0f,
			NextGameObjectBuilder = CreatePinkLineBuilder(),
			NameAndDepth = Depth.AppliInsentiveBonusScore,
			FontSize = 16,
			Message = Dto.InsentiveBonus.GetFormatNumberMessage(),
		});
	}

	private IVFGameObjectBuilder CreatePinkLineBuilder()
	{
		return CreateCommonLineBuilder(new AchievementParamDto {
			PositionY = -38f,
			ObjectColor = "#e856a7".HexToColor(),
			NameAndDepth = Depth.PinkLine,
			NextWaitTime = 0.03f,
			NextGameObjectBuilder = CreateDoubtMilumeLabelBuilder(),
		});
	}

	private IVFGameObjectBuilder CreateDoubtMilumeLabelBuilder()
	{
		return CreateLeftCommonLabelBuilder(new AchievementParamDto
		{
			PositionY = -62f,
			ObjectColor = "#e3007e".HexToColor(),
			NextWaitTime = 0.2f,
			NextGameObjectBuilder = CreateMilumeSumScoreBuilder(),
			NameAndDepth = Depth.FirstDoubtMilumeLabel,
			FontSize = 16,
			Message = new VFMessage(string.Format(Message.AchievementDoubtMilume.Message, Dto.DoubtNumberText))
		});
	}

	private IVFGameObjectBuilder CreateMilumeSumScoreBuilder()
	{
		return CreateRightCommonLabelBuilder(new AchievementParamDto
		{
			PositionY = -60f,
			ObjectColor = "#e3007e".HexToColor(),
			NextWaitTime = 0.2f,
			NextGameObjectBuilder = CreateFirstBlueLineBuilder(),
			NameAndDepth = Depth.FirstDoubtMilumeScore,
			FontSize = 24,
			Message = Dto.TotalMilume.GetBoldAndFormatNumberMessage(),
		});
	}

	private IVFGameObjectBuilder CreateFirstBlueLineBuilder()
	{
		var builder = CreateCommonLineBuilder(new AchievementParamDto
		{
			PositionY = -100f,
			ObjectColor = "#2d5576".HexToColor(),
			NextWaitTime = 0f,
			NextGameObjectBuilder = CreateDoubtMotedoLabelBuilder(),
			NameAndDepth = Depth.FirstBlueLine,
		});
		// The second blue line is a child of the first, so both are created together; its null
		// successor only ends its own fill, while the chain continues from the first line.
		builder.Children.Add(CreateSecondBlueLineBuilder());
		return builder;
	}

	private IVFGameObjectBuilder CreateDoubtMotedoLabelBuilder()
	{
		return CreateLeftCommonLabelBuilder(new AchievementParamDto {
			PositionY = -128f,
			ObjectColor = "#2d5576".HexToColor(),
			NextWaitTime = 0.2f,
			NextGameObjectBuilder = CreateMotedoSumScoreBuilder(),
			NameAndDepth = Depth.FirstDoubtMotedoLabel,
			FontSize = 18,
			Message = new VFMessage(string.Format(Message.AchievementDoubtMotedo.Message, Dto.DoubtNumberText))
		});
	}

	private IVFGameObjectBuilder CreateMotedoSumScoreBuilder()
	{
		return CreateRightCommonLabelBuilder(new AchievementParamDto {
			PositionY = -136f,
			ObjectColor = "#2d5576".HexToColor(),
			NextWaitTime = 0f,
			NextGameObjectBuilder = null,
			NameAndDepth = Depth.FirstDoubtMotedoScore,
			FontSize = 24,
			Message = SessionManager.UserStatus.MotedoScore.GetBoldAndFormatNumberMessage(),
		});
	}

	private IVFGameObjectBuilder CreateSecondBlueLineBuilder()
	{
		return CreateCommonLineBuilder(new AchievementParamDto {
			PositionY = -153f,
			ObjectColor = "#2d5576".HexToColor(),
			NextWaitTime = 0f,
			NextGameObjectBuilder = null,
			NameAndDepth = Depth.SecondBlueLine,
		});
	}

	private IVFGameObjectBuilder CreateEndDetailButton()
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.EndDetailButton;
		builder.Sprite = AchievementAtlas.EndDetailButton;
		builder.SE = ResourceSE.SE_01;
		builder.OnClick += () => {
			// Opens the detail popup with the whole loaded Dto.
			EndDetailPopupBuildHelper.Create(Dto);
		};
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		return builder;
	}

	private IVFGameObjectBuilder CreateEndSelectButton()
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.EndSelectButton;
		builder.Sprite = AchievementAtlas.EndSelectButton;
		builder.SE = ResourceSE.SE_01;
		builder.OnClick += () => {
			Scene.EndSelect.Move();
		};
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		return builder;
	}

	/// <summary>
	/// Left labels type out at 30 characters per second at x -30. When typing ends, they wait
	/// NextWaitTime seconds in a coroutine on the scene controller, build the next piece under the
	/// same parent, and play the appear sound.
	/// </summary>
	private VFLabelBuilder CreateLeftCommonLabelBuilder(AchievementParamDto param)
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = param.NameAndDepth;
		builder.Message = param.Message;
		builder.Width = 200;
		builder.FontSize = param.FontSize;
		builder.FontColor = param.ObjectColor;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ClampContent;
		builder.CharactersPerSecond = 30;
		builder.Position = new VFPosition(-30, param.PositionY, 0);
		builder.OnFinished += () => {
			if (param.NextGameObjectBuilder != null)
			{
				VFSceneManager.SceneController.StartCoroutine(WaitNextAction(param.NextWaitTime, () => {
					param.NextGameObjectBuilder.Create(builder.Parent);
					ResourceSE.AchievementAppear.Play();
				}));
			}
		};
		return builder;
	}

	private VFLabelBuilder CreateRightCommonLabelBuilder(AchievementParamDto param)
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = param.NameAndDepth;
		builder.Message = param.Message;
		builder.Height = param.FontSize;
		builder.Width = 0;
		builder.FontSize = param.FontSize;
		builder.FontColor = param.ObjectColor;
		builder.Alignment = NGUIText.Alignment.Right;
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		builder.AddSetting += gameObject => {
			// Places the label from its width. With Width 0 it stays at x 120; with Width 200 and
			// magnification 2 it moves to 120 - 200/2/2 = 70.
			builder.Position = new VFPosition(120 - builder.Width / 2f / VFSettingManager.Config.LabelMagnification, param.PositionY, 0);
		};

		// The scale starts at four times the default and falls by the full gap every 0.1 seconds.
		// With a default of 0.5 it starts at 2 with a gap of 1.5, and at 60 frames per second it
		// drops about 0.25 per frame, reaching 0.5 in about six frames.
		var destinationScale = new Vector3(DefaultLabelScale, DefaultLabelScale);
		var scale = DefaultLabelScale * 4f;
		var gapScale = scale - destinationScale.x;

		var isFinish = false;
		builder.UpdateScale += () => {
			// After the shrink ends, every later call returns the final scale and nothing fires
			// again.
			if(isFinish)
			{
				return destinationScale;
			}
			scale -= gapScale * Time.deltaTime / 0.1f;
			if (scale < destinationScale.x)
			{
				// An overshoot below the target is snapped back to the default scale.
				scale = DefaultLabelScale;
				if(param.NextGameObjectBuilder != null)
				{
					VFSceneManager.SceneController.StartCoroutine(WaitNextAction(param.NextWaitTime, () => {
						param.NextGameObjectBuilder.Create(builder.Parent);
					}));
				}
				else
				{
					// A right-aligned label without a successor triggers the rank result animation
					// instead.
					RankAnimationStart();
				}
				isFinish = true;
				return destinationScale;
			}
			return new Vector3(scale, scale);
		};
		return builder;
	}

	private VFGameObjectBuilder CreateCommonLineBuilder(AchievementParamDto param)
	{
		// Filled in by the creation callback; Update writes the fill amount through it.
		UIBasicSprite sprite = null;
		var builder = new VFGameObjectBuilder(gameObject => {
			sprite = gameObject.GetComponent<UIBasicSprite>();
			// The line starts empty and is drawn by filling the sprite.
			sprite.fillAmount = 0;
		});
		builder.NameAndDepth = param.NameAndDepth;
		builder.Sprite = AchievementAtlas.HorizontalLine;
		builder.SpriteType = UIBasicSprite.Type.Filled;
		builder.ChangeColor = param.ObjectColor;
		builder.Position = new VFPosition(-3, param.PositionY, 0);

		var progressRate = 0f;
		var timer = 0f;
		var isFinish = false;

		builder.Update += () => {
			if (isFinish)
			{
				return;
			}
			timer += Time.deltaTime;
			// The fill reaches 1 after 0.1 seconds; for example, after 0.05 seconds the line is
			// half drawn.
			progressRate = timer / 0.1f;

			if (progressRate >= 1)
			{
				if (param.NextGameObjectBuilder != null)
				{
					VFSceneManager.SceneController.StartCoroutine(WaitNextAction(param.NextWaitTime, () => {
						param.NextGameObjectBuilder.Create(builder.Parent);
					}));
				}
				isFinish = true;
				// Clamped so the final frame never fills past 1.
				progressRate = 1;
			}
			sprite.fillAmount = progressRate * 1f;
		};
		return builder;
	}

	/// <summary>
	/// Waits the given number of seconds, then runs the action; the chain builders use it to delay
	/// each next piece.
	/// </summary>
	private IEnumerator WaitNextAction(float second, Action nextAction)
	{
		yield return new WaitForSeconds(second);
		nextAction();
	}
}

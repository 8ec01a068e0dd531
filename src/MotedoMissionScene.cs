/*
 * Builds the mission screen, which compares the player's current score with the story's hurdle
 * score and shows one of two layouts: uncleared (score labels, gap label, appeal time and shop
 * buttons) or cleared (score labels, challenge button and charm). PanelList puts the scene
 * together from a start-animation panel (only while IsStartAnimationEnd is false), then the
 * header, footer and background. The static flags outlive any one scene instance. The start
 * animation's end callback sets IsStartAnimationEnd and AnimationDestroyFlag, which removes the
 * animation panel and keeps it out of later builds. SceneDestroyFlag drives removal of the
 * background panel. During the TD12 tutorial step the uncleared layout is always used and tutorial
 * hooks are registered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;

// MotedoMissionScene

public class MotedoMissionScene : AbstractVFScene
{
	/// <summary>
	/// Static, so it survives across scene instances; once true, PanelList stops adding the start
	/// animation panel until CreateStartAnimationMaskPanelBuilder runs again.
	/// </summary>
	public static bool IsStartAnimationEnd = false;
	/// <summary>
	/// Read by the animation panel's IsDestroy callback and set true when the start animation
	/// finishes.
	/// </summary>
	public static bool AnimationDestroyFlag = false;
	/// <summary>
	/// Read by the background panel's IsDestroy callback; Init and that panel's AfterDestroy both
	/// reset it to false.
	/// </summary>
	public static bool SceneDestroyFlag = false;
	
	/// <summary>
	/// These values are passed as NameAndDepth to the child builders created in this class.
	/// </summary>
	private enum Depth
	{
		Background,
		CurrentMotedoScoreLabel,
		RequiredMotedoScoreLabel,
		DiffMotedoScoreLabel,
		ChallengeButton,
		Charm,
		BirgainCornerButton,
		AppealTimeButton,
		MotedoShopButton,
		AnimationPrefab,
		AnimationMask
	}
	
	public MotedoMissionScene()
	{
	}

	public override IVFResourceBGM BGM
	{
		get
		{
			return ResourceBGM.BGM01;
		}
	}
	
	/// <summary>
	/// A new list is built on each read, and IsStartAnimationEnd is checked at that moment.
	/// </summary>
	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			var list = new List<IVFPanelBuilder>();
			
			// ボタン反応を遅らせないために、開始アニメーションは出来る限り早めに作る為にヘッダ・フッター・背景より先に作る
			if (!IsStartAnimationEnd)
			{
				// Building this panel also resets both animation flags to false.
				list.Add(CreateStartAnimationMaskPanelBuilder());
			}
			list.Add(HeaderBuildHelper.CreateStoryHeaderPanel()); // ヘッダ
			list.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.MotedoMissionSceneState)); // フッタ
			list.Add(CreateBackgroundPanel());
			
			return list;
		}
	}
	
	public override void Init()
	{
		// Cleared on entry so that a true value left over from earlier does not mark the new
		// background panel for destruction.
		SceneDestroyFlag = false;
		
		if (SessionManager.Story.IsFromBetweenStory)
		{
			SessionManager.Story.IsFromBetweenStory = false;
		}
	}
	
	// 背景
	private IVFPanelBuilder CreateBackgroundPanel()
	{
		// The tutorial helper is created before the children are built, so it already exists when
		// CreateAppealTimeButtonBuilder registers its click action with it.
		if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
		{
			MotedoMissionTutorialHelper.Create();
		}
		
		var builder = new VFPanelBuilder
		{
			// 背景からモテ度ミッション画像追加対応
			NameAndDepth = PanelDepth.Background,
			Children = { CreateMotedoMissionBuilder() },
		};
		
		//連続表示用（他シーンに遷移したら削除）
		builder.IsDestroy += () => SceneDestroyFlag;
		//連続表示用（他シーンに遷移したら削除）
		builder.AfterDestroy += () =>
		{
			SceneDestroyFlag = false;
		};
		
		return builder;
	}
	
	// モテ度ミッション画像
	private IVFGameObjectBuilder CreateMotedoMissionBuilder()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Height = (int)ScreenUtil.DisplayHeight,
			Width = (int)ScreenUtil.DisplayWidth,
			Position = new VFPosition(0f, 0f, 0f),
			Children =
			{
				CreateBirgainCornerButtonBuilder(), // お得なコーナーボタン
			},
		};

		// In the TD12 tutorial step the uncleared layout is used whatever the scores are.
		if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
		{
			UnClearPartSetting(builder); // クリアしていない時
		}
		else
		{
			// Equal counts as cleared: with a hurdle of 500, a score of 500 gives the cleared
			// layout and 499 gives the uncleared one.
			if (SessionManager.Story.HurdleMotedoScore > SessionManager.UserStatus.MotedoScore)
			{
				UnClearPartSetting(builder); // クリアしていない時
			}
			else
			{
				ClearPartsSetting(builder); // クリアした時
			}
		}
		return builder;
	}
	
	// クリアしていない時の処理
	private void UnClearPartSetting(VFGameObjectBuilder builder)
	{
		// The label positions differ from the cleared layout because each background sprite has
		// its own arrangement.
		builder.Sprite = MotedoMissionAtlas.BgUnClear;
		builder.Children.Add(CreateCurrentMotedoScoreLabelBuilder(new VFPosition(117, 85, 0)));			// 現在のモテ度
		builder.Children.Add(CreateRequiredMotedoScoreLabelBuilder(new VFPosition(-121, 85, 0)));			// ハードル
		builder.Children.Add(CreateDiffMotedoScoreLabelBuilder(new VFPosition(-51, 31, 0)));				// ハードルと現在の差
		builder.Children.Add(CreateAppealTimeButtonBuilder());																// アピールタイムボタン
		builder.Children.Add(CreateMotedoShopButtonBuilder());																// モテ度ショップボタン
	}
	
	// クリアした時の処理
	private void ClearPartsSetting(VFGameObjectBuilder builder)
	{
		builder.Sprite = MotedoMissionAtlas.BgClear;
		builder.Children.Add(CreateCurrentMotedoScoreLabelBuilder(new VFPosition(107, 45, 0)));			// 現在のモテ度
		builder.Children.Add(CreateRequiredMotedoScoreLabelBuilder(new VFPosition(-111, 45, 0)));			// ハードル
		builder.Children.Add(CreateChallengeButtonBuilder());																// チャレンジ！ボタン
		builder.Children.Add(CreateCharmBuilder());																			// モテコ
	}
	
	// モテコの作成 */
	private IVFGameObjectBuilder CreateCharmBuilder()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Charm,
			Sprite = MotedoMissionAtlas.Charm,
			Position = new VFPosition(124, -88, 0),
		};
		
		return builder;
	}
	
	// 必要とされるモテ度ラベル
	private IVFGameObjectBuilder CreateRequiredMotedoScoreLabelBuilder(VFPosition position)
	{
		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.RequiredMotedoScoreLabel,
			Message = new VFMessage(StringUtil.FormatNumber(SessionManager.Story.HurdleMotedoScore)),
			Position = position,
			Font = ResourceFont.MainFont,
			FontSize = 24,
			FontColor = Color.gray,
			Width = 285,
			Height = 100,
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 1,
			Overflow = UILabel.Overflow.ShrinkContent,
		};

		return builder;
	}
	
	// 現在のモテ度ラベル
	private IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder(VFPosition position)
	{
		// Captured by the UpdateText closure as the value last shown.
		int currentMotedoScore = SessionManager.UserStatus.MotedoScore;
		
		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.CurrentMotedoScoreLabel,
			Message = new VFMessage(StringUtil.FormatNumber(currentMotedoScore)),
			Position = position,
			Font = ResourceFont.MainFont,
			FontSize = 24,
			FontColor = Color.magenta,
			Width = 285,
			Height = 100,
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 1,
			Overflow = UILabel.Overflow.ShrinkContent,
		};
		// Returns null while the score is unchanged, otherwise caches the new score and returns
		// fresh text; e.g. cached 300 and score now 350 gives formatted 350, and later calls
		// return null until the score moves again.
		builder.UpdateText += () =>
		{
			if (currentMotedoScore == SessionManager.UserStatus.MotedoScore) return null;
			
			currentMotedoScore = SessionManager.UserStatus.MotedoScore;
			return new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
		};
		
		return builder;
	}
	
	// ハードルと現在の差から必要なモテ度ラベル
	private IVFGameObjectBuilder CreateDiffMotedoScoreLabelBuilder(VFPosition position)
	{
		// Negative gaps are clamped to zero: hurdle 500 and score 620 gives -120, shown as 0.
		int diffMotedoScore = SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.MotedoScore;
		if (diffMotedoScore < 0) diffMotedoScore = 0;
		
		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.DiffMotedoScoreLabel,
			Message = new VFMessage(StringUtil.FormatNumber(diffMotedoScore)),
			Position = position,
			Font = ResourceFont.MainFont,
			FontSize = 24,
			FontColor = Color.magenta,
			Width = 220,
			Height = 100,
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 1,
			Overflow = UILabel.Overflow.ShrinkContent,
		};
		builder.UpdateText += () =>
		{
			// Compares the cached value with the raw, unclamped difference and returns null only
			// when they match; otherwise it recomputes, clamps and returns new text.
			if (diffMotedoScore == SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.MotedoScore) return null;
			
			diffMotedoScore = SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.MotedoScore;
			if (diffMotedoScore < 0) diffMotedoScore = 0;
			return new VFMessage(StringUtil.FormatNumber(diffMotedoScore));
		};
		return builder;
	}
	
	// チャレンジ！ボタン
	private IVFGameObjectBuilder CreateChallengeButtonBuilder()
	{
		var builder = new VFButtonBuilder
		{
			NameAndDepth = Depth.ChallengeButton,
			Sprite = MotedoMissionAtlas.Challenge,
			Position = new VFPosition(0, -85, 0),
			Hover = Color.white,
			Pressed = Color.white,
			Normal = Color.white,
			SE = ResourceSE.SE_01,
		};
		// 押した時の大きくなる処理
		builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
		// クリアアニメーション開始
		builder.OnClick += () =>
		{
			MotedoMissionBuildHelper.ClearAnimation();
		};
		
		return builder;
	}
	
	// お得なコーナーボタン
	private IVFGameObjectBuilder CreateBirgainCornerButtonBuilder()
	{
		var builder = new VFButtonBuilder
		{
			NameAndDepth = Depth.BirgainCornerButton,
			Position = new VFPosition(2, -259, 0),
		};
		
		// The incentive texture and bargain-corner link are used only when SubmissionFlag is false
		// and IncentiveOpenFlag is true; otherwise no click handler is attached and the texture
		// follows the same clear test as the background.
		if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
		{
			builder.Texture = new DlTexture("button_motedomission_link_incentive.png");
			builder.OnClick += () =>
			{
				new ShopBuildHelper().CreateBirgainCorner(false);
			};
		}
		else
		{
			builder.Hover = Color.white;
			builder.Pressed = Color.white;
			builder.Normal = Color.white;
			if (SessionManager.Story.HurdleMotedoScore > SessionManager.UserStatus.MotedoScore)
			{
				builder.Texture = MotedoMissionTexture.UnclearIncentiveOff;
			}
			else
			{
				builder.Texture = MotedoMissionTexture.ClearIncentiveOff;
			}
		}

		// Depends on the integer order of the RegStep enum: the button is enabled only from
		// OPEN_MOTEDO_SHOP_BARGAIN_CORNER onward.
		builder.IsEnabled = () => (int)SessionManager.UserStatus.RegStep >= (int)UStatusRegStep.OPEN_MOTEDO_SHOP_BARGAIN_CORNER;

		return builder;
	}
	
	// アピールタイムボタン
	private IVFGameObjectBuilder CreateAppealTimeButtonBuilder()
	{
		var builder = new VFButtonBuilder
		{
			NameAndDepth = Depth.AppealTimeButton,
			Sprite = MotedoMissionAtlas.AppealTime,
			Position = new VFPosition(-121, -79, 0),
			Hover = Color.white,
			Pressed = Color.white,
			Normal = Color.white,
			SE = ResourceSE.SE_01,
		};
		// 押した時の大きくなる処理
		builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
		// アピールタイムへ移動 */
		builder.OnClick += () =>
		{
			// The scene move is requested first, then the tutorial is told to wait for the move
			// trigger.
			Scene.AppealTime.Move();
			if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
			{
				MotedoMissionTutorialHelper.SetTutorialNumber(MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTriggerMoveScene);
			}
		};
		
		if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
		{
			// Registered after the click handler above is attached, so the tutorial receives the
			// delegate that includes it.
			MotedoMissionTutorialHelper.SetOnClickAction(MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow1, builder.OnClick);
		}
		
		return builder;
	}
	
	// モテ度ショップボタン
	private IVFGameObjectBuilder CreateMotedoShopButtonBuilder()
	{
		var builder = new VFButtonBuilder
		{
			NameAndDepth = Depth.MotedoShopButton,
			Sprite = MotedoMissionAtlas.MotedoShop,
			Position = new VFPosition(130, -68, 0),
			Hover = Color.white,
			Pressed = Color.white,
			Normal = Color.white,
			SE = ResourceSE.SE_01,
		};

		// 押した時の大きくなる処理
		builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);

		// モテ度ショップ画面作成 */
		builder.OnClick += () =>
		{
			var shopBuildHelper = new ShopBuildHelper();
			// Resets the event-tab selection before opening the shop, so the shop does not start
			// on the event tab.
			SessionManager.Shop.IsEventMotedoTabSelect = false;
			shopBuildHelper.CreateMotedoShop(false);
		};
		return builder;
	}

	// 開始アニメーション用マスクパネル作成
	private IVFPanelBuilder CreateStartAnimationMaskPanelBuilder()
	{
		// Reset here so that the panel built in this pass is not destroyed straight away by a flag
		// left true from an earlier animation.
		IsStartAnimationEnd = false;
		AnimationDestroyFlag = false;
		
		var builder = new VFPanelBuilder
		{
			 NameAndDepth = PanelDepth.AnimationBehindHeaderAndFooter,
			 Position = new VFPosition(0, 0, 0),
			 Children =
				{
					CreateStartPrefabBuilder(),
					(IVFGameObjectBuilder)CreateAnimationMaskPanel(),
				},
		};
		
		// The panel stays until the animation end callback sets the flag.
		builder.IsDestroy += () => AnimationDestroyFlag;
		
		return builder;
	}
	
	// 開始アニメーション用プレハブ作成
	private IVFGameObjectBuilder CreateStartPrefabBuilder()
	{
		var builder = new VFPrefabBuilder(gameObject =>
		{
			// アニメーション終了時の処理
			var animationController = gameObject.GetComponentInChildren<VFAnimationController>();
			// Marks the start animation as finished for both PanelList and this panel's IsDestroy,
			// and in TD12 moves the tutorial to its first popup.
			animationController.OnAnimationEnd += () =>
			{
				IsStartAnimationEnd = true;
				AnimationDestroyFlag = true;
				Debug.Log("MotedoMission CreateStartPrefabBuilder RegStep : " + SessionManager.UserStatus.RegStep);
					if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
					{
						MotedoMissionTutorialHelper.SetTutorialNumber(MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Popup1);
					}
			};
			
			var animation = gameObject.GetComponentInChildren<Animation>();
			// The animation is started through the scene controller's StartCoroutine, so it plays
			// after a short delay rather than inside this setup callback.
			VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
		})
		{
			Prefab = new MotedoMissionStartPrefab(),
			NameAndDepth = Depth.AnimationPrefab,
			UpdateScale = () => { return Vector3.one; }
		};
		
		return builder;
	}
	
	// アニメーション時マスク
	private IVFPanelBuilder CreateAnimationMaskPanel()
	{
		// Wraps the full-screen mask object in a panel at the EffectMask depth.
		var builder = new VFPanelBuilder
		{
			 NameAndDepth = PanelDepth.EffectMask,
			 Position = new VFPosition(0, 0, 0),
			 Children =
				{
					CreateAnimationMaskBuilder(),
				},
		};
		
		return builder;
	}
	
	private IVFGameObjectBuilder CreateAnimationMaskBuilder()
	{
		// Sized to the whole display; no sprite or click handler is set here.
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.AnimationMask,
			Height = (int)ScreenUtil.DisplayHeight,
			Width = (int)ScreenUtil.DisplayWidth,
		};
		
		return builder;
	}

	private static IEnumerator AnimationCoroutine(Animation animation)
	{
		// Waits 0.05 seconds, then plays the Animation's default clip by its name.
		yield return new WaitForSeconds(0.05f);
		animation.Play(animation.clip.name);
	}
}

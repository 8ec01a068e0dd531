/*
 * Builds the appeal-time top screen as a tree of VF builders. One panel holds a display-sized
 * background, and its children are the character with a speech bubble, the start button with its
 * stamina icons, two score frames, a coin shop button, an explanation button and, in fever time, a
 * banner. Layout and fixed text are chosen once, at build time, from SessionManager flags such as
 * MissionFlag and FeverStartFlag. Update delegates re-read stamina and score whenever they are
 * called. Two static flags are shared: IsDestroy is returned by the panel's IsDestroy hook, and
 * IsShrink links a start-button click to the stamina icon's shrink, which ends in
 * AfterShrinkFinished calling the scene's Move. Create resets both flags before requesting appeal
 * info, and the panel's AfterDestroy resets them again.
 */
using System;
using System.Collections.Generic;
using LANNEZO;
using UnityEngine;
using LANNEZO.Core;

public class DoubtTwoAppealTimeTopBuildHelper
{
	/// <summary>
	/// Each widget takes one of these as NameAndDepth. Button, Frame and Label are shared by
	/// several widgets, so those widgets do not get distinct values.
	/// </summary>
	private enum Depth{
		Background,
		DoubtynaObjects,
		CommentObjects,
		Base,
		Frame,
		OffIcon,
		OnIcon,
		StaminaCountBase,
		Button,
		FeverIconBadgeOn,
		FeverIconBadgeOff,
		Label,
		FeverBanner
	}
	/// <summary>
	/// Public so other code can set it. It is returned by the panel's IsDestroy hook and is cleared
	/// by Create and by AfterDestroy.
	/// </summary>
	public static Boolean IsDestroy { get; set; }
	/// <summary>
	/// Set by a successful start-button press and cleared by AfterShrinkFinished. While it is true,
	/// the on-icon whose index equals the current Stamina shrinks on each scale update.
	/// </summary>
	private static Boolean IsShrink { get; set; }
	
	/// <summary>
	/// Call before building the panel so that flags left over from an earlier panel do not carry
	/// into the new one.
	/// </summary>
	public static void Create()
	{
		IsDestroy = false;
		IsShrink = false;
		DoubtTwoAppealTimeHelper.GetAppealInfo(true);
	}
	
	#region Panel
	
	public static IVFPanelBuilder CreateAppealTimeTopPanel()
	{
		VFPanelBuilder vVFPanelBuilderAppealTimeTopPanel = new VFPanelBuilder{
			NameAndDepth = PanelDepth.AppealTimeTop,
		};
		vVFPanelBuilderAppealTimeTopPanel.Children.Add(CreateAppealTimeTopBuilder());
		// The lambda reads the static flag each time it is invoked, so a later change to IsDestroy
		// is seen rather than the value at build time.
		vVFPanelBuilderAppealTimeTopPanel.IsDestroy += () => {return IsDestroy;};
		// Clearing both flags after teardown leaves them in their default state for the next
		// panel, even if Create is not called again.
		vVFPanelBuilderAppealTimeTopPanel.AfterDestroy += () => {
			IsDestroy = false;
			IsShrink = false;
		};
		return vVFPanelBuilderAppealTimeTopPanel;
	}
	
	private static IVFGameObjectBuilder CreateAppealTimeTopBuilder()
	{
		// The background is sized to the display so it fills the screen, and every other widget on
		// this screen hangs below it.
		VFGameObjectBuilder vVFGameObjectBuilderAppealTimeTop = new VFGameObjectBuilder{
			NameAndDepth = Depth.Background,
			Texture = DoubtTwoAppealTimeTexture.TopBackground,
			Height = (Int32)ScreenUtil.DisplayHeight,
			Width = (Int32)ScreenUtil.DisplayWidth,
			LocalPosition = new VFPosition(VFPositionType.Center),
		};
		vVFGameObjectBuilderAppealTimeTop.Children.Add(CreateDoubtynaBodyBuilder());//ドウティナ
		vVFGameObjectBuilderAppealTimeTop.Children.Add(CreateStartButtonBaseBuilder());//旗
		vVFGameObjectBuilderAppealTimeTop.Children.Add(CreateCurrentMotedoScoreFrameBuilder());//真心スコア
		vVFGameObjectBuilderAppealTimeTop.Children.Add(CreateGapToGoalMotedoScoreFrameBuilder());// バー的なの
		vVFGameObjectBuilderAppealTimeTop.Children.Add(CreateCoinShopButtonBuilder());//コイン君
		vVFGameObjectBuilderAppealTimeTop.Children.Add(CreateExplanationButtonBuilder());//右の？
		// FeverStartFlag is read only here, at build time, so a change while the panel is open
		// neither adds nor removes the banner.
		if(SessionManager.DoubtTwoAppealTime.FeverStartFlag)
		{
			vVFGameObjectBuilderAppealTimeTop.Children.Add(CreateFeverBannerAreaBuilder());
		}
		return vVFGameObjectBuilderAppealTimeTop;
	}
	
	#region Doubtyna
	
	private static IVFGameObjectBuilder CreateDoubtynaBodyBuilder()
	{
		VFGameObjectBuilder vVFGameObjectBuilderDoubtynaBody = new VFGameObjectBuilder{
			NameAndDepth = Depth.DoubtynaObjects,
			Texture = DoubtTwoAppealTimeTexture.DoubtynaIcon,
			Position = new VFPosition(-132,200),
		};
		// Exactly one bubble is attached: either the fever bubble with its two labels or the plain
		// comment texture.
		if(SessionManager.DoubtTwoAppealTime.FeverStartFlag)
		{
			vVFGameObjectBuilderDoubtynaBody.Children.Add(CreateDoubtynaFeverCommentBuilder());//どぅてぃな吹き出し
		}
		else
		{
			vVFGameObjectBuilderDoubtynaBody.Children.Add(CreateDoubtynaUsualCommentBuilder());//ドウティナ吹き出し
		}
		return vVFGameObjectBuilderDoubtynaBody;
	}
	
	private static IVFGameObjectBuilder CreateDoubtynaUsualCommentBuilder()
	{
		VFGameObjectBuilder vVFGameObjectBuilderDoubtynaComment = new VFGameObjectBuilder{
			NameAndDepth = Depth.CommentObjects,
			Texture = DoubtTwoAppealTimeTexture.DoubtynaComment,
			Position = new VFPosition(50,193),
		};
		return vVFGameObjectBuilderDoubtynaComment;
	}
	
	private static IVFGameObjectBuilder CreateDoubtynaFeverCommentBuilder()
	{
		VFGameObjectBuilder vVFGameObjectBuilderDoubtynaComment = new VFGameObjectBuilder{
			NameAndDepth = Depth.CommentObjects,
			Texture = DoubtTwoAppealTimeTexture.RandomCommentBase,
			Position = new VFPosition(55,193),
		};
		vVFGameObjectBuilderDoubtynaComment.Children.Add(CreateFeverCommentLabelTopBuilder());//ラベル用
		vVFGameObjectBuilderDoubtynaComment.Children.Add(CreateFeverCommentLabelBottomBuilder());//ラベル用
		return vVFGameObjectBuilderDoubtynaComment;
	}
	
	static IVFGameObjectBuilder CreateFeverCommentLabelTopBuilder()
	{
		// The text is taken from FeverEndDate once, and with no UpdateText it stays fixed while
		// the panel is open.
		VFLabelBuilder vVFLabelBuilderText = new VFLabelBuilder {
			NameAndDepth = Depth.Label,
			Message = new VFMessage(SessionManager.DoubtTwoAppealTime.FeverEndDate),
			Font = ResourceFont.MainFont,
			FontSize = 16,
			Height = 40,
			Width = 250,
			Alignment = NGUIText.Alignment.Left,
			MaxLine = 1,
			FontColor = Color.black,
			LocalPosition = new VFPosition(0,18),
		};
		return vVFLabelBuilderText;
	}
	
	static IVFGameObjectBuilder CreateFeverCommentLabelBottomBuilder()
	{
		// It holds the same build-time-only text as the top label, but with MaxLine 2 and twice
		// the height so FeverText can wrap.
		VFLabelBuilder vVFLabelBuilderText = new VFLabelBuilder {
			NameAndDepth = Depth.Label,
			Message = new VFMessage(SessionManager.DoubtTwoAppealTime.FeverText),
			Font = ResourceFont.MainFont,
			FontSize = 16,
			Height = 80,
			Width = 250,
			Alignment = NGUIText.Alignment.Left,
			MaxLine = 2,
			FontColor = Color.black,
			LocalPosition = new VFPosition(0,-13),
		};
		return vVFLabelBuilderText;
	}
	
	#endregion
	
	#region StartButton
	
	private static IVFGameObjectBuilder CreateStartButtonBaseBuilder()
	{
		VFGameObjectBuilder vVFGameObjectBuilderStartButtonBase = new VFGameObjectBuilder{
			NameAndDepth = Depth.Base,
			Texture = DoubtTwoAppealTimeTexture.StartButtonBase,
		};
		// In mission mode the base sits 17 lower (-55 instead of -38). The current-score frame and
		// the coin shop also change position in that mode.
		if(SessionManager.DoubtTwoAppealTime.MissionFlag)
		{
			vVFGameObjectBuilderStartButtonBase.Position = new VFPosition(0,-55);//ボタン本体の下地
		}
		else
		{
			vVFGameObjectBuilderStartButtonBase.Position = new VFPosition(0,-38);//ボタン本体の下地
		}
		vVFGameObjectBuilderStartButtonBase.Children.Add(CreateStartButtonBuilder());//ボタン本体
		vVFGameObjectBuilderStartButtonBase.Children.Add(CreateButtonKiraBuilder());//キラキラ
		vVFGameObjectBuilderStartButtonBase.Children.AddRange(CreateOffIconsBuilderList());//スタミナオフ
		// The counter frame is built only if free stamina exists at build time. After that its
		// label shows a blank once the count reaches zero.
		if(SessionManager.UserStatus.FreeStamina > 0)
		{
			vVFGameObjectBuilderStartButtonBase.Children.Add(CreateFreeStaminaCountFrameBuilder());
		}
		return vVFGameObjectBuilderStartButtonBase;
	}
	
	private static IVFGameObjectBuilder CreateStartButtonBuilder()
	{
		VFButtonBuilder vVFButtonBuilderStartButton = new VFButtonBuilder{
			NameAndDepth = Depth.Button,
			Texture = DoubtTwoAppealTimeTexture.StartButton,
			LocalPosition = new VFPosition(3,15),//ボタン本体//本当は14.5y
			SE = ResourceSE.SE_01,
			AddSetting = delegate(GameObject gameObject){ButtonUtility.PressedScaleUpEffect(gameObject);},
			OnClick = delegate {
				// All three branches run before the tutorial check at the end, so the TD12 step
				// advances whether or not the appeal starts.
				if(DoubtTwoAppealTimeHelper.CheckStaminaEnough())
				{
					// Setting IsShrink starts shrinking the on-icon whose index equals Stamina.
					// That icon's scale update passes AfterShrinkFinished to the shrink helper.
					IsShrink = true;
					//コインでスタミナ回復分を補った時はすぐにMoveアニメを再生する
					if(SessionManager.UserStatus.Stamina == 0)
					{
						// When Stamina is 0, no on-icon matches because indices start at 1, so no
						// shrink would ever finish. One free stamina is spent instead and Move
						// starts at once. For example, with Stamina 0 and FreeStamina 2,
						// FreeStamina becomes 1 and AfterShrinkFinished runs now.
						SessionManager.UserStatus.FreeStamina -= 1;
						AfterShrinkFinished();
					}
				}
				else if(DoubtTwoAppealTimeHelper.CheckCoinEnough())
				{
					// Reached only when stamina is not enough. The coin check decides which of the
					// two shortage popups opens.
					DoubtTwoAppealTimePopupBuildHelper.CreateStaminaShortagePopup();
				}
				else
				{
					DoubtTwoAppealTimePopupBuildHelper.CreateStaminaAndCoinShortagePopup();
				}
				//モテ道MT01 終わり
				if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
				{
					MotedoMissionTutorialHelper.SetTutorialNumber(MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTriggerAppealStart);
				}
			},
		};
		if(SessionManager.DoubtTwoAppealTime.FeverStartFlag)
		{
			vVFButtonBuilderStartButton.Children.Add(DoubtTwoAppealTimeHelper.CreateFeverIconBadgeOn(Depth.FeverIconBadgeOn,new VFPosition(-103,39)));
			vVFButtonBuilderStartButton.Children.Add(DoubtTwoAppealTimeHelper.CreateFeverIconBadgeOff(Depth.FeverIconBadgeOff,new VFPosition(-103,39)));
		}
		// This runs while the button is being built, not on click. In step TD12 the tutorial
		// receives this same OnClick delegate, and the explanation popup is requested straight
		// away.
		if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
		{
			MotedoMissionTutorialHelper.SetOnClickAction(MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow2,vVFButtonBuilderStartButton.OnClick);
			//モテ道MT02 始め
			DoubtTwoAppealTimePopupBuildHelper.CreateExplanationPopup();
		}
		return vVFButtonBuilderStartButton;
	}
	
	private static IVFGameObjectBuilder CreateButtonKiraBuilder()
	{
		// It uses the same local offset as the start button so the effect lines up with it.
		VFPrefabBuilder vVFPrefabBuilderButtonKira = new VFPrefabBuilder{
			Name = "AppealTimeStartButtonEffect",
			Prefab = new AppealTimeStartButtonEffectPrefab(),
			LocalPosition = new VFPosition(3,15),//ボタン本体//本当は14.5y
		};
		return vVFPrefabBuilderButtonKira;
	}
	
	private static IList<IVFGameObjectBuilder> CreateOffIconsBuilderList()
	{
		List<IVFGameObjectBuilder> vListVFGameObjectBuilderOffIcon = new List<IVFGameObjectBuilder>();
		// One off-icon is made per stamina slot, with indices 1 to MaxStamina. If MaxStamina is 0
		// or less, the list is empty.
		for(int i = 1; i <= SessionManager.DoubtTwoAppealTime.MaxStamina; i++)
		{
			vListVFGameObjectBuilderOffIcon.Add(CreateOffIconBuilder(i));
		}
		return vListVFGameObjectBuilderOffIcon;
	}
	
	private static IVFGameObjectBuilder CreateOffIconBuilder(Int32 index)
	{
		Single vSingleIconWidth = 32;
		Single vSingleMargin = 7;
		Single vSingleIconPlusMarginWidth = vSingleIconWidth + vSingleMargin;
		// The row is MaxStamina icons wide plus one margin between each pair of neighbours.
		Single vSingleIconAllWidth = vSingleIconWidth * SessionManager.DoubtTwoAppealTime.MaxStamina + vSingleMargin * (SessionManager.DoubtTwoAppealTime.MaxStamina - 1);
		// The first icon's centre is half the row width left of centre, plus half an icon, plus 4.
		// For example, with MaxStamina 5 the row is 32*5+7*4=188 wide, so the first x is
		// -94+16+4=-74. Each later icon adds 39, putting icon 5 at 82.
		Single vSingleIconAreaOffsetX = - (vSingleIconAllWidth / 2) + (vSingleIconWidth / 2) + 4;
		Single vSingleIconAreaOffsetY = -43;
		VFGameObjectBuilder vVFGameObjectBuilderOffIcon = new VFGameObjectBuilder{
			NameAndDepth = Depth.OffIcon,
			Texture = DoubtTwoAppealTimeTexture.StaminaOffIcon,
			LocalPosition = new VFPosition(vSingleIconAreaOffsetX + vSingleIconPlusMarginWidth * (index - 1), vSingleIconAreaOffsetY),
		};
		// The on-icon is a child of its off-icon at offset 0,0, so it covers that slot whenever
		// its alpha is 1.
		vVFGameObjectBuilderOffIcon.Children.Add(CreateStaminaOnIconBuilder(index));//オン
		return vVFGameObjectBuilderOffIcon;
	}
	
	private static IVFGameObjectBuilder CreateStaminaOnIconBuilder(Int32 iconIndex)
	{
		// The closure keeps this scale between updates, so each shrink step starts from the
		// previous step's result.
		Vector3 vVector3Scale = Vector3.one;
		VFGameObjectBuilder vVFGameObjectBuilderOnIcon = new VFGameObjectBuilder{
			NameAndDepth = Depth.OnIcon,
			Texture = DoubtTwoAppealTimeTexture.StaminaOnIcon,
			LocalScale = vVector3Scale,
			LocalPosition = new VFPosition(0, 0),
		};
		// Icon i is lit while Stamina is at least i. For example, Stamina 3 of 5 lights icons 1 to
		// 3 and hides 4 and 5.
		vVFGameObjectBuilderOnIcon.UpdateAlpha += delegate {return SessionManager.UserStatus.Stamina < iconIndex ? 0f : 1f;};
		vVFGameObjectBuilderOnIcon.UpdateScale += delegate {
			// Only the rightmost lit icon, the one for the stamina being spent, shrinks. Every
			// other icon returns its stored scale unchanged.
			if(SessionManager.UserStatus.Stamina == iconIndex && IsShrink)
			{
				vVector3Scale =  DoubtTwoAppealTimeHelper.ShrinkStaminaOnIcon(vVector3Scale,AfterShrinkFinished);
			}
			return vVector3Scale;
		};
		return vVFGameObjectBuilderOnIcon;
	}
	
	/// <summary>
	/// Both start paths end here: after the shrink helper finishes, or straight from the click when
	/// Stamina was 0.
	/// </summary>
	static void AfterShrinkFinished()
	{
		// IsShrink is cleared first so that no later scale update keeps shrinking the icon once
		// Move has been requested.
		IsShrink = false;
		SessionManager.DoubtTwoAppealTime.IsStartAnimation = true;
		Scene.DoubtTwoAppealTime.Move();
	}
	
	#endregion
	
	private static IVFGameObjectBuilder CreateCurrentMotedoScoreFrameBuilder()
	{
		VFGameObjectBuilder vVFGameObjectBuilderCurrentMotedoScoreFrameBuilder = new VFGameObjectBuilder{
			NameAndDepth = Depth.Frame,
			Texture = DoubtTwoAppealTimeTexture.TopCurrentMotedoScoreFrame,
		};
		// ミッションだと12上がるな
		if(SessionManager.DoubtTwoAppealTime.MissionFlag)
		{
			vVFGameObjectBuilderCurrentMotedoScoreFrameBuilder.Position = new VFPosition(-2,92);
		}
		else
		{
			vVFGameObjectBuilderCurrentMotedoScoreFrameBuilder.Position = new VFPosition(-2,80);
		}
		vVFGameObjectBuilderCurrentMotedoScoreFrameBuilder.Children.Add(CreateCurrentMotedoScoreLabelBuilder());
		return vVFGameObjectBuilderCurrentMotedoScoreFrameBuilder;
	}
	
	private static IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder()
	{
		// The shown score is cached here. UpdateText compares against it and returns null until
		// MotedoScore changes, then caches the new score and returns a fresh message.
		Int32 vInt32NowMotedoScore = SessionManager.UserStatus.MotedoScore;
		VFLabelBuilder vVFLabelBuilderArea1MotedoScoreText = new VFLabelBuilder {
			NameAndDepth = Depth.Label,
			Message = new VFMessage(StringUtil.FormatNumber(vInt32NowMotedoScore)),
			Font = ResourceFont.MainFont,
			FontSize = 25,
			Height = 40,
			Width = 150,
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 1,
			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
			LocalPosition = new VFPosition(55,0),
		};
		//更新
		vVFLabelBuilderArea1MotedoScoreText.UpdateText += delegate {
			if(vInt32NowMotedoScore == SessionManager.UserStatus.MotedoScore)
			{
				return null;
			}
			vInt32NowMotedoScore = SessionManager.UserStatus.MotedoScore;
			return new VFMessage(StringUtil.FormatNumber(vInt32NowMotedoScore));
		};
		return vVFLabelBuilderArea1MotedoScoreText;
	}
	
	// 次のランクまであと、
	private static IVFGameObjectBuilder CreateGapToGoalMotedoScoreFrameBuilder()
	{
		VFGameObjectBuilder vVFGameObjectBuilderGapToGoalMotedoScoreFrameBuilder = new VFGameObjectBuilder{
			NameAndDepth = Depth.Frame,
			Texture = DoubtTwoAppealTimeTexture.GapToGoalmotedoScoreFrame,
			Position = new VFPosition(-1,50),
		};
		// The frame stays in the tree in both modes but is transparent outside mission mode. Its
		// label is added only if MissionFlag holds at build time.
		vVFGameObjectBuilderGapToGoalMotedoScoreFrameBuilder.UpdateAlpha += delegate {return !SessionManager.DoubtTwoAppealTime.MissionFlag ? 0f : 1f;};
		//ミッション中のみ以下表示する
		if(SessionManager.DoubtTwoAppealTime.MissionFlag)
		{
			vVFGameObjectBuilderGapToGoalMotedoScoreFrameBuilder.Children.Add(CreateGapToGoalMotedoScoreLabelBuilder());
		}
		return vVFGameObjectBuilderGapToGoalMotedoScoreFrameBuilder;
	}
	
	private static IVFGameObjectBuilder CreateGapToGoalMotedoScoreLabelBuilder()
	{
		// The gap is clamped at zero once the hurdle is passed. For example, a hurdle of 1000 and
		// a score of 1200 give -200, which is shown as 0.
		Int32 vInt32DiffScore = SessionManager.DoubtTwoAppealTime.MotedoHurdle - SessionManager.UserStatus.MotedoScore;
		if(vInt32DiffScore < 0)
		{
			vInt32DiffScore = 0;
		}
		VFLabelBuilder vVFLabelBuilderArea1ToGoalMotedoScoreText = new VFLabelBuilder {
			NameAndDepth = Depth.Label,
			Message = new VFMessage(StringUtil.FormatNumber(vInt32DiffScore)),
			Font = ResourceFont.MainFont,
			FontSize = 23,
			Height = 40,
			Width = 100,
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 1,
			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
			LocalPosition = new VFPosition(-85,0),
		};
		vVFLabelBuilderArea1ToGoalMotedoScoreText.UpdateText += delegate {
			// Each call recomputes the raw difference. Only when it differs from the cached value
			// is the cache replaced, clamped the same way, and a new message built.
			if(vInt32DiffScore == SessionManager.DoubtTwoAppealTime.MotedoHurdle - SessionManager.UserStatus.MotedoScore)
			{
				return null;
			}
			vInt32DiffScore = SessionManager.DoubtTwoAppealTime.MotedoHurdle - SessionManager.UserStatus.MotedoScore;
			if(vInt32DiffScore < 0)
			{
				vInt32DiffScore = 0;
			}
			return new VFMessage(StringUtil.FormatNumber(vInt32DiffScore));
		};
		return vVFLabelBuilderArea1ToGoalMotedoScoreText;
	}
	
	private static IVFGameObjectBuilder CreateCoinShopButtonBuilder()
	{
		VFButtonBuilder vVFButtonBuilderCoinShop = new VFButtonBuilder{
			NameAndDepth = Depth.Button,
			Texture = DoubtTwoAppealTimeTexture.CoinShopButton,
			SE = ResourceSE.SE_01,
			AddSetting = delegate(GameObject gameObject){ButtonUtility.PressedScaleUpEffect(gameObject);},
			OnClick = delegate {
				// A new ShopBuildHelper is made on every click, and nothing is kept between
				// clicks.
				ShopBuildHelper vShopBuildHelper = new ShopBuildHelper();
				vShopBuildHelper.CreateMotedoShop(false);
			},
		};
		// ミッションだと14下がったな
		if(SessionManager.DoubtTwoAppealTime.MissionFlag)
		{
			vVFButtonBuilderCoinShop.Position = new VFPosition(15,-196);
		}
		else
		{
			vVFButtonBuilderCoinShop.Position = new VFPosition(15,-182);
		}
		return vVFButtonBuilderCoinShop;
	}
	
	// どぅう8-2 ここから
	private static IVFGameObjectBuilder CreateFreeStaminaCountFrameBuilder()
	{
		VFGameObjectBuilder vVFGameObjectBuilderFreeStaminaCountFrameBuilder = new VFGameObjectBuilder{
			NameAndDepth = Depth.StaminaCountBase,
			Texture = DoubtTwoAppealTimeTexture.StaminaCountBase,
			LocalPosition = new VFPosition(139,-42),
		};
		vVFGameObjectBuilderFreeStaminaCountFrameBuilder.Children.Add(CreateFreeStaminaCountLabelBuilder());
		return vVFGameObjectBuilderFreeStaminaCountFrameBuilder;
	}
	
	private static IVFGameObjectBuilder CreateFreeStaminaCountLabelBuilder()
	{
		// The shown count is cached here. Each time free stamina is spent, for example by a start
		// press with Stamina 0, the next UpdateText sees the difference and rebuilds the label.
		Int32 vInt32UserFreeStamina = SessionManager.UserStatus.FreeStamina;
		VFLabelBuilder vVFLabelBuilderFreeStaminaCount = new VFLabelBuilder {
			NameAndDepth = Depth.Label,
			Font = ResourceFont.MainFont,
			FontSize = 18,
			Height = 30,
			Width = 100,
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 1,
			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
			LocalPosition = new VFPosition(0,0),
		};
		// A single space is shown when the count is zero or less, and the update delegate below
		// follows the same rule.
		if(vInt32UserFreeStamina > 0)
		{
			vVFLabelBuilderFreeStaminaCount.Message = new VFMessage("+" + StringUtil.FormatNumber(vInt32UserFreeStamina));
		}
		else
		{
			vVFLabelBuilderFreeStaminaCount.Message = new VFMessage(" ");
		}
		vVFLabelBuilderFreeStaminaCount.UpdateText += delegate {
			if(vInt32UserFreeStamina == SessionManager.UserStatus.FreeStamina)
			{
				return null;
			}
			vInt32UserFreeStamina = SessionManager.UserStatus.FreeStamina;
			if(vInt32UserFreeStamina <= 0)
			{
				return new VFMessage(" ");
			}
			return new VFMessage("+" + StringUtil.FormatNumber(vInt32UserFreeStamina));
		};
		return vVFLabelBuilderFreeStaminaCount;
	}
	// どぅう8-2 ここまで
	
	#region ExplanationButton
	
	private static IVFGameObjectBuilder CreateExplanationButtonBuilder()
	{
		// It opens the same explanation popup that TD12 requests automatically while the start
		// button is built.
		VFButtonBuilder vVFButtonBuilderExplanation = new VFButtonBuilder{
			NameAndDepth = Depth.Button,
			Texture = DoubtTwoAppealTimeTexture.ExplanationButton,
			Position = new VFPosition(196,317),
			SE = ResourceSE.SE_01,
			AddSetting = delegate(GameObject gameObject){ButtonUtility.PressedScaleUpEffect(gameObject);},
			OnClick = delegate {DoubtTwoAppealTimePopupBuildHelper.CreateExplanationPopup();},
		};
		return vVFButtonBuilderExplanation;
	}
	
	#endregion
	
	#region FeverTime
	
	private static IVFGameObjectBuilder CreateFeverBannerAreaBuilder()
	{
		// Built only in fever time, 300 below the background's centre.
		VFGameObjectBuilder vVFGameObjectBuilderBannerArea = new VFGameObjectBuilder{
			NameAndDepth = Depth.FeverBanner,
			Texture = DoubtTwoAppealTimeTexture.FeverBannerAreaTop,
			LocalPosition = new VFPosition(0,-300),
		};
		return vVFGameObjectBuilderBannerArea;
	}
	
	#endregion
		
	#endregion	
}

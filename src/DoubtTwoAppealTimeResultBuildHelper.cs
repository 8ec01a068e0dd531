/*
 * Builds the appeal-time result screen as a tree of builders: a panel holds a full-screen
 * background, and the background holds the character art, the result icon, the retry button with
 * its stamina icons, the comment, the score frames, the top button and an optional fever banner.
 * Layout and artwork choices branch on SuccessType, CurrentQuestionType and FeverStartFlag, and
 * these are read once while the tree is built. The static flags IsDestroy and IsShrink are shared
 * by click handlers, per-frame update callbacks and the panel's destroy hooks. Create resets both
 * flags and should run before the panel is built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

//======================================
// ダウト２アピールタイム　リザルト画面ビルドヘルパー
//======================================
public class DoubtTwoAppealTimeResultBuildHelper
{
	//----------------------------------
	// メンバ変数
	//----------------------------------

	private enum Depth
	{
		/// <summary>
		/// Each builder's NameAndDepth takes one of these members, and several builders share one:
		/// both score frames use Frame, every label uses Label, and both buttons use Button.
		/// </summary>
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
	/// The panel's IsDestroy callback polls this value. The top button sets it to true, and Create
	/// and the panel's AfterDestroy hook set it back to false.
	/// </summary>
	public static bool IsDestroy { get; set; }
	/// <summary>
	/// Set from outside this class. Value 1, together with SuccessType 1, moves the character and
	/// the result icon. Value 2 selects the alternate position for the score frame.
	/// </summary>
	public static int CurrentQuestionType { get; set; }
	/// <summary>
	/// True from a retry click with enough stamina until AfterShrinkFinished runs. While it is
	/// true, the lit stamina icon whose index equals the current Stamina drives the shrink
	/// animation.
	/// </summary>
	private static bool IsShrink { get; set; }

	//----------------------------------
	// 処理
	//----------------------------------
	public static void Create()
	{
		// Resetting here keeps a true value left from an earlier visit from making the new panel
		// report destroy at once or start a shrink.
		IsDestroy = false;
		IsShrink = false;

		DoubtTwoAppealTimeHelper.GetAppealInfo(false);
	}

	//----------------------------------
	// アピールタイムの結果画面作成
	//----------------------------------
	public static IVFPanelBuilder CreateAppealTimeResultPanel()
	{
		VFPanelBuilder panel = new VFPanelBuilder();

		panel.NameAndDepth = PanelDepth.AppealTimeResult;
		panel.Children.Add(CreateAppealTimeResultBuilder());

		// Once the top button sets IsDestroy, this callback returns true and the panel is torn
		// down.
		panel.IsDestroy += () => { return IsDestroy; };
		// Clears both flags after teardown, so the next result panel starts with no pending
		// destroy or shrink.
		panel.AfterDestroy += () =>
		{
			IsDestroy = false;
			IsShrink = false;
		};

		return panel;
	}

	private static IVFGameObjectBuilder CreateAppealTimeResultBuilder()
	{
		VFGameObjectBuilder background = new VFGameObjectBuilder();

		background.NameAndDepth = Depth.Background;
		// Only SuccessType 1 selects the Good artwork. Every other value, including 0, falls to
		// the Excellent artwork. The same split is used for the icon and the fever banner.
		if (SessionManager.DoubtTwoAppealTime.SuccessType == 1)
		{
			background.Texture = DoubtTwoAppealTimeTexture.ResultGoodBackground;
		}
		else
		{
			background.Texture = DoubtTwoAppealTimeTexture.ResultExcellentBackground;
		}
		// Sized to the full display, so every child below is placed on a screen-sized base.
		background.Height = (int)ScreenUtil.DisplayHeight;
		background.Width = (int)ScreenUtil.DisplayWidth;
		background.LocalPosition = new VFPosition(VFPositionType.Center);

		background.Children.Add(CreateRandomCharaBuilder());
		background.Children.Add(CreateResultIconBuilder());
		background.Children.Add(CreateAppealAgainButtonBaseBuilder());
		background.Children.Add(CreateRandomCommentBaseBuilder());
		background.Children.Add(CreateGotMotedoScoreFrameBuilder());
		background.Children.Add(CreateCurrentMotedoScoreFrameBuilder());
		background.Children.Add(CreateTopButtonBuilder());

		// Read once at build time. The banner is neither added nor removed if the flag changes
		// while the screen is shown.
		if (SessionManager.DoubtTwoAppealTime.FeverStartFlag)
		{
			background.Children.Add(CreateFeverBannerAreaBuilder());
		}

		// The tutorial step is set during building, so it is set again each time this builder runs
		// while RegStep is TD12.
		if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
		{
			//チュートリアル：リザルト画面終了
			MotedoMissionTutorialHelper.SetTutorialNumber(MotedoMissionTutorialHelper.TutorialMotedoMission.TD12MotedoMissionClear);
		}

		return background;
	}

	//----------------------------------
	// ランダム親父絵生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateRandomCharaBuilder()
	{
		VFGameObjectBuilder chara = new VFGameObjectBuilder();

		chara.NameAndDepth = Depth.RandomChara;

		// Appends ".png" when the name does not contain it anywhere. For example, "abc" becomes
		// "abc.png" and "abc.png" stays unchanged. Because Contains matches at any position, a
		// name with ".png" in its middle is also left as is.
		chara.Texture = new DlTexture(
			!SessionManager.DoubtTwoAppealTime.IconFileName.Contains(".png")
			? SessionManager.DoubtTwoAppealTime.IconFileName + ".png"
			: SessionManager.DoubtTwoAppealTime.IconFileName);

		// Only SuccessType 1 with question type 1 places the character at (145, -29). Every other
		// combination uses (119, 50).
		if (SessionManager.DoubtTwoAppealTime.SuccessType == 1)
		{
			if (CurrentQuestionType == 1)
			{
				chara.Position = new VFPosition(145f, -29f);
			}
			else
			{
				chara.Position = new VFPosition(119f, 50f);
			}
		}
		else
		{
			chara.Position = new VFPosition(119f, 50f);
		}

		return chara;
	}

	//----------------------------------
	// 結果アイコン生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateResultIconBuilder()
	{
		VFGameObjectBuilder resultIcon = new VFGameObjectBuilder();

		resultIcon.NameAndDepth = Depth.ResultObjects;

		// The same combination that moves the character shifts the icon to x = 2. All other cases
		// use x = -87.
		if (SessionManager.DoubtTwoAppealTime.SuccessType == 1)
		{
			resultIcon.Texture = DoubtTwoAppealTimeTexture.ResultGoodIcon;
			if (CurrentQuestionType == 1)
			{
				resultIcon.Position = new VFPosition(2f, 163f);
			}
			else
			{
				resultIcon.Position = new VFPosition(-87f, 163f);
			}
		}
		else
		{
			resultIcon.Texture = DoubtTwoAppealTimeTexture.ResultExcellentIcon;
			resultIcon.Position = new VFPosition(-87f, 163f);
		}

		return resultIcon;
	}

	//----------------------------------
	// アピールタイム再挑戦ボタンベース生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateAppealAgainButtonBaseBuilder()
	{
		VFGameObjectBuilder appealAgainButtonBase = new VFGameObjectBuilder();

		appealAgainButtonBase.NameAndDepth = Depth.Base;

		appealAgainButtonBase.Texture = DoubtTwoAppealTimeTexture.StartButtonBase;
		appealAgainButtonBase.Width = 480;
		appealAgainButtonBase.Position = new VFPosition(0f, -201f);

		appealAgainButtonBase.Children.Add(CreateAppealAgainButtonBuilder());
		appealAgainButtonBase.Children.Add(CreateButtonKiraBuilder());
		// Adds one off-icon per point of MaxStamina. Each off-icon carries its own on-icon child.
		appealAgainButtonBase.Children.AddRange(CreateOffIconsBuilderList());

		// The free-stamina frame is added only when FreeStamina is above zero at build time. A
		// later change does not add or remove it.
		if (SessionManager.UserStatus.FreeStamina > 0)
		{
			appealAgainButtonBase.Children.Add(CreateFreeStaminaCountFrameBuilder());
		}

		return appealAgainButtonBase;
	}

	//----------------------------------
	// アピールタイム再挑戦ボタン生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateAppealAgainButtonBuilder()
	{
		VFButtonBuilder appealAgainButton = new VFButtonBuilder();

		appealAgainButton.NameAndDepth = Depth.Button;

		appealAgainButton.Texture = DoubtTwoAppealTimeTexture.AppealAgainButton;
		appealAgainButton.LocalPosition = new VFPosition(3f, 15f);
		appealAgainButton.SE = ResourceSE.SE_01;

		appealAgainButton.AddSetting += (gameObject) => { ButtonUtility.PressedScaleUpEffect(gameObject); };
		appealAgainButton.OnClick += () =>
		{
			// A click either starts the retry when stamina is enough, shows the stamina-shortage
			// popup when only coins are enough, or shows the popup for both shortages.
			if (DoubtTwoAppealTimeHelper.CheckStaminaEnough())
			{
				// Arms the shrink animation. The on-icon whose index equals Stamina picks this up
				// in UpdateScale and passes AfterShrinkFinished to the helper.
				IsShrink = true;

				// iOSのCankill対策で書き換えるタイミングを遅らせる
				if (SessionManager.UserStatus.Stamina == 0)
				{
					// On-icon indices start at 1, so with Stamina 0 no icon matches and no shrink
					// animation would run. This branch spends one free stamina instead and moves
					// on directly.
					SessionManager.UserStatus.FreeStamina -= 1;
					AfterShrinkFinished();
				}
			}
			else if (DoubtTwoAppealTimeHelper.CheckCoinEnough())
			{
				DoubtTwoAppealTimePopupBuildHelper.CreateStaminaShortagePopup();
			}
			else
			{
				DoubtTwoAppealTimePopupBuildHelper.CreateStaminaAndCoinShortagePopup();
			}
		};

		// Both badges are added at the same position, (-137, 40), and only when fever has started.
		if (SessionManager.DoubtTwoAppealTime.FeverStartFlag)
		{
			appealAgainButton.Children.Add(DoubtTwoAppealTimeHelper.CreateFeverIconBadgeOn(
				Depth.FeverIconBadgeOn,
				new VFPosition(-137f, 40f)));
			appealAgainButton.Children.Add(DoubtTwoAppealTimeHelper.CreateFeverIconBadgeOff(
				Depth.FeverIconBadgeOff,
				new VFPosition(-137f, 40f)));
		}

		return appealAgainButton;
	}

	//----------------------------------
	// 再チャレンジボタンきらきら生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateButtonKiraBuilder()
	{
		VFPrefabBuilder prefab = new VFPrefabBuilder();

		AppealTimeStartButtonEffectPrefab instance = new AppealTimeStartButtonEffectPrefab();

		prefab.Name = "AppealTimeStartButtonEffect";
		prefab.Prefab = instance;
		// Uses the same local offset as the retry button, so the effect sits over the button.
		prefab.LocalPosition = new VFPosition(3f, 15f);

		return prefab;
	}

	private static IList<IVFGameObjectBuilder> CreateOffIconsBuilderList()
	{
		List<IVFGameObjectBuilder> result = new List<IVFGameObjectBuilder>();
		// The loop runs from 1 to MaxStamina inclusive, so a MaxStamina of 0 or less yields an
		// empty list.
		for (int iconIndex = 1; iconIndex <= SessionManager.DoubtTwoAppealTime.MaxStamina; iconIndex++)
		{
			result.Add(CreateOffIconBuilder(iconIndex));
		}

		return result;
	}

	private static IVFGameObjectBuilder CreateOffIconBuilder(int index)
	{
		float iconWidth = 32f;
		float iconMargin = 7f;
		float offset = iconWidth + iconMargin;
		// The row is centred, then shifted right by 4. With MaxStamina 5: iconsWidth = 32*5 + 7*4
		// = 188 and x = -94 + 16 + 4 = -74, so the icons sit at -74, -35, 4, 43 and 82.
		float iconsWidth = iconWidth * SessionManager.DoubtTwoAppealTime.MaxStamina
			+ iconMargin * (SessionManager.DoubtTwoAppealTime.MaxStamina - 1);

		float x = -(iconsWidth / 2) + iconWidth / 2 + 4f;
		float y = -42f;

		VFGameObjectBuilder offIcon = new VFGameObjectBuilder();

		offIcon.NameAndDepth = Depth.OffIcon;

		offIcon.Texture = DoubtTwoAppealTimeTexture.StaminaOffIcon;
		offIcon.LocalPosition = new VFPosition(x + offset * (index - 1), y);
		offIcon.Children.Add(CreateStaminaOnIconBuilder(index));

		return offIcon;
	}

	//----------------------------------
	// ONスタミナアイコン生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateStaminaOnIconBuilder(int iconIndex)
	{
		// Each on-icon's closure captures its own copy of scale. The shrink helper's result is
		// stored back into it every frame, so the shrink builds up frame by frame.
		Vector3 scale = Vector3.one;

		VFGameObjectBuilder onIcon = new VFGameObjectBuilder();

		onIcon.NameAndDepth = Depth.OnIcon;

		onIcon.Texture = DoubtTwoAppealTimeTexture.StaminaOnIcon;
		onIcon.LocalScale = scale;
		onIcon.LocalPosition = new VFPosition(0f, 0f);
		onIcon.UpdateAlpha += () =>
		{
			// The icon is visible while Stamina is at least its index. For example, Stamina 3 of 5
			// lights icons 1 to 3 and hides 4 and 5.
			return SessionManager.UserStatus.Stamina < iconIndex ? 0f : 1f;
		};
		onIcon.UpdateScale += () =>
		{
			// Only the highest lit icon, whose index equals Stamina, shrinks, and only while
			// IsShrink is set.
			if (SessionManager.UserStatus.Stamina == iconIndex && IsShrink)
			{
				scale = DoubtTwoAppealTimeHelper.ShrinkStaminaOnIcon(scale, AfterShrinkFinished);
			}
			return scale;
		};

		return onIcon;
	}

	// 縮小アニメーション終了後
	private static void AfterShrinkFinished()
	{
		// Clears the flag before switching scenes, then marks the start animation and moves to the
		// appeal-time scene.
		IsShrink = false;
		SessionManager.DoubtTwoAppealTime.IsStartAnimation = true;
		Scene.DoubtTwoAppealTime.Move();
	}

	//----------------------------------
	// ランダムコメントベース生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateRandomCommentBaseBuilder()
	{
		VFGameObjectBuilder randomCommentBase = new VFGameObjectBuilder();

		randomCommentBase.NameAndDepth = Depth.Base;

		randomCommentBase.Texture = DoubtTwoAppealTimeTexture.RandomCommentBase;
		randomCommentBase.Position = new VFPosition(-90f, -72f);

		randomCommentBase.Children.Add(CreateRandomCommentLabelBuilder());

		return randomCommentBase;
	}

	//----------------------------------
	// ランダムコメントラベル生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateRandomCommentLabelBuilder()
	{
		VFLabelBuilder randomCommentLabel = new VFLabelBuilder();

		randomCommentLabel.NameAndDepth = Depth.Label;

		// The comment body has the user's name put in before display. It wraps to at most three
		// lines within a width of 230.
		randomCommentLabel.Message = new VFMessage(StringUtil.ReplaceUserName(SessionManager.DoubtTwoAppealTime.RandomCommentBody));
		randomCommentLabel.Font = ResourceFont.MainFont;
		randomCommentLabel.FontSize = 16;
		randomCommentLabel.Height = 100;
		randomCommentLabel.Width = 230;
		randomCommentLabel.Alignment = NGUIText.Alignment.Left;
		randomCommentLabel.MaxLine = 3;
		randomCommentLabel.FontColor = Color.black;
		randomCommentLabel.LocalPosition = new VFPosition(0f, 0f);

		return randomCommentLabel;
	}

	//----------------------------------
	// モテ度ゲットフレーム生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateGotMotedoScoreFrameBuilder()
	{
		VFGameObjectBuilder gotMotedoScoreFrame = new VFGameObjectBuilder();

		gotMotedoScoreFrame.NameAndDepth = Depth.Frame;

		gotMotedoScoreFrame.Texture = DoubtTwoAppealTimeTexture.GotMotedoScoreFrame;
		// Question type 2 or a normal-excellent result puts the frame at x = -91. Otherwise it
		// sits at x = -113.
		if (CurrentQuestionType == 2 || SessionManager.DoubtTwoAppealTime.IsNormalExcellent)
		{
			gotMotedoScoreFrame.Position = new VFPosition(-91f, 50f);
		}
		else
		{
			gotMotedoScoreFrame.Position = new VFPosition(-113f, 50f);
		}

		gotMotedoScoreFrame.Children.Add(CreateGotMotedoScoreLabelBuilder());
		if (SessionManager.DoubtTwoAppealTime.FeverStartFlag)
		{
			gotMotedoScoreFrame.Children.Add(CreateFeverIcon());
		}

		return gotMotedoScoreFrame;
	}

	//----------------------------------
	// モテ度ゲットラベル生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateGotMotedoScoreLabelBuilder()
	{
		VFLabelBuilder gotMotedoScoreLabel = new VFLabelBuilder();

		gotMotedoScoreLabel.NameAndDepth = Depth.Label;

		gotMotedoScoreLabel.Message = new VFMessage(SessionManager.DoubtTwoAppealTime.ReceivedMotedo.ToString());
		gotMotedoScoreLabel.Font = ResourceFont.MainFont;
		// The font shrinks for three or more digits so the number fits the 100-wide label. For
		// example, 99 uses size 40 and 100 uses size 32.
		if (SessionManager.DoubtTwoAppealTime.ReceivedMotedo < 100)
		{
			gotMotedoScoreLabel.FontSize = 40;
		}
		else
		{
			gotMotedoScoreLabel.FontSize = 32;
		}
		gotMotedoScoreLabel.Height = 80;
		gotMotedoScoreLabel.Width = 100;
		gotMotedoScoreLabel.Alignment = NGUIText.Alignment.Center;
		gotMotedoScoreLabel.MaxLine = 1;
		gotMotedoScoreLabel.FontColor = Color.white;
		gotMotedoScoreLabel.LocalPosition = new VFPosition(10f, 0f);

		return gotMotedoScoreLabel;
	}

	//----------------------------------
	// フィーバーアイコン生成
	//----------------------------------
	public static IVFGameObjectBuilder CreateFeverIcon()
	{
		VFGameObjectBuilder feverIcon = new VFGameObjectBuilder();

		feverIcon.NameAndDepth = Depth.FeverIcon;
		feverIcon.Sprite = DoubtTwoAppealTimeAtlas.AppealTimeResultFever;
		feverIcon.LocalPosition = new VFPosition(-7f, 30f);

		return feverIcon;
	}

	//----------------------------------
	// 現在のモテ度フレーム生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateCurrentMotedoScoreFrameBuilder()
	{
		VFGameObjectBuilder currentMotedoScoreFrame = new VFGameObjectBuilder();

		currentMotedoScoreFrame.NameAndDepth = Depth.Frame;

		currentMotedoScoreFrame.Texture = DoubtTwoAppealTimeTexture.ResultCurrentMotedoScoreFrame;
		currentMotedoScoreFrame.Position = new VFPosition(-98f, 1f);

		currentMotedoScoreFrame.Children.Add(CreateCurrentMotedoScoreLabelBuilder());

		return currentMotedoScoreFrame;
	}

	//----------------------------------
	// 現在のモテ度ラベル生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder()
	{
		// The cache holds the score last shown. UpdateText compares against it on every poll.
		int motedoScoreCache = SessionManager.UserStatus.MotedoScore;

		VFLabelBuilder currentMotedoScoreLabel = new VFLabelBuilder();

		currentMotedoScoreLabel.NameAndDepth = Depth.Label;

		currentMotedoScoreLabel.Message = new VFMessage(StringUtil.FormatNumber(motedoScoreCache));
		currentMotedoScoreLabel.Font = ResourceFont.MainFont;
		currentMotedoScoreLabel.FontSize = 23;
		currentMotedoScoreLabel.Height = 40;
		currentMotedoScoreLabel.Width = 100;
		currentMotedoScoreLabel.Alignment = NGUIText.Alignment.Center;
		currentMotedoScoreLabel.MaxLine = 1;
		currentMotedoScoreLabel.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
		currentMotedoScoreLabel.LocalPosition = new VFPosition(56f, 0f);

		currentMotedoScoreLabel.UpdateText += () =>
		{
			// Returns null while the score is unchanged. When the score differs, it updates the
			// cache and returns a freshly formatted message, so the next poll returns null again.
			if (motedoScoreCache == SessionManager.UserStatus.MotedoScore)
			{
				return null;
			}

			motedoScoreCache = SessionManager.UserStatus.MotedoScore;
			return new VFMessage(StringUtil.FormatNumber(motedoScoreCache));
		};

		return currentMotedoScoreLabel;
	}

	//----------------------------------
	// 獲得スタミナカウントフレーム生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateFreeStaminaCountFrameBuilder()
	{
		VFGameObjectBuilder freeStaminaCountFrame = new VFGameObjectBuilder();

		freeStaminaCountFrame.NameAndDepth = Depth.StaminaCountBase;

		freeStaminaCountFrame.Texture = DoubtTwoAppealTimeTexture.StaminaCountBase;
		freeStaminaCountFrame.LocalPosition = new VFPosition(139f, -42f);

		freeStaminaCountFrame.Children.Add(CreateFreeStaminaCountLabelBuilder());

		return freeStaminaCountFrame;
	}

	//----------------------------------
	// 獲得スタミナカウントラベル生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateFreeStaminaCountLabelBuilder()
	{
		int freeStaminaCountCache = SessionManager.UserStatus.FreeStamina;

		VFLabelBuilder freeStaminaCountLabel = new VFLabelBuilder();

		freeStaminaCountLabel.NameAndDepth = Depth.Label;

		freeStaminaCountLabel.Font = ResourceFont.MainFont;
		freeStaminaCountLabel.FontSize = 18;
		freeStaminaCountLabel.Height = 30;
		freeStaminaCountLabel.Width = 100;
		freeStaminaCountLabel.Alignment = NGUIText.Alignment.Center;
		freeStaminaCountLabel.MaxLine = 1;
		freeStaminaCountLabel.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
		freeStaminaCountLabel.LocalPosition = new VFPosition(0f, 0f);

		// A count of zero or less at build time shows a single space. After any later change, the
		// update callback always prefixes "+", including for 0.
		if (freeStaminaCountCache > 0)
		{
			freeStaminaCountLabel.Message = new VFMessage(
				"+" + StringUtil.FormatNumber(freeStaminaCountCache));
		}
		else
		{
			freeStaminaCountLabel.Message = new VFMessage(" ");
		}

		freeStaminaCountLabel.UpdateText += () =>
		{
			// Same cache pattern as the score label: null while FreeStamina is unchanged, a new
			// "+" message once it differs.
			if (freeStaminaCountCache == SessionManager.UserStatus.FreeStamina)
			{
				return null;
			}

			freeStaminaCountCache = SessionManager.UserStatus.FreeStamina;
			return new VFMessage(
				"+" + StringUtil.FormatNumber(freeStaminaCountCache));
		};

		return freeStaminaCountLabel;
	}

	//----------------------------------
	// トップボタン生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateTopButtonBuilder()
	{
		VFButtonBuilder topButton = new VFButtonBuilder();

		topButton.NameAndDepth = Depth.Button;

		topButton.Texture = DoubtTwoAppealTimeTexture.TopButton;
		topButton.LocalPosition = new VFPosition(196f, 317f);
		topButton.SE = ResourceSE.SE_01;
		topButton.AddSetting += (gameObject) => { ButtonUtility.PressedScaleUpEffect(gameObject); };
		topButton.OnClick += () =>
		{
			// Makes the panel's IsDestroy callback return true, so this result panel is torn down,
			// and then starts the top screen through its own Create.
			IsDestroy = true;
			DoubtTwoAppealTimeTopBuildHelper.Create();
		};

		return topButton;
	}

	//----------------------------------
	// フィーバ開催告知エリア生成
	//----------------------------------
	private static IVFGameObjectBuilder CreateFeverBannerAreaBuilder()
	{
		VFGameObjectBuilder feverBannerArea = new VFGameObjectBuilder();

		feverBannerArea.NameAndDepth = Depth.FeverBanner;
		if (SessionManager.DoubtTwoAppealTime.SuccessType == 1)
		{
			feverBannerArea.Texture = DoubtTwoAppealTimeTexture.FeverBannerAreaSuccess;
		}
		else
		{
			feverBannerArea.Texture = DoubtTwoAppealTimeTexture.FeverBannerAreaExcellent;
		}
		// Placed 300 below the background's centre. Its texture follows the same SuccessType split
		// as the background.
		feverBannerArea.LocalPosition = new VFPosition(0f, -300f);

		return feverBannerArea;
	}
}

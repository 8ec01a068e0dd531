/*
 * Builds the appeal time result screen as a tree of NGUI builders whose textures, positions and
 * optional children are read from SessionManager.EventAppealTime and SessionManager.UserStatus
 * when each builder is created. CreateEventAppealTimeResultPanel wraps the background builder, and
 * each child builder below adds its own children, click handlers and per-frame UpdateText,
 * UpdateAlpha or UpdateScale callbacks. Static properties carry state between these callbacks:
 * IsDestroy tells the panel when to close, and IsShrink links the retry click to the stamina icon
 * animation. The fever time label is built on its own and handed to the left-time frame through
 * ItemFeverLeftTimeLabel, so its AddSetting must run before the frame's.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>アピールタイムリザルトの情報を作る</summary>
public class EventAppealTimeResultBuildHelper
{
	/// <summary>
	/// Each member is passed as NameAndDepth, so every child takes its name and depth from here;
	/// Base, Frame and Label are shared by several children.
	/// </summary>
	private enum Depth
	{
		Background,
		RandomChara,
		ResultObjects,
		Base,
		Frame,
		RankingCalcingFrame,
		OffIcon,
		OnIcon,
		StaminaCountBase,
		Button,
		FeverIconBadgeOn,
		FeverIconBadgeOff,
		FeverIcon,
		Label,
		ItemFeverHeader,
		ItemFeverLeftTimeFrame,
		ItemFeverLeftTimeLabel,
		TopButton,
		FeverBanner,
	}

	/// <summary>
	/// Read by the panel's IsDestroy callback. The top button and the fever-end popup set it to
	/// true, and Create and AfterDestroy set it back to false.
	/// </summary>
	public static bool IsDestroy { get; set; }

	/// <summary>
	/// Read only to choose positions: 1 selects one layout, and any other value selects the other.
	/// </summary>
	public static int CurrentQuestionType { get; set; }

	/// <summary>スタミナアイコンの縮小アニメーション中かどうか。</summary>
	private static bool IsShrink { get; set; }

	/// <summary>
	/// Written by the fever time label's AddSetting and read by the left-time frame's AddSetting,
	/// which reparents it. The value is static, so it keeps the last label stored until another one
	/// replaces it.
	/// </summary>
	private static GameObject ItemFeverLeftTimeLabel { get; set; }

	/// <summary>EventInfo を作り直す</summary>
	public static void Create()
	{
		// Both flags are cleared before the event info is fetched, so a panel built afterwards
		// does not start closed or mid-shrink.
		IsDestroy = false;
		IsShrink = false;

		EventAppealTimeHelper.GetEventAppealInfo(false);
	}

	/// <summary>アピールタイムリザルトパネルを作る</summary>
	public static IVFPanelBuilder CreateEventAppealTimeResultPanel()
	{
		var builder = new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.AppealTimeResult,
			Children =
			{
				CreateEventAppealTimeResultBuilder()
			}
		};

		// The panel reads the static flag through this delegate; flipping IsDestroy anywhere in
		// this class is how the result panel is told to go away.
		builder.IsDestroy += () => IsDestroy;
		// After the panel is destroyed, both flags are reset so the next result panel starts
		// clean.
		builder.AfterDestroy += () =>
		{
			IsDestroy = false;
			IsShrink = false;
		};
		builder.AddSetting += (gameobject) =>
		{
			// TUTORIAL : 結果を表示する
			if (SessionManager.EventAppealTime.TutorialResultFlag)
			{
				EventAppealTimeTutorialHelper.SetTutorialNumber(EventAppealTimeTutorialHelper.TutorialEventAppealTime.Popup3);
			}
		};

		return builder;
	}

	/// <summary>現在の残りのフィーバー時間のラベルのビルダを作る</summary>
	public static IVFGameObjectBuilder CreateCurrentItemFeverLeftTimeLabelBuilder()
	{
		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.ItemFeverLeftTimeLabel,

			Message = new VFMessage(string.Empty),
			Font = ResourceFont.MainFont,

			FontSize = 18,
			Height = 40,
			Width = 100,
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 1,

			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
			LocalPosition = ScreenUtil.OffscreenPosition,
		};

		// The built label object is stored so that CreateCurrentItemFeverLeftTimeFrameBuilder can
		// move it under its frame.
		builder.AddSetting += gameobject => ItemFeverLeftTimeLabel = gameobject;

		// Does the same as the top button's click: the panel is flagged for destruction and the
		// top screen is built.
		Action toTopCallback = () =>
		{
			IsDestroy = true;
			EventAppealTimeTopBuildHelper.Create();
		};

		//フィーバー中の表示
		float timer = 0f;
		// timer and isCounting are captured by the closure, so each builder returned by this
		// method runs its own countdown, starting from the first UpdateText call.
		bool isCounting = true;
		builder.UpdateText += () =>
		{
			if (!isCounting)
			{
				return new VFMessage("00:00");
			}

			// The elapsed time is summed from frame deltas and floored to whole seconds before
			// subtraction, so the label changes once per second.
			timer += Time.deltaTime;

			// Example: ItemFeverLeftResultTime 125 and timer 5.3 give 125 - 5 = 120, shown as
			// "02:00".
			int leftTimeSeconds = SessionManager.EventAppealTime.ItemFeverLeftResultTime - Mathf.FloorToInt(timer);
			// On the first frame the result reaches zero or less, the popup is shown and counting
			// stops. Later calls return "00:00", so the popup is not repeated.
			if (leftTimeSeconds <= 0)
			{
				PopupBuildHelper.CreateCommonOKPopup(new VFMessage("フィーバーが終了しましたので、\nトップに戻ります！"), null, toTopCallback, PopUpAtlas.CommonMaskBackground);
				isCounting = false;
			}

			// Minutes are leftTimeSeconds / 60 and seconds the remainder; 75 gives "01:15".
			return new VFMessage(string.Format("{0:00}:{1:00}", leftTimeSeconds / 60, leftTimeSeconds % 60)); //mm:ss
		};

		return builder;
	}

	/// <summary>アピールタイムリザルト情報を作る</summary>
	private static IVFGameObjectBuilder CreateEventAppealTimeResultBuilder()
	{
		// An EventSuccessType of 1 selects the good background; any other value selects the
		// excellent one. Several children repeat the same check.
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Texture =
				SessionManager.EventAppealTime.EventSuccessType == 1
					? EventAppealTimeTexture.EventResultGoodBackground
					: EventAppealTimeTexture.EventResultExcellentBackground,
			Height = (int) ScreenUtil.DisplayHeight,
			Width = (int) ScreenUtil.DisplayWidth,
			LocalPosition = new VFPosition(VFPositionType.Center, null),
			Children =
			{
				CreateRandomCharaBuilder(),
				CreateResultIconBuilder(),
				CreateEventAppealAgainButtonBaseBuilder(),
				CreateRandomCommentBaseBuilder(),
				CreateGotEventMotedoScoreFrameBuilder(),
				CreateCurrentEventMotedoScoreFrameBuilder(),
				CreateCurrentEventRankingFrameBuilder(),
				CreateTopButtonBuilder()
			}
		};

		// The fever header and the left-time frame are added only when ItemFeverRateResult is a
		// defined EventFeverRate member.
		if (Enum.IsDefined(typeof(EventAppealTimeHelper.EventFeverRate),
			SessionManager.EventAppealTime.ItemFeverRateResult))
		{
			builder.Children.Add(CreateItemFeverHeaderBuilder());
			builder.Children.Add(CreateCurrentItemFeverLeftTimeFrameBuilder());
		}

		// The fever banner appears only when EventFeverStartFlag is set;
		// CreateGotEventMotedoScoreFrameBuilder checks the same flag for its fever icon.
		if (SessionManager.EventAppealTime.EventFeverStartFlag)
		{
			builder.Children.Add(CreateFeverBannerAreaBuilder());
		}

		return builder;
	}


	/// <summary>キャラクターアイコン</summary>
	private static IVFGameObjectBuilder CreateRandomCharaBuilder()
	{
		// The two outer branches give the same positions, so only CurrentQuestionType changes
		// where the character appears: 1 gives (145, -29) and any other value gives (119, 50).
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.RandomChara,
			Texture = new DlTexture(SessionManager.EventAppealTime.EventIconFileName),
			Position =
				SessionManager.EventAppealTime.EventSuccessType == 1
					? CurrentQuestionType == 1
						? new VFPosition(145f, -29f, 0f)
						: new VFPosition(119f, 50f, 0f)
					: CurrentQuestionType == 1
						? new VFPosition(145f, -29f, 0f)
						: new VFPosition(119f, 50f, 0f)
		};

		return builder;
	}

	/// <summary>結果のアイコン</summary>
	private static IVFGameObjectBuilder CreateResultIconBuilder()
	{
		// The sprite depends on EventSuccessType, but the position depends only on
		// CurrentQuestionType, because both outer branches are identical.
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.ResultObjects,
			Sprite =
				SessionManager.EventAppealTime.EventSuccessType == 1
					? EventAppealTimeAtlas.EventResultGoodIcon
					: EventAppealTimeAtlas.EventResultExcellentIcon,
			Position =
				SessionManager.EventAppealTime.EventSuccessType == 1
					? CurrentQuestionType == 1
						? new VFPosition(12f, 182f, 0f)
						: new VFPosition(-90f, 182f, 0f)
					: CurrentQuestionType == 1
						? new VFPosition(12f, 182f, 0f)
						: new VFPosition(-90f, 182f, 0f)
		};

		return builder;
	}

	/// <summary>アピールタイムの台</summary>
	private static IVFGameObjectBuilder CreateEventAppealAgainButtonBaseBuilder()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Base,
			Texture = EventAppealTimeTexture.EventAppealTimeStartBase,
			Height = 132,
			Width = 480,
			Position = new VFPosition(0f, -201f, 0f),
			Children =
			{
				CreateEventAppealAgainButtonBuilder(),
				CreateStaminaIconBuilderList()
			}
		};

		// Sliced with a left border of 72 and a right border of 75 and none vertically, so the
		// 480-wide base stretches in the middle while its ends keep their shape.
		builder.AddSetting += (gameObject) =>
		{
			var uiTexture = gameObject.GetComponent<UITexture>();
			uiTexture.type = UIBasicSprite.Type.Sliced;
			uiTexture.border = new Vector4(72, 0, 75, 0);
		};

		return builder;
	}

	/// <summary>アピールタイムの再挑戦ボタン</summary>
	private static IVFGameObjectBuilder CreateEventAppealAgainButtonBuilder()
	{
		var builder = new VFButtonBuilder
		{
			NameAndDepth = Depth.Button,
			Texture = EventAppealTimeTexture.EventAppealTimeStartAgain,
			LocalPosition = new VFPosition(3f, 15f, 0f),
			SE = ResourceSE.SE_01
		};

		builder.AddSetting += (gameObject) =>
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		// With enough stamina, IsShrink starts the animation on the on icon whose index equals
		// Stamina. Without it, the popup depends on whether coins are enough.
		builder.OnClick += () =>
		{
			// EventStaminaチェック
			if (EventAppealTimeHelper.CheckEventStaminaEnough())
			{
				IsShrink = true;
				// No on icon has index 0, so no icon would shrink and AfterShrinkFinished would
				// never run from the animation. Instead a free stamina point is spent and the next
				// step is called directly.
				if (SessionManager.UserStatus.Stamina == 0)
				{
					SessionManager.UserStatus.FreeStamina -= 1;
					AfterShrinkFinished();
				}
			}
			else
			{
				if (EventAppealTimeHelper.CheckEventCoinEnough())
				{
					// EventStamina足りない時
					EventAppealTimePopupBuildHelper.CreateEventStaminaShortagePopup();
				}
				else
				{
					// EventStamina and Coin足りない時
					EventAppealTimePopupBuildHelper.CreateEventStaminaAndCoinShortagePopup();
				}
			}
		};

		// The fever badges are shown when either fever start flag is set, both at the same offset.
		if (SessionManager.EventAppealTime.EventFeverStartFlag || SessionManager.EventAppealTime.EventEntryFeverStartFlag)
		{
			builder.Children.Add(EventAppealTimeHelper.CreateEventFeverIconBadgeOn(Depth.FeverIconBadgeOn, new VFPosition(-137f, 40f, 0f)));
			builder.Children.Add(EventAppealTimeHelper.CreateEventFeverIconBadgeOff(Depth.FeverIconBadgeOff, new VFPosition(-137f, 40f, 0f)));
		}

		return builder;
	}

	/// <summary>スタミナ表示</summary>
	private static IVFGameObjectBuilder CreateStaminaIconBuilderList()
	{
		// The row is moved 45.7 to the right under the same defined-fever-rate check that adds the
		// left-time frame.
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Base,
			Name = "StaminaBase",
			LocalPosition = Enum.IsDefined(typeof(EventAppealTimeHelper.EventFeverRate),
				SessionManager.EventAppealTime.ItemFeverRateResult)
				? new VFPosition(45.7f, 0f, 0f)
				: new VFPosition(0f, 0f, 0f),
		};

		builder.Children.AddRange(CreateOffIconsBuilderList());

		// フリースタミナの表示
		if (SessionManager.UserStatus.FreeStamina > 0)
		{
			builder.Children.Add(CreateFreeStaminaCountFrameBuilder());
		}

		return builder;
	}

	private static IList<IVFGameObjectBuilder> CreateOffIconsBuilderList()
	{
		var builderList = new List<IVFGameObjectBuilder>();

		// Indices run from 1 to EventMaxStamina inclusive; a maximum of zero or less builds no
		// icons.
		for (var i = 1; i <= SessionManager.EventAppealTime.EventMaxStamina; i++)
		{
			builderList.Add(CreateOffIconBuilder(i));
		}

		return builderList;
	}

	private static IVFGameObjectBuilder CreateOffIconBuilder(int index)
	{
		const float defaultIconWidthOfStamina = 32f;
		const float distanceOfStamina = 7f;

		// オフアイコンのIndexは「1」から実数値。
		var posYOfStamina = -42f; // 上下。

		// Each icon takes 32 plus a 7 gap, so neighbours are 39 apart.
		var baseWidthOfStamina = defaultIconWidthOfStamina + distanceOfStamina; // 39
		var allWidthOfStamina = defaultIconWidthOfStamina * SessionManager.EventAppealTime.EventMaxStamina +
		                        distanceOfStamina * (SessionManager.EventAppealTime.EventMaxStamina - 1);
		// Centres the row and shifts it 4 to the right. With EventMaxStamina 5: the total width is
		// 32*5 + 7*4 = 188, the first x is -94 + 16 + 4 = -74, and the icons sit at -74, -35, 4,
		// 43 and 82.
		var posXOfStamina = -(allWidthOfStamina / 2f) + defaultIconWidthOfStamina / 2f + 4f; // 左右

		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.OffIcon,
			Texture = EventAppealTimeTexture.StaminaOffIcon,
			LocalPosition = new VFPosition(posXOfStamina + baseWidthOfStamina * (index - 1), posYOfStamina, 0f),
			Children =
			{
				CreateStaminaOnIconBuilder(index)
			}
		};

		return builder;
	}

	/// <summary>オンアイコン</summary>
	private static IVFGameObjectBuilder CreateStaminaOnIconBuilder(int iconIndex)
	{
		// scale is captured by the UpdateScale closure, so the value changed by the shrink step
		// carries over from frame to frame for this icon.
		var scale = Vector3.one;

		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.OnIcon,
			Texture = EventAppealTimeTexture.StaminaOnIcon,
			LocalScale = scale,
			LocalPosition = new VFPosition(0f, 0f, 0f)
		};

		// An on icon is visible only while Stamina is at least its index; with Stamina 3, icons 1
		// to 3 show and the rest leave the off icon visible.
		builder.UpdateAlpha += () => SessionManager.UserStatus.Stamina < iconIndex ? 0f : 1f;
		builder.UpdateScale += () =>
		{
			// 縮小中のアイコンか
			if (SessionManager.UserStatus.Stamina == iconIndex && IsShrink)
			{
				// Only the icon matching the current Stamina shrinks, and only while IsShrink is
				// set. AfterShrinkFinished is passed as the callback that ends the animation.
				scale = EventAppealTimeHelper.ShrinkEventStaminaOnIcon(scale, AfterShrinkFinished);
			}
			return scale;
		};

		return builder;
	}

	/// <summary>
	/// Reached either from the shrink animation's callback or directly from the retry click when
	/// Stamina is 0.
	/// </summary>
	private static void AfterShrinkFinished()
	{
		// 終わったタイミングでisShrinkをfalseにする
		IsShrink = false;
		// The start-animation flag is set before the scene move, so it is already set when the
		// appeal time scene runs.
		SessionManager.EventAppealTime.IsEventStartAnimation = true;
		Scene.EventAppealTime.Move();
	}

	/// <summary>コメントの台</summary>
	private static IVFGameObjectBuilder CreateRandomCommentBaseBuilder()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Base,
			Sprite = EventAppealTimeAtlas.EventRandomCommentBase,
			SpriteType = UIBasicSprite.Type.Sliced,
			Height = 100,
			Width = 274,
			Position = new VFPosition(-90f, -79f, 0f),
			Children =
			{
				CreateRandomCommentLabelBuilder()
			}
		};

		return builder;
	}

	/// <summary>コメントのラベル</summary>
	private static IVFGameObjectBuilder CreateRandomCommentLabelBuilder()
	{
		// The comment body goes through ReplaceUserName and wraps in a 230-wide, 4-line label
		// inside the 274-wide base.
		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Message = new VFMessage(StringUtil.ReplaceUserName(SessionManager.EventAppealTime.EventRandomCommentBody)),
			Font = ResourceFont.MainFont,
			FontSize = 16,
			Height = 100,
			Width = 230,
			Alignment = NGUIText.Alignment.Left,
			MaxLine = 4,
			FontColor = Color.black,
			LocalPosition = new VFPosition(0f, 0f, 0f)
		};

		return builder;
	}

	/// <summary>獲得モテ度スコアのフレーム</summary>
	private static IVFGameObjectBuilder CreateGotEventMotedoScoreFrameBuilder()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Frame,
			Sprite = EventAppealTimeAtlas.EventGotMotedoScoreFrame,
			Position = new VFPosition(-111f, 76f, 0f),
			Children = { CreateGotEventMotedoScoreLabelBuilder() }
		};

		// The fever icon is placed inside this frame only when EventFeverStartFlag is set.
		if (SessionManager.EventAppealTime.EventFeverStartFlag)
		{
			builder.Children.Add(CreateFeverIcon());
		}

		return builder;
	}

	/// <summary>獲得モテ度スコアのラベル</summary>
	private static IVFGameObjectBuilder CreateGotEventMotedoScoreLabelBuilder()
	{
		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Message = new VFMessage(SessionManager.EventAppealTime.EventReceivedMotedo.ToString()),
			Font = ResourceFont.MainFont,

			Height = 80,
			Width = 100,
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 1,

			FontColor = Color.white,
		};

		// Scores below 100 use size 40 and y 1; from 100 up they use size 32 and y 1.5. For
		// example, 99 is drawn at 40 and 100 at 32.
		if (SessionManager.EventAppealTime.EventReceivedMotedo < 100)
		{
			builder.FontSize = 40;
			builder.LocalPosition = new VFPosition(24f, 1f, 0f);
		}
		else
		{
			builder.FontSize = 32;
			builder.LocalPosition = new VFPosition(24f, 1.5f, 0f);
		}

		return builder;
	}

	/// <summary>フィーバーアイコン</summary>
	public static IVFGameObjectBuilder CreateFeverIcon()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.FeverIcon,
			Sprite = EventAppealTimeAtlas.EventAppealTimeResultFever,
			LocalPosition = new VFPosition(5.8f, 31.6f, 0f)
		};

		return builder;
	}

	/// <summary>現在のモテ度スコアフレーム</summary>
	private static IVFGameObjectBuilder CreateCurrentEventMotedoScoreFrameBuilder()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Frame,
			Sprite = EventAppealTimeAtlas.EventResultCurrentMotedoScoreFrame,
			Position = new VFPosition(-88f, 28.5f, 0f),
			Children = { CreateCurrentEventMotedoScoreLabelBuilder() }
		};

		return builder;
	}

	/// <summary>現在のモテ度スコアラベル</summary>
	private static IVFGameObjectBuilder CreateCurrentEventMotedoScoreLabelBuilder()
	{
		// The score at build time is kept in the closure and compared each update.
		var currentEventMotedoScore = SessionManager.UserStatus.EventMotedoScore;

		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Message = new VFMessage(StringUtil.FormatNumber(currentEventMotedoScore)),
			Font = ResourceFont.MainFont,

			FontSize = 18,
			Height = 40,
			Width = 100,
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 1,

			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
			LocalPosition = new VFPosition(66f, -1.5f, 0f)
		};

		builder.UpdateText += () =>
		{
			// Returns null while the score equals the cached one; a new message is made only when
			// the score changes.
			if (currentEventMotedoScore == SessionManager.UserStatus.EventMotedoScore)
			{
				return null;
			}

			currentEventMotedoScore = SessionManager.UserStatus.EventMotedoScore;
			return new VFMessage(StringUtil.FormatNumber(currentEventMotedoScore));
		};

		return builder;
	}

	private static IVFGameObjectBuilder CreateCurrentEventRankingFrameBuilder()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Frame,
			Texture = EventAppealTimeTexture.CurrentRankingBase,
			Position = new VFPosition(-92f, -6.5f, 0f)
		};

		// A ranking above zero is shown as a number; zero or less shows the "集計中" frame.
		if (SessionManager.EventAppealTime.EventRanking > 0)
		{
			builder.Children.Add(CreateCurrentEventRankingLabelBuilder());
		}
		else
		{
			builder.Children.Add(CreateRankingCalcingFrameBuilder());
		}

		return builder;
	}

	/// <summary>現在のランキングラベル</summary>
	private static IVFGameObjectBuilder CreateCurrentEventRankingLabelBuilder()
	{
		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Message = new VFMessage(StringUtil.FormatNumber(SessionManager.EventAppealTime.EventRanking)),
			Font = ResourceFont.MainFont,

			FontSize = 18,
			Height = 40,
			Width = 100,
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 1,

			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
			LocalPosition = new VFPosition(66f, -1.5f, 0f)
		};

		return builder;
	}

	private static IVFGameObjectBuilder CreateRankingCalcingFrameBuilder()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.RankingCalcingFrame,
			Sprite = EventAppealTimeAtlas.EventStaminaCountBase,
			SpriteType = UIBasicSprite.Type.Sliced,
			LocalPosition = new VFPosition(67f, -0.5f, 0f),
			Width = 126,
			Height = 33,
			Children = { CreateCalcingRankingLabelBuilder() }
		};

		return builder;
	}

	/// <summary>ランキング集計中ラベル</summary>
	private static IVFGameObjectBuilder CreateCalcingRankingLabelBuilder()
	{
		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Message = new VFMessage("集計中"),
			Font = ResourceFont.MainFont,

			FontSize = 16,
			Height = 40,
			Width = 100,
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 1,

			FontColor = StringUtil.HexToColor("#3A5D7A"),
			LocalPosition = new VFPosition(2.5f, -0.5f, 0f)
		};

		return builder;
	}

	/// <summary>フリースタミナのフレーム</summary>
	private static IVFGameObjectBuilder CreateFreeStaminaCountFrameBuilder()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.StaminaCountBase,
			Sprite = EventAppealTimeAtlas.EventStaminaCountBase,
			LocalPosition = new VFPosition(139f, -42f, 0f),
			Children = { CreateFreeStaminaCountLabelBuilder() }
		};

		return builder;
	}

	/// <summary>フリースタミナのラベル</summary>
	private static IVFGameObjectBuilder CreateFreeStaminaCountLabelBuilder()
	{
		// The value is cached so UpdateText can tell when FreeStamina changes, for example when
		// the retry click spends a point.
		var userFreeStamina = SessionManager.UserStatus.FreeStamina;

		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Font = ResourceFont.MainFont,

			FontSize = 18,
			Height = 30,
			Width = 100,
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 1,

			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
			LocalPosition = new VFPosition(0f, 0f, 0f)
		};

		// The frame that holds this label is built only when FreeStamina is above zero, so that
		// path shows "+" and the formatted count.
		if (userFreeStamina > 0)
		{
			builder.Message = new VFMessage("+" + StringUtil.FormatNumber(userFreeStamina));
		}
		else
		{
			builder.Message = new VFMessage(" ");
		}

		// フリースタミナが変わったタイミングで変更(遅延生成スタミナに対応できる)
		builder.UpdateText += () =>
		{
			// Returns null while the count is unchanged; any change is shown with a "+" prefix.
			if (userFreeStamina == SessionManager.UserStatus.FreeStamina)
			{
				return null;
			}
			userFreeStamina = SessionManager.UserStatus.FreeStamina;
			return new VFMessage("+" + StringUtil.FormatNumber(userFreeStamina));
		};

		return builder;
	}

	/// <summary>TOPボタン</summary>
	private static IVFGameObjectBuilder CreateTopButtonBuilder()
	{
		var builder = new VFButtonBuilder
		{
			NameAndDepth = Depth.TopButton,
			Texture = EventAppealTimeTexture.ToTopButton,
			LocalPosition = new VFPosition(196f, 317f, 0f),
			SE = ResourceSE.SE_01
		};

		builder.AddSetting += gameObject =>
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		// TOPへクリック
		builder.OnClick += () =>
		{
			IsDestroy = true;
			EventAppealTimeTopBuildHelper.Create();
		};

		return builder;
	}

	private static IVFGameObjectBuilder CreateItemFeverHeaderBuilder()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.ItemFeverHeader,
			LocalPosition = new VFPosition(0f, 309.9f, 0f)
		};

		// The three-times texture is the default; only FeverFiveTimes switches to the five-times
		// one, so any other defined rate gets the three-times header.
		IVFTexture headerTexture = EventAppealTimeTexture.FeverThreeTimesHeaderResult;
		if (SessionManager.EventAppealTime.ItemFeverRateResult == EventAppealTimeHelper.EventFeverRate.FeverFiveTimes)
		{
			headerTexture = EventAppealTimeTexture.FeverFiveTimesHeaderResult;
		}
		builder.Texture = headerTexture;

		return builder;
	}

	private static IVFGameObjectBuilder CreateCurrentItemFeverLeftTimeFrameBuilder()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.ItemFeverLeftTimeFrame,
			Position = new VFPosition(-139.5f, -243f, 0f),
		};

		// The same rule as the header: FeverFiveTimes selects the five-times base, and every other
		// rate uses the three-times base.
		IVFTexture leftTimeTexture = EventAppealTimeTexture.FeverThreeLeftTimeBase;
		if (SessionManager.EventAppealTime.ItemFeverRateResult == EventAppealTimeHelper.EventFeverRate.FeverFiveTimes)
		{
			leftTimeTexture = EventAppealTimeTexture.FeverFiveLeftTimeBase;
		}
		builder.Texture = leftTimeTexture;

		// Reparents the fever time label, which was created off screen, into this frame. This
		// needs the label's AddSetting to have stored ItemFeverLeftTimeLabel first.
		builder.AddSetting += gameobject =>
		{
			ItemFeverLeftTimeLabel.transform.parent = gameobject.transform;
			// After the parent changes, NGUI's ParentHasChanged is called on the label so it takes
			// its new parent into account.
			ItemFeverLeftTimeLabel.GetComponent<UILabel>().ParentHasChanged();
			ItemFeverLeftTimeLabel.transform.localPosition = new Vector3(31.2f, 0f);
			// The label is shown at half scale under the frame.
			ItemFeverLeftTimeLabel.transform.localScale = new Vector3(0.5f, 0.5f);
		};

		return builder;
	}

	private static IVFGameObjectBuilder CreateFeverBannerAreaBuilder()
	{
		// EventSuccessType 1 selects the success banner; any other value selects the excellent
		// one.
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.FeverBanner,
			Texture =
				SessionManager.EventAppealTime.EventSuccessType == 1
					? EventAppealTimeTexture.FeverBannerAreaSuccess
					: EventAppealTimeTexture.FeverBannerAreaExcellent,
			LocalPosition = new VFPosition(0f, -300f, 0f)
		};

		return builder;
	}
}

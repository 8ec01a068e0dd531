/*
 * Builds the judge my-page screen and runs its entry sequence. DaoList adds a JudgeMyPageDao whose
 * callback fills Dto, and both Init and the panel builders read Dto, so that callback must run
 * before them. Init resets several session flags. It then either plays an opening effect, whose
 * animation end calls DisplayEntryLp, or calls DisplayEntryLp directly. DisplayEntryLp may show an
 * entry web page once per judge id and then starts ShowPopupInOrder, which walks MyPagePopupList
 * with PopupIndex as its cursor and passes itself as each popup's close callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class JudgeMyPageScene : AbstractVFScene
{
	/// <summary>
	/// Each member is passed as NameAndDepth to one of the builders below; the labels and the badge
	/// share members between several objects.
	/// </summary>
	public enum Depth
	{
		Background,
		NormalMypageButton,
		StartButton,
		VoteButton,
		ForecastButton,
		Badge,
		FeverOff,
		FeverOn,
		MenuButton,
		VoteLimitLabel,
		ForecastLimitLabel,
		Effect
	}

	/// <summary>
	/// Set only by the JudgeMyPageDao callback in DaoList; read by Init, DisplayEntryLp and most
	/// button builders.
	/// </summary>
	private JudgeMypageDto Dto;

	/// <summary>
	/// Cursor into Dto.MyPagePopupList; starts at 0 and is only ever increased here, so each popup
	/// of this scene instance is shown at most once.
	/// </summary>
	private int PopupIndex;

	protected override IList<IVFDao> DaoList
	{
		get
		{
			// Each get builds a fresh list: banner daos for the MypageAndroid banner, then a new
			// judge dao appended last.
			IList<IVFDao> daoList = BannerBuildHelper.GetDaoList(AddDaoList, BannerType.MypageAndroid);
			daoList.Add(new JudgeMyPageDao(delegate(JudgeMypageDto myPageDto)
			{
				Dto = myPageDto;
			}));
			return daoList;
		}
	}

	public override IVFResourceBGM BGM => ResourceBGM.BGM08;

	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			List<IVFPanelBuilder> obj = new List<IVFPanelBuilder>
			{
				HeaderBuildHelper.CreateCommonHeaderPanel(),
				BannerBuildHelper.CreateBannerPanel(BannerType.MypageAndroid)
			};
			IVFPanelBuilder item = CreateBackgroundPanel();
			obj.Add(item);
			return obj;
		}
	}

	public override void Init()
	{
		// These session resets run on every entry, before the effect or popups start.
		SessionManager.Story.LoveMeterStartAngle = 0;
		SessionManager.Story.IsFromBetweenStory = false;
		SessionManager.Shop.IsEventMotedoTabSelect = false;
		// Stays true while on this screen; the normal my-page button clears it before leaving.
		SessionManager.Judge.IsJudgeSceneDisplay = true;
		SessionManager.Story.IsPromotionStoryRead = false;
		SessionManager.Story.IsPromotionStoryEnd = false;
		// With the effect, DisplayEntryLp is deferred until the effect animation ends (see
		// CreateEffectPrefab), and the effect's display time is stored as a Unix-time string.
		if (Dto.IsEffectDisplay)
		{
			CreateAnimationPanel().Create();
			JudgeMypagePrefs.LogoEffectDisplayDate = TimeUtil.GetUnixTime().ToString();
		}
		else
		{
			DisplayEntryLp();
		}
	}

	private void DisplayEntryLp()
	{
		// With the entry flag, the entry web page is shown only when this judge id differs from
		// the stored one, and popups wait until that page closes.
		if (SessionManager.Judge.EntryExecuteFlag)
		{
			if (SessionManager.Judge.JudgeId != JudgeMypagePrefs.ShowedInitialPopupJudgeId)
			{
				WebViewPopupBuildHelper.Create(WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptType.Cryption.Encrypt("judge_mypage_after_entry_lp"), delegate
				{
					// The id is stored on close, so a page closed this way is not shown again for
					// the same judge.
					JudgeMypagePrefs.ShowedInitialPopupJudgeId = SessionManager.Judge.JudgeId;
					if (Dto.MyPagePopupList != null && Dto.MyPagePopupList.Count != 0)
					{
						ShowPopupInOrder();
					}
				});
			}
			else if (Dto.MyPagePopupList != null && Dto.MyPagePopupList.Count != 0)
			{
				ShowPopupInOrder();
			}
		}
		else
		{
			// Without the entry flag, the id is still recorded, so a later entry under the same
			// judge id skips the entry page.
			if (SessionManager.Judge.JudgeId != JudgeMypagePrefs.ShowedInitialPopupJudgeId)
			{
				JudgeMypagePrefs.ShowedInitialPopupJudgeId = SessionManager.Judge.JudgeId;
			}
			if (Dto.MyPagePopupList != null && Dto.MyPagePopupList.Count != 0)
			{
				ShowPopupInOrder();
			}
		}
	}

	private void ShowPopupInOrder()
	{
		// True while PopupIndex is in range; with Count 2, indexes 0 and 1 are shown and index 2
		// stops the chain.
		if (Dto.MyPagePopupList.Count >= PopupIndex + 1)
		{
			// Null entries are skipped by advancing and recursing straight to the next index.
			if (Dto.MyPagePopupList[PopupIndex] == null)
			{
				PopupIndex++;
				ShowPopupInOrder();
			}
			else
			{
				// The popup calls ShowPopupInOrder on close to show the next one; this relies on
				// that callback running after Create returns, because PopupIndex is advanced only
				// then.
				Dto.MyPagePopupList[PopupIndex].Create(ShowPopupInOrder);
				PopupIndex++;
			}
		}
	}

	private IVFPanelBuilder CreateAnimationPanel()
	{
		return new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.AnimationPanel,
			Children = 
			{
				CreateEffectPrefab()
			}
		};
	}

	private IVFGameObjectBuilder CreateEffectPrefab()
	{
		// Shared by the two closures below: IsDestroy reports true only once the animation has
		// ended and DisplayEntryLp has been called.
		bool isDestroy = false;
		VFPrefabBuilder vFPrefabBuilder = new VFPrefabBuilder();
		vFPrefabBuilder.NameAndDepth = Depth.Effect;
		vFPrefabBuilder.Prefab = new JudgeMypageOpneningEffectPrefab();
		vFPrefabBuilder.AddSetting += delegate(GameObject gameObject)
		{
			// The effect prefab must contain a VFAnimationController in its hierarchy; the end
			// handler is attached to the first one found.
			VFAnimationController componentInChildren = gameObject.GetComponentInChildren<VFAnimationController>();
			componentInChildren.OnAnimationEnd += delegate
			{
				DisplayEntryLp();
				isDestroy = true;
			};
		};
		vFPrefabBuilder.IsDestroy += () => isDestroy;
		return vFPrefabBuilder;
	}

	private IVFPanelBuilder CreateBackgroundPanel()
	{
		// Holds the background and all five main buttons in one panel; the vote and forecast
		// builders read Dto while this list is built.
		return new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.Background,
			Children = 
			{
				CreateBackgroundBuilder(),
				CreateStartButtonBuilder(),
				CreateNormalMypageButtonBuilder(),
				CreateMenuButtonBuilder(),
				CreateVoteButtonBuilder(),
				CreateForecastButtonBuilder()
			}
		};
	}

	private IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.Background;
		vFGameObjectBuilder.Texture = JudgeMypageTexture.Background;
		vFGameObjectBuilder.LocalPosition = new VFPosition(VFPositionType.Center);
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateNormalMypageButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.NormalMypageButton;
		vFButtonBuilder.Sprite = EventMypageAtlas.NormalMypage;
		vFButtonBuilder.LocalPosition = new VFPosition(-242f, -354f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += delegate(GameObject gameObject)
		{
			UISpriteAnimationEx uISpriteAnimationEx = gameObject.AddComponent<UISpriteAnimationEx>();
			// Bottom-left pivot, so the sprite animation grows from that corner; the animation
			// plays once (loop false) over the eight-entry frame list.
			gameObject.GetComponent<UIWidget>().pivot = UIWidget.Pivot.BottomLeft;
			uISpriteAnimationEx.namePrefix = "button_event_mypage_link_normal_";
			uISpriteAnimationEx.loop = false;
			uISpriteAnimationEx._frames = new int[8]
			{
				18,
				2,
				2,
				2,
				2,
				2,
				2,
				2
			};
		};
		// Clears the flag set in Init and resets the two prefs before moving to the normal my
		// page.
		vFButtonBuilder.OnClick = delegate
		{
			SessionManager.Judge.IsJudgeSceneDisplay = false;
			StorySnsPrefs.ResetPrefs();
			EvidenceBarPrefs.ResetPrefs();
			SceneMoveUtil.MyPageSceneMoveFromJudge();
		};
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateMenuButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.MenuButton;
		vFButtonBuilder.Texture = JudgeMypageTexture.MenuButton;
		vFButtonBuilder.Position = new VFPosition(-197f, -151f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.OnClick += delegate
		{
			// The matching flag from Dto decides whether the menu shows its matching button and
			// how it spaces the other buttons.
			JudgeMypageMenuPopupBuildHelper.Create(Dto.IsMatchingOpen);
		};
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateStartButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.StartButton;
		vFButtonBuilder.Texture = JudgeMypageTexture.ApproachStoryStart;
		vFButtonBuilder.Position = new VFPosition(62f, -278f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		vFButtonBuilder.OnClick += delegate
		{
			// The season is set before StartStory so the story starts in the judge season.
			SessionManager.Story.SeasonId = SeasonId.Judge;
			StoryManager.StartStory();
		};
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateVoteButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.VoteButton;
		// The badge texture and limit badge are used only when both date and time are present; if
		// either is null, the plain texture is used.
		if (Dto.VoteLimitDate != null && Dto.VoteLimitTime != null)
		{
			vFButtonBuilder.Texture = JudgeMypageTexture.VoteButtonBadge;
			vFButtonBuilder.Children.Add(CreateVoteLimitBadgeBuilder());
		}
		else
		{
			vFButtonBuilder.Texture = JudgeMypageTexture.VoteButton;
		}
		vFButtonBuilder.Position = new VFPosition(-51f, -154f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		// During happy hour a fever badge is attached to the vote button only; the forecast button
		// never gets one.
		if (SessionManager.Judge.IsHappyHour)
		{
			vFButtonBuilder.Children.Add(CreateFeverIconBadgeOffBuilder());
		}
		vFButtonBuilder.OnClick += delegate
		{
			Scene.JudgeVote.Move();
		};
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateVoteLimitBadgeBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.Badge;
		// The vote badge sits at x -120 and the forecast badge at x 74, both at y -150.
		vFGameObjectBuilder.Position = new VFPosition(-120f, -150f, 0f);
		vFGameObjectBuilder.Texture = JudgeMypageTexture.LimitDateBadge;
		vFGameObjectBuilder.HasBoxCollider = false;
		vFGameObjectBuilder.Children.Add(CreateVoteLimitDateLabelBuilder());
		vFGameObjectBuilder.Children.Add(CreateVoteLimitTimeLabelBuilder());
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateVoteLimitDateLabelBuilder()
	{
		VFLabelBuilder vFLabelBuilder = new VFLabelBuilder();
		vFLabelBuilder.NameAndDepth = Depth.VoteLimitLabel;
		// Date label: font 20, 9 units up; time label: font 12, 12 units down; both are one line
		// in a 70×20 box rotated 10 degrees about z.
		vFLabelBuilder.LocalPosition = new VFPosition(-4f, 9f, 0f);
		vFLabelBuilder.MaxLine = 1;
		vFLabelBuilder.FontSize = 20;
		vFLabelBuilder.LocalEulerAngles = new Vector3(0f, 0f, 10f);
		vFLabelBuilder.Height = 20;
		vFLabelBuilder.Width = 70;
		vFLabelBuilder.Message = Dto.VoteLimitDate;
		return vFLabelBuilder;
	}

	private IVFGameObjectBuilder CreateVoteLimitTimeLabelBuilder()
	{
		VFLabelBuilder vFLabelBuilder = new VFLabelBuilder();
		vFLabelBuilder.NameAndDepth = Depth.VoteLimitLabel;
		vFLabelBuilder.LocalPosition = new VFPosition(0f, -12f, 0f);
		vFLabelBuilder.MaxLine = 1;
		vFLabelBuilder.FontSize = 12;
		vFLabelBuilder.LocalEulerAngles = new Vector3(0f, 0f, 10f);
		vFLabelBuilder.Height = 20;
		vFLabelBuilder.Width = 70;
		vFLabelBuilder.Message = Dto.VoteLimitTime;
		return vFLabelBuilder;
	}

	/// <summary>
	/// Static because neither fever builder reads Dto; the blinking "on" image is a child of the
	/// "off" image.
	/// </summary>
	private static IVFGameObjectBuilder CreateFeverIconBadgeOffBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.FeverOff;
		vFGameObjectBuilder.LocalPosition = new VFPosition(20f, 44f, 0f);
		vFGameObjectBuilder.Texture = JudgeMypageTexture.HappyHour1;
		vFGameObjectBuilder.HasBoxCollider = false;
		vFGameObjectBuilder.Children.Add(CreateFeverIconBadgeOnBuilder());
		return vFGameObjectBuilder;
	}

	private static IVFGameObjectBuilder CreateFeverIconBadgeOnBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.FeverOn;
		vFGameObjectBuilder.Texture = JudgeMypageTexture.HappyHour2;
		vFGameObjectBuilder.HasBoxCollider = false;
		vFGameObjectBuilder.AddSetting += delegate(GameObject gameObject)
		{
			// PingPong makes alpha run from 1 to 0 and back every 0.8 s, so the "on" image fades
			// in and out over the "off" image.
			TweenAlpha tweenAlpha = gameObject.AddComponent<TweenAlpha>();
			tweenAlpha.duration = 0.8f;
			tweenAlpha.from = 1f;
			tweenAlpha.to = 0f;
			tweenAlpha.style = UITweener.Style.PingPong;
		};
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateForecastButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.ForecastButton;
		// Same rule as the vote button: both forecast date and time must be non-null to show the
		// badge.
		if (Dto.ForecastLimitDate != null && Dto.ForecastLimitTime != null)
		{
			vFButtonBuilder.Texture = JudgeMypageTexture.ForecastButtonBadge;
			vFButtonBuilder.Children.Add(CreateForecastLimitBadgeBuilder());
		}
		else
		{
			vFButtonBuilder.Texture = JudgeMypageTexture.ForecastButton;
		}
		vFButtonBuilder.LocalPosition = new VFPosition(143f, -154f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		vFButtonBuilder.OnClick += delegate
		{
			Scene.JudgeForecast.Move();
		};
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateForecastLimitBadgeBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.Badge;
		vFGameObjectBuilder.Position = new VFPosition(74f, -150f, 0f);
		vFGameObjectBuilder.Texture = JudgeMypageTexture.LimitDateBadge;
		vFGameObjectBuilder.HasBoxCollider = false;
		vFGameObjectBuilder.Children.Add(CreateForecastLimitDateLabelBuilder());
		vFGameObjectBuilder.Children.Add(CreateForecastLimitTimeLabelBuilder());
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateForecastLimitDateLabelBuilder()
	{
		VFLabelBuilder vFLabelBuilder = new VFLabelBuilder();
		vFLabelBuilder.NameAndDepth = Depth.ForecastLimitLabel;
		vFLabelBuilder.LocalPosition = new VFPosition(-4f, 9f, 0f);
		vFLabelBuilder.MaxLine = 1;
		vFLabelBuilder.FontSize = 20;
		vFLabelBuilder.LocalEulerAngles = new Vector3(0f, 0f, 10f);
		vFLabelBuilder.Height = 20;
		vFLabelBuilder.Width = 70;
		vFLabelBuilder.Message = Dto.ForecastLimitDate;
		return vFLabelBuilder;
	}

	private IVFGameObjectBuilder CreateForecastLimitTimeLabelBuilder()
	{
		VFLabelBuilder vFLabelBuilder = new VFLabelBuilder();
		vFLabelBuilder.NameAndDepth = Depth.ForecastLimitLabel;
		vFLabelBuilder.LocalPosition = new VFPosition(0f, -12f, 0f);
		vFLabelBuilder.MaxLine = 1;
		vFLabelBuilder.FontSize = 12;
		vFLabelBuilder.LocalEulerAngles = new Vector3(0f, 0f, 10f);
		vFLabelBuilder.Height = 20;
		vFLabelBuilder.Width = 70;
		vFLabelBuilder.Message = Dto.ForecastLimitTime;
		return vFLabelBuilder;
	}
}

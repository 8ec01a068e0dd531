/*
 * Defines the event my page scene: its data requests, background music, panel layout and the chain
 * of popups shown on entry. DaoList loads banner data plus the event my page data, and that
 * request's callback stores the result in MyPageDto for Init and CreateControlPanel to read later.
 * Init sets session flags and may first show an entry web-view popup, once per event id. It then
 * starts ShowPopupInOrder, which works through MyPagePopupList one popup at a time by passing
 * itself to each popup as the close callback. The control panel holds the navigation buttons, and
 * adds the notice bar, flick banner and badges only when their data allows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.WebView;

public class EventMyPageScene : AbstractVFScene
{
	/// <summary>
	/// EventMyPageBadgeBuildHelper also uses these values to name its badge builders.
	/// </summary>
	public enum ControlDepth
	{
		NormalMypageButton,
		RankingButton,
		StoryMapButton,
		EventInfo,
		Ranking,
		OtokoZukan,
		RankingBadge,
		StartButton,
		AppealTimeButton,
		FeverBadgeBase,
		FeverBadgeIcon01,
		FeverBadgeIcon02,
		StaminaBadge,
		EventInfoButton,
		StaminaBadgeLabel,
		NoticeBackground,
		NoticeLabel,
		Banner
	}

	private enum BackgroundDepth
	{
		Background
	}

	/// <summary>
	/// The EventMyPageDao callback in DaoList sets this; Init and CreateControlPanel read it.
	/// </summary>
	private EventMyPageDto MyPageDto;

	/// <summary>
	/// Index of the next entry in MyPageDto.MyPagePopupList; only ShowPopupInOrder moves it
	/// forward.
	/// </summary>
	private int PopupIndex;

	protected override IList<IVFDao> DaoList
	{
		get
		{
			IList<IVFDao> list = BannerBuildHelper.GetDaoList(AddDaoList, BannerType.MypageAndroid);
			list.Add(new EventMyPageDao(delegate(EventMyPageDto myPageDto)
			{
				MyPageDto = myPageDto;
				// When the session asks for a lead popup, the popup banner requests are queued
				// through AddDaoList, on top of the list returned here.
				if (SessionManager.MyPage.IsLeadPopupNeed)
				{
					IList<IVFDao> daoList = BannerBuildHelper.GetDaoList(AddDaoList, BannerType.PopupAndroid);
					foreach (IVFDao item in daoList)
					{
						AddDaoList(item);
					}
				}
			}));
			return list;
		}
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
			return new List<IVFPanelBuilder>
			{
				HeaderBuildHelper.CreateCommonHeaderPanel(),
				BannerBuildHelper.CreateBannerPanel(BannerType.MypageAndroid),
				CreateBackgroundPanel(),
				CreateControlPanel()
			};
		}
	}

	public override void Init()
	{
		SessionManager.Story.LoveMeterStartAngle = 0;
		SessionManager.Story.IsFromBetweenStory = false;
		SessionManager.Shop.IsEventMotedoTabSelect = true;
		SessionManager.Event.IsEventSceneDisplay = true;
		// With the entry flag set and this event id not yet recorded, the web view popup is shown
		// first and the popup queue waits until it closes. The event id is saved only in that
		// close callback, so closing the popup is what marks it as shown.
		if (SessionManager.Event.EntryExecuteFlag)
		{
			if (SessionManager.Event.EventId != EventMyPagePrefs.ShowedInitialPopupEventId)
			{
				WebViewPopupBuildHelper.Create(WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptType.Cryption.Encrypt("event_mypage_after_entry_lp"), delegate
				{
					EventMyPagePrefs.ShowedInitialPopupEventId = SessionManager.Event.EventId;
					if (MyPageDto.MyPagePopupList != null && MyPageDto.MyPagePopupList.Count != 0)
					{
						ShowPopupInOrder();
					}
				});
				return;
			}
			if (MyPageDto.MyPagePopupList != null && MyPageDto.MyPagePopupList.Count != 0)
			{
				ShowPopupInOrder();
			}
		}
		else
		{
			// Without the entry flag the id is recorded at once, so a later entry for this event
			// skips that web view.
			if (SessionManager.Event.EventId != EventMyPagePrefs.ShowedInitialPopupEventId)
			{
				EventMyPagePrefs.ShowedInitialPopupEventId = SessionManager.Event.EventId;
			}
			if (MyPageDto.MyPagePopupList != null && MyPageDto.MyPagePopupList.Count != 0)
			{
				ShowPopupInOrder();
			}
		}
	}

	private void ShowPopupInOrder()
	{
		// The check passes only while PopupIndex is below Count. The index moves forward after
		// Create returns, so when a popup's close callback runs it reads the next entry. Trace for
		// [A, null, B]: A shows and the index becomes 1. Closing A finds null at 1, so the index
		// becomes 2 and the method recurses. B shows and the index becomes 3. Closing B tests 3 >=
		// 4, which is false, so the chain stops.
		if (MyPageDto.MyPagePopupList.Count >= PopupIndex + 1)
		{
			if (MyPageDto.MyPagePopupList[PopupIndex] != null)
			{
				MyPageDto.MyPagePopupList[PopupIndex].Create(ShowPopupInOrder);
				PopupIndex++;
			}
			else
			{
				PopupIndex++;
				ShowPopupInOrder();
			}
		}
	}

	private IVFPanelBuilder CreateBackgroundPanel()
	{
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder();
		vFPanelBuilder.NameAndDepth = PanelDepth.Background;
		vFPanelBuilder.Children.Add(CreateBackgroundBuilder());
		return vFPanelBuilder;
	}

	private IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = BackgroundDepth.Background,
			Texture = EventMypageTexture.Background,
			LocalPosition = new VFPosition(VFPositionType.Center, null)
		};
	}

	private IVFPanelBuilder CreateControlPanel()
	{
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder();
		vFPanelBuilder.NameAndDepth = PanelDepth.Control;
		vFPanelBuilder.Children.Add(CreateStoryMapButtonBuilder());
		vFPanelBuilder.Children.Add(CreateEventInfoButtonBuilder());
		vFPanelBuilder.Children.Add(CreateRankingButtonBuilder());
		vFPanelBuilder.Children.Add(CreateOtokoZukanButtonBuilder());
		// The notice bar is added only when its list is non-empty.
		if (MyPageDto.NoticeBarDtoList != null && MyPageDto.NoticeBarDtoList.Count > 0)
		{
			vFPanelBuilder.Children.Add(NoticeBarBuildHelper.Create(MyPageDto.NoticeBarDtoList));
		}
		// The flick banner needs a non-empty list and also SubmissionFlag set to false.
		if (MyPageDto.FlickBannerDtoList != null && MyPageDto.FlickBannerDtoList.Count > 0 && !SessionManager.UserStatus.SubmissionFlag)
		{
			vFPanelBuilder.Children.Add(MyPageFlickBannerHelper.Create(MyPageDto.FlickBannerDtoList, new VFPosition(-81f, -47f, 0f)));
		}
		vFPanelBuilder.Children.Add(CreateAppealTimeButtonBuilder());
		vFPanelBuilder.Children.Add(CreateStartButtonBuilder());
		vFPanelBuilder.Children.Add(CreateNormalMypageButtonBuilder());
		return vFPanelBuilder;
	}

	private IVFGameObjectBuilder CreateNormalMypageButtonBuilder()
	{
		return new VFButtonBuilder
		{
			NameAndDepth = ControlDepth.NormalMypageButton,
			Sprite = EventMypageAtlas.NormalMypage,
			LocalPosition = new VFPosition(-242f, -354f, 0f),
			SE = ResourceSE.SE_01,
			AddSetting = delegate(GameObject gameObject)
			{
				UISpriteAnimationEx uISpriteAnimationEx = gameObject.AddComponent<UISpriteAnimationEx>();
				UIWidget component = gameObject.GetComponent<UIWidget>();
				// A bottom-left pivot is set together with a non-looping sprite animation over
				// frames whose names start with the given prefix.
				component.pivot = UIWidget.Pivot.BottomLeft;
				uISpriteAnimationEx.namePrefix = "button_event_mypage_link_normal_";
				uISpriteAnimationEx.loop = false;
				uISpriteAnimationEx._frames = new int[8] { 18, 2, 2, 2, 2, 2, 2, 2 };
			},
			OnClick = delegate
			{
				// Clears the event display flag and resets the story SNS and evidence bar prefs
				// before leaving for the normal my page.
				SessionManager.Event.IsEventSceneDisplay = false;
				StorySnsPrefs.ResetPrefs();
				EvidenceBarPrefs.ResetPrefs();
				SceneMoveUtil.MyPageSceneMoveFromEvent();
			}
		};
	}

	private IVFGameObjectBuilder CreateStoryMapButtonBuilder()
	{
		return new VFButtonBuilder
		{
			NameAndDepth = ControlDepth.StoryMapButton,
			Texture = EventMypageTexture.StoryMap,
			LocalPosition = new VFPosition(-150f, -19f, 0f),
			SE = ResourceSE.SE_01,
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			OnClick = delegate
			{
				EventStorymapDetailPopup.Create(SessionManager.Event.EventId);
			}
		};
	}

	private IVFGameObjectBuilder CreateEventInfoButtonBuilder()
	{
		return new VFButtonBuilder
		{
			NameAndDepth = ControlDepth.EventInfo,
			Texture = EventMypageTexture.EventInfo,
			LocalPosition = new VFPosition(-150f, -85f, 0f),
			SE = ResourceSE.SE_01,
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			OnClick = delegate
			{
				WebViewPopupBuildHelper.Create(WebCgi.EventInfo.UrlWithParams);
			}
		};
	}

	private IVFGameObjectBuilder CreateRankingButtonBuilder()
	{
		return new VFButtonBuilder
		{
			NameAndDepth = ControlDepth.Ranking,
			Texture = EventMypageTexture.Ranking,
			LocalPosition = new VFPosition(-150f, 47f, 0f),
			SE = ResourceSE.SE_01,
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			OnClick = delegate
			{
				Scene.EventRanking.Move();
			}
		};
	}

	private IVFGameObjectBuilder CreateOtokoZukanButtonBuilder()
	{
		return new VFButtonBuilder
		{
			NameAndDepth = ControlDepth.OtokoZukan,
			Texture = EventMypageTexture.OtokoZukan,
			LocalPosition = new VFPosition(-159f, -163f, 0f),
			SE = ResourceSE.SE_01,
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			OnClick = delegate
			{
				Scene.OtokoZukan.Move();
			}
		};
	}

	private IVFGameObjectBuilder CreateAppealTimeButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder
		{
			NameAndDepth = ControlDepth.AppealTimeButton,
			Texture = EventMypageTexture.AppealTime,
			LocalPosition = new VFPosition(167f, -131f, 0f),
			SE = ResourceSE.SE_01,
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			OnClick = delegate
			{
				Scene.EventAppealTime.Move();
			}
		};
		// The stamina badge appears only when stamina is above zero. The fever badge appears when
		// either fever flag is set, so both badges can show at once.
		if (SessionManager.UserStatus.Stamina > 0)
		{
			vFButtonBuilder.Children.Add(EventMyPageBadgeBuildHelper.CreateStaminaBadge());
		}
		if (SessionManager.EventAppealTime.EventFeverStartFlag || SessionManager.EventAppealTime.EventEntryFeverStartFlag)
		{
			vFButtonBuilder.Children.Add(EventMyPageBadgeBuildHelper.CreateFeverBadge());
		}
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateStartButtonBuilder()
	{
		return new VFButtonBuilder
		{
			NameAndDepth = ControlDepth.StartButton,
			Texture = EventMypageTexture.StartButton,
			LocalPosition = new VFPosition(76f, -273f, 0f),
			SE = ResourceSE.SE_01,
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			OnClick = delegate
			{
				// The event season is set before StartStory so that the story runs under it.
				SessionManager.Story.SeasonId = SeasonId.Event;
				StoryManager.StartStory();
			}
		};
	}
}

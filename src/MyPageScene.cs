/*
 * Builds the game's home menu scene, fills it from server data and routes button taps to other
 * scenes. DaoList's MyPageDao callback stores MyPageDto, and PanelList, Init and every builder
 * then read it, so that callback must have run before any of them. Init runs a chain of startup
 * popups and then raises the static IsSlideEffectStart flag. The effect prefab's Update polls that
 * flag to play the slide-in, and its animation-end handler starts the event button animation and
 * the notice balloons. The event and judge flows each wait for a server entry call and for every
 * listed texture to exist before they change scene, routing through InitDownload when the stored
 * last-update stamp is missing or older than the session's.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class MyPageScene : AbstractVFScene
{
	private enum BackgroundDepth
	{
		Background,
	}

	public enum MenuBaseDepth
	{
		MenuBase,
		Logo,
		FlickBannerGuide,
		NewsButton,
		StoryMapButton,
		PresentBoxButton,
		HelpButton,
		NewsBadge,
		PresentBoxBadgeBase,
		PresentBoxBadgeLabel,
	}

	private enum PortionDepth
	{
		HeroineHair,
	}

	public enum ForegroundDepth
	{
		StartButtonForeground,
		StartButton,
		AppealTimeButton,
		StaminaBadgeBase,
		StaminaBadgeLabel,
		FeverIconBadgeOn,
		FeverIconBadgeOff,
		NoticeBackground,
		NoticeLabel,
		EventMyPageButton,
		EventOtokozukanButton,
		JudgeButton
	}

	private enum BannerDepth
	{
		Banner
	}

	/// <summary>
	/// Position in MyPageDto.MyPagePopupList of the next popup to show. Init resets it to 0 and
	/// ShowPopupInOrder advances it.
	/// </summary>
	private int PopupIndex;

	/// <summary>
	/// Filled by the menu base panel's creation callback and handed to the effect animation
	/// controller as BasePanel. It stays null until that panel exists.
	/// </summary>
	private UnityEngine.GameObject BasePanel;

	/// <summary>
	/// Filled by the portion panel's creation callback and handed to the effect animation
	/// controller as PatternPanel.
	/// </summary>
	private UnityEngine.GameObject PortionPanel;

	/// <summary>
	/// Set by whichever event button is built (reject or go), both of which are added only while
	/// the event is open. It is played when the intro animation ends.
	/// </summary>
	private UISpriteAnimationEx SpriteAnim;

	/// <summary>
	/// Assigned only in the MyPageDao callback inside DaoList. Until then it is null and any
	/// builder reading it would throw.
	/// </summary>
	private MyPageDto MyPageDto { get; set; }

	/// <summary>
	/// Combines the banner DAOs for BannerType.MypageAndroid with a MyPageDao. Popup banner DAOs
	/// are queued through AddDaoList from inside the MyPageDao callback, because whether they are
	/// needed is decided by SessionManager.MyPage.IsLeadPopupNeed at the moment the page data
	/// arrives.
	/// </summary>
	protected override IList<IVFDao> DaoList {
		get {
			IList<IVFDao> daoList = BannerBuildHelper.GetDaoList(delegate (IVFDao dao) {
				AddDaoList(dao);
			}, BannerType.MypageAndroid);
			daoList.Add(new MyPageDao(delegate (MyPageDto myPageDto) {
				MyPageDto = myPageDto;
				if (SessionManager.MyPage.IsLeadPopupNeed) {
					IList<IVFDao> daoList2 = BannerBuildHelper.GetDaoList(delegate (IVFDao dao) {
						AddDaoList(dao);
					}, BannerType.PopupAndroid);
					foreach (IVFDao item in daoList2)
					{
						AddDaoList(item);
					}
				}
			}));
			return daoList;
		}
	}

	public override IVFResourceBGM BGM {
		get {
			return ResourceBGM.BGM01;
		}
	}

	/// <summary>
	/// Static handshake between the popup chain and the effect prefab: it is set true once popups
	/// are finished or absent, and cleared by the prefab's Update after the slide plays. Init
	/// clears it first so a stale value cannot trigger the slide before popups run.
	/// </summary>
	public static bool IsSlideEffectStart { get; set; }

	/// <summary>
	/// Panels are listed header first and effect last. The effect panel follows the menu base and
	/// portion panels, whose creation callbacks fill BasePanel and PortionPanel for the effect
	/// prefab's callback to read.
	/// </summary>
	public override IList<IVFPanelBuilder> PanelList {
		get {
			List<IVFPanelBuilder> list = new List<IVFPanelBuilder>();
			list.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
			list.Add(BannerBuildHelper.CreateBannerPanel(BannerType.MypageAndroid));
			list.Add(CreateBackgroundPanel());
			list.Add(CreateMenuBasePanel());
			list.Add(CreatePortionPanel());
			list.Add(CreateForegroundPanel());
			list.Add(CreateEffectPanel());
			// The return web view is added only when WebViewUrl is neither null nor empty.
			if (!string.IsNullOrEmpty(MyPageDto.WebViewUrl)) {
				list.Add(CreateReturnWebViewBuilder());
			}
			return list;
		}
	}

	/// <summary>
	/// Clears per-visit session flags for story, shop and event, then starts the popup chain. If
	/// there are no popups, it marks the slide to start straight away.
	/// </summary>
	public override void Init()
	{
		PopupIndex = 0;
		SessionManager.Story.LoveMeterStartAngle = 0;
		SessionManager.Story.IsFromBetweenStory = false;
		IsSlideEffectStart = false;
		SessionManager.Shop.IsEventMotedoTabSelect = false;
		SessionManager.Event.IsEventSceneDisplay = false;
		SessionManager.Story.IsEventAllRouteClearStoryRead = false;
		SessionManager.Story.IsPromotionStoryRead = false;
		SessionManager.Story.IsPromotionStoryEnd = false;
		// A null or empty popup list skips the chain entirely.
		if (MyPageDto.MyPagePopupList != null && MyPageDto.MyPagePopupList.Count != 0) {
			ShowPopupInOrder();
		}
		else {
			IsSlideEffectStart = true;
		}
	}

	/// <summary>
	/// Shows popups one at a time by passing itself as each popup's completion callback. Example
	/// with three entries where entry 1 is null: entry 0 is created and the index becomes 1. When
	/// that popup later calls back, entry 1 is null, so the index becomes 2 and the method
	/// recurses. Entry 2 is created and the index becomes 3. On its callback, Count 3 &lt; 4, so
	/// the slide flag is set.
	/// </summary>
	private void ShowPopupInOrder()
	{
		// True once PopupIndex has passed the last entry, which ends the chain.
		if (MyPageDto.MyPagePopupList.Count < PopupIndex + 1) {
			IsSlideEffectStart = true;
		}
		else if (MyPageDto.MyPagePopupList[PopupIndex] == null) {
			// Null entries are skipped without waiting for a callback.
			PopupIndex++;
			ShowPopupInOrder();
		}
		else {
			MyPageDto.MyPagePopupList[PopupIndex].Create(ShowPopupInOrder);
			PopupIndex++;
		}
	}

	private IVFPanelBuilder CreateBackgroundPanel()
	{
		return new VFPanelBuilder {
			NameAndDepth = PanelDepth.Background,
			Children = {
				CreateBackgroundBuilder()
			}
		};
	}

	private IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = BackgroundDepth.Background,
			Texture = MyPageTexture.Background,
			LocalPosition = new VFPosition(VFPositionType.Center, null, 0f)
		};
	}

	private IVFPanelBuilder CreateMenuBasePanel()
	{
		// The panel starts at ScreenUtil.OffscreenPosition. The callback captures the created
		// object so it can be passed to the animation controller.
		return new VFPanelBuilder(delegate (UnityEngine.GameObject basePanel) {
			BasePanel = basePanel;
		}) {
			NameAndDepth = PanelDepth.Base,
			LocalPosition = ScreenUtil.OffscreenPosition,
			Children = {
				CreateMenuBaseBuilder()
			}
		};
	}

	private IVFGameObjectBuilder CreateMenuBaseBuilder()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = MenuBaseDepth.MenuBase,
			Texture = MyPageTexture.MenuBase,
			LocalPosition = new VFPosition(-80f, -47f, 0f),
			Children = {
				CreateControlPanel()
			}
		};
	}

	private IVFPanelBuilder CreateControlPanel()
	{
		IVFPanelBuilder panelBuilder = new VFPanelBuilder();
		panelBuilder.NameAndDepth = PanelDepth.Control;
		panelBuilder.Children.Add(CreateLogoBuilder());
		// The flick banner is added only when banners exist and
		// SessionManager.UserStatus.SubmissionFlag is false.
		if (MyPageDto.FlickBannerDtoList != null && MyPageDto.FlickBannerDtoList.Count != 0 && !SessionManager.UserStatus.SubmissionFlag) {
			panelBuilder.Children.Add(MyPageFlickBannerHelper.Create(MyPageDto));
		}
		panelBuilder.Children.Add(CreateNewsButtonBuilder());
		panelBuilder.Children.Add(CreateStoryMapButtonBuilder());
		panelBuilder.Children.Add(CreatePresentBoxButtonBuilder());
		panelBuilder.Children.Add(CreateHelpButtonBuilder());
		panelBuilder.Children.Add(CreateGoOtokozukanButtonBuilder());
		return panelBuilder;
	}

	private IVFGameObjectBuilder CreateLogoBuilder()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = MenuBaseDepth.Logo,
			Sprite = MyPageAtlas.Logo,
			LocalPosition = new VFPosition(-37f, 305f, 0f)
		};
	}

	private IVFGameObjectBuilder CreateNewsButtonBuilder()
	{
		VFButtonBuilder buttonBuilder = new VFButtonBuilder {
			NameAndDepth = MenuBaseDepth.NewsButton,
			Sprite = MyPageAtlas.NewsButton,
			LocalPosition = new VFPosition(-85f, 106f, 0f),
			SE = ResourceSE.SE_01,
			OnClick = delegate {
				NewsBuildHelper.Create();
			}
		};
		buttonBuilder.AddSetting += delegate(UnityEngine.GameObject gameObject) {
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		return buttonBuilder;
	}

	private IVFGameObjectBuilder CreateStoryMapButtonBuilder()
	{
		VFButtonBuilder buttonBuilder = new VFButtonBuilder {
			NameAndDepth = MenuBaseDepth.StoryMapButton,
			Sprite = MyPageAtlas.StoryMapButton,
			LocalPosition = new VFPosition(4f, 106f, 0f),
			SE = ResourceSE.SE_01,
			OnClick = delegate {
				SessionManager.StoryMap.SeasonId = SeasonId.DoubtPart;
				SessionManager.StoryMap.EpisodeTypeId = 0;
				Scene.StoryMap.Move();
			}
		};
		buttonBuilder.AddSetting += delegate(UnityEngine.GameObject gameObject) {
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		// The "new" badge depends only on the server-supplied flag.
		if (MyPageDto.StoryMapBadgeDisplayFlagFromWeb) {
			buttonBuilder.Children.Add(MyPageBadgeHelper.CreateStoryMapNewBadge());
		}
		return buttonBuilder;
	}

	private IVFGameObjectBuilder CreatePresentBoxButtonBuilder()
	{
		VFButtonBuilder buttonBuilder = new VFButtonBuilder {
			NameAndDepth = MenuBaseDepth.PresentBoxButton,
			Sprite = MyPageAtlas.PresentBoxButton,
			LocalPosition = new VFPosition(-105f, -50f, 0f),
			SE = ResourceSE.SE_01,
			OnClick = delegate {
				ReceiveBoxBuildHelper.Create();
				// During the TA00 tutorial step, opening the present box advances the tutorial to
				// TA00Popup2_1. That tutorial is first shown at TA00Popup1 by the effect prefab's
				// Update.
				if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TA00) {
					MyPageTutorialHelper.SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage.TA00Popup2_1);
				}
			}
		};
		buttonBuilder.AddSetting += delegate(UnityEngine.GameObject gameObject) {
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		// The receivable badge appears only for a positive stock count.
		if (SessionManager.MyPage.StockReceivableCount > 0) {
			buttonBuilder.Children.Add(MyPageBadgeHelper.CreatePresentReceivableBadge());
		}
		return buttonBuilder;
	}

	private IVFGameObjectBuilder CreateHelpButtonBuilder()
	{
		VFButtonBuilder buttonBuilder = new VFButtonBuilder {
			NameAndDepth = MenuBaseDepth.HelpButton,
			Sprite = MyPageAtlas.HelpButton,
			LocalPosition = new VFPosition(-106f, -123f, 0f),
			SE = ResourceSE.SE_01,
			OnClick = delegate {
				Scene.HelpAndSetting.Move();
			}
		};
		buttonBuilder.AddSetting += delegate(UnityEngine.GameObject gameObject) {
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		return buttonBuilder;
	}

	private IVFPanelBuilder CreateReturnWebViewBuilder()
	{
		// The stored back web view size is cast to int for the builder's constructor.
		WebViewBuilder webViewBuilder = new WebViewBuilder((int)SessionManager.MyPage.BackWebViewSize);
		// When the page URL already carries a query, each '?' in the access-code suffix becomes
		// '&'. This lets the suffix extend the existing query instead of opening a second one.
		if (MyPageDto.WebViewUrl.Contains("?")) {
			webViewBuilder.Url = ApServer.WebRoot.Path + MyPageDto.WebViewUrl + WebCgi.AccessCodeCommonEncrypt.Replace('?', '&');
		}
		else {
			webViewBuilder.Url = ApServer.WebRoot.Path + MyPageDto.WebViewUrl + WebCgi.AccessCodeCommonEncrypt;
		}
		webViewBuilder.IsStatusUpdate = true;
		return webViewBuilder;
	}

	private IVFPanelBuilder CreatePortionPanel()
	{
		// Like the menu base panel, this starts offscreen and stores its created object for the
		// animation controller.
		return new VFPanelBuilder(delegate (UnityEngine.GameObject portionPanel) {
			PortionPanel = portionPanel;
		}) {
			NameAndDepth = PanelDepth.Portion,
			LocalPosition = ScreenUtil.OffscreenPosition,
			Children = {
				CreateHeroinePortionBuilder()
			}
		};
	}

	private IVFGameObjectBuilder CreateHeroinePortionBuilder()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = PortionDepth.HeroineHair,
			Texture = MyPageTexture.HeroinePortion,
			LocalPosition = new VFPosition(0f, 0f, 0f)
		};
	}

	private IVFPanelBuilder CreateForegroundPanel()
	{
		IVFPanelBuilder panelBuilder = new VFPanelBuilder();
		panelBuilder.NameAndDepth = PanelDepth.Foreground;
		// The notice bar is added only when the notice list is non-null and non-empty.
		if (MyPageDto.NoticeBarDtoList != null && MyPageDto.NoticeBarDtoList.Count != 0) {
			panelBuilder.Children.Add(MyPageNoticeBarHelper.Create(MyPageDto));
		}
		panelBuilder.Children.Add(CreateAppealTimeButtonBuilder());
		panelBuilder.Children.Add(CreateStartButtonBuilder());
		// At most one event button is added. It is the reject variant when
		// EventRejectPopupDto.EventCondition is non-zero, otherwise the entry variant. This branch
		// reads EventRejectPopupDto, so that DTO must be set while the event is open.
		if (SessionManager.Event.IsEventOpen) {
			if (MyPageDto.EventRejectPopupDto.EventCondition != 0) {
				panelBuilder.Children.Add(CreateRejectEventMyPageButtonBuilder());
			}
			else {
				panelBuilder.Children.Add(CreateGoEventMyPageButtonBuilder());
			}
		}
		panelBuilder.Children.Add(CreateGoJudgeButtonBuilder());
		return panelBuilder;
	}

	private IVFGameObjectBuilder CreateAppealTimeButtonBuilder()
	{
		VFButtonBuilder buttonBuilder = new VFButtonBuilder {
			NameAndDepth = ForegroundDepth.AppealTimeButton,
			Sprite = MyPageAtlas.AppealTimeButton,
			LocalPosition = new VFPosition(174f, -144f, 0f),
			SE = ResourceSE.SE_01,
			OnClick = delegate {
				Scene.AppealTime.Move();
			}
		};
		buttonBuilder.AddSetting += delegate(UnityEngine.GameObject gameObject) {
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		// The stamina badge appears only when stamina is above zero.
		if (SessionManager.UserStatus.Stamina > 0) {
			buttonBuilder.Children.Add(MyPageBadgeHelper.CreateStaminaBadge());
		}
		// Both fever icon badges are added together whenever the fever flag is set.
		if (SessionManager.AppealTime.FeverStartFlag) {
			buttonBuilder.Children.Add(MyPageBadgeHelper.CreateFeverIconBadgeOn());
			buttonBuilder.Children.Add(MyPageBadgeHelper.CreateFeverIconBadgeOff());
		}
		// The enabled check is a delegate, so it reads MyPageDto.AppealTimeReleaseFlagFromWeb each
		// time it is invoked rather than once at build time.
		buttonBuilder.IsEnabled += () => MyPageDto.AppealTimeReleaseFlagFromWeb;
		return buttonBuilder;
	}

	private IVFGameObjectBuilder CreateStartButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = ForegroundDepth.StartButton;
		vFButtonBuilder.Sprite = SessionManager.Event.IsEventOpen ? MyPageAtlas.EventStartButton : MyPageAtlas.StartButton;
		vFButtonBuilder.LocalPosition = new VFPosition(0f, -267f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		// When the server flag is set, tapping opens the save-slot screen first; otherwise the
		// story starts directly.
		vFButtonBuilder.OnClick = delegate {
			if (MyPageDto.SaveSlotFlagFromWeb) {
				SaveSlotBuildHelper.Create();
			}
			else {
				StoryManager.StartStory();
			}
		};
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateRejectEventMyPageButtonBuilder()
	{
		VFButtonBuilder buttonBuilder = new VFButtonBuilder {
			NameAndDepth = ForegroundDepth.EventMyPageButton,
			Sprite = EventRejectButtonAtlas.EventRejectLinkButton,
			LocalPosition = new VFPosition(-242f, -354f, 0f),
			SE = ResourceSE.SE_01,
			OnClick = delegate {
				EventRejectPopupBuildHelper.Create(MyPageDto.EventRejectPopupDto);
			}
		};
		// Adds a non-looping, bottom-left-pivoted sprite animation over eight frame entries and
		// pauses it immediately. The intro animation's end handler plays it later.
		buttonBuilder.AddSetting += delegate(UnityEngine.GameObject gameObject) {
			SpriteAnim = gameObject.AddComponent<UISpriteAnimationEx>();
			UIWidget widget = gameObject.GetComponent<UIWidget>();
			widget.pivot = UIWidget.Pivot.BottomLeft;
			SpriteAnim.namePrefix = "button_mypage_link_event_reject_";
			SpriteAnim.loop = false;
			SpriteAnim._frames = new int[8] { 6, 2, 2, 2, 2, 2, 2, 2 };
			SpriteAnim.Pause();
		};
		return buttonBuilder;
	}

	private IVFGameObjectBuilder CreateGoEventMyPageButtonBuilder()
	{
		VFButtonBuilder buttonBuilder = new VFButtonBuilder {
			NameAndDepth = ForegroundDepth.EventMyPageButton,
			Sprite = MyPageAtlas.EventLinkButton,
			LocalPosition = new VFPosition(-242f, -354f, 0f),
			SE = ResourceSE.SE_01,
			OnClick = delegate {
				ExecuteEventEntry();
			}
		};
		buttonBuilder.AddSetting += delegate(UnityEngine.GameObject gameObject) {
			SpriteAnim = gameObject.AddComponent<UISpriteAnimationEx>();
			UIWidget widget = gameObject.GetComponent<UIWidget>();
			widget.pivot = UIWidget.Pivot.BottomLeft;
			SpriteAnim.namePrefix = "button_mypage_link_event_";
			SpriteAnim.loop = false;
			SpriteAnim._frames = new int[8] { 6, 2, 2, 2, 2, 2, 2, 2 };
			SpriteAnim.Pause();
		};
		return buttonBuilder;
	}

	/// <summary>
	/// Joins an unknown number of asynchronous texture checks with a counter. Each texture calls
	/// back once, immediately if it exists or after its download, and the scene change runs only
	/// when the count equals TextureList.Count. Example: with three textures of which one is
	/// missing, two immediate callbacks bring count to 2 and the finished download brings it to 3,
	/// which proceeds. An empty list never calls back, so no move happens.
	/// </summary>
	private void ExecuteEventEntry()
	{
		int count = 0;
		Action callback = delegate {
			count++;
			if (count == SessionManager.Event.TextureList.Count) {
				SessionManager.Event.IsEventSceneDisplay = true;
				StorySnsPrefs.ResetPrefs();
				EvidenceBarPrefs.ResetPrefs();
				SessionManager.Story.SeasonId = SeasonId.Event;
				long lastUpdate = DownloadPrefs.GetEventLastUpdate();
				// A stored stamp of 0 is treated as never downloaded, and the same download route
				// is taken as for an outdated stamp.
				if (lastUpdate == 0L) {
					SessionManager.Download.NextSceneName = "EventMypage";
					Scene.InitDownload.Move();
				}
				else if (lastUpdate < SessionManager.Download.LastUpdate) {
					SessionManager.Download.NextSceneName = "EventMypage";
					Scene.InitDownload.Move();
				}
				else {
					Scene.EventMypage.Move();
				}
			}
		};
		// The flag is cleared before the entry request runs.
		SessionManager.Event.EntryExecuteFlag = false;
		EventEntryDao eventEntryDao = new EventEntryDao(delegate(bool result)
		{
			if (result) {
				foreach (IVFTexture texture in SessionManager.Event.TextureList) {
					if (!texture.IsExist) {
						// The download callback ignores its success flag, so a failed download
						// still counts toward the total.
						VFDownloadDao downloadDao = new VFDownloadDao(texture, delegate(IVFResource resorce, bool ret) {
							callback();
						});
						downloadDao.Execute();
					}
					else {
						callback();
					}
				}
				return;
			}
			// When entry fails, the entry popup is shown instead and no scene change happens.
			EventEntryPopup eventEntryPopup = new EventEntryPopup();
			eventEntryPopup.SetPopupTextureList();
			eventEntryPopup.Create();
		});
		eventEntryDao.Execute();
	}

	private IVFGameObjectBuilder CreateGoOtokozukanButtonBuilder()
	{
		VFButtonBuilder buttonBuilder = new VFButtonBuilder {
			NameAndDepth = ForegroundDepth.EventOtokozukanButton,
			Texture = new DlTexture("button_mypage_zukan_small.png"),
			LocalPosition = new VFPosition(-92f, 37f, 0f),
			SE = ResourceSE.SE_01,
			OnClick = delegate {
				Scene.OtokoZukan.Move();
			}
		};
		buttonBuilder.AddSetting += delegate(UnityEngine.GameObject gameObject) {
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		return buttonBuilder;
	}

	private IVFGameObjectBuilder CreateGoJudgeButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = ForegroundDepth.JudgeButton;
		// Closed or open texture is chosen first. The calculating state then overrides either one.
		vFButtonBuilder.Texture = ((!SessionManager.Judge.IsJudgeOpen) ? MyPageTexture.JudgeCloseButton : MyPageTexture.JudgeOpenButton);
		if (SessionManager.Judge.IsJudgeCalculating) {
			vFButtonBuilder.Texture = MyPageTexture.JudgeCalculatingButton;
		}
		vFButtonBuilder.LocalPosition = new VFPosition(9f, -140f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		vFButtonBuilder.OnClick = delegate {
			// Taps do nothing while results are calculating. When judging is closed, the results
			// path runs; when it is open, the entry path runs.
			if (!SessionManager.Judge.IsJudgeCalculating) {
				if (!SessionManager.Judge.IsJudgeOpen) {
					// The server check decides whether the results effect scene or the results
					// page comes next. Then the same counter join waits for all judge textures
					// before calling MoveJudgeResult.
					JudgeResultDiaplayCheckDao judgeResultDiaplayCheckDao = new JudgeResultDiaplayCheckDao(delegate(bool isEffectDisplay) {
						if (isEffectDisplay) {
							SessionManager.Download.NextSceneName = Scene.Name.JudgeResultEffect.ToString();
						}
						else {
							SessionManager.Download.NextSceneName = Scene.Name.JudgeResultMypage.ToString();
						}
						int count = 0;
						Action callback = delegate {
							count++;
							if (count == SessionManager.Judge.TextureList.Count) {
								MoveJudgeResult();
							}
						};
						foreach (IVFTexture texture in SessionManager.Judge.TextureList) {
							if (!texture.IsExist) {
								VFDownloadDao downloadDao = new VFDownloadDao(texture, delegate(IVFResource resorce, bool result) {
									callback();
								});
								downloadDao.Execute();
							}
							else {
								callback();
							}
						}
					});
					judgeResultDiaplayCheckDao.Execute();
				}
				else {
					ExecuteJudgeEntry();
				}
			}
		};
		return vFButtonBuilder;
	}

	/// <summary>
	/// Expects NextSceneName to have been set by the caller. It goes through InitDownload when the
	/// stored judge stamp is 0 or older than the session's, otherwise it moves straight to
	/// NextSceneName.
	/// </summary>
	private void MoveJudgeResult()
	{
		SessionManager.Story.SeasonId = SeasonId.Judge;
		SessionManager.Judge.IsJudgeResultSceneDisplay = true;
		long judgeLastUpdate = DownloadPrefs.GetJudgeLastUpdate();
		if (judgeLastUpdate == 0L) {
			Scene.InitDownload.Move();
		}
		else if (judgeLastUpdate < SessionManager.Download.JudgeLastUpdate) {
			Scene.InitDownload.Move();
		}
		else {
			Scene.Move(SessionManager.Download.NextSceneName);
		}
	}

	/// <summary>
	/// Follows the same entry, texture join and download routing as ExecuteEventEntry, but uses
	/// judge session state, JudgeLastUpdate and the JudgeMypage scene.
	/// </summary>
	private void ExecuteJudgeEntry()
	{
		int count = 0;
		Action callback = delegate {
			count++;
			if (count == SessionManager.Judge.TextureList.Count) {
				SessionManager.Judge.IsJudgeSceneDisplay = true;
				StorySnsPrefs.ResetPrefs();
				EvidenceBarPrefs.ResetPrefs();
				SessionManager.Story.SeasonId = SeasonId.Judge;
				long judgeLastUpdate = DownloadPrefs.GetJudgeLastUpdate();
				if (judgeLastUpdate == 0L) {
					SessionManager.Download.NextSceneName = Scene.Name.JudgeMypage.ToString();
					Scene.InitDownload.Move();
				}
				else if (judgeLastUpdate < SessionManager.Download.JudgeLastUpdate) {
					SessionManager.Download.NextSceneName = Scene.Name.JudgeMypage.ToString();
					Scene.InitDownload.Move();
				}
				else {
					Scene.JudgeMypage.Move();
				}
			}
		};
		SessionManager.Judge.EntryExecuteFlag = false;
		JudgeEntryDao judgeEntryDao = new JudgeEntryDao(delegate(bool result)
		{
			if (result) {
				foreach (IVFTexture texture in SessionManager.Judge.TextureList) {
					if (!texture.IsExist) {
						VFDownloadDao downloadDao = new VFDownloadDao(texture, delegate(IVFResource resorce, bool ret) {
							callback();
						});
						downloadDao.Execute();
					}
					else {
						callback();
					}
				}
				return;
			}
			JudgeEntryPopup judgeEntryPopup = new JudgeEntryPopup();
			judgeEntryPopup.SetPopupTextureList();
			judgeEntryPopup.Create();
		});
		judgeEntryDao.Execute();
	}

	private IVFPanelBuilder CreateEffectPanel()
	{
		return new VFPanelBuilder {
			Name = "EffectAnimation",
			Children = {
				CreateMyPageEffectPrefabBuilder()
			}
		};
	}

	private IVFGameObjectBuilder CreateMyPageEffectPrefabBuilder()
	{
		// Shared between the creation callback, which assigns it, and the Update handler, which
		// calls PlaySlide on it.
		MypageAnimationController controller = null;
		VFPrefabBuilder prefabBuilder = new VFPrefabBuilder(delegate (UnityEngine.GameObject gameObject) {
			controller = gameObject.GetComponent<MypageAnimationController>();
			controller.BasePanel = BasePanel;
			controller.PatternPanel = PortionPanel;
			VFAnimationController animationController = gameObject.GetComponentInChildren<VFAnimationController>();
			// When the intro animation ends, the event button animation plays and the event
			// balloon appears if the event is open. The judge balloon appears when judging is open
			// or calculating.
			animationController.OnAnimationEnd = delegate {
				if (SessionManager.Event.IsEventOpen) {
					SpriteAnim.Play();
					MyPageEventButtonBalloonBuildHelper.Create(MyPageDto.EventTermNoticeBalloonText, MyPageDto.EventTermNoticeBalloonImageFile);
					MyPageEventButtonBalloonBuildHelper.Controller.PlayStart();
				}
				if (SessionManager.Judge.IsJudgeOpen || SessionManager.Judge.IsJudgeCalculating) {
					MyPageJudgeButtonBalloonBuildHelper.Create(MyPageDto.JudgeTermNoticeBalloonText, MyPageDto.JudgeTermNoticeBalloonImageFile);
					MyPageJudgeButtonBalloonBuildHelper.Controller.PlayStart();
				}
			};
		});
		prefabBuilder.Prefab = new MypageEffectPrefab();
		prefabBuilder.Name = "MyPageEffectPrefab";
		// Polls the static flag and clears it after playing the slide, so each raise triggers one
		// slide. During the TA00 tutorial step it also opens the tutorial at TA00Popup1.
		prefabBuilder.Update += delegate {
			if (IsSlideEffectStart) {
				controller.PlaySlide();
				IsSlideEffectStart = false;
				if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TA00) {
					MyPageTutorialHelper.Create();
					MyPageTutorialHelper.SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage.TA00Popup1);
				}
			}
		};
		return prefabBuilder;
	}
}

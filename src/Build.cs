/*
 * Builds a paged history popup for the story scene, sets up that scene's mask, header, footer and
 * tutorial entry, and holds the per-story session values the scene reads. The history helper keeps
 * all its state in static fields, shared by the builders and the click handlers. Create resets
 * that state, loads the JSON entries and computes the first page before any widget is built,
 * because the labels read the current text and page number when they are built. Paging updates the
 * fields and raises destroy flags; each flagged label then rebuilds itself under the saved
 * background object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Callbacks the story UI can invoke. The play-from-here button null-checks PlayFromOthers before
/// calling it.
/// </summary>
public class StoryDelegateDto
{
	public Action FastForward { get; set; }
	public Action StopForward { get; set; }
	public ScriptEngine.TextSpeedHandler SetTextSpeed { get; set; }
	public ScriptEngine.ScriptMilestoneHandler PlayFromOthers { get; set; }
	public ScriptEngine.EnableHandler SetBgmSetting { get; set; }
	public ScriptEngine.EnableHandler SetSeSetting { get; set; }
	public ScriptEngine.EnableHandler SetVibrationSetting { get; set; }
	public ScriptEngine.RequestToShowHistoryHandler RequestToShowHistory { get; set; }
}

/// <summary>
/// Static-only builder for the history popup. Only one popup's state can exist at a time, because
/// every field is static.
/// </summary>
public class StorySettingsHistoryBuildHelper
{
	/// <summary>
	/// Member names are assigned as NameAndDepth to each child widget of the popup.
	/// </summary>
	enum Depth
	{
		Mask,
		Background,
		HistoryLabel,
		CurrentPageLabel,
		SlashLabel,
		TotalPageLabel,
		BackButton,
		NextButton,
		PlayFromHereButton,
		Charm,
		CloseButton,
	}

	/// <summary>
	/// Member names are the keys read from each history entry in UpdateHistory.
	/// </summary>
	enum JsonKey
	{
		sheet,
		label,
		speaker,
		text
	}

	/// <summary>
	/// Which pager arrows are on screen. Back (left) shows for LeftDisplayed or BothDisplayed; Next
	/// (right) shows for RightDisplayed or BothDisplayed.
	/// </summary>
	enum PagerStatus
	{
		None,
		BothDisplayed,
		RightDisplayed,
		LeftDisplayed
	}

	/// <summary>
	/// Entry index 0 is the last page, so page = TotalPage - CurrentHistoryInfoNumber. With 5
	/// entries, index 0 is page 5 and index 4 is page 1.
	/// </summary>
	static VFJsonArray HistoryInfoArray;
	static int CurrentHistoryInfoNumber;
	static int TotalPage;
	static int CurrentPage;
	static int CurrentSheetNumber;
	static string CurrentLabel;
	static string CurrentSpeaker;
	static string CurrentBody;
	static string CurrentText;

	/// <summary>
	/// Set once the background GameObject exists, so that rebuilt labels can be parented to it
	/// later.
	/// </summary>
	static GameObject ParentOfCurrentText;
	static GameObject ParentOfCurrentPage;

	static StorySettingsHistoryBuildHelper.PagerStatus Status { get; set; }
	/// <summary>
	/// Polled by the text label's IsDestroy. Setting it true makes the label destroy itself, and
	/// its AfterDestroy rebuilds it with the new CurrentText.
	/// </summary>
	static bool IsCurrentTextDestroy { get; set; }
	static bool IsCurrentPageDestroy { get; set; }
	/// <summary>
	/// Polled by the panel; the close and play-from-here buttons set it to tear the popup down.
	/// </summary>
	static bool IsDestroy { get; set; }

	/// <summary>
	/// Resets any leftover state first, so a second open never shows stale page or text values.
	/// </summary>
	public static void Create(VFJsonArray jsonArray)
	{
		InitAndRelease();

		// A null or empty array shows a connection error, returns to the start scene on dismissal,
		// and builds no popup.
		if (jsonArray == null || jsonArray.Count == 0)
		{
			PopupBuildHelper.CreateCommonAlertPopup(Message.ConnectErrorAndBackToTop, () =>
			{
				Scene.Start.Move();
			});
			return;
		}

		HistoryInfoArray = jsonArray;
		TotalPage = HistoryInfoArray.Count;
		// The popup opens on the last page, which holds entry 0.
		CurrentPage = HistoryInfoArray.Count;
		CurrentHistoryInfoNumber = 0;

		// Must run before the panel is built: the text and page labels copy CurrentText and
		// CurrentPage into their messages at build time, and Status decides which arrows are
		// visible.
		UpdateHistory();

		CreateStorySettingsHistoryPanel().Create();
	}

	static void InitAndRelease()
	{
		Status = PagerStatus.None;
		IsCurrentTextDestroy = false;
		IsCurrentPageDestroy = false;
		IsDestroy = false;
		HistoryInfoArray = null;
		CurrentHistoryInfoNumber = 0;
		TotalPage = 0;
		CurrentPage = 0;
		CurrentSheetNumber = 0;
		CurrentLabel = null;
		CurrentSpeaker = null;
		CurrentBody = null;
		CurrentText = null;
		ParentOfCurrentText = null;
		ParentOfCurrentPage = null;
	}

	static IVFPanelBuilder CreateStorySettingsHistoryPanel()
	{
		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.StorySettingsItem;
		panel.Children.Add(CreateStorySettingsHistoryMaskBuilder());
		// The panel polls this predicate and destroys itself once it returns true.
		panel.IsDestroy += () => { return IsDestroy; };
		// Clears the static state after teardown, so nothing from this popup leaks into the next
		// Create.
		panel.AfterDestroy += () =>
		{
			InitAndRelease();
		};

		return panel;
	}

	static IVFGameObjectBuilder CreateStorySettingsHistoryMaskBuilder()
	{
		var mask = new VFGameObjectBuilder();
		mask.NameAndDepth = Depth.Mask;
		mask.Sprite = PopUpAtlas.CommonMaskBackground;
		mask.SpriteType = UIBasicSprite.Type.Sliced;
		// The mask height excludes the bottom display area.
		mask.Height = ScreenUtil.MaskHeight - (int)ScreenUtil.DisplayBottom;
		mask.Width = ScreenUtil.MaskWidth;
		mask.LocalPosition = new VFPosition(VFPositionType.Center);
		mask.Children.Add(CreateStorySettingsHistoryBackgroundBuilder());

		return mask;
	}

	static IVFGameObjectBuilder CreateStorySettingsHistoryBackgroundBuilder()
	{
		var background = new VFGameObjectBuilder();
		background.NameAndDepth = Depth.Background;
		background.Sprite = StorySettingsAtlas.HistoryBackground;
		background.Position = new VFPosition(-0.5f, 30.5f, 0);
		background.Animation = new PopupAnimation();
		background.Children.Add(CreateCharmBuilder());
		background.Children.Add(CreateCloseButtonBuilder());
		background.Children.Add(CreateHistoryLabelBuilder());
		background.Children.Add(CreateCurrentPageLabelBuilder());
		background.Children.Add(CreateSlashLabelBuilder());
		background.Children.Add(CreateTotalPageCountLabelBuilder());
		background.Children.Add(CreateHistoryBackButtonBuilder());
		background.Children.Add(CreateHistoryNextButtonBuilder());
		background.Children.Add(CreatePlayFromHereButtonBuilder());
		// Both label parents point to the background. A rebuilt label is created under it and
		// keeps the same place in the hierarchy.
		background.AddSetting += (gameObject) =>
		{
			ParentOfCurrentText = gameObject;
			ParentOfCurrentPage = gameObject;
		};

		return background;
	}

	static IVFGameObjectBuilder CreateHistoryLabelBuilder()
	{
		// Clears the flag on every build. Otherwise the rebuilt label would see true immediately
		// and destroy itself again in a loop.
		IsCurrentTextDestroy = false;

		var label = new VFLabelBuilder();
		label.NameAndDepth = Depth.HistoryLabel;
		label.Height = 220;
		label.Width = 250;
		label.Message = new VFMessage(CurrentText);
		label.Position = new VFPosition(0, 130f, 0);
		label.Font = ResourceFont.MainFont;
		label.FontSize = 20;
		label.Alignment = NGUIText.Alignment.Left;
		label.AddSetting += (gameObject) =>
		{
			var uiLabel = gameObject.GetComponent<UILabel>();
			uiLabel.pivot = UIWidget.Pivot.Top;
		};
		label.IsDestroy += () => { return IsCurrentTextDestroy; };
		// Rebuild cycle: destroy, then create a fresh builder that reads the CurrentText set by
		// the last page change.
		label.AfterDestroy += () =>
		{
			IsCurrentTextDestroy = false;
			CreateHistoryLabelBuilder().Create(ParentOfCurrentText);
		};

		return label;
	}

	static IVFGameObjectBuilder CreateCurrentPageLabelBuilder()
	{
		// Same rebuild pattern as the text label, driven by IsCurrentPageDestroy and CurrentPage.
		IsCurrentPageDestroy = false;

		var label = new VFLabelBuilder();
		label.NameAndDepth = Depth.CurrentPageLabel;
		label.Message = new VFMessage(CurrentPage.ToString());
		label.Position = new VFPosition(-20f, -88f, 0);
		label.Font = ResourceFont.MainFont;
		label.FontSize = 16;
		label.IsDestroy += () => { return IsCurrentPageDestroy; };
		label.AfterDestroy += () => {
			IsCurrentPageDestroy = false;
			CreateCurrentPageLabelBuilder().Create(ParentOfCurrentPage);
		};

		return label;
	}

	static IVFGameObjectBuilder CreateSlashLabelBuilder()
	{
		var label = new VFLabelBuilder();
		label.NameAndDepth = Depth.SlashLabel;
		label.Message = new VFMessage("/");
		label.Position = new VFPosition(0, -88f, 0);
		label.Font = ResourceFont.MainFont;
		label.FontSize = 16;

		return label;
	}

	static IVFGameObjectBuilder CreateTotalPageCountLabelBuilder()
	{
		var label = new VFLabelBuilder();
		label.NameAndDepth = Depth.TotalPageLabel;
		label.Message = new VFMessage(TotalPage.ToString());
		label.Position = new VFPosition(20f, -88f, 0);
		label.Font = ResourceFont.MainFont;
		label.FontSize = 16;

		return label;
	}

	/// <summary>
	/// The left arrow moves to an older entry, toward page 1.
	/// </summary>
	static IVFGameObjectBuilder CreateHistoryBackButtonBuilder()
	{
		var button = new VFButtonBuilder();
		button.NameAndDepth = Depth.BackButton;
		button.Sprite = StorySettingsAtlas.LeftArrowButton;
		button.Position = new VFPosition(-54f, -89f, 0);
		button.SE = ResourceSE.SE_01;
		button.OnClick += () =>
		{
			// The index and the page number move in opposite directions. Example with 3 entries:
			// index 0, page 3 becomes index 1, page 2.
			CurrentHistoryInfoNumber++;
			CurrentPage--;
			// Recomputes text and Status before the flags are raised, so the rebuilt labels and
			// the arrow positions pick up the new values.
			UpdateHistory();
			IsCurrentTextDestroy = true;
			IsCurrentPageDestroy = true;
		};
		button.UpdatePosition += () =>
		{
			// The button is moved off screen instead of destroyed. It is hidden on page 1, which
			// keeps the index at or below TotalPage - 1.
			if (Status != PagerStatus.LeftDisplayed && Status != PagerStatus.BothDisplayed)
			{
				return ScreenUtil.OffscreenPosition;
			}
			return new VFPosition(-54f, -89f, 0);
		};

		return button;
	}

	static IVFGameObjectBuilder CreateHistoryNextButtonBuilder()
	{
		var button = new VFButtonBuilder();
		button.NameAndDepth = Depth.NextButton;
		button.Sprite = StorySettingsAtlas.RightArrowButton;
		button.Position = new VFPosition(53f, -89f, 0);
		button.SE = ResourceSE.SE_01;

		// The right arrow moves to a newer entry, toward page TotalPage. It mirrors the back
		// button: index down, page up.
		button.OnClick += () =>
		{
			CurrentHistoryInfoNumber--;
			CurrentPage++;
			UpdateHistory();
			IsCurrentTextDestroy = true;
			IsCurrentPageDestroy = true;
		};
		button.UpdatePosition += () =>
		{
			// Hidden on the last page, so the index cannot drop below 0.
			if (Status != PagerStatus.RightDisplayed && Status != PagerStatus.BothDisplayed)
			{
				return ScreenUtil.OffscreenPosition;
			}
			return new VFPosition(53f, -89f, 0);
		};

		return button;
	}

	static IVFGameObjectBuilder CreatePlayFromHereButtonBuilder()
	{
		var button = new VFButtonBuilder();
		button.NameAndDepth = Depth.PlayFromHereButton;
		button.Sprite = StorySettingsAtlas.HistoryRestartButton;
		button.Position = new VFPosition(-1f, -158f, 0);
		button.SE = ResourceSE.SE_01;
		button.OnClick += () =>
		{
			// The jump happens only when a handler is registered. The popup closes through
			// IsDestroy either way.
			if (StoryManager.StoryDelegateDto.PlayFromOthers != null)
			{
				var scriptFile = SessionManager.Story.StoryScenarioScriptFileName;
				// Restarts the scenario script at the sheet and label stored on the shown entry.
				StoryManager.StoryDelegateDto.PlayFromOthers(scriptFile, CurrentSheetNumber, CurrentLabel);

				// 裁判シナリオの場合はコメント欄も切り替える
				if (SessionManager.Story.SeasonId == SeasonId.Judge)
				{
					// The line number is derived from the entry's label. Comments are switched
					// only when the loaded list has both that sheet and that line.
					var lineNumber = StringUtil.GetLineNumber(CurrentLabel);
					if (SessionManager.JudgeStory.JudgeCommentList != null && SessionManager.JudgeStory.JudgeCommentList.ContainsKey(CurrentSheetNumber) && SessionManager.JudgeStory.JudgeCommentList[CurrentSheetNumber].ContainsKey(lineNumber))
					{
						// Builds a new list rather than aliasing the stored one, so changes to the
						// current comments do not touch JudgeCommentList.
						SessionManager.JudgeStory.CurrentJudgeCommentList = new List<JudgeCommentDto>();
						SessionManager.JudgeStory.CurrentJudgeCommentList.AddRange(SessionManager.JudgeStory.JudgeCommentList[CurrentSheetNumber][lineNumber]);

						JudgeCommentBuildHelper.Create();
					}
				}
			}

			// Closes the history popup after the jump, or at once if no handler is set.
			IsDestroy = true;
		};

		return button;
	}


	#region helper

	static IVFGameObjectBuilder CreateCharmBuilder()
	{
		// The constructor callback sets the widget pivot to Top when the GameObject is created.
		var charm = new VFGameObjectBuilder((gameObject) =>
		{
			var widget = gameObject.GetComponent<UIWidget>();
			widget.pivot = UIWidget.Pivot.Top;
		});
		charm.NameAndDepth = Depth.Charm;
		charm.Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight;
		charm.Position = new VFPosition(148.5f - 1f, 238);
		charm.Animation = new CharmRightAnimation();

		return charm;
	}

	static IVFGameObjectBuilder CreateCloseButtonBuilder()
	{
		var closeButton = new VFButtonBuilder();
		closeButton.NameAndDepth = Depth.CloseButton;
		closeButton.Sprite = PopUpAtlas.ButtonPopupClose;
		closeButton.Position = new VFPosition(5.5f, -252f);
		closeButton.SE = ResourceSE.SE_02;
		// Closes the popup through the shared flag; the panel's AfterDestroy then resets the
		// state.
		closeButton.OnClick += () =>
		{
			IsDestroy = true;
		};

		return closeButton;
	}

	/// <summary>
	/// Reads the entry at CurrentHistoryInfoNumber into the current fields and recomputes which
	/// arrows show.
	/// </summary>
	static void UpdateHistory()
	{
		if (HistoryInfoArray.Count > 0)
		{
			var historyDto = HistoryInfoArray.GetJsonDic(CurrentHistoryInfoNumber);
			// Missing keys fall back to sheet 0 and empty strings instead of failing.
			CurrentSheetNumber = historyDto.GetInt(JsonKey.sheet, 0);
			CurrentLabel = historyDto.GetString(JsonKey.label, string.Empty);
			CurrentSpeaker = historyDto.GetString(JsonKey.speaker, string.Empty);
			CurrentBody = historyDto.GetString(JsonKey.text, string.Empty);
			// The speaker goes on the first line and the body below it. With no speaker the text
			// starts with a blank line.
			CurrentText = CurrentSpeaker + "\n" + CurrentBody;
		}
		else
		{
			CurrentText = null;
		}

		#region PageButton Status

		// A single page gives None, so both arrows stay off screen.
		if (TotalPage > 1)
		{
			// Page 1 shows only Next. The last page shows only Back. Example with 3 pages: page 3
			// Left, page 2 Both, page 1 Right.
			if (CurrentPage == 1)
			{
				Status = PagerStatus.RightDisplayed;
			}
			else
			{
				if (CurrentPage == TotalPage)
				{
					Status = PagerStatus.LeftDisplayed;
				}
				else
				{
					Status = PagerStatus.BothDisplayed;
				}
			}
		}
		else
		{
			Status = PagerStatus.None;
		}

		#endregion

	}
	#endregion
}


/// <summary>
/// Story scene: supplies its name and camera, loads judge comments, and builds the mask panel,
/// header, footer and tutorial popups.
/// </summary>
public class StoryScene : AbstractVFScene
{
	public StoryScene ()
	{
	}

	public override string Name
	{
		get
		{
			return "Story";
		}
	}

	public override string CameraName
	{
		get
		{
			return "camera_ui";
		}
	}

	/// <summary>
	/// 裁判シナリオの行ごとのコメントを読む。コメントのないストーリーには前のコメントを残さない。
	/// </summary>
	protected override IVFDao Dao
	{
		get
		{
			// Clears the previous story's comments before deciding whether to load, so a story
			// without comments keeps no stale list.
			SessionManager.JudgeStory.JudgeCommentList = null;
			if (string.IsNullOrEmpty(SessionManager.JudgeStory.JudgeCommentEffectScriptFileName))
			{
				// No comment effect script means no data access for this scene.
				return null;
			}
			// The DAO hands its loaded list back through the callback, which stores it on the
			// session.
			return new JudgeCommentDao(ResourceSqlite.JudgeCommentEffect, list => SessionManager.JudgeStory.JudgeCommentList = list);
		}
	}

	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			IList<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();
			// The scene's only panel is the mask.
			panelList.Add(CreateMaskPanel());

			return panelList;
		}
	}

	enum Depth
	{
		Mask,
	}


	public static bool IsMaskCreated { get; set; }

	/// <summary>
	/// These static flags are set once and never reset here, so each tutorial's first popup opens
	/// at most once while the process runs.
	/// </summary>
	private static bool isTD01Popup1Wake = false;
	private static bool isTD04Popup1Wake = false;

	public override void Init()
	{
		// ヘッダー生成
		HeaderBuildHelper.CreateStoryHeaderPanel().Create();
		// フッター生成
		FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.AllButtonsEnableState).Create();

		// With the love meter shown, forwarding resumes only when the meter calls back. Otherwise
		// it resumes at once.
		if (SessionManager.Story.LoveMeterDisplayFlag)
		{
			LoveMeterBuildHelper.Create(SessionManager.Story.LoveScore, StoryManager.CheckAndContinueForward);
		}
		else
		{
			// During the TD01 and TD04 tutorial steps, fast and auto forward are turned off before
			// forwarding resumes.
			if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD01 || SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD04)
			{
                SessionManager.Story.FastForwardContinueFlag = false;
                SessionManager.Story.AutoForwardContinueFlag = false;
			}
			StoryManager.CheckAndContinueForward();
		}

		// TD01チュートリアル
		if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD01 && !isTD01Popup1Wake)
		{
			// Creates the tutorial helper, then selects which popup it shows.
			StoryTutorialHelper.Create();
			StoryTutorialHelper.SetTutorialNumber(StoryTutorialHelper.TutorialStory.TD01Popup1);
			isTD01Popup1Wake = true;
		}
        // TD04チュートリアル
		if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD04 && !isTD04Popup1Wake)
		{
			StoryTutorialHelper.Create();
			StoryTutorialHelper.SetTutorialNumber(StoryTutorialHelper.TutorialStory.TD04Popup1_1);
			isTD04Popup1Wake = true;
		}
	}


	#region Mask Builder

	IVFPanelBuilder CreateMaskPanel()
	{
		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.PopupMask;
		panel.Name = "Mask";
		panel.Children.Add(CreateMaskBuilder());

		return panel;
	}

	static IVFGameObjectBuilder CreateMaskBuilder()
	{
		// The local is captured by the UpdateScale closure. The mask starts at zero scale, which
		// keeps it invisible until IsMaskCreated is set.
		Vector3 scale = Vector3.zero;

		var mask = new VFGameObjectBuilder();
		mask.NameAndDepth = Depth.Mask;
		mask.LocalScale = scale;
		mask.LocalPosition = new VFPosition(VFPositionType.Center);
		mask.Height = (int)ScreenUtil.DisplayHeight;
		mask.Width = (int)ScreenUtil.DisplayWidth;
		// Returns full scale while IsMaskCreated is true and zero scale otherwise, so toggling the
		// static flag shows or hides the mask.
		mask.UpdateScale += () =>
		{
			if (IsMaskCreated)
			{
				scale = Vector3.one;
			}
			else
			{
				scale = Vector3.zero;
			}
			return scale;
		};

		return mask;
	}

	#endregion
}

/// <summary>
/// Per-story session values read by the story scene and its helpers.
/// </summary>
public class StorySession
{
	public SeasonId SeasonId { get; set; }
	public int EpisodeTypeId { get; set; }
	public int EpisodeId { get; set; }
	public string EpisodeName { get; set; }
	public int ChapterId { get; set; }
	public string ChapterName { get; set; }
	public int StoryId { get; set; }
	public int StoryTypeId { get; set; }
	public string StoryTypeName { get; set; }
	public string StoryScenarioScriptFileName { get; set; }
	public string StorySnsScriptFileName { get; set; }
	public string StoryChatScriptFileName { get; set; }
	public string GroupChatScriptFileName { get; set; }
	public string StoryEvidenceScriptFileName { get; set; }
	public string StoryMemoScriptFileName { get; set; }
	public string StorySelectionCharaScriptFileName { get; set; }
	public string EventStorySelectionCharaFileName { get; set; }
	public bool IsEventAllRouteClearStoryRead { get; set; }

	/// <summary>
	/// True only for the DoubtTwo season. IsDoubtSeason also covers DoubtPart.
	/// </summary>
	public bool IsDoubtTwoSeason
	{ 
		get { return SeasonId == SeasonId.DoubtTwo; }
	}
	public bool IsPromotionStoryRead { get; set; }
	public bool IsPromotionStoryEnd { get; set; }
	public string StorySelectionScriptFileName { get; set; }
	public bool EpisodeClearFlag { get; set; }
	public bool EpilogueClearFlag { get; set; }
	public bool PlayableFlag { get; set; }
	public bool TicketNeedFlag { get; set; }
	public bool TicketUseFlag { get; set; }
	public string TicketUsePopUpDisplayText { get; set; }
	public bool LoveMeterDisplayFlag { get; set; }
	public int LoveScore { get; set; }
	public int HurdleMotedoScore { get; set; }
	public int HurdleEventMotedoScore { get; set; }
	public bool IsShowIndicator { get; set; }
	public bool IsFirstChapter { get; set; }
	public bool IsFirstPlay { get; set; }
	public EndInfoDto ReleaseEpilogueHurdle { get; set; }
	public bool IsEndInfoEnabled { get; set; }

	/// <summary>
	/// Created with the session and exposed without a setter, so callers fill this dictionary and
	/// never see null.
	/// </summary>
	IDictionary<int, IVFTexture> _LovePartEndInfo = new Dictionary<int, IVFTexture>();
	public IDictionary<int, IVFTexture> LovePartEndInfo { 
		get { return _LovePartEndInfo; } 
	}

	public DoubtPartMilumeInfoDto DoubtPartMilumeInfo { get; set; }
	public EndInfoMotedoDto DoubtPartMotedoInfo { get; set; }
	public int ItemUseCampaignId { get; set; }
	public string TicketUsePopupBgImageFileName { get; set; }
	public string TicketUsePopupIconFileName { get; set; }
	public List<IVFTexture> TextureList { get; set; }
	public string TicketUsePopupCaption { get; set; }
	public IList<IBenefitGetPopup> BenefitGetPopupList { get; set; }

	public bool IsDisplayEventSelectionChoice { get; set; }

	public bool IsDoubtSeason
	{
		get
		{
			return SeasonId == SeasonId.DoubtPart || SeasonId == SeasonId.DoubtTwo;
		}
	}

	public string TempScriptFileName { get; set; }
	public int SheetNumber { get; set; }
	public string UnitLabel { get; set; }
	public int ChoiceNumber { get; set; }

	/// <summary>
	/// Cleared by StoryScene.Init during the TD01 and TD04 tutorial steps before forwarding
	/// resumes.
	/// </summary>
	public bool FastForwardContinueFlag { get; set; }
	public bool AutoForwardContinueFlag { get; set; }
	public ScriptEngine.TextSpeed AutoForwardSpeed { get; set; }

	public int LoveMeterStartAngle { get; set; }

	public SeasonId PlayingSeason { get; set; }

	public bool IsFromBetweenStory { get; set; }
}

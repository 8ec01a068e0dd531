/*
 * Builds the bottom button bar as a tree of panel and button builders and tracks which of its
 * buttons can be pressed. CreateFooterPanel records the footer type, the caller's five-entry
 * enable list and the current season, then picks one of four bars (story, event, judge or plain)
 * from the type and the scene flags in SessionManager. Each button's IsEnabled callback reads the
 * static flags, so ChangeFooterButtonsState and RevertFooterButtonsState change what is clickable
 * without rebuilding anything. All state is static, so each CreateFooterPanel call replaces the
 * previous footer's flags, positions and season snapshot. Hide and Show drive the story bar's
 * slide through its per-frame position callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class FooterBuildHelper
{
	/// <summary>
	/// X offsets of the outer and inner button slots. The five slots sit at -192, -96, 0, 96 and
	/// 192, and the button builders write the two negative ones as literals.
	/// </summary>
	private const float OutsidePositionX = 192f;
	private const float InsidePositionX = 96f;
	private const float CenterPositionX = 0f;
	private const float PositionDefaultZero = 0f;
	/// <summary>
	/// Slide speed in units per second, multiplied by Time.deltaTime each frame. With a footer 100
	/// units tall, a full slide takes about 100 / 165 ≈ 0.61 seconds.
	/// </summary>
	private const float SlideSpeed = 165f;
	
	/// <summary>
	/// Each preset holds five flags, one per slot from left to right: index 0 is the slot at x -192
	/// and index 4 the slot at x 192. Which button a slot means depends on the bar that was built.
	/// These are shared list instances, and CreateFooterPanel keeps the reference it is given, so
	/// changing a preset's contents also changes what RevertFooterButtonsState restores.
	/// </summary>
	public static readonly List<bool> AllButtonsEnableState = new List<bool>() { true, true, true, true, true };
	public static readonly List<bool> AllButtonsDisableState = new List<bool>() { false, false, false, false, false };
	/// <summary>
	/// In the story bar, this leaves only slot 1, the mobile menu button, enabled, so the same
	/// button can be pressed again to close the menu.
	/// </summary>
	public static readonly List<bool> MobileMenuDisplayState = new List<bool>() { false, true, false, false, false };
	public static readonly List<bool> EvidenceBoxDisplayState = new List<bool>() { false, false, true, false, false };
	public static readonly List<bool> OptionMenuDisplayState = new List<bool>() { false, false, false, false, true };
	public static readonly List<bool> EvidenceSelectSceneState = new List<bool>() { true, true, false, false, false };
	public static readonly List<bool> EndInfoDisplayState = new List<bool>() { false, false, false, true, false };
	public static readonly List<bool> MotedoMissionSceneState = new List<bool>() { true, true, true, true, false };
	public static readonly List<bool> SelectionChoiceSceneState = new List<bool>() { true, true, true, true, false };
	public static readonly List<bool> DoubtCharaSelectionState = new List<bool>() { false, true, true, true, false };
	public static readonly List<bool> EventDoubtCharaSelectionState = new List<bool>() { true, true, true, true, false };
	public static readonly List<bool> DoubtPartMilumeInfoSceneState = new List<bool>() { true, false, false, false, false };
	
	/// <summary>
	/// Current local position of the story bar. Its UpdatePosition callback returns this value each
	/// frame, and only that callback moves it.
	/// </summary>
	private static VFPosition Position;
	/// <summary>
	/// Shown and slid-away Y of the bar, set by whichever footer builder ran last. WaitingPositionY
	/// is always one footer height below DisplayPositionY.
	/// </summary>
	private static float DisplayPositionY;
	private static float WaitingPositionY;
	/// <summary>
	/// Season read from SessionManager.Story when the panel was created. Button clicks write it
	/// back before they act, and IsDoubtTwoSeason tests this snapshot, not the live season.
	/// </summary>
	private static SeasonId SeasonIdOnCreated;
	
	/// <summary>
	/// Depth values passed to NameAndDepth, one per button. The story bar reuses the event and
	/// judge entries (EventMypage, JudgeMypage, JudgeComment) for its scene-dependent buttons.
	/// </summary>
	private enum Depth
	{
		Base = 0,
		MypageButton = 1,
		StoryMapButton = 2,
		AppealTimeButton = 3,
		OtokoZukan = 4,
		HelpButton = 5,
		MobileMenuButton = 6,
		EvidenceButton = 7,
		EndInfoButton = 8,
		OptionButton = 9,
		EventMypage = 10,
		EventStoryMap = 11,
		EventAppealTime = 12,
		EventOtokoZukan = 13,
		Ranking = 14,
		JudgeVote = 15,
		JudgeMypage = 16,
		JudgeStatus = 17,
		JudgeForecast = 18,
		JudgeRanking = 19,
		JudgeComment = 20
	}
	
	/// <summary>
	/// Compared against SessionManager.Story.EpisodeId by the end-info button. In the DoubtTwo
	/// season that button stays disabled up to and including episode 21.
	/// </summary>
	private enum DoubtEpisodeId : int
	{
		DoubtTwoPrologueEpisodeId = 21
	}
	
	/// <summary>
	/// Slide cycle of the story bar. Hide sets SlideOut, and the update callback turns it into
	/// Waiting at the lower position. Show sets SlideIn, and the callback returns to Apparent at
	/// the display position.
	/// </summary>
	private enum FooterStatus
	{
		Apparent = 0,
		SlideOut = 1,
		Waiting = 2,
		SlideIn = 3
	}
	
	/// <summary>
	/// Story selects the in-story bar. NotStory selects the event, judge or plain bar, depending on
	/// scene flags checked at creation.
	/// </summary>
	public enum FooterType
	{
		Story = 0,
		NotStory = 1
	}
	
	/// <summary>
	/// Enable flags read by the buttons' IsEnabled callbacks. Several flags share one slot index
	/// because only one of those buttons exists in a given bar; for example, the story bar copies
	/// slot 0 into all four mypage flags.
	/// </summary>
	private static bool IsStoryMypageButtonEnabled { get; set; }
	private static bool IsMobileMenuButtonEnabled { get; set; }
	private static bool IsEvidenceButtonEnabled { get; set; }
	private static bool IsEndInfoButtonEnabled { get; set; }
	private static bool IsOptionButtonEnabled { get; set; }
	private static bool IsMypageButtonEnabled { get; set; }
	private static bool IsStoryMapButtonEnabled { get; set; }
	private static bool IsAppealTimeButtonEnabled { get; set; }
	private static bool IsOtokoZukanButtonEnabled { get; set; }
	private static bool IsHelpButtonEnabled { get; set; }
	private static bool IsEventMypageButtonEnabled { get; set; }
	private static bool IsEventStoryMapButtonEnabled { get; set; }
	private static bool IsEventAppealTimeButtonEnabled { get; set; }
	private static bool IsEventOtokoZukanButtonEnabled { get; set; }
	private static bool IsRankingButtonEnabled { get; set; }
	private static bool IsJudgeMypageButtonEnabled { get; set; }
	private static bool IsJudgeStatusButtonEnabled { get; set; }
	private static bool IsJudgeVoteButtonEnabled { get; set; }
	private static bool IsJudgeForecastButtonEnabled { get; set; }
	private static bool IsJudgeRankingButtonEnabled { get; set; }
	private static bool IsStoryJudgeMypageButtonEnabled { get; set; }
	private static bool IsStoryJudgeCommentButtonEnabled { get; set; }
	
	private static FooterStatus Status { get; set; }
	private static FooterType Type { get; set; }
	/// <summary>
	/// Enable list given to CreateFooterPanel. It is held by reference and used by
	/// RevertFooterButtonsState.
	/// </summary>
	private static List<bool> FooterDefaultState { get; set; }
	
	private static bool IsDoubtTwoSeason
	{
		get
		{
			return SeasonIdOnCreated == SeasonId.DoubtTwo;
		}
	}
	
	/// <summary>
	/// footerButtonsState must have at least five entries, because indices 0 through 4 are read; a
	/// shorter list makes the List indexer throw ArgumentOutOfRangeException. The flags are set
	/// before any button builder is made. The two switches test the same scene flags, so the flags
	/// filled in belong to the buttons actually built.
	/// </summary>
	public static IVFPanelBuilder CreateFooterPanel(FooterType type, List<bool> footerButtonsState)
	{
		Type = type;
		FooterDefaultState = footerButtonsState;
		// Snapshot the season before Init and the builders run, because IsDoubtTwoSeason and every
		// texture choice below depend on it.
		SeasonIdOnCreated = SessionManager.Story.SeasonId;
		// Clears the flags of the chosen type first, so flags that the switch below does not
		// assign start out disabled.
		Init();
		switch(Type)
		{
			case FooterType.Story:
				// The mobile menu and story settings helpers are created before the footer,
				// because the footer's mobile menu and settings buttons read their Status when
				// clicked.
				MobileMenuBuildHelper.Create();
				StorySettingsBuildHelper.Create();
				// Slot 0 feeds every mypage variant, because the story bar shows the plain, event
				// or judge mypage button depending on the scene.
				IsStoryMypageButtonEnabled = FooterDefaultState[0];
				IsEventMypageButtonEnabled = FooterDefaultState[0];
				IsJudgeMypageButtonEnabled = FooterDefaultState[0];
				IsStoryJudgeMypageButtonEnabled = FooterDefaultState[0];
				IsMobileMenuButtonEnabled = FooterDefaultState[1];
				IsEvidenceButtonEnabled = FooterDefaultState[2];
			    // Slot 2 is shared by the evidence and comment buttons. The story bar builds the
			    // comment button only in judge scenes and the evidence button otherwise.
			    IsStoryJudgeCommentButtonEnabled = FooterDefaultState[2];
				IsEndInfoButtonEnabled = FooterDefaultState[3];
				IsOptionButtonEnabled = FooterDefaultState[4];
				break;
			
			case FooterType.NotStory:
				// Only the flag family that matches the current scene is set. For example, in an
				// event scene slot 4 becomes IsRankingButtonEnabled, while IsHelpButtonEnabled
				// stays as Init left it.
				if(SessionManager.Event.IsEventSceneDisplay)
				{
					IsEventMypageButtonEnabled = FooterDefaultState[0];
					IsEventStoryMapButtonEnabled = FooterDefaultState[1];
					IsEventAppealTimeButtonEnabled = FooterDefaultState[2];
					IsEventOtokoZukanButtonEnabled = FooterDefaultState[3];
					IsRankingButtonEnabled = FooterDefaultState[4];
				}
				else if(SessionManager.Judge.IsJudgeSceneDisplay || SessionManager.Judge.IsJudgeResultSceneDisplay)
				{
					IsJudgeMypageButtonEnabled = FooterDefaultState[0];
					IsJudgeStatusButtonEnabled = FooterDefaultState[1];
					IsJudgeVoteButtonEnabled = FooterDefaultState[2];
					IsJudgeForecastButtonEnabled = FooterDefaultState[3];
					IsJudgeRankingButtonEnabled = FooterDefaultState[4];
				}
				else
				{
					IsMypageButtonEnabled = FooterDefaultState[0];
					IsStoryMapButtonEnabled = FooterDefaultState[1];
					IsAppealTimeButtonEnabled = FooterDefaultState[2];
					IsOtokoZukanButtonEnabled = FooterDefaultState[3];
					IsHelpButtonEnabled = FooterDefaultState[4];
				}
				break;
					
			default:
				IsMypageButtonEnabled = FooterDefaultState[0];
				IsStoryMapButtonEnabled = FooterDefaultState[1];
				IsAppealTimeButtonEnabled = FooterDefaultState[2];
				IsOtokoZukanButtonEnabled = FooterDefaultState[3];
				IsHelpButtonEnabled = FooterDefaultState[4];
				break;
		}
		
		// A new footer always starts fully shown, whatever an earlier Hide did.
		Status = FooterStatus.Apparent;
		
		var footerPanelBuilder = new VFPanelBuilder(null)
		{
			NameAndDepth = PanelDepth.Footer
		};
		
		// Uses the same scene checks as the flag assignment above, so the bar built matches the
		// flags just set.
		switch(Type)
		{
			case FooterType.Story:
				footerPanelBuilder.Children.Add(CreateStoryFooterBuilder());
				break;
			
			case FooterType.NotStory:
				if(SessionManager.Event.IsEventSceneDisplay)
				{
					footerPanelBuilder.Children.Add(CreateEventFooterBuilder());
				}
				else if(SessionManager.Judge.IsJudgeSceneDisplay || SessionManager.Judge.IsJudgeResultSceneDisplay)
				{
					footerPanelBuilder.Children.Add(CreateJudgeFooterBuilder());
				}
				else
				{
					footerPanelBuilder.Children.Add(CreateUnStoryFooterBuilder());
				}
				break;
			
			default:
				footerPanelBuilder.Children.Add(CreateUnStoryFooterBuilder());
				break;
		}
		
		return footerPanelBuilder;
	}
	
	/// <summary>
	/// Applies a five-entry preset to the current footer type without rebuilding; buttons pick it
	/// up on their next IsEnabled poll. For NotStory, every family's flag for a slot is set at
	/// once, because the scene is not rechecked here. A Type other than Story or NotStory leaves
	/// every flag unchanged.
	/// </summary>
	public static void ChangeFooterButtonsState(List<bool> footerButtonsState)
	{
		switch(Type)
		{
			case FooterType.Story:
				IsStoryMypageButtonEnabled = footerButtonsState[0];
				IsEventMypageButtonEnabled = footerButtonsState[0];
				IsJudgeMypageButtonEnabled = footerButtonsState[0];
				IsStoryJudgeMypageButtonEnabled = footerButtonsState[0];
				IsMobileMenuButtonEnabled = footerButtonsState[1];
				IsEvidenceButtonEnabled = footerButtonsState[2];
			    IsStoryJudgeCommentButtonEnabled = footerButtonsState[2];
				IsEndInfoButtonEnabled = footerButtonsState[3];
				IsOptionButtonEnabled = footerButtonsState[4];
				break;
			
			case FooterType.NotStory:
				IsMypageButtonEnabled = footerButtonsState[0];
				IsEventMypageButtonEnabled = footerButtonsState[0];
				IsJudgeMypageButtonEnabled = footerButtonsState[0];
				IsStoryMapButtonEnabled = footerButtonsState[1];
				IsEventStoryMapButtonEnabled = footerButtonsState[1];
				IsJudgeStatusButtonEnabled = footerButtonsState[1];
				IsAppealTimeButtonEnabled = footerButtonsState[2];
				IsEventAppealTimeButtonEnabled = footerButtonsState[2];
				IsJudgeVoteButtonEnabled = footerButtonsState[2];
				IsOtokoZukanButtonEnabled = footerButtonsState[3];
				IsEventOtokoZukanButtonEnabled = footerButtonsState[3];
				IsJudgeForecastButtonEnabled = footerButtonsState[3];
				IsHelpButtonEnabled = footerButtonsState[4];
				IsRankingButtonEnabled = footerButtonsState[4];
				IsJudgeRankingButtonEnabled = footerButtonsState[4];
				break;
		}
	}
	
	/// <summary>
	/// Restores the list given to CreateFooterPanel, using the same slot mapping as
	/// ChangeFooterButtonsState. FooterDefaultState is null until a panel has been created, so
	/// calling this earlier throws.
	/// </summary>
	public static void RevertFooterButtonsState()
	{
		switch(Type)
		{
			case FooterType.Story:
				IsStoryMypageButtonEnabled = FooterDefaultState[0];
				IsEventMypageButtonEnabled = FooterDefaultState[0];
				IsJudgeMypageButtonEnabled = FooterDefaultState[0];
				IsStoryJudgeMypageButtonEnabled = FooterDefaultState[0];
				IsMobileMenuButtonEnabled = FooterDefaultState[1];
				IsEvidenceButtonEnabled = FooterDefaultState[2];
			    IsStoryJudgeCommentButtonEnabled = FooterDefaultState[2];
				IsEndInfoButtonEnabled = FooterDefaultState[3];
				IsOptionButtonEnabled = FooterDefaultState[4];
				break;
			
			case FooterType.NotStory:
				IsMypageButtonEnabled = FooterDefaultState[0];
				IsEventMypageButtonEnabled = FooterDefaultState[0];
				IsJudgeMypageButtonEnabled = FooterDefaultState[0];
				IsStoryMapButtonEnabled = FooterDefaultState[1];
				IsEventStoryMapButtonEnabled = FooterDefaultState[1];
				IsJudgeStatusButtonEnabled = FooterDefaultState[1];
				IsAppealTimeButtonEnabled = FooterDefaultState[2];
				IsEventAppealTimeButtonEnabled = FooterDefaultState[2];
				IsJudgeVoteButtonEnabled = FooterDefaultState[2];
				IsOtokoZukanButtonEnabled = FooterDefaultState[3];
				IsEventOtokoZukanButtonEnabled = FooterDefaultState[3];
				IsJudgeForecastButtonEnabled = FooterDefaultState[3];
				IsHelpButtonEnabled = FooterDefaultState[4];
				IsRankingButtonEnabled = FooterDefaultState[4];
				IsJudgeRankingButtonEnabled = FooterDefaultState[4];
				break;
		}
	}
	
	/// <summary>
	/// Starts the slide-out. Only the story bar's update callback reads Status, so the other bars
	/// stay where they are. Called during a slide-in, it reverses direction from the current Y.
	/// </summary>
	public static void Hide()
	{
		Status = FooterStatus.SlideOut;
	}
	
	/// <summary>
	/// Starts the slide-in from wherever the story bar currently sits. This includes a bar caught
	/// mid slide-out.
	/// </summary>
	public static void Show()
	{
		Status = FooterStatus.SlideIn;
	}
	
	/// <summary>
	/// Resets only the flags of the current Type. Flags of the other type keep whatever values they
	/// had before.
	/// </summary>
	private static void Init()
	{
		switch(Type)
		{
			case FooterType.Story:
				IsStoryMypageButtonEnabled = false;
				IsMobileMenuButtonEnabled = false;
				IsEvidenceButtonEnabled = false;
				IsEndInfoButtonEnabled = false;
				IsOptionButtonEnabled = false;
				IsStoryJudgeMypageButtonEnabled = false;
				IsStoryJudgeCommentButtonEnabled = false;
				break;
				
			case FooterType.NotStory:
				IsMypageButtonEnabled = false;
				IsEventMypageButtonEnabled = false;
				IsStoryMapButtonEnabled = false;
				IsEventStoryMapButtonEnabled = false;
				IsAppealTimeButtonEnabled = false;
				IsEventAppealTimeButtonEnabled = false;
				IsOtokoZukanButtonEnabled = false;
				IsEventOtokoZukanButtonEnabled = false;
				IsHelpButtonEnabled = false;
				IsJudgeMypageButtonEnabled = false;
				IsJudgeStatusButtonEnabled = false;
				IsJudgeVoteButtonEnabled = false;
				IsJudgeForecastButtonEnabled = false;
				IsJudgeRankingButtonEnabled = false;
				break;
		}
	}
	
	/// <summary>
	/// Builds the story bar. It picks a background by scene and season, adds five buttons in slots
	/// from left to right, and attaches an update callback that animates the vertical slide.
	/// </summary>
	private static IVFGameObjectBuilder CreateStoryFooterBuilder()
	{
		// Centres the bar half its height above the screen bottom. For example, with DisplayBottom
		// -480 and FooterHeight 100, the shown Y is -430 and the waiting Y is -530, one full
		// height lower.
		DisplayPositionY = ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight / 2f;
		WaitingPositionY = DisplayPositionY - ScreenUtil.FooterHeight;
		
		// Position is reset to the shown place on every build, matching the Apparent status set by
		// CreateFooterPanel.
		Position = new VFPosition(0f, DisplayPositionY, 0f);
		
		var builder = new VFGameObjectBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.Base,
		};
		
		// Background priority is event scene, then judge scene, then the DoubtTwo season snapshot,
		// then the atlas base sprite. Only the last uses a sprite rather than a texture.
		if(SessionManager.Event.IsEventSceneDisplay)
		{
			builder.Texture = EventFooterTexture.EventFooterBg;
		}
		else if(SessionManager.Judge.IsJudgeSceneDisplay || SessionManager.Judge.IsJudgeResultSceneDisplay)
		{
			builder.Texture = JudgeFooterTexture.JudgeFooterBg;
		}
		else if(IsDoubtTwoSeason)
		{
			builder.Texture = FooterTexture.DoubtTwoFooterBg;
		}
		else
		{
			builder.Sprite = FooterAtlas.Base;
		}
		
		builder.Height = (int)ScreenUtil.FooterHeight;
		builder.Width = (int)ScreenUtil.DisplayWidth;
		builder.LocalPosition = Position;
		builder.SpriteType = UIBasicSprite.Type.Tiled;
		
		// Judge detection is computed once and used for two choices: the mypage variant and the
		// button in slot 2.
		bool isJudge = SessionManager.Judge.IsJudgeSceneDisplay || SessionManager.Judge.IsJudgeResultSceneDisplay;
		
		if(SessionManager.Event.IsEventSceneDisplay)
		{
			builder.Children.Add(CreateStoryEventMypageButtonBuilder());
		}
		else if(isJudge)
		{
			builder.Children.Add(CreateStoryJudgeMypageButtonBuilder());
		}
		else
		{
			builder.Children.Add(CreateStoryMypageButtonBuilder());
		}
		
		// Slots in order: mypage variant at -192, mobile menu at -96, comment or evidence at 0,
		// end info at 96, settings at 192.
		builder.Children.Add(CreateMobileMenuButtonBuilder());
		
		if(isJudge)
		{
			builder.Children.Add(CreateCommentButtonBuilder());
		}
		else
		{
			builder.Children.Add(CreateEvidenceButtonBuilder());
		}
		
		builder.Children.Add(CreateEndInfoButtonBuilder());
		builder.Children.Add(CreateStorySettingsButtonBuilder());
		
		// Called each frame to get the bar's position. In Apparent and Waiting, Position is
		// returned unchanged.
		builder.UpdatePosition += () =>
		{
			switch(Status)
			{
				case FooterStatus.SlideOut:
					// Steps down by deltaTime times 165 while above WaitingPositionY, then snaps
					// to it and switches to Waiting. At 60 fps each step is about 2.75 units; a
					// step that overshoots the target is corrected by the snap on the next frame.
					if(WaitingPositionY < Position.Y)
					{
						Position.Y = Position.Y - Time.deltaTime * SlideSpeed;
					}
					else
					{
						Position.Y = WaitingPositionY;
						Status = FooterStatus.Waiting;
					}
					break;
				
				// Mirror of the slide-out. It climbs while below DisplayPositionY, then snaps to
				// it and returns to Apparent.
				case FooterStatus.SlideIn:
					if(Position.Y < DisplayPositionY)
					{
						Position.Y = Position.Y + Time.deltaTime * SlideSpeed;
					}
					else
					{
						Position.Y = DisplayPositionY;
						Status = FooterStatus.Apparent;
					}
					break;
			}
			
			return Position;
		};
		
		return builder;
	}
	
	/// <summary>
	/// Builds the plain bar for screens outside story, event and judge scenes. It has no update
	/// callback, so Hide and Show do not move it.
	/// </summary>
	private static IVFGameObjectBuilder CreateUnStoryFooterBuilder()
	{
		DisplayPositionY = ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight / 2f;
		WaitingPositionY = DisplayPositionY - ScreenUtil.FooterHeight;
		
		Position = new VFPosition(0f, DisplayPositionY, 0f);
		
		var builder = new VFGameObjectBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.Base,
		};
		
		if(IsDoubtTwoSeason)
		{
			builder.Texture = FooterTexture.DoubtTwoFooterBg;
			// The DoubtTwo background becomes a sliced texture with border x and z of 1 and y and
			// w of 0. This is applied to the UITexture component once the game object exists,
			// because the builder exposes no border setting.
			builder.AddSetting += (gameObject) =>
			{
				UITexture texture = gameObject.GetComponent<UITexture>();
				texture.type = UIBasicSprite.Type.Sliced;
				texture.border = new Vector4(1f, 0f, 1f, 0f);
			};
		}
		else
		{
			// Outside DoubtTwo, the atlas base sprite is tiled across the full display width.
			builder.Sprite = FooterAtlas.Base;
			builder.SpriteType = UIBasicSprite.Type.Tiled;
		}
		
		builder.Height = (int)ScreenUtil.FooterHeight;
		builder.Width = (int)ScreenUtil.DisplayWidth;
		builder.LocalPosition = Position;
		
		builder.Children.Add(CreateMypageButtonBuilder());
		builder.Children.Add(CreateStoryMapButtonBuilder());
		builder.Children.Add(CreateAppealTimeButtonBuilder());
		builder.Children.Add(CreateOtokoZukanButtonBuilder());
		builder.Children.Add(CreateHelpButtonBuilder());
		
		return builder;
	}
	
	/// <summary>
	/// Builds the event bar. It is anchored with VFPositionType.Bottom instead of the shared
	/// Position, so it does not slide.
	/// </summary>
	private static IVFGameObjectBuilder CreateEventFooterBuilder()
	{
		DisplayPositionY = ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight / 2f;
		WaitingPositionY = DisplayPositionY - ScreenUtil.FooterHeight;
		
		var builder = new VFGameObjectBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.Base,
			Texture = EventFooterTexture.EventFooterBg,
			Height = (int)ScreenUtil.FooterHeight,
			Width = (int)ScreenUtil.DisplayWidth,
			LocalPosition = new VFPosition(VFPositionType.Bottom, (UISpriteData)null, 0f),
			SpriteType = UIBasicSprite.Type.Tiled,
		};
		
		builder.Children.Add(CreateEventMypageButtonBuilder());
		builder.Children.Add(CreateEventStoryMapButtonBuilder());
		builder.Children.Add(CreateEventAppealTimeButtonBuilder());
		builder.Children.Add(CreateEventOtokoZukanButtonBuilder());
		builder.Children.Add(CreateRankingButtonBuilder());
		
		return builder;
	}
	
	/// <summary>
	/// Builds the judge bar the same way as the event bar, with the judge background and the five
	/// judge buttons.
	/// </summary>
	private static IVFGameObjectBuilder CreateJudgeFooterBuilder()
	{
		DisplayPositionY = ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight / 2f;
		WaitingPositionY = DisplayPositionY - ScreenUtil.FooterHeight;
		
		var builder = new VFGameObjectBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.Base,
			Texture = JudgeFooterTexture.JudgeFooterBg,
			Height = (int)ScreenUtil.FooterHeight,
			Width = (int)ScreenUtil.DisplayWidth,
			LocalPosition = new VFPosition(VFPositionType.Bottom, (UISpriteData)null, 0f),
			SpriteType = UIBasicSprite.Type.Tiled,
		};
		
		builder.Children.Add(CreateJudgeMypageButtonBuilder());
		builder.Children.Add(CreateJudgeStatusButtonBuilder());
		builder.Children.Add(CreateJudgeVoteButtonBuilder());
		builder.Children.Add(CreateJudgeForecastButtonBuilder());
		builder.Children.Add(CreateJudgeRankingButtonBuilder());
		
		return builder;
	}
	
	#region -- Story --
	/// <summary>
	/// Story mypage button. It asks for confirmation through a two-label popup before leaving the
	/// story. It is enabled only once the registration step has reached
	/// BEFORE_TUTORIAL_TD01_COMPLETE.
	/// </summary>
	private static VFGameObjectBuilder CreateStoryMypageButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.MypageButton,
			SE = ResourceSE.SE_01,
		};
		
		if(IsDoubtTwoSeason)
		{
			builder.Texture = FooterTexture.DoubtTwoMypage;
		}
		else
		{
			builder.Sprite = FooterAtlas.MypageButton;
		}
		
		builder.LocalPosition = new VFPosition(-192f, 0f, 0f);
		
		builder.OnClick += () =>
		{
			// Puts the season back to the snapshot before acting, so a season changed elsewhere
			// since the footer was built does not affect this click.
			SessionManager.Story.SeasonId = SeasonIdOnCreated;
			
			// Stops fast or auto forward before the popup opens, so the story does not keep
			// advancing while the player decides.
			StoryManager.CheckFastOrAutoForwardAndStop();
			
			PopupBuildHelper.CreateCommonYesNoPopup(
					CreatePopupLabelBuilderList(),
					PopUpAtlas.ButtonPopupMypage,
					PopUpAtlas.ButtonPopupContinue,
					() => {
						// Runs only when the popup's first button is chosen. The flag is cleared
						// before the scene change.
						SessionManager.Story.IsEventAllRouteClearStoryRead = false;
						
						// The destination follows the season snapshot: DoubtTwo has its own mypage
						// scene.
						if(IsDoubtTwoSeason)
						{
							Scene.DoubtTwoMypage.Move();
						}
						else
						{
							Scene.MyPage.Move();
						}
					},
					null,
					PopUpAtlas.CommonMaskBackground
				);
		};
		
		builder.IsEnabled += () =>
		{
			return IsStoryMypageButtonEnabled
			       && SessionManager.UserStatus.RegStep >= UStatusRegStep.BEFORE_TUTORIAL_TD01_COMPLETE;
		};
		
		return builder;
	}
	
	/// <summary>
	/// Mypage button for story scenes shown during an event. It uses the same popup as the story
	/// mypage button, but returns to the event mypage and has no registration-step check.
	/// </summary>
	private static VFGameObjectBuilder CreateStoryEventMypageButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.EventMypage,
			SE = ResourceSE.SE_01,
			Texture = EventFooterTexture.EventMypage,
			LocalPosition = new VFPosition(-192f, 0f, 0f),
		};
		
		builder.OnClick += () =>
		{
			StoryManager.CheckFastOrAutoForwardAndStop();
			
			PopupBuildHelper.CreateCommonYesNoPopup(
					CreatePopupLabelBuilderList(),
					PopUpAtlas.ButtonPopupMypage,
					PopUpAtlas.ButtonPopupContinue,
					() => {
						SessionManager.Story.IsEventAllRouteClearStoryRead = false;
						Scene.EventMypage.Move();
					},
					null,
					PopUpAtlas.CommonMaskBackground
				);
		};
		
		builder.IsEnabled += () =>
		{
			return IsEventMypageButtonEnabled;
		};
		
		return builder;
	}
	
	/// <summary>
	/// Judge variant of the story mypage button. On confirmation, the scene move is handed to
	/// SceneMoveUtil.JudgeMyPageFromWeb.
	/// </summary>
	private static VFGameObjectBuilder CreateStoryJudgeMypageButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.JudgeMypage,
			SE = ResourceSE.SE_01,
			Texture = JudgeFooterTexture.JudgeMypage,
			LocalPosition = new VFPosition(-192f, 0f, 0f),
		};
		
		builder.OnClick += () =>
		{
			StoryManager.CheckFastOrAutoForwardAndStop();
			
			PopupBuildHelper.CreateCommonYesNoPopup(
					CreatePopupLabelBuilderList(),
					PopUpAtlas.ButtonPopupMypage,
					PopUpAtlas.ButtonPopupContinue,
					() => {
						SessionManager.Story.IsEventAllRouteClearStoryRead = false;
						SceneMoveUtil.JudgeMyPageFromWeb();
					},
					null,
					PopUpAtlas.CommonMaskBackground
				);
		};
		
		builder.IsEnabled += () =>
		{
			return IsStoryJudgeMypageButtonEnabled;
		};
		
		return builder;
	}
	
	/// <summary>
	/// Labels for the leave-story popup, in order: the quit message, then the save notice.
	/// </summary>
	private static IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList()
	{
		IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
		list.Add(CreateGameCloseLabel());
		list.Add(CreateStorySaveLabel());
		return list;
	}
	
	/// <summary>
	/// Quit message placed above the popup centre in the site colour. The [b] prefix is bold markup
	/// for the label.
	/// </summary>
	private static VFLabelBuilder CreateGameCloseLabel()
	{
		var builder = new VFLabelBuilder(null)
		{
			NameAndDepth = PopupDepth.Label,
			LocalPosition = new VFPosition(0f, 50f, 0f),
			Message = new VFMessage("[b]" + Message.GameClose.Message),
			Height = 172,
			Width = 296,
			Font = ResourceFont.MainFont,
			FontSize = 22,
			MaxLine = 8,
			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor)
		};
		
		return builder;
	}
	
	/// <summary>
	/// Picks the ending of the save notice from IsPromotionStoryRead. The first ending is used when
	/// the promotion story has not been read, the second when it has.
	/// </summary>
	private static VFLabelBuilder CreateStorySaveLabel()
	{
		string message;
		
		message = "※ストーリーはセーブ";
		
		if(!SessionManager.Story.IsPromotionStoryRead)
		{
			message += "されます";
		}
		else
		{
			message += "されません";
		}
		
		var builder = new VFLabelBuilder(null)
		{
			NameAndDepth = PopupDepth.Label,
			LocalPosition = new VFPosition(-4f, 25f, 0f),
			Message = new VFMessage(message),
			Height = 172,
			Width = 296,
			Font = ResourceFont.MainFont,
			FontSize = 17,
			MaxLine = 8,
			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor)
		};
		
		return builder;
	}
	
	/// <summary>
	/// Mobile menu toggle. It switches the footer to MobileMenuDisplayState, then shows or hides
	/// the menu according to its current status.
	/// </summary>
	private static VFGameObjectBuilder CreateMobileMenuButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.MobileMenuButton,
			SE = ResourceSE.SE_01,
		};
		
		if(IsDoubtTwoSeason)
		{
			builder.Texture = FooterTexture.DoubtTwoMobileMenuButton;
		}
		else
		{
			builder.Sprite = FooterAtlas.MobileMenuButton;
		}
		
		builder.LocalPosition = new VFPosition(-96f, 0f, 0f);
		
		builder.OnClick += () =>
		{
			SessionManager.Story.SeasonId = SeasonIdOnCreated;
			
			StoryManager.CheckFastOrAutoForwardAndStop();
			
			// The mask and the footer preset are applied before the status check. They therefore
			// change even when the menu is mid-slide and neither branch below runs.
			MobileMenuBuildHelper.IsMaskEnabled = true;
			ChangeFooterButtonsState(MobileMenuDisplayState);
			
			switch(MobileMenuBuildHelper.Status)
			{
				case MobileMenuBuildHelper.MobileMenuStatus.Waiting:
					// During tutorial step TD04, the tutorial moves to the second arrow before the
					// menu opens.
					if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD04)
					{
						StoryTutorialHelper.SetTutorialNumber(StoryTutorialHelper.TutorialStory.TD04WaitTriggerArrow2);
					}
					MobileMenuBuildHelper.Show();
					break;
				
				case MobileMenuBuildHelper.MobileMenuStatus.Apparent:
					MobileMenuBuildHelper.Hide();
					break;
			}
		};
		
		builder.IsEnabled += () =>
		{
			return IsMobileMenuButtonEnabled;
		};
		
		return builder;
	}
	
	/// <summary>
	/// Evidence box toggle, usable only while the story has an evidence script file name.
	/// </summary>
	private static VFGameObjectBuilder CreateEvidenceButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.EvidenceButton,
			SE = ResourceSE.SE_01,
		};
		
		if(IsDoubtTwoSeason)
		{
			builder.Texture = FooterTexture.DoubtTwoEvidenceButton;
		}
		else
		{
			builder.Sprite = FooterAtlas.EvidenceButton;
		}
		
		builder.LocalPosition = new VFPosition(0f, 0f, 0f);
		
		builder.OnClick += () =>
		{
			SessionManager.Story.SeasonId = SeasonIdOnCreated;
			
			StoryManager.CheckFastOrAutoForwardAndStop();
			
			// On tutorial step TD01, this click also removes the tutorial arrow and mask.
			if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD01)
			{
				TutorialArrowBuildHelper.Destroy();
				TutorialMaskBuildHelper.Destroy();
			}
			
			// With no evidence script, the click does nothing. The IsEnabled rule below also
			// disables the button in that case.
			if(!string.IsNullOrEmpty(SessionManager.Story.StoryEvidenceScriptFileName))
			{
				// The preset is applied first. When the box is already open,
				// RevertFooterButtonsState below overrides it, so closing the box leaves the
				// creation-time flags.
				ChangeFooterButtonsState(EvidenceBoxDisplayState);
				
				if(!EvidenceBoxBuildHelper.IsDisplay)
				{
					EvidenceBoxBuildHelper.Create();
				}
				else
				{
					EvidenceBoxBuildHelper.AllDestroy();
					RevertFooterButtonsState();
				}
			}
		};
		
		builder.IsEnabled += () =>
		{
			return (!string.IsNullOrEmpty(SessionManager.Story.StoryEvidenceScriptFileName)
			       && IsEvidenceButtonEnabled);
		};
		
		return builder;
	}
	
	/// <summary>
	/// Judge comment button in slot 2 at x 0. It opens the comment switch popup and is enabled only
	/// when a judge comment effect script name is set and slot 2's flag is on.
	/// </summary>
	private static VFGameObjectBuilder CreateCommentButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.JudgeComment,
			SE = ResourceSE.SE_01,
			Texture = JudgeFooterTexture.JudgeComment,
			LocalPosition = new VFPosition(0f, 0f, 0f),
		};
		
		builder.OnClick += () =>
		{
			StoryManager.CheckFastOrAutoForwardAndStop();
			JudgeStoryCommentSwitchPopUpBuildHelper.Create();
		};
		
		builder.IsEnabled += () =>
		{
			return (!string.IsNullOrEmpty(SessionManager.JudgeStory.JudgeCommentEffectScriptFileName)
			       && IsStoryJudgeCommentButtonEnabled);
		};
		
		return builder;
	}
	
	/// <summary>
	/// End-info button. The click resets the season to the snapshot and then branches on it, while
	/// the enable rule reads the live SessionManager.Story.SeasonId.
	/// </summary>
	private static VFGameObjectBuilder CreateEndInfoButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.EndInfoButton,
			SE = ResourceSE.SE_01,
		};
		
		if(IsDoubtTwoSeason)
		{
			builder.Texture = FooterTexture.DoubtTwoEndInfo;
		}
		else
		{
			builder.Sprite = FooterAtlas.EndInfoButton;
		}
		
		builder.LocalPosition = new VFPosition(InsidePositionX, 0f, 0f);
		
		builder.OnClick += () => {
			SessionManager.Story.SeasonId = SeasonIdOnCreated;
			
			StoryManager.CheckFastOrAutoForwardAndStop();
			
			switch(SessionManager.Story.SeasonId) {
				// Both doubt seasons share one end-info view. A second click closes it and
				// restores the creation-time flags.
				case SeasonId.DoubtPart:
				case SeasonId.DoubtTwo:
					if (!DoubtPartEndInfoBuildHelper.IsDisplay) {
						ChangeFooterButtonsState(EndInfoDisplayState);
						DoubtPartEndInfoBuildHelper.CreateFromFooter();
					} else {
						DoubtPartEndInfoBuildHelper.AllDestroy();
						RevertFooterButtonsState();
					}
					break;

				// LovePart toggles its own end-info view with the same preset-then-revert pattern.
				case SeasonId.LovePart:
					if (!LovePartEndInfoBuildHelper.IsDisplay) {
						ChangeFooterButtonsState(EndInfoDisplayState);
						LovePartEndInfoBuildHelper.Create();
					} else {
						LovePartEndInfoBuildHelper.AllDestroy();
						RevertFooterButtonsState();
					}
					break;
				
				// Judge and event seasons open a web view instead of a toggled panel, so the
				// footer preset is left unchanged. Any other season does nothing on click.
				case SeasonId.Judge:
					// The page parameter goes through VFEncryptUtil.Encode before being appended
					// as the tf query value.
					WebViewPopupBuildHelper.Create(WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode("judge_how_to_play_popup"), null);
					break;
				
				case SeasonId.Event:
					WebViewPopupBuildHelper.Create(WebCgi.EventInfo.UrlWithParams, null);
					break;
			}
		};
		
		// For DoubtTwo, with the flag set, IsEndInfoEnabled true and episode 22, the button is
		// enabled; at episode 21 it is not. LovePart and Judge fall to the default rule, which
		// includes the registration-step check.
		builder.IsEnabled += () => {
			switch(SessionManager.Story.SeasonId) {
				case SeasonId.Event:
					return IsEndInfoButtonEnabled
							&& SessionManager.UserStatus.RegStep >= UStatusRegStep.BEFORE_TUTORIAL_TD01_COMPLETE
							&& !SessionManager.Story.IsEventAllRouteClearStoryRead;

				case SeasonId.DoubtTwo:
					return IsEndInfoButtonEnabled
							&& SessionManager.Story.IsEndInfoEnabled
							&& SessionManager.Story.EpisodeId > (int)DoubtEpisodeId.DoubtTwoPrologueEpisodeId
							&& !SessionManager.Story.IsEventAllRouteClearStoryRead;
				
				case SeasonId.DoubtPart:
				default:
					return IsEndInfoButtonEnabled
							&& SessionManager.Story.IsEndInfoEnabled
							&& SessionManager.UserStatus.RegStep >= UStatusRegStep.BEFORE_TUTORIAL_TD01_COMPLETE
							&& !SessionManager.Story.IsEventAllRouteClearStoryRead;
			}
		};
		
		return builder;
	}
	
	/// <summary>
	/// Settings toggle that mirrors the mobile menu button. It uses OptionMenuDisplayState, so only
	/// slot 4 stays enabled while the settings are handled.
	/// </summary>
	private static VFGameObjectBuilder CreateStorySettingsButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.OptionButton,
			SE = ResourceSE.SE_01,
		};
		
		if(IsDoubtTwoSeason)
		{
			builder.Texture = FooterTexture.DoubtTwoSettings;
		}
		else
		{
			builder.Sprite = FooterAtlas.SettingsButton;
		}
		
		builder.LocalPosition = new VFPosition(OutsidePositionX, 0f, 0f);
		
		builder.OnClick += () =>
		{
			SessionManager.Story.SeasonId = SeasonIdOnCreated;
			
			StoryManager.CheckFastOrAutoForwardAndStop();
			
			// As with the mobile menu, the mask and preset are applied before the status check and
			// so also change during a slide.
			StorySettingsBuildHelper.IsMaskEnabled = true;
			ChangeFooterButtonsState(OptionMenuDisplayState);
			
			switch(StorySettingsBuildHelper.Status)
			{
				case StorySettingsBuildHelper.StorySettingsStatus.Waiting:
					StorySettingsBuildHelper.Show();
					break;
				
				case StorySettingsBuildHelper.StorySettingsStatus.Apparent:
					StorySettingsBuildHelper.Hide();
					break;
			}
		};
		
		builder.IsEnabled += () =>
		{
			return IsOptionButtonEnabled;
		};
		
		return builder;
	}
	#endregion
	
	/// <summary>
	/// Plain bar mypage button. It moves directly, with no popup, to the DoubtTwo or regular mypage
	/// according to the season snapshot.
	/// </summary>
	private static VFGameObjectBuilder CreateMypageButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.MypageButton,
			SE = ResourceSE.SE_01,
		};
		
		if(IsDoubtTwoSeason)
		{
			builder.Texture = FooterTexture.DoubtTwoMypage;
		}
		else
		{
			builder.Sprite = FooterAtlas.MypageButton;
		}
		
		builder.LocalPosition = new VFPosition(-192f, 0f, 0f);
		
		builder.OnClick += () =>
		{
			SessionManager.Story.SeasonId = SeasonIdOnCreated;
			
			if(IsDoubtTwoSeason)
			{
				Scene.DoubtTwoMypage.Move();
			}
			else
			{
				Scene.MyPage.Move();
			}
		};
		
		builder.IsEnabled += () =>
		{
			return IsMypageButtonEnabled && (SessionManager.UserStatus.RegStep >= UStatusRegStep.BEFORE_TUTORIAL_TD01_COMPLETE);
		};
		
		return builder;
	}
	
	/// <summary>
	/// Story map button. Outside DoubtTwo it points the story map at DoubtPart with episode type 0
	/// before the scene move.
	/// </summary>
	private static VFGameObjectBuilder CreateStoryMapButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.StoryMapButton,
			SE = ResourceSE.SE_01,
		};
		
		if(IsDoubtTwoSeason)
		{
			builder.Texture = FooterTexture.DoubtTwoStoryMap;
		}
		else
		{
			builder.Sprite = FooterAtlas.StoryMapButton;
		}
		
		builder.LocalPosition = new VFPosition(-96f, 0f, 0f);
		
		builder.OnClick += () =>
		{
			SessionManager.Story.SeasonId = SeasonIdOnCreated;
			
			if(IsDoubtTwoSeason)
			{
				Scene.DoubtTwoStoryMap.Move();
			}
			else
			{
				SessionManager.StoryMap.SeasonId = SeasonId.DoubtPart;
				SessionManager.StoryMap.EpisodeTypeId = 0;
				Scene.StoryMap.Move();
			}
		};
		
		builder.IsEnabled += () =>
		{
			return IsStoryMapButtonEnabled && (SessionManager.UserStatus.RegStep >= UStatusRegStep.BEFORE_TUTORIAL_TD01_COMPLETE);
		};
		
		return builder;
	}
	
	private static VFGameObjectBuilder CreateAppealTimeButtonBuilder()
	{
		// The fever flag at build time picks the starting image. The update callback captures it
		// and tracks later changes.
		bool isAppealTimeFever = SessionManager.AppealTime.FeverStartFlag;
		
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.AppealTimeButton,
			SE = ResourceSE.SE_01,
		};
		
		if(isAppealTimeFever)
		{
			if(IsDoubtTwoSeason)
			{
				builder.Texture = FooterTexture.DoubtTwoAppealTimeFever;
			}
			else
			{
				builder.Sprite = FooterAtlas.AppealTimeFeverButton;
			}
		}
		else if(IsDoubtTwoSeason)
		{
			builder.Texture = FooterTexture.DoubtTwoAppealTime;
		}
		else
		{
			builder.Sprite = FooterAtlas.AppealTimeButton;
		}
		
		builder.LocalPosition = new VFPosition(0f, 0f, 0f);
		
		if(IsDoubtTwoSeason)
		{
			// Polled callback: it returns null while the DoubtTwo fever flag matches the last seen
			// value, and a texture only when the flag flips. For example, a change from false to
			// true returns DoubtTwoAppealTimeFever once; later polls return null until the flag
			// flips back.
			builder.UpdateTexture += () =>
			{
				if(isAppealTimeFever == SessionManager.DoubtTwoAppealTime.FeverStartFlag)
				{
					return null;
				}
				
				isAppealTimeFever = SessionManager.DoubtTwoAppealTime.FeverStartFlag;
				
				if(isAppealTimeFever)
				{
					return FooterTexture.DoubtTwoAppealTimeFever;
				}
				return FooterTexture.DoubtTwoAppealTime;
			};
		}
		else
		{
			// Same change detection for the atlas sprite, following
			// SessionManager.AppealTime.FeverStartFlag.
			builder.UpdateSprite += () =>
			{
				if(isAppealTimeFever == SessionManager.AppealTime.FeverStartFlag)
				{
					return null;
				}
				
				isAppealTimeFever = SessionManager.AppealTime.FeverStartFlag;
				
				if(isAppealTimeFever)
				{
					return FooterAtlas.AppealTimeFeverButton;
				}
				return FooterAtlas.AppealTimeButton;
			};
		}
		
		builder.OnClick += () =>
		{
			SessionManager.Story.SeasonId = SeasonIdOnCreated;
			
			if(IsDoubtTwoSeason)
			{
				Scene.DoubtTwoAppealTime.Move();
			}
			else
			{
				Scene.AppealTime.Move();
			}
		};
		
		builder.IsEnabled += () =>
		{
			return IsAppealTimeButtonEnabled && (SessionManager.UserStatus.RegStep >= UStatusRegStep.BEFORE_TUTORIAL_TD01_COMPLETE);
		};
		
		return builder;
	}
	
	/// <summary>
	/// OtokoZukan button in slot 3 at x 96. It records the season and moves scene, gated by the
	/// registration step like the other plain buttons.
	/// </summary>
	private static VFGameObjectBuilder CreateOtokoZukanButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.OtokoZukan,
			SE = ResourceSE.SE_01,
		};
		
		if(IsDoubtTwoSeason)
		{
			builder.Texture = FooterTexture.DoubtTwoOtokoZukan;
		}
		else
		{
			builder.Sprite = FooterAtlas.OtokoZukan;
		}
		
		builder.LocalPosition = new VFPosition(InsidePositionX, 0f, 0f);
		
		builder.OnClick += () =>
		{
			SessionManager.Story.SeasonId = SeasonIdOnCreated;
			Scene.OtokoZukan.Move();
		};
		
		builder.IsEnabled += () =>
		{
			return IsOtokoZukanButtonEnabled && (SessionManager.UserStatus.RegStep >= UStatusRegStep.BEFORE_TUTORIAL_TD01_COMPLETE);
		};
		
		return builder;
	}
	
	/// <summary>
	/// Help button in slot 4 at x 192. It opens the help and settings scene, under the same
	/// registration-step gate.
	/// </summary>
	private static VFGameObjectBuilder CreateHelpButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.HelpButton,
			SE = ResourceSE.SE_01,
		};
		
		if(IsDoubtTwoSeason)
		{
			builder.Texture = FooterTexture.DoubtTwoHelp;
		}
		else
		{
			builder.Sprite = FooterAtlas.HelpButton;
		}
		
		builder.LocalPosition = new VFPosition(OutsidePositionX, 0f, 0f);
		
		builder.OnClick += () =>
		{
			SessionManager.Story.SeasonId = SeasonIdOnCreated;
			Scene.HelpAndSetting.Move();
		};
		
		builder.IsEnabled += () =>
		{
			return IsHelpButtonEnabled && (SessionManager.UserStatus.RegStep >= UStatusRegStep.BEFORE_TUTORIAL_TD01_COMPLETE);
		};
		
		return builder;
	}
	
	/// <summary>
	/// Event bar buttons neither reset the season nor check the registration step. Their enable
	/// state is only their own flag.
	/// </summary>
	private static VFGameObjectBuilder CreateEventMypageButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.EventMypage,
			SE = ResourceSE.SE_01,
			Texture = EventFooterTexture.EventMypage,
			LocalPosition = new VFPosition(-192f, 0f, 0f),
		};
		
		builder.OnClick += () =>
		{
			Scene.EventMypage.Move();
		};
		
		builder.IsEnabled += () =>
		{
			return IsEventMypageButtonEnabled;
		};
		
		return builder;
	}
	
	private static VFGameObjectBuilder CreateEventStoryMapButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.EventStoryMap,
			SE = ResourceSE.SE_01,
			Texture = EventFooterTexture.EventStoryMap,
			LocalPosition = new VFPosition(-96f, 0f, 0f),
		};
		
		// The story map slot in the event bar opens a detail popup for the current event id
		// instead of changing scene.
		builder.OnClick += () =>
		{
			EventStorymapDetailPopup.Create(SessionManager.Event.EventId);
		};
		
		builder.IsEnabled += () =>
		{
			return IsEventStoryMapButtonEnabled;
		};
		
		return builder;
	}
	
	private static VFGameObjectBuilder CreateEventAppealTimeButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.EventAppealTime,
			SE = ResourceSE.SE_01,
		};
		
		// The fever image is chosen once at build time. Unlike the plain appeal-time button, this
		// one has no update callback.
		if(SessionManager.EventAppealTime.EventFeverStartFlag)
		{
			builder.Texture = EventFooterTexture.EventAppealTimeFever;
		}
		else
		{
			builder.Texture = EventFooterTexture.EventAppealTime;
		}
		
		builder.LocalPosition = new VFPosition(0f, 0f, 0f);
		
		builder.OnClick += () =>
		{
			Scene.EventAppealTime.Move();
		};
		
		builder.IsEnabled += () =>
		{
			return IsEventAppealTimeButtonEnabled;
		};
		
		return builder;
	}
	
	private static VFGameObjectBuilder CreateEventOtokoZukanButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.EventOtokoZukan,
			Texture = EventFooterTexture.OtokoZukan,
			SE = ResourceSE.SE_01,
			LocalPosition = new VFPosition(InsidePositionX, 0f, 0f),
		};
		
		builder.OnClick += () =>
		{
			Scene.OtokoZukan.Move();
		};
		
		builder.IsEnabled += () =>
		{
			return IsEventOtokoZukanButtonEnabled;
		};
		
		return builder;
	}
	
	private static VFGameObjectBuilder CreateRankingButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.Ranking,
			Texture = EventFooterTexture.Ranking,
			SE = ResourceSE.SE_01,
			LocalPosition = new VFPosition(OutsidePositionX, 0f, 0f),
		};
		
		builder.OnClick += () =>
		{
			Scene.EventRanking.Move();
		};
		
		builder.IsEnabled += () =>
		{
			return IsRankingButtonEnabled;
		};
		
		return builder;
	}
	
	/// <summary>
	/// The judge mypage destination depends on whether the result scene is displayed at click time,
	/// not at build time.
	/// </summary>
	private static VFGameObjectBuilder CreateJudgeMypageButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.JudgeMypage,
			SE = ResourceSE.SE_01,
			Texture = JudgeFooterTexture.JudgeMypage,
			LocalPosition = new VFPosition(-192f, 0f, 0f),
		};
		
		builder.OnClick += () =>
		{
			if(SessionManager.Judge.IsJudgeResultSceneDisplay)
			{
				Scene.JudgeResultMypage.Move();
			}
			else
			{
				Scene.JudgeMypage.Move();
			}
		};
		
		builder.IsEnabled += () =>
		{
			return IsJudgeMypageButtonEnabled;
		};
		
		return builder;
	}
	
	/// <summary>
	/// Judge status button in slot 1. It opens the status popup and leaves the scene unchanged.
	/// </summary>
	private static VFGameObjectBuilder CreateJudgeStatusButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.JudgeStatus,
			SE = ResourceSE.SE_01,
			Texture = JudgeFooterTexture.JudgeStatus,
			LocalPosition = new VFPosition(-96f, 0f, 0f),
		};
		
		builder.OnClick += () =>
		{
			JudgeStatusPopupBuildHelper.Create();
		};
		
		builder.IsEnabled += () =>
		{
			return IsJudgeStatusButtonEnabled;
		};
		
		return builder;
	}
	
	private static VFGameObjectBuilder CreateJudgeVoteButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.JudgeVote,
			SE = ResourceSE.SE_01,
		};
		
		// Happy hour picks the fever image at build time only.
		if(SessionManager.Judge.IsHappyHour)
		{
			builder.Texture = JudgeFooterTexture.JudgeVoteFever;
		}
		else
		{
			builder.Texture = JudgeFooterTexture.JudgeVote;
		}
		
		builder.LocalPosition = new VFPosition(0f, 0f, 0f);
		
		builder.OnClick += () =>
		{
			Scene.JudgeVote.Move();
		};
		
		builder.IsEnabled += () =>
		{
			return IsJudgeVoteButtonEnabled;
		};
		
		return builder;
	}
	
	private static IVFGameObjectBuilder CreateJudgeForecastButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.JudgeForecast,
			Texture = JudgeFooterTexture.JudgeForecast,
			SE = ResourceSE.SE_01,
			LocalPosition = new VFPosition(InsidePositionX, 0f, 0f),
		};
		
		builder.OnClick += () =>
		{
			Scene.JudgeForecast.Move();
		};
		
		builder.IsEnabled += () =>
		{
			return IsJudgeForecastButtonEnabled;
		};
		
		return builder;
	}
	
	/// <summary>
	/// Judge ranking button in slot 4 at x 192. It moves to the vote ranking scene.
	/// </summary>
	private static IVFGameObjectBuilder CreateJudgeRankingButtonBuilder()
	{
		var builder = new VFButtonBuilder(null)
		{
			NameAndDepth = FooterBuildHelper.Depth.JudgeRanking,
			Texture = JudgeFooterTexture.JudgeRanking,
			SE = ResourceSE.SE_01,
			LocalPosition = new VFPosition(OutsidePositionX, 0f, 0f),
		};
		
		builder.OnClick += () =>
		{
			Scene.VoteRanking.Move();
		};
		
		builder.IsEnabled += () =>
		{
			return IsJudgeRankingButtonEnabled;
		};
		
		return builder;
	}
}

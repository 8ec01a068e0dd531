/*
 * Builds the story ticket popups: use a ticket, buy tickets, leave the story, and the tutorial's
 * next-story prompt. Each public entry point picks a layout from the session's story and user
 * status. It then passes small builders for the mask, background, charm, labels, buttons and
 * daily-ticket icons into CreatePanel, which nests them under one panel builder, and calls Create
 * on the result. The campaign layout shows downloaded textures, so CreateAskUsingTicketPopup first
 * waits until every texture in the story's list has been checked or downloaded. Button clicks flip
 * a flag shared with the panel's IsDestroy predicate, and some buttons open the next popup in the
 * chain.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class StoryPopupBuildHelper {

	/// <summary>
	/// Values are passed as NameAndDepth to the child builders, one per kind of popup element.
	/// </summary>
	private enum Depth {
		Mask,
		Background,
		Charm,
		Label,
		Button,
		LinkToIncentiveButton,
		CampaignNextItem,
		DailyTicket
	}

	/// <summary>
	/// Registration stage picks the popup. Users short of FINISH_DOUBT_PART, or in episode 22 at
	/// DOUBT_TWO_PROLOGUE_FINISH, get the tutorial prompt instead of a ticket question.
	/// </summary>
	public static void CreateAskUsingTicketPopup() {
		if (SessionManager.UserStatus.RegStep < UStatusRegStep.FINISH_DOUBT_PART) {
			CreateTutorialNextStoryPopup();
		} else if (SessionManager.Story.EpisodeId == 22 && SessionManager.UserStatus.RegStep == UStatusRegStep.DOUBT_TWO_PROLOGUE_FINISH) {
			CreateTutorialNextStoryPopup();
		} else {
			// At TUTORIAL_TD16 the map tutorial is created and moved to its TD16Popup2_1 step
			// before the ticket popup is built.
			if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD16 && !StoryMapTutorialHelper.IsTutorialFinished) {
				StoryMapTutorialHelper.Create();
				StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TD16Popup2_1);
			}

			// The campaign layout is used only when a campaign id is set and its background image,
			// icon and caption are all non-empty. Otherwise the sprite-based normal layout is
			// shown.
			if (SessionManager.Story.ItemUseCampaignId != 0 && !string.IsNullOrEmpty(SessionManager.Story.TicketUsePopupBgImageFileName) && !string.IsNullOrEmpty(SessionManager.Story.TicketUsePopupIconFileName) && !string.IsNullOrEmpty(SessionManager.Story.TicketUsePopupCaption)) {
				// Shared by the closure below, which counts textures that are present or whose
				// download has ended.
				int count = 0;
				System.Action callback = () => {
					count++;
					// Builds the popup once, when the count reaches the list size. With three
					// textures, the third call to callback creates it, whether it came from a
					// download or an existing file.
					if (count == SessionManager.Story.TextureList.Count) {
						// IOSのバックアップ対象外とする
						NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);
						CreateCampaignTicketUsePopup();
					}
				};
				foreach (IVFTexture texture in SessionManager.Story.TextureList) {
					if (!texture.IsExist) {
						// The result flag is not read, so a finished download counts the same
						// whether it succeeded or not.
						System.Action<IVFResource, bool> onFinishOneTexture = (resorce, result) => {
							callback();
						};
						new VFDownloadDao (texture, onFinishOneTexture, null, false, false).Execute(null);
					} else {
						callback();
					}
				}
			} else {
				CreateNormalTicketUsePopup();
			}
		}
	}

	/// <summary>
	/// Yes opens the age choice first if it has not been done, otherwise the ticket shop. No goes
	/// back to the leave-story popup only when the story was opened from between stories. The three
	/// label slots are passed as null.
	/// </summary>
	public static void CreateAskBuyingTicketPopup() {
		CreatePanel(
			CreateMask(),
			CreateBackgroundSprite(StoryPopupAtlas.ShortageBackground, new VFPosition(0, 26)),
			CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtRight, new VFPosition(146.5f, 238)),
			null, null, null,
			CreateButton(
				"YesButton",
				PopUpAtlas.ButtonPopupYes, 
				new VFPosition(-69, -35),
				() => { 
					ShopBuildHelper helper = new ShopBuildHelper();
					if (ShopScene.IsAgeChoiceDone == false) {
						helper.CreateAgeChoice(false, 1);
					} else {
						helper.CreateTicketShop(false);
					}
				}
			), 
			CreateButton(
				"NoButton", 
				PopUpAtlas.ButtonPopupNO, 
				new VFPosition(74, -35), 
				() => {
					if (SessionManager.Story.IsFromBetweenStory) {
						CreateAskFinishingStoryPopup();
					}
				}
			),
			CreateLinkToIncentiveButtonBuilder()
		).Create(null);
	}

	/// <summary>
	/// Yes moves to My Page. Continue calls AfterGettingStoryInfoProcess(false).
	/// </summary>
	public static void CreateAskFinishingStoryPopup() {
		CreatePanel(
			CreateMask(),
			CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0, 50)),
			CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 140)),
			CreateLabel("Label", new VFPosition(0, 85), Message.AskFinishingStory, 200, 400, 22, 1, StringUtil.HexToColor(SiteSettings.SiteColor)),
			null, null,
			CreateButton(
				"YesButton",
				PopUpAtlas.ButtonPopupMypage,
				new VFPosition(-69, 9), 
				() => SceneMoveUtil.MyPageSceneMove()
			), 
			CreateButton(
				"NoButton", 
				PopUpAtlas.ButtonPopupContinue, 
				new VFPosition(74, 9), 
				() => StoryManager.AfterGettingStoryInfoProcess(false)
			)
		).Create(null);
	}

	/// <summary>
	/// Shows "next story" and the chapter name above a single button that plays the story. The
	/// subject label fills the upper slot and the chapter name the lower one.
	/// </summary>
	private static void CreateTutorialNextStoryPopup() {
		CreatePanel(
			CreateMask(),
			CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0, 50)),
			CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 140)),
			CreateLabel("SubjectLabel", new VFPosition(0, 110), Message.NextStory, 30, 200, 20, 1, Color.black),
			null,
			CreateLabel("ChapterNameLabel", new VFPosition(0, 70), new VFMessage(SessionManager.Story.ChapterName), 40, 290, 24, 1, StringUtil.HexToColor(SiteSettings.SiteColor)),
			CreateButton(
				"OkButton", 
				StoryPopupAtlas.ContinueButton, 
				new VFPosition(0, 0),
				() => StoryManager.PlayStory(false)
			)
		).Create(null);
	}

	/// <summary>
	/// Campaign variant of the ticket popup. It uses the downloaded background texture with no
	/// charm, a campaign icon and caption, and positions shifted for that background.
	/// </summary>
	private static void CreateCampaignTicketUsePopup() {
		VFLabelBuilder displayTextLabelBuilder = null;
		float chapterPositionY;

		// When display text is present it sits at y 171 and the chapter name moves up from 183 to
		// 195, keeping it 24 units above the text.
		if (!string.IsNullOrEmpty(SessionManager.Story.TicketUsePopUpDisplayText)) {
			displayTextLabelBuilder = CreateLabel("DoubtPartCountDown", new VFPosition(0, 171), new VFMessage(SessionManager.Story.TicketUsePopUpDisplayText), 40, 350, 15, 1, Color.black);
			chapterPositionY = 195;
		} else {
			displayTextLabelBuilder = null;
			chapterPositionY = 183;
		}

		CreatePanel(
			CreateMask(),
			CreateBackgroundTexture(new VFPosition(0, 10)),
			null,
			CreateLabel("NextChapterNameLabel", new VFPosition(-2, chapterPositionY), new VFMessage(SessionManager.Story.ChapterName), 40, 290, 24, 1, StringUtil.HexToColor(SiteSettings.SiteColor)),
			displayTextLabelBuilder,
			CreateLabel("RemainingTicketLabel", new VFPosition(69, 92), new VFMessage(StringUtil.FormatNumber(SessionManager.UserStatus.TicketCount)), 40, 150, 24, 1, Color.black),
			CreateButton(
				"YesButton",
				PopUpAtlas.ButtonPopupYes,
				new VFPosition(-69, -42), 
				() => {
					// Spends a ticket when the user has enough, otherwise replaces this popup with
					// the buy-tickets popup.
					if (TicketHelper.CheckTicketEnough()) {
						TicketHelper.UseTicketForStory();
					} else {
						CreateAskBuyingTicketPopup();
					}
				}
			), 
			CreateButton(
				"NoButton", 
				PopUpAtlas.ButtonPopupNO, 
				new VFPosition(74, -42), 
				() => { 
					if (SessionManager.Story.IsFromBetweenStory) {
						CreateAskFinishingStoryPopup();
					}
				}
			),
			null,
			CreateCampaignNextItem(new VFPosition(-70, -192)),
			CreateLabel("CampaignLabel", new VFPosition(69, -192), new VFMessage(SessionManager.Story.TicketUsePopupCaption), 150, 150, 14, 9, Color.black),
			CreateDailyTicketBuilderList()
		).Create(null);
	}

	/// <summary>
	/// Sprite-based ticket popup used when no complete campaign data is set.
	/// </summary>
	private static void CreateNormalTicketUsePopup() {
		VFLabelBuilder displayTextLabelBuilder = null;
		float chapterPositionY;

		int fontSize;
		int maxLine;
		// Event chapter names get a smaller font and two lines, Doubt Two gets the smaller font on
		// one line, and all other seasons use 24 on one line.
		switch (SessionManager.Story.SeasonId) {
			case SeasonId.Event:	// event is long text
				fontSize = 19;
				maxLine = 2;
				break;
			case SeasonId.DoubtTwo: // Doubt two is long text
				fontSize = 19;
				maxLine = 1;
				break;
			case SeasonId.DoubtPart:
			default:
				fontSize = 24;
				maxLine = 1;
				break;
		}

		// Same stacking as the campaign layout but lower: text at 129 and chapter name at 153
		// instead of 140.
		if (!string.IsNullOrEmpty(SessionManager.Story.TicketUsePopUpDisplayText)) {
			displayTextLabelBuilder = CreateLabel("DoubtPartCountDown", new VFPosition(0, 129), new VFMessage(SessionManager.Story.TicketUsePopUpDisplayText), 40, 350, 15, 1, Color.black);
			chapterPositionY = 153;
		} else {
			displayTextLabelBuilder = null;
			chapterPositionY = 140;
		}

		CreatePanel(
			CreateMask(),
			CreateBackgroundSprite(StoryPopupAtlas.UsageBackground, new VFPosition(0, 26)),
			CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtRight, new VFPosition(146.5f, 238)),
			CreateLabel("NextChapterNameLabel", new VFPosition(0, chapterPositionY), new VFMessage(SessionManager.Story.ChapterName), 40, 290, fontSize, maxLine, StringUtil.HexToColor(SiteSettings.SiteColor)),
			displayTextLabelBuilder,
			CreateLabel("RemainingTicketLabel", new VFPosition(69, 45), new VFMessage(StringUtil.FormatNumber(SessionManager.UserStatus.TicketCount)), 40, 150, 24, 1, Color.black),
			CreateButton(
				"YesButton",
				PopUpAtlas.ButtonPopupYes,
				new VFPosition(-69, -100), 
				() => {
					if (TicketHelper.CheckTicketEnough()) {
						TicketHelper.UseTicketForStory();
					} else {
						CreateAskBuyingTicketPopup();
					}
				}
			), 
			CreateButton(
				"NoButton", 
				PopUpAtlas.ButtonPopupNO, 
				new VFPosition(74, -100), 
				() => { 
					if (SessionManager.Story.IsFromBetweenStory) {
						CreateAskFinishingStoryPopup();
					}
				}
			),
			null,
			null,
			null,
			CreateDailyTicketBuilderList()
		).Create(null);
	}

	/// <summary>
	/// Puts the mask and background directly on the panel and every other element under the
	/// background, so those elements take their positions relative to it. A charm is added through
	/// background, so it needs a background.
	/// </summary>
	private static IVFGameObjectBuilder CreatePanel(
		VFGameObjectBuilder mask, 
		VFGameObjectBuilder background, 
		VFGameObjectBuilder charm, 
		VFLabelBuilder upperLabel = null, 
		VFLabelBuilder centerLabel = null, 
		VFLabelBuilder lowerLabel = null, 
		VFButtonBuilder leftButton = null, 
		VFButtonBuilder rightButton = null, 
		VFButtonBuilder linkToIncentive = null, 
		VFGameObjectBuilder campaignNextItem = null,
		VFLabelBuilder campaignCaptionLabel = null,
		List<IVFGameObjectBuilder> dailyTicketBuilderList = null, 
		System.Action callback = null
	) {
		// Captured by destroyAction and the IsDestroy predicate, so a click on any of the three
		// buttons makes the panel report that it is destroyed.
		bool isExist = true;

		System.Action destroyAction = () => isExist = false;


		VFPanelBuilder panelBuilder = new VFPanelBuilder() {
			NameAndDepth = PanelDepth.CommonPopup
		};

		if (mask != null) {
			panelBuilder.Children.Add(mask);
		}

		if (background != null) {
			panelBuilder.Children.Add(background);
		}

		if (charm != null) {
			background.Children.Add(charm);
		}

		if (upperLabel != null) {
			background.Children.Add(upperLabel);
		}
		if (centerLabel != null) {
			background.Children.Add(centerLabel);
		}
		if (lowerLabel != null) {
			background.Children.Add(lowerLabel);
		}

		if (leftButton != null) {
			// destroyAction is added after the action set in CreateButton, so the click handler
			// registered first comes first in OnClick.
			leftButton.OnClick += destroyAction;
			background.Children.Add(leftButton);
		}
		if (rightButton != null) {
			rightButton.OnClick += destroyAction;
			background.Children.Add(rightButton);
		}

		if (linkToIncentive != null) {
			linkToIncentive.OnClick += destroyAction;
			background.Children.Add(linkToIncentive);
		}

		if (campaignNextItem != null) {
			background.Children.Add(campaignNextItem);
		}
		if (campaignCaptionLabel != null) {
			background.Children.Add(campaignCaptionLabel);
		}

		if (dailyTicketBuilderList != null) {
			background.Children.AddRange(dailyTicketBuilderList);
		}

		// The optional callback is attached to AfterDestroy. None of the popups built here pass
		// one.
		if (callback != null) {
			panelBuilder.AfterDestroy += callback;
		}
		panelBuilder.IsDestroy += () => !isExist;

		return panelBuilder;
	}

	/// <summary>
	/// Full-screen sliced mask sized from ScreenUtil and placed at the panel's local origin.
	/// </summary>
	private static VFGameObjectBuilder CreateMask() {
		return new VFGameObjectBuilder() {
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			LocalPosition = new VFPosition(0, 0),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth
		};
	}

	/// <summary>
	/// Background sprites play PopupAnimation when shown.
	/// </summary>
	private static VFGameObjectBuilder CreateBackgroundSprite(IVFSprite sprite, VFPosition position) {
		return new VFGameObjectBuilder() {
			NameAndDepth = Depth.Background,
			Sprite = sprite,
			Position = position,
			Animation = new PopupAnimation()
		};
	}

	/// <summary>
	/// Background loaded from the campaign's image file name through DlTexture instead of an atlas
	/// sprite.
	/// </summary>
	private static VFGameObjectBuilder CreateBackgroundTexture(VFPosition position) {
		return new VFGameObjectBuilder() {
			NameAndDepth = Depth.Background,
			Texture = new DlTexture(SessionManager.Story.TicketUsePopupBgImageFileName),
			Position = position,
			Animation = new PopupAnimation()
		};
	}

	/// <summary>
	/// The setup action runs on the created object and moves the widget pivot to its top edge, so
	/// the position names the charm's top-centre point.
	/// </summary>
	private static VFGameObjectBuilder CreateCharmObject(IVFSprite sprite, VFPosition position) {
		return new VFGameObjectBuilder(
			(gameObject) => {
				UIWidget widget = gameObject.GetComponent<UIWidget>();
				widget.pivot = UIWidget.Pivot.Top;
			}
		) {
			NameAndDepth = Depth.Charm,
			Sprite = sprite,
			Position = position,
			Animation = new CharmRightAnimation()
		};
	}

	/// <summary>
	/// Labels are centred in the main font, and with ShrinkContent NGUI shrinks text that would
	/// overflow the given width, height and line limit.
	/// </summary>
	private static VFLabelBuilder CreateLabel(string labelName, VFPosition position, IVFMessage message, int height, int width, int fontSize, int maxLine, Color color) {
		return new VFLabelBuilder() {
			NameAndDepth = Depth.Label,
			Name = labelName,
			Position = position,
			Message = message,
			Height = height,
			Width = width,
			Font = ResourceFont.MainFont,
			FontSize = fontSize,
			MaxLine = maxLine,
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ShrinkContent,
			FontColor = color
		};
	}

	/// <summary>
	/// Each button plays SE_01 and gets the pressed scale-up effect. The optional action is added
	/// to OnClick first.
	/// </summary>
	private static VFButtonBuilder CreateButton(string buttonName, IVFSprite sprite, VFPosition position, System.Action action = null) {
		VFButtonBuilder buttonBuilder = new VFButtonBuilder() {
			NameAndDepth = Depth.Button,
			Name = buttonName,
			Sprite = sprite,
			Position = position,
			SE = ResourceSE.SE_01
		};
		buttonBuilder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
		if (action != null) {
			buttonBuilder.OnClick += action;
		}
		return buttonBuilder;
	}

	/// <summary>
	/// Always returns a builder at (0, -142). It is a working link to the bargain corner only when
	/// the user has no submission flag and incentives are open.
	/// </summary>
	private static VFButtonBuilder CreateLinkToIncentiveButtonBuilder() {
		VFButtonBuilder buttonBuilder = new VFButtonBuilder();
		buttonBuilder.NameAndDepth = Depth.LinkToIncentiveButton;

		if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag) {
			buttonBuilder.Texture = StoryPopupTexture.LinkToIncentive;
			buttonBuilder.OnClick += () => { 
				ShopBuildHelper helper = new ShopBuildHelper();
				helper.CreateBirgainCorner(false);
			};
			buttonBuilder.SE = ResourceSE.SE_01;
			buttonBuilder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
		} else {
			// Otherwise a substitute image is shown, and its collider is shrunk to zero size so it
			// takes no taps.
			buttonBuilder.Texture = new VFTexture("object_ticket_use_popup_no_incentive.png", ResourceDirectory.TicketUsePopUpTexture);
			buttonBuilder.AddSetting += (gameObject) => {
				BoxCollider collider = gameObject.GetComponent<BoxCollider>();
				collider.size = new Vector3(0, 0);
			};
		}

		buttonBuilder.Position = new VFPosition(0, -142);

		return buttonBuilder;
	}

	/// <summary>
	/// Loads the campaign icon and scales it down so its height is at most 128. A 256×200 icon gets
	/// ratio 0.64 and becomes 163×128, while icons 128 high or smaller keep their own size.
	/// </summary>
	private static VFGameObjectBuilder CreateCampaignNextItem(VFPosition position) {
		VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
		gameObjectBuilder.NameAndDepth = Depth.CampaignNextItem;
		gameObjectBuilder.Texture = new DlTexture(SessionManager.Story.TicketUsePopupIconFileName);
		gameObjectBuilder.Position = position;
		int spriteSize = 128;

		// Reads the texture here while building, so the icon must already be loadable when this
		// runs.
		Texture2D texture = gameObjectBuilder.Texture.GetTexture();
		if (texture.height > spriteSize) {
			float ratio = (float)spriteSize / (float)texture.height;
			gameObjectBuilder.Width = (int)(texture.width * ratio);
			gameObjectBuilder.Height = (int)(texture.height * ratio);
		}

		return gameObjectBuilder;
	}

	/// <summary>
	/// Always makes five ticket icons. The first DailyFreeTicket slots show a remaining ticket and
	/// the rest a used one, so with 2 left, slots 0 and 1 are remaining and 2 to 4 are used.
	/// </summary>
	private static List<IVFGameObjectBuilder> CreateDailyTicketBuilderList() {
		List<IVFGameObjectBuilder>  ticketsBuilderList = new List<IVFGameObjectBuilder>();

		for (int i = 0; i < 5; i++) {
			IVFSprite sprite;
			if (i < SessionManager.UserStatus.DailyFreeTicket) {
				sprite = StoryPopupAtlas.RemainDailyTicket;
			} else {
				sprite = StoryPopupAtlas.UsedDailyTicket;
			}

			VFPosition position;
			// x runs -113, -86, -59, -32, -5 in steps of 27. Rows sit at y 22 without a campaign
			// and at 85 with one.
			if (SessionManager.Story.ItemUseCampaignId == 0) {
				position = new VFPosition(-113 + 27 * i, 22);
			} else {
				position = new VFPosition(-113 + 27 * i, 85);
			}

			ticketsBuilderList.Add(CreateDailyTicketBuilder(sprite, position));
		}

		return ticketsBuilderList;
	}

	/// <summary>
	/// Uses LocalPosition rather than Position.
	/// </summary>
	private static VFGameObjectBuilder CreateDailyTicketBuilder(IVFSprite sprite, VFPosition position) {
		return new VFGameObjectBuilder() {
			NameAndDepth = Depth.DailyTicket,
			Sprite = sprite,
			LocalPosition = position
		};
	}
}

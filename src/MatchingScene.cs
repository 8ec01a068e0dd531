/*
 * Builds a matching screen with two tabs: a vote ranking filtered by a character popup and a
 * border pull-down, and a grid of past judge results. Each JudgeMatchingDao response replaces Dto
 * and resolves NowDisplayBorder and NowDisplayChara from the display IDs, mirroring them into
 * SessionManager.Matching, which also holds TabType (1 = ranking, 2 = result map). Builders do not
 * hold references to one another; instead their per-frame callbacks (UpdateScale, UpdateText,
 * UpdateTexture, IsDestroy) poll shared fields and flags such as Status, IsDestroy,
 * IsCharaSelected and IsScrollMyFileChanged. Ranking rows are created by a coroutine, outward from
 * the row nearest the scroll view's centre, one step per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LANNEZO.Core;

public class MatchingScene : AbstractVFScene
{
	/// <summary>
	/// Horizontal step between judge-result icons in the three-column grid; CreateJudgeIconBuilder
	/// applies the same 147 as a literal.
	/// </summary>
	private const float IconWidth = 147f;

	/// <summary>
	/// Vertical step between judge-result icon rows, also applied as the literal 128 in
	/// CreateJudgeIconBuilder.
	/// </summary>
	private const float IconHeight = 128f;

	/// <summary>
	/// Local position of the first icon (index 0); columns then fall at x = -148, -1 and 146.
	/// </summary>
	private static readonly LANNEZO.Core.VFPosition StartPos = new LANNEZO.Core.VFPosition(-148f, 74f, 0f);

	/// <summary>
	/// Members are passed as NameAndDepth to the children of the background panel.
	/// </summary>
	private enum Depth
	{
		Background,
		WhatsMatching,
		MyRankingLabel,
		MyVoteCountLabel,
		BestMatchChara,
		KissMark,
		Grade,
		GetGradeButton,
		RankingBonusTabOff,
		RankingTabOff,
		RankingBonusTabOn,
		RankingTabOn,
	}

	/// <summary>
	/// NameAndDepth values for the ranking tab: the pull-down, its list items and the user row
	/// parts.
	/// </summary>
	private enum RankingDepth
	{
		CalculatingImage,
		CalculatingLabel,
		UpdateDate,
		CharaSelectButton,
		MaskButton,
		PullDownList,
		PullDownLine,
		PullDownHighLight,
		ItemLabel,
		PullDown,
		PullDownLabel,
		UserFrame,
		Border,
		RankImage,
		RankLabel,
		MyFile,
		UserNameLabel,
		UserGradeLabel,
		UserVoteCountLabel,
		MyRank,
	}

	/// <summary>
	/// NameAndDepth values for the judge-result map tab's icons and header.
	/// </summary>
	private enum JudgeResultMapDepth
	{
		Frame,
		Icon,
		Label
	}

	/// <summary>
	/// States of the border pull-down; clicks move it to Opening or Closing, and the list's Update
	/// moves it on to Opened or Closed once the 0.1-second animation finishes.
	/// </summary>
	private enum PullDownStatus
	{
		Closed,
		Opening,
		Opened,
		Closing
	}

	/// <summary>
	/// Values match the integers stored in SessionManager.Matching.TabType; the code writes and
	/// compares the literals 1 and 2.
	/// </summary>
	private enum TabType
	{
		LoveRanking = 1,
		JudgeResultMap = 2
	}

	/// <summary>
	/// Vertical pitch of pull-down items; the list height and item positions use 48 as a literal.
	/// </summary>
	private const int ItemHeight = 48;

	private const int ItemWidth = 150;

	/// <summary>
	/// Width shared by item buttons, item labels and separator lines.
	/// </summary>
	private const int HighLightWidth = 136;

	/// <summary>
	/// Row frame height; with MarginHeight 7 this gives the 84-unit row pitch used by the ranking
	/// scroll view.
	/// </summary>
	private const int UserFrameHeight = 77;

	private const int MarginHeight = 7;

	private const int BorderImageHeight = 19;

	/// <summary>
	/// Latest response from JudgeMatchingDao; replaced on every reload and read by builders at
	/// build time and by later callbacks.
	/// </summary>
	private MatchingDto Dto;

	/// <summary>
	/// Set when the user picks a new thumbnail; the own-row button's UpdateTexture consumes it once
	/// and clears it.
	/// </summary>
	private bool IsScrollMyFileChanged;

	private MatchingCharaDto NowDisplayChara;

	private MatchingBorderDto NowDisplayBorder;

	/// <summary>
	/// Shared pull-down state, changed by the pull-down button, the mask, item clicks and the
	/// list's Update.
	/// </summary>
	private PullDownStatus Status;

	/// <summary>
	/// One-shot flag telling the character label to show the newly selected name on its next
	/// UpdateText.
	/// </summary>
	private bool IsCharaSelected;

	/// <summary>
	/// Polled by the ranking scroll view's IsDestroy; set true while a reload is pending so the old
	/// list goes away, then set false again before the new list is created.
	/// </summary>
	private bool IsDestroy;

	/// <summary>
	/// GameObject of the most recently created Control panel; rebuilt ranking scroll views are
	/// attached to it.
	/// </summary>
	private GameObject Parent;

	/// <summary>
	/// Each access makes a new dao whose callback stores the response and matches DisplayBorderId
	/// and DisplayCharaId against the lists, writing matches into the session. Loops do not break,
	/// so with duplicate IDs the last match wins. If nothing has been resolved, it falls back to
	/// the first entry without touching the session, so each list must hold at least one entry.
	/// Example: DisplayBorderId 5 absent from BorderList leaves NowDisplayBorder = BorderList[0].
	/// </summary>
	protected override IVFDao Dao => new JudgeMatchingDao(delegate(MatchingDto dto)
	{
		Dto = dto;
		foreach (MatchingBorderDto border in dto.BorderList)
		{
			if (border.BorderId == dto.DisplayBorderId)
			{
				SessionManager.Matching.DisplayBorderId = border.BorderId;
				NowDisplayBorder = border;
			}
		}
		foreach (MatchingCharaDto chara in dto.CharaList)
		{
			if (chara.CharaId == dto.DisplayCharaId)
			{
				SessionManager.Matching.DisplayCharaId = chara.CharaId;
				NowDisplayChara = chara;
			}
		}
		if (NowDisplayBorder == null)
		{
			NowDisplayBorder = dto.BorderList[0];
		}
		if (NowDisplayChara == null)
		{
			NowDisplayChara = dto.CharaList[0];
		}
	});

	public override IVFResourceBGM BGM => ResourceBGM.BGM01;

	/// <summary>
	/// Order is header, footer, background, ranking tab; the footer's button state depends on
	/// IsJudgeSceneDisplay. The ranking panel is always added here, and its own IsDestroy condition
	/// checks TabType.
	/// </summary>
	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			List<IVFPanelBuilder> list = new List<IVFPanelBuilder>();
			list.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
			if (SessionManager.Judge.IsJudgeSceneDisplay)
			{
				list.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
			}
			else
			{
				list.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.DoubtPartMilumeInfoSceneState));
			}
			list.Add(CreateBackgroundPanelBuilder());
			list.Add(CreateRankingTabPanelBuilder());
			return list;
		}
	}

	/// <summary>
	/// Both the on and off images of each tab are created; their UpdateScale callbacks shrink to
	/// zero whichever one does not match TabType.
	/// </summary>
	private IVFPanelBuilder CreateBackgroundPanelBuilder()
	{
		VFPanelBuilder panelBuilder = new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.Background
		};
		panelBuilder.Children.Add(CreateBackgroundBuilder());
		panelBuilder.Children.Add(CreateWhatsVoteRankingButtonBuilder());
		panelBuilder.Children.Add(CreateGetGradeListButtonBuilder());
		panelBuilder.Children.Add(CreateRankingLabelBuilder());
		panelBuilder.Children.Add(CreateVoteCountLabelBuilder());
		panelBuilder.Children.Add(CreateBestMatchBuilder());
		panelBuilder.Children.Add(CreateGradeLabelBuilder());
		panelBuilder.Children.Add(CreateRankingTabOnBuilder());
		panelBuilder.Children.Add(CreateRankingTabOffBuilder());
		panelBuilder.Children.Add(CreateRankingBonusTabOnBuilder());
		panelBuilder.Children.Add(CreateRankingBonusTabOffBuilder());
		return panelBuilder;
	}

	private IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.Background;
		vFGameObjectBuilder.Texture = MatchingTexture.Background;
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateWhatsVoteRankingButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.WhatsMatching;
		vFButtonBuilder.Texture = MatchingTexture.WhatsMatching;
		vFButtonBuilder.Position = new LANNEZO.Core.VFPosition(197f, 316f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		// Opens a web view on the banner URL with an encoded tf parameter appended.
		vFButtonBuilder.OnClick += delegate
		{
			WebViewBuilder webViewBuilder = new WebViewBuilder(1);
			webViewBuilder.Url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode("judge_matching_info");
			webViewBuilder.Create();
		};
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateBestMatchBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.BestMatchChara;
		// The title icon file name is built from BestMatchCharaId, so the texture follows the
		// response.
		vFGameObjectBuilder.Texture = new DlTexture("object_judge_matching_title_icon_" + Dto.BestMatchCharaId + ".png");
		vFGameObjectBuilder.LocalPosition = new LANNEZO.Core.VFPosition(-135f, 192f, 0f);
		vFGameObjectBuilder.Height = 120;
		vFGameObjectBuilder.Width = 120;
		// The kiss mark is a child, so its (32, -32) offset is relative to the 120×120 icon.
		vFGameObjectBuilder.Children.Add(CreateKissMarkBuilder());
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateKissMarkBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.KissMark;
		vFGameObjectBuilder.Texture = MatchingTexture.KissMark;
		vFGameObjectBuilder.LocalPosition = new LANNEZO.Core.VFPosition(32f, -32f, 0f);
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateGetGradeListButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.GetGradeButton;
		vFButtonBuilder.Texture = MatchingTexture.GetGradeButton;
		vFButtonBuilder.Position = new LANNEZO.Core.VFPosition(177f, 99f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		// Fetches the grade list fresh on every click and opens the popup only from the dao's
		// callback.
		vFButtonBuilder.OnClick += delegate
		{
			GetGradeListDao dao = new GetGradeListDao(delegate(IList<GetGradeDto> gradeList)
			{
				GetGradeListPopupBuildHelper.Create(gradeList);
			});
			dao.Execute();
		};
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateRankingLabelBuilder()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.MyRankingLabel,
			Message = ((Dto.Rank != 0) ? new VFMessage(Dto.Rank.ToString()) : Message.NoRank),
			FontSize = 31,
			Height = 31,
			Width = 110,
			LocalPosition = new LANNEZO.Core.VFPosition(78f, 206f, 0f),
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ShrinkContent
		};
	}

	private IVFGameObjectBuilder CreateGradeLabelBuilder()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Grade,
			Message = Dto.Grade,
			FontSize = 19,
			Height = 20,
			Width = 350,
			LocalPosition = new LANNEZO.Core.VFPosition(-45f, 99f, 0f),
			Alignment = NGUIText.Alignment.Center,
			FontColor = SiteSettings.SiteColorMain
		};
	}

	private IVFGameObjectBuilder CreateVoteCountLabelBuilder()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.MyVoteCountLabel,
			Message = new VFMessage(Dto.VoteCount.ToString()),
			FontSize = 20,
			Height = 20,
			Width = 80,
			LocalPosition = new LANNEZO.Core.VFPosition(159f, 160f, 0f),
			FontColor = new Color(0.35f, 0.35f, 0.35f),
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ShrinkContent
		};
	}

	private IVFGameObjectBuilder CreateRankingTabOnBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.RankingTabOn;
		vFGameObjectBuilder.Texture = MatchingTexture.RankingTabOn;
		vFGameObjectBuilder.Position = new LANNEZO.Core.VFPosition(-76f, 46.5f, 0f);
		// Visible unless TabType is 2; it shares this rule with the off button of the other tab.
		vFGameObjectBuilder.UpdateScale += delegate
		{
			return (SessionManager.Matching.TabType == 2) ? Vector3.zero : Vector3.one;
		};
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateRankingTabOffBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.RankingTabOff;
		vFButtonBuilder.Texture = MatchingTexture.RankingTabOff;
		vFButtonBuilder.Position = new LANNEZO.Core.VFPosition(-122f, 40f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		// Starts at zero scale until the first UpdateScale shows it, which happens only while
		// TabType is 2.
		vFButtonBuilder.LocalScale = new Vector3(0f, 0f);
		vFButtonBuilder.UpdateScale += delegate
		{
			return (SessionManager.Matching.TabType != 2) ? Vector3.zero : Vector3.one;
		};
		// TabType is set to 1 before the request, so the result map panel's IsDestroy condition
		// becomes true at once. The callback resolves the display entries from the response
		// without a first-entry fallback, so unmatched IDs keep the previous selections, then
		// builds a new ranking panel.
		vFButtonBuilder.OnClick += delegate
		{
			SessionManager.Matching.TabType = 1;
			JudgeMatchingDao dao = new JudgeMatchingDao(delegate(MatchingDto dto)
			{
				Dto = dto;
				foreach (MatchingBorderDto border in dto.BorderList)
				{
					if (border.BorderId == dto.DisplayBorderId)
					{
						SessionManager.Matching.DisplayBorderId = dto.DisplayBorderId;
						NowDisplayBorder = border;
					}
				}
				foreach (MatchingCharaDto chara in dto.CharaList)
				{
					if (chara.CharaId == dto.DisplayCharaId)
					{
						SessionManager.Matching.DisplayCharaId = dto.DisplayCharaId;
						NowDisplayChara = chara;
					}
				}
				CreateRankingTabPanelBuilder().Create();
			});
			dao.Execute();
		};
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateRankingBonusTabOnBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.RankingBonusTabOn;
		vFGameObjectBuilder.Texture = MatchingTexture.JudgeResultMapTabOn;
		vFGameObjectBuilder.Position = new LANNEZO.Core.VFPosition(86f, 46.5f, 0f);
		vFGameObjectBuilder.LocalScale = new Vector3(0f, 0f);
		// Visible only while TabType is 2.
		vFGameObjectBuilder.UpdateScale += delegate
		{
			return (SessionManager.Matching.TabType != 2) ? Vector3.zero : Vector3.one;
		};
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateRankingBonusTabOffBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.RankingBonusTabOff;
		vFButtonBuilder.Texture = MatchingTexture.JudgeResultMapTabOff;
		vFButtonBuilder.Position = new LANNEZO.Core.VFPosition(129f, 40f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		// Visible while TabType is not 2; the inverse of RankingBonusTabOn.
		vFButtonBuilder.UpdateScale += delegate
		{
			return (SessionManager.Matching.TabType != 2) ? Vector3.one : Vector3.zero;
		};
		// Switches to tab 2, then fetches past judges and builds the map panel only from the dao's
		// callback.
		vFButtonBuilder.OnClick += delegate
		{
			SessionManager.Matching.TabType = 2;
			JudgeResultMapDao dao = new JudgeResultMapDao(delegate(IList<PastJudgeDto> dto)
			{
				CreateJudgeResultMapTabPanelBuilder(dto).Create();
			});
			dao.Execute();
		};
		return vFButtonBuilder;
	}

	private IVFPanelBuilder CreateJudgeResultMapTabPanelBuilder(IList<PastJudgeDto> dtoList)
	{
		// Stores the panel's GameObject in Parent, so Parent points at the map panel until a
		// ranking panel replaces it.
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder(delegate(GameObject gameObject)
		{
			Parent = gameObject;
		});
		vFPanelBuilder.NameAndDepth = PanelDepth.Control;
		// Removes this panel whenever the ranking tab is chosen.
		vFPanelBuilder.IsDestroy += () => SessionManager.Matching.TabType != 2;
		vFPanelBuilder.Children.Add(CreateBonusScrollViewBuilder(dtoList));
		vFPanelBuilder.Children.Add(CreateMapSelectBuilder());
		return vFPanelBuilder;
	}

	private IVFGameObjectBuilder CreateBonusScrollViewBuilder(IList<PastJudgeDto> dtoList)
	{
		VFScrollViewBuilder vFScrollViewBuilder = new VFScrollViewBuilder();
		vFScrollViewBuilder.NameAndDepth = PanelDepth.ScrollView;
		vFScrollViewBuilder.Width = 480;
		vFScrollViewBuilder.Height = 282;
		vFScrollViewBuilder.Position = new LANNEZO.Core.VFPosition(0f, -172f, 0f);
		vFScrollViewBuilder.DisableDragIfFits = true;
		// With no past judges the scroll view is still returned, only empty.
		if (dtoList == null || dtoList.Count == 0)
		{
			return vFScrollViewBuilder;
		}
		for (int i = 0; i < dtoList.Count; i++)
		{
			// The list index decides the grid cell in CreateJudgeIconBuilder.
			vFScrollViewBuilder.Children.Add(CreateJudgeIconBuilder(dtoList[i], i));
		}
		return vFScrollViewBuilder;
	}

	private IVFGameObjectBuilder CreateJudgeIconBuilder(PastJudgeDto dto, int sortNum)
	{
		// Three icons per row: column = index mod 3, row = index / 3. Example: index 4 is column
		// 1, row 1, giving x = -148 + 147 = -1 and y = 74 - 128 = -54.
		float x = StartPos.X + (float)(sortNum % 3) * 147f;
		float y = StartPos.Y - (float)(sortNum / 3) * 128f;
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = JudgeResultMapDepth.Icon;
		vFButtonBuilder.Texture = dto.JudgeIcon;
		vFButtonBuilder.LocalPosition = new LANNEZO.Core.VFPosition(x, y, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		vFButtonBuilder.OnClick += delegate
		{
			// Captures this dto, so each icon opens the detail for its own JudgeId.
			JudgeResultDetailPopupBuildHelper.Create(dto.JudgeId);
		};
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateMapSelectBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.Texture = MatchingTexture.MapSelectHeader;
		vFGameObjectBuilder.NameAndDepth = JudgeResultMapDepth.Label;
		vFGameObjectBuilder.LocalPosition = new LANNEZO.Core.VFPosition(0f, -13f, 0f);
		return vFGameObjectBuilder;
	}

	/// <summary>
	/// Re-resolves the displayed border and character from the session IDs against the current Dto;
	/// an ID with no match keeps the previous selection.
	/// </summary>
	private IVFPanelBuilder CreateRankingTabPanelBuilder()
	{
		foreach (MatchingBorderDto border in Dto.BorderList)
		{
			if (border.BorderId == SessionManager.Matching.DisplayBorderId)
			{
				SessionManager.Matching.DisplayBorderId = border.BorderId;
				NowDisplayBorder = border;
			}
		}
		foreach (MatchingCharaDto chara in Dto.CharaList)
		{
			if (chara.CharaId == SessionManager.Matching.DisplayCharaId)
			{
				SessionManager.Matching.DisplayCharaId = chara.CharaId;
				NowDisplayChara = chara;
			}
		}
		// Parent becomes this panel, so later scroll-view rebuilds from chara or border selection
		// attach here.
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder(delegate(GameObject gameObject)
		{
			Parent = gameObject;
		});
		vFPanelBuilder.NameAndDepth = PanelDepth.Control;
		// The pull-down is wrapped in its own Foreground panel, while the scroll view sits
		// directly in this Control panel.
		vFPanelBuilder.Children.Add(CreatePullDownPanelBuilder());
		vFPanelBuilder.Children.Add(CreateScrollViewBuilder());
		vFPanelBuilder.Children.Add(CreateUpdateDateLabelBuilder());
		vFPanelBuilder.Children.Add(CreateCharaSelectButtonBuilder());
		// Removed whenever the result map tab is chosen.
		vFPanelBuilder.IsDestroy += () => SessionManager.Matching.TabType != 1;
		return vFPanelBuilder;
	}

	private IVFPanelBuilder CreatePullDownPanelBuilder()
	{
		VFPanelBuilder panelBuilder = new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.Foreground
		};
		panelBuilder.Children.Add(CreateSortPullDownBuilder());
		return panelBuilder;
	}

	private IVFGameObjectBuilder CreateCharaSelectButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = RankingDepth.PullDown;
		vFButtonBuilder.Texture = MatchingTexture.PulldownBase;
		vFButtonBuilder.Width = 140;
		vFButtonBuilder.LocalPosition = new LANNEZO.Core.VFPosition(-142f, -11f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		// Sliced so the 140 width stretches the middle while the 7- and 35-unit edges keep their
		// size.
		vFButtonBuilder.AddSetting += delegate(GameObject gameobject)
		{
			UITexture texture = gameobject.GetComponent<UITexture>();
			texture.type = UIBasicSprite.Type.Sliced;
			texture.border = new Vector4(7f, 0f, 35f, 0f);
		};
		vFButtonBuilder.Children.Add(CreateCurrentSelectedCharaLabelBuilder());
		vFButtonBuilder.OnClick += delegate
		{
			// After a character is chosen, IsDestroy is set first so the current scroll view is
			// dropped, then the ranking is reloaded. In the callback IsCharaSelected triggers the
			// label refresh, and IsDestroy is cleared before the new scroll view is created under
			// Parent; reversing that order would give the new view a destroy condition that is
			// already true.
			MatchingCharaSelectPopupBuildHelper.Create(Dto.CharaList, delegate(MatchingCharaDto chara)
			{
				SessionManager.Matching.DisplayCharaId = chara.CharaId;
				IsDestroy = true;
				JudgeMatchingDao dao = new JudgeMatchingDao(delegate(MatchingDto ranking)
				{
					Dto = ranking;
					foreach (MatchingBorderDto border2 in ranking.BorderList)
					{
						if (border2.BorderId == ranking.DisplayBorderId)
						{
							SessionManager.Matching.DisplayBorderId = border2.BorderId;
							NowDisplayBorder = border2;
						}
					}
					foreach (MatchingCharaDto chara2 in ranking.CharaList)
					{
						if (chara2.CharaId == ranking.DisplayCharaId)
						{
							SessionManager.Matching.DisplayCharaId = chara2.CharaId;
							NowDisplayChara = chara2;
						}
					}
					IsCharaSelected = true;
					IsDestroy = false;
					CreateScrollViewBuilder().Create(Parent);
				});
				dao.Execute();
			});
		};
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateCurrentSelectedCharaLabelBuilder()
	{
		VFLabelBuilder vFLabelBuilder = new VFLabelBuilder
		{
			NameAndDepth = RankingDepth.PullDownLabel,
			LocalPosition = new LANNEZO.Core.VFPosition(-10f, 1f, 0f),
			Message = NowDisplayChara.CharaName,
			FontSize = 17,
			FontColor = Color.white,
			Width = 95,
			Height = 17,
			Alignment = NGUIText.Alignment.Left,
			MaxLine = 1
		};
		// Returns null on every call except the first one after a selection, when it returns the
		// new name and clears the flag.
		vFLabelBuilder.UpdateText += delegate
		{
			if (!IsCharaSelected)
			{
				return null;
			}
			IsCharaSelected = false;
			return NowDisplayChara.CharaName;
		};
		return vFLabelBuilder;
	}

	private IVFGameObjectBuilder CreateSortPullDownBuilder()
	{
		// Filled with the button's own GameObject on creation so the click handler can attach the
		// list and mask to it.
		GameObject parent = null;
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder(delegate(GameObject gameObject)
		{
			parent = gameObject;
		});
		vFButtonBuilder.NameAndDepth = RankingDepth.PullDown;
		vFButtonBuilder.Texture = MatchingTexture.PulldownBase;
		vFButtonBuilder.Width = 150;
		vFButtonBuilder.LocalPosition = new LANNEZO.Core.VFPosition(10f, -11f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += delegate(GameObject gameobject)
		{
			UITexture texture = gameobject.GetComponent<UITexture>();
			texture.type = UIBasicSprite.Type.Sliced;
			texture.border = new Vector4(7f, 0f, 35f, 0f);
		};
		vFButtonBuilder.Children.Add(CreateCurrentSelectedSortTypeLabelBuilder());
		vFButtonBuilder.OnClick += delegate
		{
			// Each click reverses direction: Closed or Closing becomes Opening, Opening or Opened
			// becomes Closing.
			switch (Status)
			{
			case PullDownStatus.Closed:
			case PullDownStatus.Closing:
				Status = PullDownStatus.Opening;
				break;
			case PullDownStatus.Opening:
			case PullDownStatus.Opened:
				Status = PullDownStatus.Closing;
				break;
			}
			// A child count of 1 means only the label exists. While an older list is still
			// collapsing, reopening reuses it (its Update reverses direction) instead of adding a
			// second list and mask.
			if (Status == PullDownStatus.Opening && parent.transform.childCount == 1)
			{
				CreateListBaseBuildHelper().Create(parent);
				CreateMaskButtonBuilder().Create(parent);
			}
		};
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateCurrentSelectedSortTypeLabelBuilder()
	{
		VFLabelBuilder vFLabelBuilder = new VFLabelBuilder
		{
			NameAndDepth = RankingDepth.PullDownLabel,
			LocalPosition = new LANNEZO.Core.VFPosition(-10f, 1f, 0f),
			Message = NowDisplayBorder.BorderBody,
			FontSize = 17,
			FontColor = Color.white,
			Width = 105,
			Height = 17,
			Alignment = NGUIText.Alignment.Left,
			MaxLine = 1
		};
		// Supplies the border name only while Status is Closing, so the label changes as the list
		// collapses after a pick.
		vFLabelBuilder.UpdateText += delegate
		{
			if (Status != PullDownStatus.Closing)
			{
				return null;
			}
			return NowDisplayBorder.BorderBody;
		};
		return vFLabelBuilder;
	}

	/// <summary>
	/// A transparent full body-area button behind the list; tapping anywhere outside closes the
	/// pull-down, and the mask itself is removed once Status is Closing.
	/// </summary>
	private IVFGameObjectBuilder CreateMaskButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = RankingDepth.MaskButton;
		vFButtonBuilder.Width = (int)ScreenUtil.DisplayWidth;
		vFButtonBuilder.Height = (int)ScreenUtil.BodyAreaHeight;
		vFButtonBuilder.Position = ScreenUtil.BodyAreaPosition;
		vFButtonBuilder.OnClick += delegate
		{
			Status = PullDownStatus.Closing;
		};
		vFButtonBuilder.IsDestroy += () => Status == PullDownStatus.Closing;
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateUpdateDateLabelBuilder()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = RankingDepth.UpdateDate,
			LocalPosition = new LANNEZO.Core.VFPosition(123f, -12f, 0f),
			Message = Dto.UpdateDate,
			FontSize = 12,
			Width = 150,
			Height = 24,
			Alignment = NGUIText.Alignment.Right,
			FontColor = new Color(0.35f, 0.35f, 0.35f)
		};
	}

	/// <summary>
	/// progress is seconds of animation from 0 to 0.1, captured by Update, UpdateScale and
	/// UpdateAlpha.
	/// </summary>
	private IVFGameObjectBuilder CreateListBaseBuildHelper()
	{
		float progress = 0f;
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = RankingDepth.PullDownList;
		vFGameObjectBuilder.Texture = MatchingTexture.PulldownList;
		vFGameObjectBuilder.Width = 150;
		// Height is 48 per border beyond two, plus 95. Example: 4 borders give 48 × 2 + 95 = 191;
		// a single border gives 47.
		vFGameObjectBuilder.Height = 48 * (Dto.BorderList.Count - 2) + 95;
		vFGameObjectBuilder.LocalPosition = new LANNEZO.Core.VFPosition(0f, -18f, 0f);
		// Starts collapsed vertically; the top pivot makes it grow downward from the button.
		vFGameObjectBuilder.LocalScale = new Vector3(1f, 0f);
		vFGameObjectBuilder.SpriteType = UIBasicSprite.Type.Sliced;
		if (Dto.BorderList != null)
		{
			int j = 0;
			for (int count = Dto.BorderList.Count; j < count; j++)
			{
				vFGameObjectBuilder.Children.Add(CreateItemButtonBuilder(Dto.BorderList[j], j == Dto.BorderList.Count - 1));
			}
		}
		vFGameObjectBuilder.AddSetting += delegate(GameObject gameobject)
		{
			UITexture texture = gameobject.GetComponent<UITexture>();
			texture.border = new Vector4(10f, 15f, 10f, 15f);
			texture.pivot = UIWidget.Pivot.Top;
		};
		// Opening adds frame time until 0.1 and becomes Opened; Closing subtracts to 0 and becomes
		// Closed. Opened and Closed leave progress as it is.
		vFGameObjectBuilder.Update += delegate
		{
			switch (Status)
			{
			case PullDownStatus.Closed:
				break;
			case PullDownStatus.Closing:
				progress -= Time.deltaTime;
				if (progress <= 0f)
				{
					progress = 0f;
					Status = PullDownStatus.Closed;
				}
				break;
			case PullDownStatus.Opened:
				break;
			case PullDownStatus.Opening:
				progress += Time.deltaTime;
				if (progress >= 0.1f)
				{
					progress = 0.1f;
					Status = PullDownStatus.Opened;
				}
				break;
			}
		};
		// Scale and alpha follow progress / 0.1, e.g. 0.05 s gives half height and alpha 0.5.
		vFGameObjectBuilder.UpdateScale += () => new Vector3(1f, progress / 0.1f);
		vFGameObjectBuilder.UpdateAlpha += delegate
		{
			return (!(progress >= 0.1f)) ? new float?(progress / 0.1f) : new float?(1f);
		};
		// The list is removed once fully closed, which lets the next open create a fresh one.
		vFGameObjectBuilder.IsDestroy += () => Status == PullDownStatus.Closed;
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateItemButtonBuilder(MatchingBorderDto dto, bool isLastItem)
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = RankingDepth.PullDownHighLight;
		vFButtonBuilder.SE = ResourceSE.SE_01;
		// Unselectable borders get a faint mask sprite and are disabled. The current border gets
		// the highlight texture, and any other item has no image, only its label.
		if (!dto.IsSelectable)
		{
			vFButtonBuilder.Sprite = PopUpAtlas.CommonMaskBackground;
			vFButtonBuilder.Disabled = new Color(1f, 1f, 1f, 0.2f);
			vFButtonBuilder.SpriteType = UIBasicSprite.Type.Sliced;
		}
		else if (dto.BorderId == NowDisplayBorder.BorderId)
		{
			vFButtonBuilder.Texture = MatchingTexture.PulldownHighLight;
		}
		vFButtonBuilder.Width = 136;
		vFButtonBuilder.Height = 34;
		vFButtonBuilder.Pressed = Color.white;
		if (!dto.IsSelectable)
		{
			vFButtonBuilder.IsEnabled += () => false;
		}
		// Y = -48 × (SortNumber + 1) plus 23 for the first item, 31 for the last and 27 otherwise.
		// Example with 4 items: -25, -69, -117, -161. Position uses SortNumber, while isLastItem
		// comes from the list index.
		vFButtonBuilder.LocalPosition = ((dto.SortNumber != 0) ? ((dto.SortNumber != Dto.BorderList.Count - 1) ? new LANNEZO.Core.VFPosition(-1f, (float)(-48 * (dto.SortNumber + 1)) + 27f, 0f) : new LANNEZO.Core.VFPosition(-1f, (float)(-48 * (dto.SortNumber + 1)) + 31f, 0f)) : new LANNEZO.Core.VFPosition(-1f, (float)(-48 * (dto.SortNumber + 1)) + 23f, 0f));
		vFButtonBuilder.AddSetting += delegate(GameObject gameobject)
		{
			UITexture texture = gameobject.GetComponent<UITexture>();
			// Only items with a texture (the highlighted one) have a UITexture to slice;
			// sprite-based items skip this.
			if (texture != null)
			{
				texture.type = UIBasicSprite.Type.Sliced;
				texture.border = new Vector4(2f, 2f, 2f, 2f);
			}
		};
		// Sets NowDisplayBorder immediately so the sort label shows it while the list closes, then
		// reloads with the same IsDestroy true/false pattern as character selection and rebuilds
		// the scroll view under Parent.
		vFButtonBuilder.OnClick += delegate
		{
			NowDisplayBorder = dto;
			Status = PullDownStatus.Closing;
			SessionManager.Matching.DisplayBorderId = dto.BorderId;
			IsDestroy = true;
			JudgeMatchingDao dao = new JudgeMatchingDao(delegate(MatchingDto ranking)
			{
				Dto = ranking;
				foreach (MatchingBorderDto border2 in ranking.BorderList)
				{
					if (border2.BorderId == ranking.DisplayBorderId)
					{
						SessionManager.Matching.DisplayBorderId = ranking.DisplayBorderId;
						NowDisplayBorder = border2;
					}
				}
				foreach (MatchingCharaDto chara in ranking.CharaList)
				{
					if (chara.CharaId == ranking.DisplayCharaId)
					{
						SessionManager.Matching.DisplayCharaId = ranking.DisplayCharaId;
						NowDisplayChara = chara;
					}
				}
				IsDestroy = false;
				CreateScrollViewBuilder().Create(Parent);
			});
			dao.Execute();
		};
		vFButtonBuilder.Children.Add(CreateItemLabelBuilder(dto.BorderBody));
		// Separator lines sit below each item except the last.
		if (!isLastItem)
		{
			vFButtonBuilder.Children.Add(CreatePullDownLineBuilder());
		}
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateItemLabelBuilder(IVFMessage text)
	{
		return new VFLabelBuilder
		{
			NameAndDepth = RankingDepth.ItemLabel,
			Message = text,
			FontSize = 16,
			Height = 16,
			Width = 136,
			Alignment = NGUIText.Alignment.Left
		};
	}

	private IVFGameObjectBuilder CreatePullDownLineBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = RankingDepth.PullDownLine;
		vFGameObjectBuilder.Texture = MatchingTexture.PulldownLine;
		vFGameObjectBuilder.LocalPosition = new LANNEZO.Core.VFPosition(0f, -22f, 0f);
		// No collider, so the line never takes taps meant for the item button.
		vFGameObjectBuilder.HasBoxCollider = false;
		vFGameObjectBuilder.Width = 136;
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateScrollViewBuilder()
	{
		// The creation callback captures this variable, not its value, so the assignments below
		// are what CreateRanks receives when the scroll view is created.
		float startPos = 0f;
		VFScrollViewBuilder vFScrollViewBuilder = new VFScrollViewBuilder(delegate(GameObject gameObject)
		{
			VFSceneManager.SceneController.StartCoroutine(CreateRanks(startPos, gameObject));
		});
		vFScrollViewBuilder.NameAndDepth = PanelDepth.ScrollView;
		vFScrollViewBuilder.Width = 430;
		vFScrollViewBuilder.Height = 282;
		vFScrollViewBuilder.Position = new LANNEZO.Core.VFPosition(0f, -180f, 0f);
		// Follows the shared IsDestroy flag, so a character or border reload removes this view
		// before a replacement is built.
		vFScrollViewBuilder.IsDestroy += () => IsDestroy;
		if (Dto.UserRankList == null || Dto.UserRankList.Count <= 0)
		{
			return vFScrollViewBuilder;
		}
		// startPos is the y of row 0; row i sits at startPos - 84 × i, so a larger startPos
		// scrolls further down the list. For Mine, 26 is added for every row with PrevBorder set,
		// and then 84 × myRank. Example: myRank 5 and no border rows give 420, putting that row at
		// y = 0.
		if (NowDisplayBorder.ScrollPosition == BorderPositionType.Mine)
		{
			int myRank = 0;
			for (int j = 0; j < Dto.UserRankList.Count; j++)
			{
				if (Dto.UserRankList[j].IsMyRank)
				{
					myRank = j;
				}
				if (Dto.UserRankList[j].PrevBorder != 0)
				{
					startPos += 26f;
				}
			}
			// The top two rows, or no own row at all (myRank stays 0), use the Top layout instead.
			if (myRank == 0 || myRank == 1)
			{
				startPos = (vFScrollViewBuilder.Height - 84) / 2f;
			}
			else
			{
				startPos += myRank * 84;
			}
		}
		else if (NowDisplayBorder.ScrollPosition == BorderPositionType.Top)
		{
			// (282 - 84) / 2 = 99, placing row 0 in the upper part of the view.
			startPos = (vFScrollViewBuilder.Height - 84) / 2f;
		}
		else
		{
			// Any other scroll position centres on the last row with PrevBorder set. Example:
			// index 3 gives 252; index 0 falls back to 99.
			int borderIndex = 0;
			for (int k = 0; k < Dto.UserRankList.Count; k++)
			{
				if (Dto.UserRankList[k].PrevBorder != 0)
				{
					borderIndex = k;
				}
			}
			startPos += borderIndex * 84;
			if (startPos == 0f)
			{
				startPos = (vFScrollViewBuilder.Height - 84) / 2f;
			}
		}
		return vFScrollViewBuilder;
	}

	private IEnumerator CreateRanks(float startPos, GameObject scrollView)
	{
		int centerIndex = 0;
		float pos = startPos;
		if (Dto.UserRankList != null && Dto.UserRankList.Count > 0)
		{
			// Finds the first row whose y is below 0. Example: startPos 99 gives y = 99, 15, -69,
			// so centerIndex is 2. If no row qualifies, centerIndex stays 0.
			for (int i = 0; i < Dto.UserRankList.Count; i++)
			{
				if (pos < 0f)
				{
					centerIndex = i;
					break;
				}
				pos -= 84f;
			}
			// Step j creates rows centerIndex - j and centerIndex + j, yielding a frame after each
			// step so the rows near the centre appear first; indexes outside the list are skipped.
			for (int j = 0; j < Dto.UserRankList.Count; j++)
			{
				// Stops creating rows once the scroll view has been destroyed by a reload or a tab
				// switch.
				if (!(scrollView == null) && !(scrollView.transform == null))
				{
					int lowerIndex = centerIndex - j;
					int higherIndex = centerIndex + j;
					if (lowerIndex >= 0)
					{
						CreateRankFrameBuilder(Dto.UserRankList[lowerIndex], startPos - (float)(lowerIndex * 84)).Create(scrollView);
					}
					if (higherIndex < Dto.UserRankList.Count)
					{
						CreateRankFrameBuilder(Dto.UserRankList[higherIndex], startPos - (float)(higherIndex * 84)).Create(scrollView);
					}
					yield return 0;
				}
			}
		}
	}

	private IVFGameObjectBuilder CreateRankFrameBuilder(LoveRankingUserDto dto, float positionY)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = RankingDepth.UserFrame;
		vFGameObjectBuilder.Texture = MatchingTexture.UserFrame;
		vFGameObjectBuilder.Width = 429;
		vFGameObjectBuilder.Height = 77;
		vFGameObjectBuilder.LocalPosition = new LANNEZO.Core.VFPosition(0f, positionY, 0f);
		// The collider is extended 7 units downward to cover the gap between 77-high frames spaced
		// 84 apart, and UIDragScrollView lets drags on a row scroll the list.
		vFGameObjectBuilder.AddSetting += delegate(GameObject gameobject)
		{
			UITexture texture = gameobject.GetComponent<UITexture>();
			texture.type = UIBasicSprite.Type.Sliced;
			texture.border = new Vector4(7f, 7f, 7f, 7f);
			BoxCollider boxCollider = gameobject.GetComponent<BoxCollider>();
			boxCollider.center += new Vector3(0f, -3.5f);
			boxCollider.size += new Vector3(0f, 7f);
			gameobject.AddComponent<UIDragScrollView>();
		};
		// Only the user's own row gets a clickable thumbnail and the highlight overlays; other
		// rows get a plain 70×70 image.
		if (dto.IsMyRank)
		{
			vFGameObjectBuilder.Children.Add(CreateRankSelfMyFileBuilder(dto.MyFile));
			vFGameObjectBuilder.Children.Add(CreateMyRankBuilder());
			vFGameObjectBuilder.Children.Add(CreateMyRankTapBuilder());
			vFGameObjectBuilder.Children.Add(CreateMyRankLetterBuilder());
		}
		else
		{
			vFGameObjectBuilder.Children.Add(SetRankMyFileInfo(new VFGameObjectBuilder(), dto.MyFile));
		}
		vFGameObjectBuilder.Children.Add(CreateUserNameLabelBuilder(dto.UserName));
		vFGameObjectBuilder.Children.Add(CreateVoteCountBuilder());
		if (dto.Grade != null)
		{
			vFGameObjectBuilder.Children.Add(CreateUserGradeLabelBuilder(dto.Grade));
		}
		vFGameObjectBuilder.Children.Add(CreateVoteCountScoreBuilder(dto.VoteCount));
		// Ranks 1 to 3 use dedicated images without a number; any other rank shows the generic
		// image with the number on top.
		if (dto.Rank == 1)
		{
			vFGameObjectBuilder.Children.Add(CreateRankImageBuilder(MatchingTexture.No1));
		}
		else if (dto.Rank == 2)
		{
			vFGameObjectBuilder.Children.Add(CreateRankImageBuilder(MatchingTexture.No2));
		}
		else if (dto.Rank == 3)
		{
			vFGameObjectBuilder.Children.Add(CreateRankImageBuilder(MatchingTexture.No3));
		}
		else
		{
			vFGameObjectBuilder.Children.Add(CreateRankImageBuilder(MatchingTexture.Rank));
			vFGameObjectBuilder.Children.Add(CreateRankLabelBuilder(dto.Rank));
		}
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateUserNameLabelBuilder(IVFMessage text)
	{
		return new VFLabelBuilder
		{
			NameAndDepth = RankingDepth.UserNameLabel,
			Message = text,
			FontSize = 15,
			Height = 15,
			Width = 200,
			LocalPosition = new LANNEZO.Core.VFPosition(-30f, 1f, 0f),
			Alignment = NGUIText.Alignment.Left
		};
	}

	private IVFGameObjectBuilder CreateUserGradeLabelBuilder(IVFMessage grade)
	{
		return new VFLabelBuilder
		{
			NameAndDepth = RankingDepth.UserGradeLabel,
			Message = grade,
			FontSize = 15,
			Height = 15,
			Width = 300,
			LocalPosition = new LANNEZO.Core.VFPosition(20f, 21f, 0f),
			Alignment = NGUIText.Alignment.Left,
			FontColor = StringUtil.HexToColor("#ff75c0")
		};
	}

	private IVFGameObjectBuilder CreateRankLabelBuilder(int rank)
	{
		return new VFLabelBuilder
		{
			NameAndDepth = RankingDepth.RankLabel,
			Message = new VFMessage(rank.ToString()),
			FontSize = 32,
			Height = 32,
			Width = 150,
			FontColor = new Color(0.9f, 0.9f, 0.9f),
			LocalPosition = new LANNEZO.Core.VFPosition(125f, -10f, 0f),
			Alignment = NGUIText.Alignment.Right,
			Overflow = UILabel.Overflow.ShrinkContent
		};
	}

	private IVFGameObjectBuilder CreateVoteCountBuilder()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = RankingDepth.UserVoteCountLabel,
			Message = Message.VoteCountAmount,
			FontSize = 16,
			Height = 16,
			Width = 150,
			FontColor = SiteSettings.SiteColorMain,
			LocalPosition = new LANNEZO.Core.VFPosition(-55f, -20f, 0f),
			Alignment = NGUIText.Alignment.Left
		};
	}

	private IVFGameObjectBuilder CreateVoteCountScoreBuilder(int score)
	{
		return new VFLabelBuilder
		{
			NameAndDepth = RankingDepth.UserVoteCountLabel,
			Message = new VFMessage(score + "票"),
			FontSize = 22,
			Height = 22,
			Width = 180,
			FontColor = SiteSettings.SiteColorMain,
			LocalPosition = new LANNEZO.Core.VFPosition(45f, -20f, 0f),
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ShrinkContent
		};
	}

	private IVFGameObjectBuilder CreateMyRankBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = RankingDepth.MyRank;
		vFGameObjectBuilder.Texture = MatchingTexture.MyRank;
		vFGameObjectBuilder.Width = 429;
		vFGameObjectBuilder.Height = 77;
		vFGameObjectBuilder.HasBoxCollider = false;
		vFGameObjectBuilder.AddSetting += delegate(GameObject gameobject)
		{
			UITexture texture = gameobject.GetComponent<UITexture>();
			texture.type = UIBasicSprite.Type.Sliced;
			// Asymmetric slice borders keep the overlay's corner artwork intact when stretched to
			// 429×77.
			texture.border = new Vector4(5f, 5f, 44f, 37f);
		};
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateMyRankTapBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = RankingDepth.MyRank;
		vFGameObjectBuilder.Texture = OtokoZukanTexture.RankingMyfileTapIcon;
		vFGameObjectBuilder.HasBoxCollider = false;
		vFGameObjectBuilder.LocalPosition = new LANNEZO.Core.VFPosition(-151.5f, -21.5f, 0f);
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateMyRankLetterBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = RankingDepth.MyRank;
		vFGameObjectBuilder.Texture = OtokoZukanTexture.RankingMyfileIcon;
		vFGameObjectBuilder.HasBoxCollider = false;
		vFGameObjectBuilder.LocalPosition = new LANNEZO.Core.VFPosition(-186.5f, 25.5f, 0f);
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateRankImageBuilder(IVFTexture texture)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = RankingDepth.RankImage;
		vFGameObjectBuilder.Texture = texture;
		vFGameObjectBuilder.LocalPosition = new LANNEZO.Core.VFPosition(175f, 1f, 0f);
		vFGameObjectBuilder.HasBoxCollider = false;
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateRankSelfMyFileBuilder(IVFTexture myFile)
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		UITexture uiTexture = null;
		vFButtonBuilder.Pressed = Color.white;
		vFButtonBuilder.AddSetting += delegate(GameObject gameobject)
		{
			uiTexture = gameobject.GetComponent<UITexture>();
			ButtonUtility.PressedScaleUpEffect(gameobject);
		};
		vFButtonBuilder.OnClick += delegate
		{
			// The popup callback replaces Dto.MyFile and raises IsScrollMyFileChanged;
			// UpdateTexture then returns the new texture once and clears the flag.
			MyFilePopupBuildHelper.Create(delegate(string thumbNailName)
			{
				Dto.MyFile = new DlTexture(thumbNailName);
				IsScrollMyFileChanged = true;
			});
		};
		vFButtonBuilder.UpdateTexture += delegate
		{
			if (!IsScrollMyFileChanged)
			{
				return null;
			}
			IsScrollMyFileChanged = false;
			return Dto.MyFile;
		};
		// Keeps the widget at 70×70 whenever its height differs from 70; only the height is
		// checked.
		vFButtonBuilder.Update += delegate
		{
			if (!(uiTexture == null) && uiTexture.height != 70)
			{
				uiTexture.height = 70;
				uiTexture.width = 70;
			}
		};
		return SetRankMyFileInfo(vFButtonBuilder, myFile);
	}

	/// <summary>
	/// Shared layout for both thumbnail kinds; it mutates and returns the same builder it is given.
	/// </summary>
	private IVFGameObjectBuilder SetRankMyFileInfo(VFGameObjectBuilder builder, IVFTexture myFile)
	{
		builder.NameAndDepth = RankingDepth.MyFile;
		builder.Texture = myFile;
		builder.Width = 70;
		builder.Height = 70;
		builder.LocalPosition = new LANNEZO.Core.VFPosition(-175f, 0f, 0f);
		return builder;
	}
}

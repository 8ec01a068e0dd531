/*
 * Loads a JudgeResultEffectDto through the Dao and shows one full-screen panel per page. The panel
 * is rebuilt for each page. The next button advances Page; while pages remain it raises
 * IsPageDestroy, the panel's IsDestroy check removes it, and AfterDestroy lowers the flag and
 * builds the next page's panel. Page indexes CharaRanking first and then one forecast page when
 * UserForecast is set. Stepping past the last page moves to the result my page instead of
 * rebuilding.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 審査結果演出画面. Shows the chara ranking one entry a page in the server's order, then the player's
/// forecast against the result when there is one; the next button steps on and after the last page goes
/// to the result my page.
/// </summary>
public class JudgeResultEffectScene : AbstractVFScene
{
	private enum Depth
	{
		Background,
		ApproachTitle,
		CharaImage,
		CharaName,
		PlanPlate,
		RankLabel,
		VoteCountLabel,
		CommentLabel,
		ForecastTitle,
		UserForecastName,
		ResultName,
		RewardThumbnail,
		RewardRarity,
		NextButton,
	}

	/// <summary>
	/// Set only by the Dao callback; every page builder reads it.
	/// </summary>
	private JudgeResultEffectDto Dto;

	/// <summary>
	/// The page shown: ranking entries first, then the forecast page.
	/// </summary>
	private int Page;
	/// <summary>
	/// Raised by the next button and lowered in AfterDestroy before the rebuild, so the new panel
	/// does not destroy itself on its first check.
	/// </summary>
	private bool IsPageDestroy;

	protected override IVFDao Dao
	{
		get
		{
			return new JudgeResultEffectDao((dto) =>
			{
				Dto = dto;
			});
		}
	}

	public override IVFResourceBGM BGM { get { return ResourceBGM.BGM01; } }

	private int PageCount
	{
		// Three ranking entries plus a forecast give 4 pages: pages 0 to 2 are rankings and page 3
		// is the forecast. Without a forecast there are 3 pages.
		get { return Dto.CharaRanking.Count + (Dto.UserForecast != null ? 1 : 0); }
	}

	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			// Reset whenever the panel list is built, so the scene always opens on the first page.
			Page = 0;
			IsPageDestroy = false;
			var list = new List<IVFPanelBuilder>();
			list.Add(CreatePagePanelBuilder());
			return list;
		}
	}

	/// <summary>
	/// Rebuilds itself on the next page when the next button lowers the flag.
	/// </summary>
	private IVFPanelBuilder CreatePagePanelBuilder()
	{
		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.Background;
		var background = new VFGameObjectBuilder();
		background.NameAndDepth = Depth.Background;
		background.Sprite = PopUpAtlas.CommonMaskBackground;
		background.Width = VFSettingManager.Config.BaseWidth;
		background.Height = VFSettingManager.Config.BaseHeight;
		background.LocalPosition = new VFPosition(VFPositionType.Center);
		// With no ranking entries and no forecast, page 0 fails both tests and shows only the mask
		// background and the next button.
		if (Page < Dto.CharaRanking.Count)
		{
			background.Children.AddRange(CreateRankingBuilderList(Dto.CharaRanking[Page]));
		}
		else if (Page < PageCount)
		{
			background.Children.AddRange(CreateForecastBuilderList());
		}
		background.Children.Add(CreateNextButtonBuilder());
		panel.Children.Add(background);
		panel.IsDestroy += () => IsPageDestroy;
		panel.AfterDestroy += () =>
		{
			IsPageDestroy = false;
			CreatePagePanelBuilder().Create();
		};
		return panel;
	}

	private IList<IVFGameObjectBuilder> CreateRankingBuilderList(JudgeResultCharaRankingDto ranking)
	{
		var list = new List<IVFGameObjectBuilder>();
		list.Add(CreateTextureBuilder(Depth.ApproachTitle, ranking.ApproachTitle, new VFPosition(0, 300, 0)));
		list.Add(CreateTextureBuilder(Depth.CharaImage, ranking.CharaImage, new VFPosition(0, 60, 0)));
		list.Add(CreateTextureBuilder(Depth.CharaName, ranking.CharaNameImage, new VFPosition(0, -120, 0)));
		list.Add(CreateTextureBuilder(Depth.PlanPlate, ranking.PlanPlateImage, new VFPosition(0, 230, 0)));
		// The rank is placed before the unit text, while the vote count goes after its caption.
		list.Add(CreateLabelBuilder(Depth.RankLabel, ranking.Rank + Message.RankUnit.Message, new VFPosition(-150, 230, 0)));
		list.Add(CreateLabelBuilder(Depth.VoteCountLabel, Message.VoteCountAmount.Message + ranking.VoteCount, new VFPosition(0, -170, 0)));
		list.Add(CreateLabelBuilder(Depth.CommentLabel, ranking.CharaComment, new VFPosition(0, -230, 0)));
		return list;
	}

	/// <summary>
	/// The player's forecast and the result, row by row, then the reward card with one star per rarity point.
	/// </summary>
	private IList<IVFGameObjectBuilder> CreateForecastBuilderList()
	{
		var list = new List<IVFGameObjectBuilder>();
		list.Add(CreateLabelBuilder(Depth.ForecastTitle, Message.ForecastResult.Message, new VFPosition(0, 300, 0)));
		float y = 200f;
		for (int i = 0; i < Dto.UserForecast.Count; i++)
		{
			list.Add(CreateTextureBuilder(Depth.UserForecastName, Dto.UserForecast[i].NameImage, new VFPosition(-100, y, 0)));
			// Rows follow UserForecast. The right-hand result name is drawn only where
			// ResultRanking has an entry at the same index, so a shorter result list leaves the
			// lower rows blank on the right.
			if (i < Dto.ResultRanking.Count)
			{
				list.Add(CreateTextureBuilder(Depth.ResultName, Dto.ResultRanking[i].NameImage, new VFPosition(100, y, 0)));
			}
			// Rows sit 70 apart from the top: y 200, 130, 60 and so on.
			y -= 70f;
		}
		list.Add(CreateTextureBuilder(Depth.RewardThumbnail, Dto.RewardThumbnail, new VFPosition(0, -150, 0)));
		// A negative rarity is clamped to zero stars, because new string with a negative count
		// throws.
		list.Add(CreateLabelBuilder(Depth.RewardRarity, new string('★', Mathf.Max(0, Dto.RewardRarity)), new VFPosition(0, -230, 0)));
		return list;
	}

	private IVFGameObjectBuilder CreateTextureBuilder(Depth depth, IVFTexture texture, VFPosition position)
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = depth;
		builder.Texture = texture;
		builder.LocalPosition = position;
		builder.HasBoxCollider = false;
		return builder;
	}

	private IVFGameObjectBuilder CreateLabelBuilder(Depth depth, string text, VFPosition position)
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = depth;
		builder.Message = new VFMessage(text);
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 20;
		builder.FontColor = Color.white;
		builder.LocalPosition = position;
		return builder;
	}

	private IVFGameObjectBuilder CreateNextButtonBuilder()
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.NextButton;
		builder.Sprite = PopUpAtlas.ButtonPopupClose;
		builder.LocalPosition = new VFPosition(0, -330, 0);
		builder.SE = ResourceSE.SE_01;
		builder.OnClick += () =>
		{
			// Page is raised before the test. With 4 pages, a click on page 3 makes it 4, so the
			// scene moves on and the flag stays down; no further page is built.
			Page++;
			if (Page >= PageCount)
			{
				Scene.JudgeResultMypage.Move();
				return;
			}
			IsPageDestroy = true;
		};
		return builder;
	}
}

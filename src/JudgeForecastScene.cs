using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 審査結果予想画面. One slot per forecast entry: tapping its plan plate opens the chara popup, which
/// writes the chosen chara into SelectionCharaList and raises IsSceneRedraw; the execute button sends
/// the choices. The perfect-forecast reward shows its chara file and rarity; the info button opens the
/// page on the forecast.
/// </summary>
public class JudgeForecastScene : AbstractVFScene
{
	private enum Depth
	{
		Background,
		LimitDateLabel,
		LimitTimeLabel,
		AnnouncementLabel,
		PlanPlate,
		NamePlate,
		ExecuteButton,
		RewardThumbnail,
		RewardRarity,
		InfoButton,
	}

	/// <summary>
	/// Static so the popup can read it; replaced by every load.
	/// </summary>
	public static JudgeForecastDto Dto { get; set; }

	/// <summary>
	/// The chara chosen for each slot, in ForecastList order. Starts from the forecast the server holds.
	/// </summary>
	public static List<JudgeForecastCharaDto> SelectionCharaList { get; set; }

	/// <summary>
	/// Raised by the popup after a choice; the slot panel rebuilds itself and lowers it.
	/// </summary>
	public static bool IsSceneRedraw { get; set; }

	protected override IVFDao Dao
	{
		get
		{
			return new JudgeForecastDao((dto) =>
			{
				Dto = dto;
				SelectionCharaList = new List<JudgeForecastCharaDto>();
				foreach (JudgeForecastCharaDto forecast in dto.ForecastList)
				{
					var selection = new JudgeForecastCharaDto();
					selection.CharaId = forecast.CharaId;
					selection.CharaNameplateFileName = forecast.CharaNameplateFileName;
					SelectionCharaList.Add(selection);
				}
			});
		}
	}

	public override IVFResourceBGM BGM { get { return ResourceBGM.BGM01; } }

	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			IsSceneRedraw = false;
			var list = new List<IVFPanelBuilder>();
			list.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
			list.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
			list.Add(CreateBackgroundPanelBuilder());
			list.Add(CreateSlotPanelBuilder());
			return list;
		}
	}

	private IVFPanelBuilder CreateBackgroundPanelBuilder()
	{
		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.Background;

		var background = new VFGameObjectBuilder();
		background.NameAndDepth = Depth.Background;
		background.Texture = JudgeForecastTexture.Background;
		background.LocalPosition = new VFPosition(VFPositionType.Center);
		background.HasBoxCollider = false;
		panel.Children.Add(background);

		// The limit labels are set only while the forecast is still open.
		if (Dto.ForecastLimitDate != null && Dto.ForecastLimitTime != null)
		{
			panel.Children.Add(CreateLabelBuilder(Depth.LimitDateLabel, Dto.ForecastLimitDate, new VFPosition(-60, 250, 0)));
			panel.Children.Add(CreateLabelBuilder(Depth.LimitTimeLabel, Dto.ForecastLimitTime, new VFPosition(60, 250, 0)));
		}
		panel.Children.Add(CreateLabelBuilder(Depth.AnnouncementLabel, new VFMessage(Dto.ResultAnnouncementDateText), new VFPosition(0, 220, 0)));
		panel.Children.Add(CreateExecuteButtonBuilder());
		panel.Children.Add(CreateRewardBuilder());
		panel.Children.Add(CreateInfoButtonBuilder());
		return panel;
	}

	/// <summary>
	/// Rebuilds itself with the new choices whenever IsSceneRedraw is raised.
	/// </summary>
	private IVFPanelBuilder CreateSlotPanelBuilder()
	{
		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.Control;
		float y = 150f;
		for (int i = 0; i < Dto.ForecastList.Count; i++)
		{
			panel.Children.Add(CreatePlanPlateBuilder(i, new VFPosition(-90, y, 0)));
			// A slot with no chara (CharaId 0) shows no nameplate.
			if (SelectionCharaList[i].CharaId > 0)
			{
				panel.Children.Add(CreateNamePlateBuilder(i, new VFPosition(90, y, 0)));
			}
			y -= 90f;
		}
		panel.IsDestroy += () => IsSceneRedraw;
		panel.AfterDestroy += () =>
		{
			IsSceneRedraw = false;
			CreateSlotPanelBuilder().Create();
		};
		return panel;
	}

	private IVFGameObjectBuilder CreatePlanPlateBuilder(int index, VFPosition position)
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.PlanPlate;
		builder.Texture = new DlTexture(Dto.ForecastList[index].PlanPlateFileName);
		builder.LocalPosition = position;
		builder.SE = ResourceSE.SE_01;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.OnClick += () =>
		{
			JudgeForecastPopupBuildHelper.Create(index);
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateNamePlateBuilder(int index, VFPosition position)
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.NamePlate;
		builder.Texture = new DlTexture(SelectionCharaList[index].CharaNameplateFileName);
		builder.LocalPosition = position;
		builder.HasBoxCollider = false;
		return builder;
	}

	private IVFGameObjectBuilder CreateLabelBuilder(Depth depth, IVFMessage message, VFPosition position)
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = depth;
		builder.Message = message;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 20;
		builder.FontColor = Color.black;
		builder.LocalPosition = position;
		return builder;
	}

	/// <summary>
	/// 全問正解の報酬: the chara file with one star per rarity point.
	/// </summary>
	private IVFGameObjectBuilder CreateRewardBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.RewardThumbnail;
		builder.Texture = Dto.ForecastPerfectCharaFileThumbnail;
		builder.LocalPosition = new VFPosition(190, -200, 0);
		builder.HasBoxCollider = false;
		builder.Children.Add(CreateLabelBuilder(Depth.RewardRarity, new VFMessage(new string('★', Mathf.Max(0, Dto.ForecastPerfectCharaFileRarity))), new VFPosition(0, -60, 0)));
		return builder;
	}

	/// <summary>
	/// 予想についてのページ
	/// </summary>
	private IVFGameObjectBuilder CreateInfoButtonBuilder()
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.InfoButton;
		builder.Texture = JudgeVoteTexture.ExplainButton;
		builder.Position = new VFPosition(197, 316, 0);
		builder.SE = ResourceSE.SE_01;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.OnClick += () => new WebViewBuilder(WebViewType.WithoutSideMenu)
		{
			Url = Dto.JudgeForecastInfoUrl
		}.Create();
		return builder;
	}

	/// <summary>
	/// Sends the chosen charas. With none chosen an alert says so; without cards or coins (UseType 0 or
	/// below) an alert gives the costs.
	/// </summary>
	private IVFGameObjectBuilder CreateExecuteButtonBuilder()
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.ExecuteButton;
		builder.Texture = JudgeForecastTexture.ExecuteButton;
		builder.LocalPosition = new VFPosition(0, -220, 0);
		builder.SE = ResourceSE.SE_01;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.IsEnabled += () => !Dto.ForecastTermEndFlag;
		builder.OnClick += () =>
		{
			var choiceList = new List<int>();
			foreach (JudgeForecastCharaDto selection in SelectionCharaList)
			{
				choiceList.Add(selection.CharaId);
			}
			if (!choiceList.Exists(id => id > 0))
			{
				PopupBuildHelper.CreateCommonAlertPopup(Message.NoForecast);
				return;
			}
			if (Dto.UseType <= 0)
			{
				PopupBuildHelper.CreateCommonAlertPopup(new VFMessage(Message.ShortageCoinAndJudgeCard1.Message + "\n" + string.Format(Message.ShortageCoinAndJudgeCard2.Message, Dto.NeedJudgeCardAmount, Dto.NeedCoinAmount)));
				return;
			}
			SessionManager.Judge.ForecastUseType = Dto.UseType;
			SessionManager.Judge.ForecastChoiceList = choiceList;
			new JudgeForecastExecuteDao((status) =>
			{
				// Status 0 is success: back to the judge my page. Anything else reports the failure.
				if (status == (int)JudgeForecastDto.StatusCode.SUCCEED)
				{
					Scene.JudgeMypage.Move();
				}
				else
				{
					PopupBuildHelper.CreateCommonAlertPopup(Message.VoteFailed);
				}
			}).Execute();
		};
		return builder;
	}
}

/*
 * Builds the rules screen for an event's suspicious-part step: a common header, a footer, and a
 * base panel whose background holds a start button and a label with the allowed miss count. The
 * Dao property returns a data-access object whose callback stores the loaded dto in the Dto field.
 * The miss-count label reads that field when it is built, so if Dto is still null at that point
 * the label's message is left unset. Pressing the start button stores choice ONE in the story
 * session and resumes the story.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 怪しい部分ルール表示画面.
/// </summary>
public class EventDoubtPartInfoScene : AbstractVFScene
{
	/// <summary>
	/// パネルの奥行き値.
	/// </summary>
	private enum Depth
	{
		/// <summary>背景.</summary>
		Background,

		/// <summary>開始ボタン.</summary>
		GoDoubtButton,

		/// <summary>間違い許容数テキスト.</summary>
		AllowableMissCount,
	}

	/// <summary>
	/// 怪しい部分ルール情報Dtoクラス.
	/// </summary>
	private EventDoubtPartInfoDto Dto;

	/// <summary>
	/// Daoクラスを取得する.
	/// </summary>
	protected override IVFDao Dao
	{
		get
		{
			// A new Dao is created on every read. Its callback assigns the received dto to the Dto
			// field, which is the only source of the miss-count text.
			return new EventDoubtPartInfoDao(dto => Dto = dto);
		}
	}

	/// <summary>
	/// BGMリソース.
	/// </summary>
	public override IVFResourceBGM BGM
	{
		get
		{
			return ResourceBGM.BGM01;
		}
	}

	/// <summary>
	/// パネル情報を返す.
	/// </summary>
	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			// Each read builds a fresh list. The base panel, its children, and the
			// IsFromBetweenStory reset in CreateBasePanelBuilder are therefore rebuilt or rerun
			// every time PanelList is read.
			var builders = new List<IVFPanelBuilder>();
			builders.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
			builders.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
			builders.Add(CreateBasePanelBuilder());

			return builders;
		}
	}

	/// <summary>
	/// 本体のパネルビルダーを生成する.
	/// </summary>
	/// <returns>パネルビルダー.</returns>
	private IVFPanelBuilder CreateBasePanelBuilder()
	{
		// Logs the flag's incoming value before the next line overwrites it, so the log shows how
		// this screen was reached.
		Debug.Log("SessionManager.Story.IsFromBetweenStory : " + SessionManager.Story.IsFromBetweenStory.ToString());
		// Building the panel has a side effect: the session flag becomes false, and any later
		// reader sees false.
		SessionManager.Story.IsFromBetweenStory = false;

		var panelBuilder = new VFPanelBuilder();
		panelBuilder.NameAndDepth = PanelDepth.Base;

		panelBuilder.Children.Add(CreateBackgroundBuilder());

		return panelBuilder;
	}

	/// <summary>
	/// Sceneの罠ルール欄背景ビルダー生成.
	/// </summary>
	/// <returns>罠ルール欄背景ビルダー</returns>
	private IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		var backGroundBuilder = new VFGameObjectBuilder();
		backGroundBuilder.NameAndDepth = Depth.Background;
		backGroundBuilder.Texture = EventDoubtPartInfoTexture.BackGround;
		// The button and label positions are local to this background, so moving it moves them
		// too.
		backGroundBuilder.LocalPosition = new VFPosition(0, 9, 0);
		backGroundBuilder.Children.Add(CreateGoDoubtButtonBuilder());
		backGroundBuilder.Children.Add(CreateAllowableMissCountLabelBuilder());
		return backGroundBuilder;
	}

	/// <summary>
	/// 怪しい部分のルールボタンのビルダー生成.
	/// </summary>
	/// <returns>怪しい部分のルールボタンのビルダー</returns>
	private VFButtonBuilder CreateGoDoubtButtonBuilder()
	{
		var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.GoDoubtButton;
		builder.Texture = EventDoubtPartInfoTexture.DoubtPartStartButton;
		builder.SE = ResourceSE.SE_01;
		builder.LocalPosition = new VFPosition(4, -302, 0);
		builder.OnClick += () =>
		{
			// The choice is written before ContinueStory runs, so the session already holds it
			// when the story resumes.
			SessionManager.Story.ChoiceNumber = ConstData.Story.ONE;
		    StoryManager.ContinueStory();
        };
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		return builder;
	}

	/// <summary>
	/// 間違い許容数テキストのビルダー生成.
	/// </summary>
	/// <returns>間違い許容数テキストのビルダー</returns>
	private IVFGameObjectBuilder CreateAllowableMissCountLabelBuilder()
	{
		var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.AllowableMissCount;
		// Without a dto, Message is never assigned and the label shows no count.
		if (Dto != null)
		{
			builder.Message = StringUtil.GetBoldAndFormatNumberMessage(Dto.MissCountLimit);
		}
		builder.FontSize = 36;
		builder.Height = 40;
		builder.Width = 60;
		builder.LocalPosition = new VFPosition(63, 207, 0);
		builder.Alignment = NGUIText.Alignment.Center;
		// The text shrinks to fit the 60x40 box instead of overflowing when the formatted count is
		// wide.
		builder.Overflow = UILabel.Overflow.ShrinkContent;
		builder.FontColor = StringUtil.HexToColor("#bb8113");
		return builder;
	}
}

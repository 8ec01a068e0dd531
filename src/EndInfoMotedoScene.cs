/*
 * Builds a story screen that plays BGM01 and stacks four panels: a background board, a control
 * panel, the story header and the story footer. The control panel holds a start button, a doubt
 * icon and four number labels. The icon and labels all read from
 * SessionManager.Story.DoubtPartMotedoInfo, so that data must be filled in before PanelList is
 * read. The start button's click hands control to StoryManager.AfterGettingStoryInfoProcess, and
 * the private Depth enum sets the depth of each child.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// さわれない部分情報獲得Motedoシーン
/// </summary>
public class EndInfoMotedoScene : AbstractVFScene
{
	public override IVFResourceBGM BGM {
		get { return  ResourceBGM.BGM01;	}
	}

	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			// A new list is built on every read, and the Create methods run right here, so each
			// read takes fresh values from the session data.
			var list = new List<IVFPanelBuilder>();

			// 背景ボード
			list.Add(CreateBackgroundPanel());
			// 操作部パネル
			list.Add(CreateControlPanel());
			// ヘッダー
			list.Add(HeaderBuildHelper.CreateStoryHeaderPanel());
			// フッター
			list.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.MotedoMissionSceneState));
			return list;
		}
	}

	/// <summary>
	/// 背景パネルビルダを生成します
	/// </summary>
	/// <returns>The background builder.</returns>
	private IVFPanelBuilder CreateBackgroundPanel()
	{
		// This panel uses the Background panel depth and holds only the single textured background
		// object.
		return VFPanelBuilder.New
			.SetNameAndDepth(PanelDepth.Background)
			.AddChild(CreateBackgroundBuilder());
	}

	/// <summary>
	/// 背景ビルダーを生成します
	/// </summary>
	/// <returns>The background builder.</returns>
	private IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		// The background uses SetPosition instead of SetLocalPosition like the other children, and
		// it is shifted 9 units up from centre.
		return VFGameObjectBuilder.New
			.SetNameAndDepth(Depth.Background)
			.SetTexture(EndInfoMotedoTexture.Background)
			.SetPosition(new VFPosition(0, 9, 0))
			;
	}

	/// <summary>
	/// 操作パネルビルダーを生成します
	/// </summary>
	/// <returns>The control builder.</returns>
	private IVFPanelBuilder CreateControlPanel()
	{
		// The six children share the Control panel depth. The four labels all use MainFont at size
		// 20, width 100 and the site colour.
		return VFPanelBuilder.New.SetNameAndDepth(PanelDepth.Control)
			.AddChild(CreateStartButtonBuilder())
			.AddChild(CreateDoubtIconBuilder())
			.AddChild(CreateMotedoScoreLabelBuilder())
			.AddChild(CreateSRankHurdleMotedoLabelBuilder())
			.AddChild(CreateARankHurdleMotedoLabelBuilder())
			.AddChild(CreateBRankHurdleMotedoLabelBuilder())
			;
	}

	/// <summary>
	/// 開始ボタンビルダを生成します
	/// </summary>
	/// <returns>The start button builder.</returns>
	private IVFGameObjectBuilder CreateStartButtonBuilder()
	{
		// The button's depth comes from Depth.Label, and it plays SE_01 when pressed.
		var builder = VFButtonBuilder.New
			.SetNameAndDepth(Depth.Label)
			.SetTexture(EndInfoMotedoTexture.StartButton)
			.SetLocalPosition(new VFPosition(4, -293, 0))
			.SetSE(ResourceSE.SE_01);
		// AddSetting runs against the created GameObject, which is where the scale-up-on-press
		// effect gets attached.
		builder.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
		return builder
			.AddOnClick(() => StoryManager.AfterGettingStoryInfoProcess(true)); // クリア時の情報表示から、遷移してきたのでクリアのフラグを知らせる
	}

	/// <summary>
	/// 疑惑アイコンビルダを生成します
	/// </summary>
	/// <returns>The doubt icon builder.</returns>
	private IVFGameObjectBuilder CreateDoubtIconBuilder()
	{
		// The icon texture comes from the session's DoubtImage and is read when the builder is
		// created, not when it is clicked.
		return VFGameObjectBuilder.New
			.SetNameAndDepth(Depth.Button)
			.SetTexture(SessionManager.Story.DoubtPartMotedoInfo.DoubtImage)
			.SetLocalPosition(new VFPosition(-90, 174, 0))
			;
	}

	/// <summary>
	/// B判定邪魔Motedoラベルビルダを生成します
	/// </summary>
	/// <returns>The builder.</returns>
	private IVFGameObjectBuilder CreateBRankHurdleMotedoLabelBuilder()
	{
		// The three rank labels share x = 88 and form one column: B at y 117, A at 52 and S at
		// -40. Each one shows its hurdle value through FormatNumber.
		return VFLabelBuilder.New
			.SetNameAndDepth(Depth.Label)
			.SetFont(ResourceFont.MainFont)
			.SetFontSize(20)
			.SetWidth(100)
			.SetFontColor(SiteSettings.SiteColor.HexToColor())
			.SetMessage(new VFMessage(SessionManager.Story.DoubtPartMotedoInfo.BRankHurdleMotedo.FormatNumber()))
			.SetLocalPosition(new VFPosition(88, 117, 0))
			;
	}

	/// <summary>
	/// A判定邪魔Motedoラベルビルダを生成します
	/// </summary>
	/// <returns>The builder.</returns>
	private IVFGameObjectBuilder CreateARankHurdleMotedoLabelBuilder()
	{
		return VFLabelBuilder.New
			.SetNameAndDepth(Depth.Label)
			.SetFont(ResourceFont.MainFont)
			.SetFontSize(20)
			.SetWidth(100)
			.SetFontColor(SiteSettings.SiteColor.HexToColor())
			.SetMessage(new VFMessage(SessionManager.Story.DoubtPartMotedoInfo.ARankHurdleMotedo.FormatNumber()))
			.SetLocalPosition(new VFPosition(88, 52, 0))
			;
	}

	/// <summary>
	/// S判定邪魔Motedoラベルビルダを生成します
	/// </summary>
	/// <returns>The builder.</returns>
	private IVFGameObjectBuilder CreateSRankHurdleMotedoLabelBuilder()
	{
		// The S label sits lowest, at y -40, even though it is added to the control panel before
		// the A and B labels.
		return VFLabelBuilder.New
			.SetNameAndDepth(Depth.Label)
			.SetFont(ResourceFont.MainFont)
			.SetFontSize(20)
			.SetWidth(100)
			.SetFontColor(SiteSettings.SiteColor.HexToColor())
			.SetMessage(new VFMessage(SessionManager.Story.DoubtPartMotedoInfo.SRankHurdleMotedo.FormatNumber()))
			.SetLocalPosition(new VFPosition(88, -40, 0))
			;
	}

	/// <summary>
	/// Motedoスコアラベルビルダを生成します
	/// </summary>
	/// <returns>The builder.</returns>
	private IVFGameObjectBuilder CreateMotedoScoreLabelBuilder()
	{
		// The score label sits at (51, 228), above and slightly left of the rank column.
		return VFLabelBuilder.New
			.SetNameAndDepth(Depth.Label)
			.SetFont(ResourceFont.MainFont)
			.SetFontSize(20)
			.SetWidth(100)
			.SetFontColor(SiteSettings.SiteColor.HexToColor())
			.SetMessage(new VFMessage(SessionManager.Story.DoubtPartMotedoInfo.MotedoScore.FormatNumber()))
			.SetLocalPosition(new VFPosition(51, 228, 0))
			;
	}

	/// <summary>
	/// 深度
	/// </summary>
	private enum Depth{
		/// <summary>
		/// These members are passed to SetNameAndDepth, and declaration order sets their values:
		/// Background is 0, DoubtIcon 1, Label 2 and Button 3.
		/// </summary>
		Background,
		DoubtIcon,
		Label,
		Button
	}
}

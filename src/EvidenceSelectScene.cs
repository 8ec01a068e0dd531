using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 証拠選択画面. The evidence box opens in select mode; its select button presents the viewed evidence
/// and continues the story.
/// </summary>
public class EvidenceSelectScene : AbstractVFScene
{
	/// <summary>
	/// Season DoubtTwo has its own track, and every other season uses BGM07, as the other selection scenes.
	/// </summary>
	public override IVFResourceBGM BGM
	{
		get
		{
			return (SeasonId.DoubtTwo == SessionManager.Story.SeasonId) ? ResourceBGM.D2BGM07 : ResourceBGM.BGM07;
		}
	}

	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			IList<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();
			panelList.Add(HeaderBuildHelper.CreateStoryHeaderPanel());
			panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.EvidenceSelectSceneState));
			return panelList;
		}
	}

	public override void Init()
	{
		EvidenceBoxBuildHelper.CreateSelectScene();
	}
}

/*
 * Scene whose panel list holds one panel, the no-play popup, built anew each time the property is
 * read.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoPlayScene : LANNEZO.Core.AbstractVFScene 
{
	public override IList<LANNEZO.Core.IVFPanelBuilder> PanelList 
	{
		get
		{
			var list = new List<LANNEZO.Core.IVFPanelBuilder>();
			list.Add( NoPlayPopUpBuildHelper.CreatePanel() );
			return list;
		}
	}
}

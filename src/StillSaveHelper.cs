/*
 * Saves a still image through a save panel builder. When the builder reports its result, it opens
 * a common OK popup saying whether the save succeeded or failed.
 */
using System.Collections.Generic;
using UnityEngine;

using LANNEZO.Core;

public static class StillSaveHelper
{
	enum Depth
	{
		Label = 2,
	}

	public static void Save(ResourceStill still)
	{
		StillSaveBuilder panelBuilder = new StillSaveBuilder();
		panelBuilder.NameAndDepth = PanelDepth.StillSave;
		panelBuilder.Still = still;
		// Both branches build the same popup with the default OK sprite and the common mask, and
		// differ only in the message.
		panelBuilder.Callback += (result) =>
		{
			if (result)
			{
				IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
				builderList.Add(CreateLabelBuilder(Message.StillSaveSuccess));
				PopupBuildHelper.CreateCommonOKPopup(builderList, PopUpAtlas.ButtonPopupOK, null, PopUpAtlas.CommonMaskBackground);
			}
			else
			{
				IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
				builderList.Add(CreateLabelBuilder(Message.StillSaveFailed));
				PopupBuildHelper.CreateCommonOKPopup(builderList, PopUpAtlas.ButtonPopupOK, null, PopUpAtlas.CommonMaskBackground);
			}
		};
		panelBuilder.Create();
	}

	static IVFGameObjectBuilder CreateLabelBuilder(IVFMessage message)
	{
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.Label;
		builder.Message = message;
		// The position is relative to the popup background that this label is added under.
		builder.LocalPosition = new VFPosition(0, 28, 0);
		builder.FontSize = 23;
		builder.Width = 400;
		builder.FontColor = SiteSettings.SiteColorMain;
		return builder;
	}
}

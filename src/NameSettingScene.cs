/*
 * Defines the name-registration scene: one background panel with a full-screen texture, plus its
 * own background music. Building that panel also opens the name-setting popup in registration
 * mode. Because PanelList builds a new list on every read, each read creates the popup again.
 */
using UnityEngine;
using System.Collections.Generic;
using LANNEZO.Core;

public class NameSettingScene: AbstractVFScene {

	public override IList<IVFPanelBuilder> PanelList {
		get {
			List<IVFPanelBuilder> list = new List<IVFPanelBuilder>();
			list.Add(CreateBackgroundPanel());
			return list;
		}
	}
	
	public override IVFResourceBGM BGM {
		get { return ResourceBGM.BGM14; }
	}
	
	private enum Depth {
		Background = 0,
	}
	
	private IVFPanelBuilder CreateBackgroundPanel() {
		VFPanelBuilder builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.Background;
		builder.Children.Add(CreateBackgroundBuilder());

		NameSettingBuildHelper dialog = new NameSettingBuildHelper();
		dialog.Create(true);

		return builder;
	}
	
	private IVFGameObjectBuilder CreateBackgroundBuilder() {
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Background;
		builder.Texture = Back;
		
		return builder;
	}
	/// <summary>
	/// Texture resolved by its name and shared through the static Back instance.
	/// </summary>
	private class BackTexture : AbstractVFTexture {
		protected override string Name {
			get { return "OutsideMask"; }
		}
	}
	private static readonly IVFTexture Back = new BackTexture();
}

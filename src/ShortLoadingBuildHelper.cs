/*
 * Builds the loading-indicator panel without creating it. The panel holds a sliced mask sized to
 * the display, a knight icon, and a rotating text sprite at the same offset.
 */
using UnityEngine;
using LANNEZO.Core;

public static class ShortLoadingBuildHelper
{
	public enum Depth
	{
		Mask,
		Icon,
		Text,
	}

	/// <summary>
	/// Shared by the icon and the text so that the rotating text sits on the icon.
	/// </summary>
	static readonly VFPosition IconPosition = new VFPosition(189, -289, 0);

	public static IVFPanelBuilder CreatePanelBuilder()
	{
		VFPanelBuilder panelBuilder = new VFPanelBuilder();
		panelBuilder.NameAndDepth = PanelDepth.LoadingIndicator;
		panelBuilder.Children.Add(CreateMask());
		panelBuilder.Children.Add(CreateIcon());
		panelBuilder.Children.Add(CreateText());
		return panelBuilder;
	}

	static IVFGameObjectBuilder CreateMask()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Mask;
		builder.Sprite = ShortLoadingAtlas.Mask;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		// Sized from the actual display, truncated to int, rather than from the configured base
		// size.
		builder.Height = (int)ScreenUtil.DisplayHeight;
		builder.Width = (int)ScreenUtil.DisplayWidth;
		return builder;
	}

	static IVFGameObjectBuilder CreateIcon()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Icon;
		builder.Sprite = ShortLoadingAtlas.Icon;
		builder.LocalPosition = IconPosition;
		return builder;
	}

	static IVFGameObjectBuilder CreateText()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Text;
		builder.Sprite = ShortLoadingAtlas.Text;
		builder.LocalPosition = IconPosition;
		// The z step scales with frame time; for example, a 1/60 second frame yields 0.5 degrees.
		builder.UpdateRotation = () => new Vector3(0, 0, 30 * Time.deltaTime);
		return builder;
	}
}

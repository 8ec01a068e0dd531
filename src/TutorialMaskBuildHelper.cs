/*
 * Builds a tutorial-mask panel with one sized child per mask entry; Destroy sets a static flag
 * that the panel's IsDestroy handler returns, and AfterDestroy clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;


public static class TutorialMaskBuildHelper {


	private enum Depth {
		Mask,
	}

	private static bool IsDestroy;

	public static void Create(IList<TutorialMaskDto> maskDtoList) {
		IsDestroy = false;
		CreatePanel(maskDtoList).Create();
	}

	public static void Destroy() {
		IsDestroy = true;
	}

	private static IVFPanelBuilder CreatePanel(IList<TutorialMaskDto> maskDtoList) {

		var builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.TutorialMask;

		// Mask children are added inside the AddSetting callback, so the list is read when that
		// callback runs rather than when CreatePanel returns.
		builder.AddSetting += (gameObject) => {
			foreach (var maskDto in maskDtoList) {
				builder.Children.Add(CreateMaskBuilder(maskDto));
			}
		};

		builder.IsDestroy += () => {
			return IsDestroy;
		};
		builder.AfterDestroy += () => {
			IsDestroy = false;
		};

		return builder;
	}

	private static IVFGameObjectBuilder CreateMaskBuilder(TutorialMaskDto maskDto) {

		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Mask;
		builder.Position = maskDto.MaskPosition;
		builder.Width = maskDto.MaskWidth;
		builder.Height = maskDto.MaskHeight;
		// A null texture leaves Texture unassigned on the builder.
		if (maskDto.MaskTexture != null) {
			builder.Texture = maskDto.MaskTexture;
		}

		return builder;
	}

}

/*
 * Builds a tutorial-arrow panel holding one finger child; Destroy sets a static flag that the
 * panel's IsDestroy handler returns, and AfterDestroy clears it.
 */
using UnityEngine;
using LANNEZO.Core;


public static class TutorialArrowBuildHelper {

	private enum Depth {
		Arrow,
	}

	private static bool IsDestroy;

	public static void Create(FingerDto dto) {
		IsDestroy = false;
		CreatePanel(dto).Create();
	}

	public static void Destroy() {
		IsDestroy = true;
	}

	private static IVFPanelBuilder CreatePanel(FingerDto dto) {

		var builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.TutorialArrow;

		// Stamps the dto with this file's depth before the finger builder reads it.
		dto.NameAndDepth = Depth.Arrow;
		builder.Children.Add(FingerBuildHelper.CreateBuilder(dto));

		builder.IsDestroy += () => {
			return IsDestroy;
		};
		builder.AfterDestroy += () => {
			IsDestroy = false;
		};

		return builder;
	}
}

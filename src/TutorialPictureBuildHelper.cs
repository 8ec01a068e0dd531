/*
 * Builds a tutorial picture panel, optionally overlaid with a display-sized tap button; each panel
 * gets an increasing id, and a tap records that id so the panel closes, alongside the static
 * Destroy flag.
 */
using UnityEngine;
using LANNEZO.Core;


public class TutorialPictureBuildHelper {

	private enum Depth {
		NormalPic,
		TapJudgeButton,
	}

	private static bool IsDestroy;

	private static int PanelCount;

	private static int TappedPanelId;

	public static void Create(TutorialDto dto) {
		IsDestroy = false;
		CreatePanel(dto).Create();
	}

	public static void Destroy() {
		IsDestroy = true;
	}

	private static IVFPanelBuilder CreatePanel(TutorialDto dto) {

		var panelId = ++PanelCount;
		var builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.TutorialNormalPic;

		builder.Children.Add(CreatePictureBuilder(dto));

		if (dto.NormalPicHasCollider) {
			builder.Children.Add(CreateTapJudgeButtonBuilder(dto));
		}

		builder.IsDestroy += () => {
			// True for every panel whose id is at or below the last tapped one: with panels 1 to 3
			// open, tapping panel 2 closes panels 1 and 2 and leaves 3.
			return IsDestroy || panelId <= TappedPanelId;
		};

		builder.AfterDestroy += () => {
			IsDestroy = false;
		};

		return builder;
	}

	private static IVFGameObjectBuilder CreatePictureBuilder(TutorialDto dto) {

		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.NormalPic;
		builder.Texture = dto.NormalPic;
		builder.Position = dto.NormalPicPosition;

		return builder;
	}

	private static IVFGameObjectBuilder CreateTapJudgeButtonBuilder(TutorialDto dto) {

		// Equals the id CreatePanel just assigned, because CreatePanel increments PanelCount right
		// before calling this.
		var panelId = PanelCount;
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.TapJudgeButton;
		builder.Position = new VFPosition(0, 0, 0);
		builder.Height = (int)ScreenUtil.DisplayHeight;
		builder.Width = (int)ScreenUtil.DisplayWidth;
		builder.OnClick += () => {
			// The panel is marked before the callback runs, so a Create() called from the callback
			// does not keep it open.
			TappedPanelId = panelId;
			if (dto.NormalPicTapCallback != null) {
				dto.NormalPicTapCallback();
			}
		};

		return builder;

	}

}

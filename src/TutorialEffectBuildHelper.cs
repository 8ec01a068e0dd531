/*
 * Builds a tutorial-effect panel with one textured child whose alpha pulses on each Update;
 * Destroy sets a static flag that the panel's IsDestroy handler returns, and AfterDestroy clears
 * it.
 */
using UnityEngine;
using LANNEZO.Core;


public class TutorialEffectBuildHelper {

	private enum Depth {
		Effect,
	}

	private static bool IsDestroy;

	public static void Create(TutorialDto dto) {
		IsDestroy = false;
		CreatePanel(dto).Create();
	}

	public static void Destroy() {
		IsDestroy = true;
	}

	private static IVFPanelBuilder CreatePanel(TutorialDto dto) {

		var builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.TutorialEffect;

		builder.Children.Add(CreateEffectBuilder(dto));

		builder.IsDestroy += () => {
			return IsDestroy;
		};
		builder.AfterDestroy += () => {
			IsDestroy = false;
		};

		return builder;
	}

	private static IVFGameObjectBuilder CreateEffectBuilder(TutorialDto dto) {
		// In degrees and stepped by 4 per Update, so the first frame gives sin 19°, about 0.33,
		// and alpha peaks near 1 at 91°.
		float angle = 15;
		UITexture effectTexture = null;

		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Effect;
		builder.Texture = dto.EffectPic;
		builder.Position = dto.EffectPosition;
		builder.HasBoxCollider = false;

		builder.AddSetting += (gameObject) => {
			// Captured here for the Update handler, which depends on this setting having run
			// first.
			effectTexture = gameObject.GetComponent<UITexture>();
			effectTexture.alpha = 1;
		};

		builder.Update += () => {
			angle += 4;
			effectTexture.alpha = Mathf.Sin(angle * Mathf.Deg2Rad);

			// At 163° alpha is about 0.29; the reset to 20 makes the next frame 24°, so the pulse
			// restarts without fading to zero.
			if (angle > 160) {
				angle = 20;
			}
		};

		return builder;

	}

}

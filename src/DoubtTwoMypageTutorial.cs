/*
 * Builds a tutorial overlay for the my-page screen in two stages. A full-screen transparent mask
 * is created at once, and a coroutine on the scene controller waits 1.5 seconds before adding the
 * textured mask. That mask holds a blinking frame and a message box with a label and an OK button.
 * The OK button's callback sets a flag shared with the panel's IsDestroy delegate, so pressing it
 * marks the panel for removal.
 */
using UnityEngine;
using LANNEZO.Core;
/// <summary>
/// 疑わしい二人　マイページチュートリアルを作るクラスです。
/// </summary>
public static class DoubtTwoMypageTutorial
{
	/// <summary>
	/// Each member is used as a child's NameAndDepth; its value runs from 0 to 4 in declaration
	/// order.
	/// </summary>
	private enum Depth
	{
		Mask,
		Frame,
		MessageBox,
		Label,
		Button
	}

	/// <summary>
	/// パネルビルダーを作成します。
	/// </summary>
	public static IVFPanelBuilder CreatePanelBuilder()
	{
		// The close callback and IsDestroy both capture this local, so pressing OK changes the
		// value the panel reports; each call gets its own flag.
		bool isDestroy = false;

		return new VFPanelBuilder(gameObject => {
			// The coroutine runs on the scene controller, so the delay does not depend on the
			// panel object.
			VFSceneManager.SceneController.StartCoroutine(StartTutorial(gameObject, () => isDestroy = true));
		}) {
			NameAndDepth = PanelDepth.TutorialMask,
			Children = {
				CreateTransparentMaskBuilder()
			},
			IsDestroy = () => isDestroy
		};
	}

	/// <summary>
	/// マスクを少し表示してから、チュートリアルを開始します。
	/// </summary>
	private static System.Collections.IEnumerator StartTutorial(GameObject parent, System.Action close)
	{
		// Until this wait ends, only the untextured mask from CreateTransparentMaskBuilder is
		// present.
		yield return new WaitForSeconds(1.5f);
		CreateMaskBuilder(close).Create(parent);
	}

	/// <summary>
	/// マスクビルダーを作成します。
	/// </summary>
	private static IVFGameObjectBuilder CreateTransparentMaskBuilder()
	{
		// It has no texture or sprite, only the mask size from ScreenUtil.
		return new VFGameObjectBuilder(null) {
			NameAndDepth = DoubtTwoMypageTutorial.Depth.Mask,
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth
		};
	}

	/// <summary>
	/// マスクビルダーを作成します。
	/// </summary>
	private static IVFGameObjectBuilder CreateMaskBuilder(System.Action close)
	{
		return new VFGameObjectBuilder(null) {
			NameAndDepth = DoubtTwoMypageTutorial.Depth.Mask,
			Texture = DoubtTwoMyPageTexture.DoubtTwoTutorialMask,
			Children = {
				CreateFrameBuilder(),
				CreateMessageBoxBuilder(close)
			}
		};
	}

	/// <summary>
	/// 枠ビルダーを作成します。
	/// </summary>
	private static IVFGameObjectBuilder CreateFrameBuilder()
	{
		// The closure captures this local and keeps it between calls, so it accumulates elapsed
		// time for this frame object.
		float timer = 0;

		return new VFGameObjectBuilder(null) {
			NameAndDepth = DoubtTwoMypageTutorial.Depth.Frame,
			Texture = DoubtTwoMyPageTexture.DoubtTwoTutorialFrame,
			UpdateAlpha = () => {
				timer += Time.deltaTime;
				// Maps the sine from -1..1 into 0..1, repeating about every 1.26 seconds (2π/5);
				// at timer 0 the alpha is 0.5.
				return 0.5f * Mathf.Sin(timer * 5) + 0.5f;
			}
		};
	}

	/// <summary>
	/// メッセージボックスビルダーを作成します。
	/// </summary>
	private static IVFGameObjectBuilder CreateMessageBoxBuilder(System.Action close)
	{
		return new VFGameObjectBuilder(null) {
			NameAndDepth = DoubtTwoMypageTutorial.Depth.MessageBox,
			Sprite = PopUpAtlas.BgTutorial,
			Height = 215,
			Width = 315,
			Position = new VFPosition(0, -200),
			SpriteType = UIBasicSprite.Type.Sliced,
			Children = {
				CreateOkButtonBuilder(close),
				CreateLabelBuilder()
			}
		};
	}

	/// <summary>
	/// OKボタンビルダーを作成します。
	/// </summary>
	private static IVFGameObjectBuilder CreateOkButtonBuilder(System.Action close)
	{
		return new VFButtonBuilder(null) {
			NameAndDepth = DoubtTwoMypageTutorial.Depth.Button,
			Sprite = PopUpAtlas.ButtonPopupOK,
			OnClick = close,
			LocalPosition = new VFPosition(0, -70)
		};
	}

	/// <summary>
	/// ラベルビルダーを作成します。
	/// </summary>
	private static IVFGameObjectBuilder CreateLabelBuilder()
	{
		return new VFLabelBuilder(null) {
			NameAndDepth = DoubtTwoMypageTutorial.Depth.Label,
			Message = Message.DoubtTwoMypageTutorial,
			LocalPosition = new VFPosition(0, 25),
			FontColor = Color.white,
			Width = 300,
			Height = 150,
			SpacingY = 2,
			FontSize = 17
		};
	}
}

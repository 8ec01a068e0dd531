/*
 * Shows a popup with the current episode's love-part end image and a back button. Create fetches
 * the image data through LovePartEndInfoDao only when the session has no entry for the episode.
 * Closing works through the static IsDestroy flag, which the panel builder polls, and AfterDestroy
 * clears both flags so the next Create starts clean.
 */
using UnityEngine;
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ラブパートエンド情報ビルドヘルパー
/// </summary>
public static class LovePartEndInfoBuildHelper {

	/// <summary>
	/// 表示しているか
	/// </summary>
	public static bool IsDisplay;

	/// <summary>
	/// 破棄するか
	/// </summary>
	private static bool IsDestroy;

	/// <summary>
	/// 生成します
	/// </summary>
	public static void Create() {

		// The flag is set before any fetch, so it stays true while the request is pending.
		IsDisplay = true;

		// 仕様変更に伴いエディアに情報が入ってきていなければ取得する
		if (!SessionManager.Story.LovePartEndInfo.ContainsKey(SessionManager.Story.EpisodeId)) {
			LovePartEndInfoDao dao = new LovePartEndInfoDao(result => {
				// On a failed fetch no panel is built: the display flag is cleared and the footer
				// buttons are restored.
				if (!result) {
					IsDisplay = false;
					FooterBuildHelper.RevertFooterButtonsState();
					return;
				}

				// 取得情報を使用して生成
				CreatePanelBuilder().Create(null);
			});
			dao.Execute();
		} else {

			CreatePanelBuilder().Create(null);
		}
	}

	/// <summary>
	/// ラブパートエンド情報を終了します
	/// </summary>
	public static void AllDestroy() {
		// This only raises the flag. The panel is removed once its builder next checks IsDestroy.
		IsDestroy = true;
	}

	/// <summary>
	/// パネルビルダを生成します
	/// </summary>
	/// <returns>The panel builder.</returns>
	private static IVFPanelBuilder CreatePanelBuilder()
	{
		Action close = () => IsDestroy = true;

		var builder = VFPanelBuilder.New
			.SetNameAndDepth(PanelDepth.ReleaseHurdlePopup)
			.AddChild(CreateBackgroundBuilder())
			.AddChild(CreateButtonBuilder(close));

		// The panel reads the static flag, so AllDestroy and the back button both close it the
		// same way.
		builder.IsDestroy += () => IsDestroy;

		builder.AfterDestroy = () => {
			IsDestroy = false;
			IsDisplay = false;
		};

		return builder;
	}

	/// <summary>
	///背景ビルダを生成します
	/// </summary>
	/// <returns>The background builder.</returns>
	private static IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		// The indexer needs an entry for EpisodeId. Create only reaches this once that entry
		// existed or the fetch reported success.
		return VFGameObjectBuilder.New
			.SetNameAndDepth(Depth.PopupImage)
			.SetTexture(SessionManager.Story.LovePartEndInfo[SessionManager.Story.EpisodeId])
			.SetPosition(ScreenUtil.BodyAreaPosition)
			;
	}

	/// <summary>
	///ボタンビルダを生成します
	/// </summary>
	/// <returns>The button builder.</returns>
	private static IVFGameObjectBuilder CreateButtonBuilder(Action close)
	{
		// A click both sets the destroy flag and restores the footer buttons that a failed fetch
		// would also restore.
		return VFButtonBuilder.New
			.SetNameAndDepth(Depth.Button)
			.SetTexture(LovePartEndInfoTexture.BackButton)
			.AddOnClick(close)
			.AddOnClick(FooterBuildHelper.RevertFooterButtonsState)
			.SetPosition(new VFPosition(0f, -307f, 0f))
			;
	}

	/// <summary>
	/// 深度名列挙型
	/// </summary>
	enum Depth
	{
		PopupImage,
		Button
	}
}

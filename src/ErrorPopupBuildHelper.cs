using LANNEZO.Core;

/// <summary>
/// Builds the error popups of the site delegate and the top API. Each shows its message from
/// Message and hands the outcome back to the failed operation.
/// </summary>
public static class ErrorPopupBuildHelper
{
	/// <summary>
	/// 通信失敗：再接続するか聞く。はいで再接続、いいえでTOPページに戻る。
	/// </summary>
	public static void CreateRetryPopup(VFAsyncTaskOperation operation)
	{
		PopupBuildHelper.CreateCommonYesNoPopup(Message.ConnectionFailed, PopUpAtlas.ButtonPopupYes, PopUpAtlas.ButtonPopupNO,
			() => operation.Retry(),
			() => operation.FinishAndMove(Scene.Start),
			PopUpAtlas.CommonMaskBackground);
	}

	/// <summary>
	/// 通信失敗：アプリを再起動する(起動画面からやり直す)。
	/// </summary>
	public static void CreateApplicationRestartPopup(VFAsyncTaskOperation operation)
	{
		PopupBuildHelper.CreateCommonOKPopup(Message.ApplicationRestart, PopUpAtlas.ButtonPopupOK,
			() => operation.FinishAndMove(Scene.Init),
			PopUpAtlas.CommonMaskBackground);
	}

	/// <summary>
	/// 通信失敗：TOPページに戻る。
	/// </summary>
	public static void CreateErrorAndBackToTopPopup(VFAsyncTaskOperation operation)
	{
		PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop, PopUpAtlas.ButtonPopupOK,
			() => operation.FinishAndMove(Scene.Start),
			PopUpAtlas.CommonMaskBackground);
	}

	/// <summary>
	/// 空き容量不足：容量の確保をすすめて、TOPページに戻る。
	/// </summary>
	public static void CreateDiskShortagePopup(VFAsyncTaskOperation operation)
	{
		var message = new VFMessage(Message.ShortageDiskSpaceError.Message + "\n\n" + Message.ShortageDiskSpaceAdvice.Message);
		PopupBuildHelper.CreateCommonOKPopup(message, PopUpAtlas.ButtonPopupOK,
			() => operation.FinishAndMove(Scene.Start),
			PopUpAtlas.CommonMaskBackground);
	}

	/// <summary>
	/// 予期せぬエラー：TOPページに戻る。通信中でなければ operation は null。
	/// </summary>
	public static void CreateUnexpectedErrorPopup(VFAsyncTaskOperation operation = null)
	{
		PopupBuildHelper.CreateCommonOKPopup(Message.UnexpectedErrorAndGoToTop, PopUpAtlas.ButtonPopupOK, () => {
			if (operation != null) {
				operation.FinishAndMove(Scene.Start);
			} else {
				Scene.Start.Move();
			}
		}, PopUpAtlas.CommonMaskBackground);
	}

	/// <summary>
	/// 素材の不足：ダウンロード済みの記録を消して、TOPページから再ダウンロードさせる。
	/// </summary>
	public static void CreateDataBrokenPopup()
	{
		PopupBuildHelper.CreateCommonOKPopup(Message.DataBroken, PopUpAtlas.ButtonPopupOK, () => {
			DownloadPrefs.ResetDownloadPrefs();
			Scene.Start.Move();
		}, PopUpAtlas.CommonMaskBackground);
	}
}

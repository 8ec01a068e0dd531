/*****************************************
* @file            NewsHelper.cs
* @brief           NewsHelperのクラスファイル
*****************************************/
using System;

using LANNEZO.Core;

/// <summary>
/// ニュースヘルパークラス
/// </summary>
public static class NewsBuildHelper {

	/// <summary>
	/// ニュース表示生成
	/// </summary>
	/// <param name="afterClosePopup">ポップアップを閉じた際に行う処理</param>
	public static void Create(Action afterClosePopup = null)
    {
        // The back key is turned off while the popup is open, and on again when it closes.
        VFSceneManager.IsBackKeyEnabled = false;

        //Webviewの生成
        WebViewBuilder builder = new WebViewBuilder(2);

		//リクエスト送信URL
        builder.Url = WebCgi.News.Url;

		//ポップアップ終了後の設定
		builder.ClosePopupAction = () =>
		{
			VFSceneManager.IsBackKeyEnabled = true;
			if (afterClosePopup != null) afterClosePopup();
		};
           
        // Url and close action must be set before Create builds the popup.
        builder.Create();
    }
}

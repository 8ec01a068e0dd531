namespace ScriptEngine
{
	/// <summary>
	/// The script engine reports state changes to the app through these callbacks. OnSetBgm,
	/// OnSetSe, OnSetVoice and OnSetVibration each carry both on and off in one bool, so an
	/// implementation must handle false as well as true. OnRequestToShowHistory hands over a
	/// callback that the implementation must call once the history can be shown.
	/// TextProgressHandler and TextSpeedHandler match OnReceiveTextProgress and OnSetTextSpeed, so
	/// those methods can be passed as handlers.
	/// </summary>
	public interface DelegateSite2Engine
	{
		/// <summary>
		/// 画面のどこかにタップした
		/// </summary>
		void OnPressAnywhere();

		/// <summary>
		/// 早送り開始
		/// </summary>
		void OnFastForward();

		/// <summary>
		/// 自動送り開始
		/// </summary>
		void OnAutoForward();

		/// <summary>
		/// すべての送りストップ
		/// </summary>
		void OnStopForward();

		/// <summary>
		/// 文字の進行速度が変わった時に呼ばれる
		/// </summary>
		/// <param name='speed'>
		/// 速度
		/// </param>
		void OnSetTextSpeed(TextSpeed speed);

		/// <summary>
		/// 進行中に呼ばれる。
		/// </summary>
		/// <param name='progress'>
		/// 進行状態
		/// </param>
		void OnReceiveTextProgress(TextProgress progress);

		/// <summary>
		/// 別のシーンをロードした時に呼ばれる
		/// </summary>
		/// <param name='scriptName'>
		/// スクリプト名
		/// </param>
		/// <param name='sheetNumber'>
		/// シート番号
		/// </param>
		/// <param name='label'>
		/// label
		/// </param>
		void OnLoadScript(string scriptName, int sheetNumber, string label);

		/// <summary>
		/// BGMを再生する
		/// </summary>
		/// <param name='flag'>
		/// 再生するかどうか
		/// </param>
		void OnSetBgm(bool flag);

		/// <summary>
		/// SEを再生
		/// </summary>
		/// <param name='flag'>
		/// 再生するかどうか。
		/// </param>
		void OnSetSe(bool flag);

		/// <summary>
		/// ボイスを再生
		/// </summary>
		/// <param name='flag'>
		/// 再生するかどうか
		/// </param>
		void OnSetVoice(bool flag);

		/// <summary>
		/// スマートフォンの振動機能
		/// </summary>
		/// <param name='flag'>
		/// あり or なし
		/// </param>
		void OnSetVibration(bool flag);

		/// <summary>
		/// 終了時に呼ばれる
		/// </summary>
		/// <param name='finish'>
		/// 終了判定
		/// </param>
		void OnReceiveFinishSetting(FinishSetting finish);

		/// <summary>
		/// 再生状態が通知される
		/// </summary>
		/// <param name='play'>
		/// 再生状態
		/// </param>
		void OnReceivePlaySetting(PlaySetting play);

		/// <summary>
		/// 移動先が指定された
		/// </summary>
		/// <param name='jump'>
		/// 移動先など
		/// </param>
		void OnReceiveJumpOrder(StoryJumpType jump);

		/// <summary>
		/// 履歴の表示を要求された
		/// </summary>
		/// <param name='callback'>
		/// 表示の準備ができたら呼ぶ
		/// </param>
		void OnRequestToShowHistory(ReadyToShowHistoryHandler callback);

		/// <summary>
		/// 現在のテキストがすべて表示された時に呼ばれる
		/// </summary>
		void OnShownFullText();

		/// <summary>
		/// エラー発生時・エラーからのリターン時に呼ばれる
		/// </summary>
		/// <param name='error'>
		/// エラーかリターンか
		/// </param>
		void OnReceiveErrorAction(ErrorActionType error);
	}

	/// <summary>
	/// 進行度ハンドラー
	/// </summary>
	public delegate void TextProgressHandler (TextProgress progress);
	
	/// <summary>
	/// 速度ハンドラー
	/// </summary>
	public delegate void TextSpeedHandler (TextSpeed speed);
}

/*
 * Runs the question and answer round of appeal time through static state in
 * SessionManager.AppealTime. GetAppealInfo clears the question fields and requests the next
 * question. Its callback checks the reply, copies it into the session, then builds either the top
 * panel or the result panel depending on IsTop. GetResultOfAppeal clears the result fields and
 * requests the outcome; its callback checks it, stores it, plays the animation for the stored
 * choice and calls AppealTimeImageBuildHelper.Create. The stamina and coin checks, the shrinking
 * icon and the fever badge builders are small helpers that read the session or build one object.
 */
using System;
using System.Linq;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Every member is static, so IsTop and the session values written here stay set between calls, and
/// GetAppealInfo must set IsTop before its callback reads it.
/// </summary>
public class AppealTimeHelper
{
	/// <summary>
	/// mission_game.csのmissionAppealTime(トップ画面からの)かどうか。
	/// </summary>
	public static bool IsTop { get; set; }

	/// <summary>
	/// 魅ため玉交換に必要なコインの数。
	/// </summary>
	private static int NeededCoinCount
	{
		get
		{
			// Fixed cost of one exchange in coins, which CheckCoinEnough compares against the
			// user's CoinCount.
			return 100;
		}
	}

	/// <summary>
	/// 魅ため質問で必要な選択肢の数。
	/// </summary>
	private static int NeededChoicesCount
	{
		get
		{
			// CheckNextAppealInfoOk rejects any reply whose choice list does not hold exactly this
			// many entries, matching the three Choice values A, B and C.
			return 3;
		}
	}

	/// <summary>
	/// サーバーから来たJsonのキー。
	/// </summary>
	public enum JsonKey
	{
		/// <summary>質問文。</summary>
		body,
		/// <summary>問題ID。</summary>
		m_appeal_time_question_id,
		/// <summary>選択肢ID。</summary>
		m_appeal_time_choice_id
	}

	/// <summary>
	/// 問題タイプ。
	/// </summary>
	public enum QuestionType
	{
		/// <summary>通常。</summary>
		Normal = 1,
		/// <summary>特別。</summary>
		Special
	}

	/// <summary>
	/// 魅ため玉交換の状態。
	/// </summary>
	private enum ExchangeStatus
	{
		/// <summary>コイン不足。</summary>
		CoinShortage,
		/// <summary>回復成功。</summary>
		Success,
		/// <summary>回復しなくても良い。</summary>
		Unnecessary,
		/// <summary>失敗。</summary>
		Failed = 99
	}

	/// <summary>
	/// 成功タイプ。
	/// </summary>
	public enum SuccessType
	{
		/// <summary>よかったね。</summary>
		Good = 1,
		/// <summary>とってもよかったね。</summary>
		Excellent
	}

	/// <summary>
	/// 選択肢。
	/// </summary>
	public enum Choice
	{
		/// <summary>選択肢A。</summary>
		A,
		/// <summary>選択肢B。</summary>
		B,
		/// <summary>選択肢C。</summary>
		C
	}

	/// <summary>
	/// スタミナ回復の交換判定を行う。
	/// </summary>
	/// <returns>スタミナ回復の交換が行えるならばtrue。</returns>
	public static bool CheckStaminaEnough()
	{
		// 表示用のスタミナがスタミナの数を超えているため、現在のスタミナを加算してスタミナ_無料を作成
		if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina > 0)
		{
			// 交換できるならばtrue
			return true;
		}
		// そうでないならばfalse
		return false;
	}

	/// <summary>
	/// スタミナ回復限界突破の判定を行う。
	/// </summary>
	/// <returns>スタミナを限界突破している場合はtrue。</returns>
	public static bool CheckStaminaLimitBreak()
	{
		// 表示用のスタミナがスタミナの数を超えているため、現在のスタミナを加算してスタミナ_無料を作成
		if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina > SessionManager.AppealTime.MaxStamina)
		{
			// True only when the sum is strictly greater than MaxStamina; for example 8 + 3 = 11
			// against a maximum of 10 returns true, while a sum of exactly 10 returns false.
			return true;
		}
		return false;
	}

	/// <summary>
	/// スタミナ回復の際に消費するコインが足りているかどうか判定する。
	/// </summary>
	/// <returns>足りているならばtrue。</returns>
	public static bool CheckCoinEnough()
	{
		// Equal counts pass, so 100 coins is enough and 99 is not.
		if (SessionManager.UserStatus.CoinCount >= NeededCoinCount)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// スタミナアイコンの縮小を処理する。
	/// </summary>
	/// <returns>アイコンのサイズ。</returns>
	/// <param name="scale">縮小前のアイコンのサイズ。</param>
	/// <param name="afterShrinkFinished">縮小終了後の処理。</param>
	public static Vector3 ShrinkStaminaOnIcon(Vector3 scale, Action afterShrinkFinished)
	{
		// The scale shrinks by 10 units per second of frame time, so a scale of 1 reaches zero
		// after about 0.1 seconds; y copies x and z is left as passed in. The method keeps no
		// state, so the returned value must be passed back in on the next call.
		scale.x -= Time.deltaTime * 10;
		scale.y = scale.x;
		// Once x reaches zero the whole vector, z included, is set to zero and the callback fires;
		// each further call with a zero scale fires it again.
		if (scale.x <= 0)
		{
			scale = Vector3.zero;
			afterShrinkFinished();
		}
		return scale;
	}

	/// <summary>
	/// Feverのアイコンの背後にあるアイコンを生成する。
	/// ボーナス発動中
	/// </summary>
	/// <param name="nameAndDepth">名前、位置。</param>
	/// <param name="position">座標。</param>
	public static IVFGameObjectBuilder CreateFeverIconBadgeOn(Enum nameAndDepth, VFPosition position)
	{
		// Only fills in and returns the builder; nothing is created until the caller builds it.
		// The on badge uses the first fever sprite and has no animation.
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = nameAndDepth;
		builder.Sprite = AppealTimeAtlas.AppealTimeFeverIcon1;
		builder.LocalPosition = position;
		return builder;
	}

	/// <summary>
	/// Feverのアイコンの背後にあるアイコンを生成する。
	/// ボーナス非発動中
	/// </summary>
	/// <param name="nameAndDepth">名前、位置。</param>
	/// <param name="position">座標。</param>
	public static IVFGameObjectBuilder CreateFeverIconBadgeOff(Enum nameAndDepth, VFPosition position)
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = nameAndDepth;
		builder.Sprite = AppealTimeAtlas.AppealTimeFeverIcon2;
		builder.LocalPosition = position;
		// Once its GameObject exists, the off badge gets a TweenAlpha that fades it from opaque to
		// transparent and back, taking 0.8 seconds each way.
		builder.AddSetting += delegate (GameObject gameObject)
		{
			TweenAlpha tween = gameObject.AddComponent<TweenAlpha>();
			tween.duration = 0.8f;
			tween.from = 1;
			tween.to = 0;
			tween.style = UITweener.Style.PingPong;
		};
		return builder;
	}

	/// <summary>
	/// 魅ため情報の取得処理。
	/// </summary>
	/// <param name="isTop">mission_game.csのmissionAppealTimeかどうか。</param>
	public static void GetAppealInfo(bool isTop)
	{
		// mission_game.csのmissionAppealTime(トップ画面からの)かどうか
		IsTop = isTop;
		// 回答後、次の魅ため情報を取得する前に、直前の質問のタイプを確保しておく
		AppealTimeResultBuildHelper.CurrentQuestionType = SessionManager.AppealTime.QuestionType;
		// フラグは１つしか使われない
		SessionManager.AppealTime.MissionFlag = false;
		// もためのとりあえずの使用ハードルを初期化
		SessionManager.AppealTime.MotedoHurdle = 0;
		// 質問のタイプを初期化
		SessionManager.AppealTime.QuestionType = default(int);
		// 次の質問分のswf名を初期化
		SessionManager.AppealTime.SwfFileName = null;
		// 次の質問分質問文を初期化
		SessionManager.AppealTime.Body = null;
		// 選択肢A情報を初期化
		SessionManager.AppealTime.ChoiceAInfo = null;
		// 選択肢B情報を初期化
		SessionManager.AppealTime.ChoiceBInfo = null;
		// 選択肢C情報を初期化
		SessionManager.AppealTime.ChoiceCInfo = null;
		// 質問情報の取得
		var nextAppealInfoDao = new GetAppealInfoDao(AfterGettingNextAppealInfo);
		// The reply goes to AfterGettingNextAppealInfo; until it arrives, the fields cleared above
		// keep their reset values.
		nextAppealInfoDao.Execute();
	}

	/// <summary>
	/// 魅ため結果情報の取得処理。
	/// </summary>
	public static void GetResultOfAppeal()
	{
		// フラグは使われないので初期化
		SessionManager.AppealTime.MissionFlag = false;
		// 成功度を初期化
		SessionManager.AppealTime.SuccessType = default(int);
		// キャラ画像ファイル名前を初期化
		SessionManager.AppealTime.CharaImageFileName = null;
		// ひとことファイル名を初期化
		SessionManager.AppealTime.CommentFileName = null;
		// 獲得したもためを初期化
		SessionManager.AppealTime.ReceivedMotedo = default(int);
		// アイコンのファイル名ぽい物を初期化
		SessionManager.AppealTime.IconFileName = null;
		// ひとことを初期化
		SessionManager.AppealTime.RandomCommentBody = null;
		// ハードルクリアかどうかのフラグを初期化
		SessionManager.AppealTime.HurdleClearFlag = false;
		// 獲得したジャッジカードの枚数を初期化
		SessionManager.AppealTime.GetJudgeCardCount = 0;
		// スタミナの回復プッシュ通知をキャンセル
		LocalPushHelper.CancelStaminaRecoverPush();
		// 魅ため結果情報の取得
		var resultDao = new GetResultOfAppealDao(AfterGettingResultOfAppeal);
		// AfterGettingResultOfAppeal receives the reply; the stamina recovery push has already
		// been cancelled before the request, whatever the outcome.
		resultDao.Execute();
	}

	/// <summary>
	/// スタミナ交換後の処理。
	/// </summary>
	public static void AfterStaminaRecoverProcess()
	{
		// ヘッダーの数値の更新
		HeaderBuildHelper.Update();
		// ExchangeStatus is stored in the session as an int, so each case casts the private enum;
		// any value other than the first three ends up in the same branch as Failed.
		switch (SessionManager.AppealTime.ExchangeStatus)
		{
			// スタミナの交換に失敗した時
			case (int)ExchangeStatus.CoinShortage:
				// コイン不足を表示
				PopupBuildHelper.CreateCommonOKPopup(Message.CoinShortage, null, null, PopUpAtlas.CommonMaskBackground);
				break;
			// 成功した時
			case (int)ExchangeStatus.Success:
				// スタミナの回復プッシュ通知をキャンセル
				LocalPushHelper.CancelStaminaRecoverPush();
				// スタミナ回復ポップアップ
				AppealTimePopupBuildHelper.CreateStaminaRecoveredPopup();
				break;
			// 交換の必要なし
			case (int)ExchangeStatus.Unnecessary:
				PopupBuildHelper.CreateCommonOKPopup(Message.StaminaRecoverUnnecessary, null, null, PopUpAtlas.CommonMaskBackground);
				break;
			case (int)ExchangeStatus.Failed:
			default:
				// The OK action moves to the start scene, so a failed or unknown status ends the
				// appeal flow.
				PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop, null, () => Scene.Start.Move(), PopUpAtlas.CommonMaskBackground);
				break;
		}
	}

	/// <summary>
	/// 次の魅ため情報取得後の処理。
	/// </summary>
	/// <param name="nextAppealInfo">取得した魅ため情報。</param>
	private static void AfterGettingNextAppealInfo(GetAppealInfoDto nextAppealInfo)
	{
		// 問題の情報が正常かどうか調べる
		if (CheckNextAppealInfoOk(nextAppealInfo) == false)
		{
			// 選択肢Aの情報だけ取得しておく。
			if (nextAppealInfo != null && nextAppealInfo.ChoicesInfoFromWeb != null)
			{
				// Only choice A is stored on this path, and only when both the reply and its list
				// exist; B and C keep the null that GetAppealInfo set.
				SessionManager.AppealTime.ChoiceAInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(0);
			}
			// サーバーにエラーメッセージを送信する
			ErrorSendHelper.SendErrorMessage("AppealTimeStartInfoError");
			// 魅ため用のすぐにポップアップを生成するエラーメッセージ
			AppealTimePopupBuildHelper.CreateErrorPopup();
			// Returning here leaves MissionFlag, MotedoHurdle, QuestionType, SwfFileName and Body
			// at the values GetAppealInfo reset them to, and no panel is built.
			return;
		}
		// フラグは使われないので入ってた値をセット
		SessionManager.AppealTime.MissionFlag = nextAppealInfo.MissionFlagFromWeb;
		// 魅ため用もため石のハードル
		SessionManager.AppealTime.MotedoHurdle = nextAppealInfo.MotedoHurdleFromWeb;
		// 問題の種類。通常、特別のどちらか。
		SessionManager.AppealTime.QuestionType = nextAppealInfo.QuestionTypeFromWeb;
		// 魅ため画面のswf名。絵本データを作る時に必要。・bytesがついているかついていないかが不明。
		SessionManager.AppealTime.SwfFileName = !nextAppealInfo.SwfFileNameFromWeb.Contains(".bytes") ? nextAppealInfo.SwfFileNameFromWeb + ".bytes" : nextAppealInfo.SwfFileNameFromWeb;
		// 問題の質問文
		SessionManager.AppealTime.Body = nextAppealInfo.BodyFromWeb;
		// サーバーから来た選択肢の数
		int loopCount = nextAppealInfo.ChoicesInfoFromWeb.Count;
		// サーバーから来た選択肢の数でループを回す
		for (int i = 0; i < loopCount; i++)
		{
			// Index i is matched against the Choice values, so entry 0 fills A, entry 1 fills B
			// and entry 2 fills C.
			switch (i)
			{
				case (int)Choice.A:
					// 選択肢A
					SessionManager.AppealTime.ChoiceAInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
					break;
				case (int)Choice.B:
					// 選択肢B
					SessionManager.AppealTime.ChoiceBInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
					break;
				case (int)Choice.C:
					// 選択肢C
					SessionManager.AppealTime.ChoiceCInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
					break;
				default:
					// 想定外の値が来たのでエラー
					PopupBuildHelper.CreateCommonAlertPopup(
						Message.ConnectErrorAndBackToTop,
						() => Scene.Start.Move(),
						PopUpAtlas.CommonMaskBackground);
					break;
			}
		}
		// mission_game.csのmissionAppealTime(トップ画面からの)かどうか
		if (IsTop)
		{
			// トップ画面経由ならばトップ画面生成
			AppealTimeTopBuildHelper.CreateAppealTimeTopPanel().Create();
		}
		// チュートリアル初プレイ中以外
		else if (SessionManager.UserStatus.RegStep != UStatusRegStep.TUTORIAL_TD12)
		{
			// トップ画面経由でないならば結果生成
			AppealTimeResultBuildHelper.CreateAppealTimeResultPanel().Create(AfterResultPanelCreate);
		}
		// チュートリアル初プレイ中
		else
		{
			// トップ画面経由でないならば結果生成
			AppealTimeResultBuildHelper.CreateAppealTimeResultPanel().Create();
		}
	}

	/// <summary>
	/// 次の魅ため情報が正しいかどうか調べる。
	/// </summary>
	/// <param name="nextAppealInfo">取得した魅ため情報。</param>
	private static bool CheckNextAppealInfoOk(GetAppealInfoDto nextAppealInfo)
	{
		// １回答えたとか通信しなおした時に備えて、念のため引数チェックしておく
		// nullならありえない
		if (nextAppealInfo == null)
		{
			// Any false result sends AfterGettingNextAppealInfo into its error path, which reports
			// an error and shows the appeal error popup.
			return false;
		}
		// 取得した値にdefaultあったらちゃんとサーバーからもらえてないのでありえない
		if (nextAppealInfo.QuestionTypeFromWeb == default(int) ||
		    string.IsNullOrEmpty(nextAppealInfo.BodyFromWeb) ||
		    nextAppealInfo.ChoicesInfoFromWeb == null)
		{
			// A QuestionType of 0 counts as missing, which fits Normal starting at 1 in the
			// QuestionType enum.
			return false;
		}

		// 選択肢の数が３つじゃないならありえない
		if (nextAppealInfo.ChoicesInfoFromWeb.Count != NeededChoicesCount)
		{
			// Because exactly three choices are required, a list of two or four entries is
			// rejected before any entry is read.
			return false;
		}
		// 選択肢のセット数分ループ
		for (int i = 0; i < nextAppealInfo.ChoicesInfoFromWeb.Count; i++)
		{
			// 選択肢の文字列
			VFJsonDictionary choiceDic = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
			if (choiceDic == null)
			{
				return false;
			}
			// 登録しておいたキーが全部入っているかどうかを判定
			if (!choiceDic.ContainsKey(JsonKey.body) ||
			    !choiceDic.ContainsKey(JsonKey.m_appeal_time_question_id) ||
			    !choiceDic.ContainsKey(JsonKey.m_appeal_time_choice_id))
			{
				// Each entry must contain all three JsonKey fields before their values are read.
				return false;
			}
			// 登録しておいたキーの中身がちゃんと入っているかどうかを判定
			if (string.IsNullOrEmpty(choiceDic.GetString(JsonKey.body, string.Empty)) ||
			    choiceDic.GetInt(JsonKey.m_appeal_time_question_id, 0) == default(int) ||
			    choiceDic.GetInt(JsonKey.m_appeal_time_choice_id, 0) == default(int))
			{
				// Both ids are rejected when they equal 0, just as an empty body text is, so an
				// entry with an id of 0 never passes even when the key is present.
				return false;
			}
		}
		// 上記のチェックに引っかからねばOK
		return true;
	}

	/// <summary>
	/// 魅ため結果表示終了後の処理。
	/// </summary>
	/// <param name="gameObject">未使用の引数。</param>
	private static void AfterResultPanelCreate(GameObject gameObject)
	{
		// 獲得したジャッジカードの枚数が０より大きい場合
		if (SessionManager.AppealTime.GetJudgeCardCount > 0)
		{
			// ジャッジカードを獲得したポップアップを生成。ミッションクリアポップアップは生成しない。ジャッジカードを獲得したポップアップ閉じたら魅ため用ミッションクリアポップアップを生成
			VoteTicketGetPopupBuildHelper.Create(CreateMissionClearPopup);
		}
		else
		{
			// ミッションクリアポップアップを生成
			CreateMissionClearPopup();
		}
	}

	/// <summary>
	/// 魅ため用ミッションクリアポップアップを生成する。
	/// </summary>
	private static void CreateMissionClearPopup()
	{
		// ハードルクリアを達成していたら魅ため用ハードルクリアポップアップを生成
		if (SessionManager.AppealTime.HurdleClearFlag)
		{
			// A popup appears only when the hurdle was cleared; otherwise the popup chain ends
			// here.
			MotedoMissionBuildHelper.CreateMotedoMissionClearPopup(true);
		}
	}

	/// <summary>
	/// 魅ため結果情報取得後の処理。
	/// </summary>
	/// <param name="result">魅ため結果情報。</param>
	private static void AfterGettingResultOfAppeal(GetResultOfAppealDto result)
	{
		// 結果の情報が正常かどうか調べる
		if (CheckResultOfAppealOk(result) == false)
		{
			// Nothing from a rejected result is stored, so every result field keeps the reset
			// value from GetResultOfAppeal.
			ErrorSendHelper.SendErrorMessage("AppealTimeEndInfoError");
			// 魅ため用のエラーメッセージ
			AppealTimePopupBuildHelper.CreateErrorPopup();
			return;
		}
		// フラグは使われないので入ってた値をセット
		SessionManager.AppealTime.MissionFlag = result.MissionFlagFromWeb;
		// 魅ため成功度
		SessionManager.AppealTime.SuccessType = result.SuccessTypeFromWeb;
		// フレームアニメーションのファイル名
		SessionManager.AppealTime.CharaImageFileName = !result.CharaImageFileNameFromWeb.Contains(".png") ? result.CharaImageFileNameFromWeb + ".png" : result.CharaImageFileNameFromWeb;
		// よわすぶれたーのファイル名
		SessionManager.AppealTime.CommentFileName = !result.CommentFileNameFromWeb.Contains(".png") ? result.CommentFileNameFromWeb + ".png" : result.CommentFileNameFromWeb;
		// 獲得したもため
		SessionManager.AppealTime.ReceivedMotedo = result.ReceivedMotedoFromWeb;
		// なんかアイコンのファイル名ぽいやつ。内容が不明。
		SessionManager.AppealTime.IconFileName = !result.IconFileNameFromWeb.Contains(".png") ? result.IconFileNameFromWeb + ".png" : result.IconFileNameFromWeb;
		// 魅ため結果で表示するひとこと
		SessionManager.AppealTime.RandomCommentBody = result.RandomCommentBodyFromWeb;
		// 魅ため用ハードルのクリアフラグ
		SessionManager.AppealTime.HurdleClearFlag = result.HurdleClearFlagFromWeb;
		// 獲得したジャッジカードの枚数
		SessionManager.AppealTime.GetJudgeCardCount = result.GetJudgeCardCount;
		// 獲得したジャッジカードの基本量
		SessionManager.Judge.JudgeCardGetPopupBase = result.JudgeCardGetPopupBase;
		// 魅ため結果用のアニメーションをロードする
		AppealTimeAnimationBuildHelper.LoadResultAnimation();
		// 魅ため結果で何を選択したか調べる
		switch (SessionManager.AppealTime.Choice)
		{
			// 選択肢Aを選んだ場合
			case (int)Choice.A:
				// 選択肢Aを選んだ場合
				AppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceA();
				break;
			case (int)Choice.B:
				// 選択肢Bを選んだ場合
				AppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceB();
				break;
			case (int)Choice.C:
				// 選択肢Cを選んだ場合
				AppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceC();
				break;
			// A stored choice outside 0 to 2 shows an alert whose action returns to the start
			// scene; execution still continues to AppealTimeImageBuildHelper.Create below.
			default:
				PopupBuildHelper.CreateCommonAlertPopup(
					Message.ConnectErrorAndBackToTop,
					() => Scene.Start.Move(),
					PopUpAtlas.CommonMaskBackground);
				break;
		}
		// 魅ため結果画像生成
		AppealTimeImageBuildHelper.Create();
	}

	/// <summary>
	/// 魅ため結果情報が正しいかどうか調べる。
	/// </summary>
	/// <param name="result">魅ため結果情報。</param>
	private static bool CheckResultOfAppealOk(GetResultOfAppealDto result)
	{
		// nullならありえない
		if (result == null)
		{
			return false;
		}
		// 取得した値にdefaultあったらちゃんとサーバーからもらえてないのでありえない
		if (result.SuccessTypeFromWeb == default(int) ||
		    result.CharaImageFileNameFromWeb == null ||
		    string.IsNullOrEmpty(result.CommentFileNameFromWeb) ||
		    result.ReceivedMotedoFromWeb == default(int) ||
		    string.IsNullOrEmpty(result.IconFileNameFromWeb)
		   )
		{
			// CharaImageFileName only has to be non-null, while the comment and icon names must be
			// non-empty; a ReceivedMotedo of 0 is rejected in the same way as a SuccessType of 0.
			return false;
		}
		// An empty random comment fails the result just as null does.
		if (string.IsNullOrEmpty(result.RandomCommentBodyFromWeb))
		{
			return false;
		}
		// 上記のチェックに引っかからねばOK
		return true;
	}
}

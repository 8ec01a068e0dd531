/*
 * Holds judge and vote state as plain auto-properties with no logic of their own. Until something
 * assigns them, bools are false, ints are 0, and strings, lists and DTOs are null. The judge
 * result scene uses properties with these names through SessionManager.Judge. It sets and clears
 * IsJudgeResultSceneDisplay, shows JudgeCardCount in a label and builds a web view key from
 * ResultJudgeId.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class JudgeSession {
	public bool IsJudgeOpen { get; set; }					//投票BOを友達に送信できるかどうか true:送信可能 false:送信不可能
	public bool IsJudgeSceneDisplay { get; set; }           //投票シーン表示中かどうか true:表示中 false:非表示
	/// <summary>
	/// The result scene sets this to true in Init and to false when the normal my page button is
	/// pressed.
	/// </summary>
	public bool IsJudgeResultSceneDisplay { get; set; }     //投票結果シーン表示中かどうか true:表示中 false:非表示
	public int JudgeId { get; set; }						//今回の判定の投票BOに挿入するID
	public int ConfirmJudgeId { get; set; }               //確認用に投票BOが保持しているID
	public bool IsJudgeCalculating { get; set; }            //判定を集計中かどうか false:集計完了 true:集計中
	public bool IsHappyHour { get; set; }                   //ハッピータイムかどうか false:ハッピータイムではない true:ハッピータイム中
	public int HappyHourGetRate { get; set; }               //ハッピータイム中の判定カード取得ベース率％
	/// <summary>
	/// The result scene shows this as a number with ToString when it builds its label.
	/// </summary>
	public int JudgeCardCount { get; set; }					//判定が終わった直後に画面上で見せるためのカードの枚数
	/// <summary>
	/// The result scene appends this to "judge_result_announcement_" to build its web view key.
	/// </summary>
	public int ResultJudgeId { get; set; }					//投票結果シーンへきて一番最初に取得した「集計完了したjudge_id(player_info_judgeのjudge_id)」の値
	public string VoteRankingLastUpdateDate { get; set; }	//今回の判定で最後にランキングが更新された日時
	public string VoteEndDate { get; set; }					//今回の判定が終了した日付（削除日付が含まれていないから使えない）（ポップアップ表示からも「用途不明」らしいので、使用目的は不明な状態。今のところ代入しているだけで使用箇所は無い）
	public string VoteRankingBonusGiveDate { get; set; }	//今回の判定のランキングボーナス付与日時（ポップアップ表示で使う）
	public string ForecastEndDate { get; set; }				//予想で指定できる最後の日時（この日時の１分前に、予想の指定を締め切り送線ポップアップ表示。投票の指定を締め切り送信ポップアップ表示は２分前）
	/// <summary>
	/// Null until assigned, so callers must check before iterating.
	/// </summary>
	public List<JudgeVotePlanDto> JudgeVotePlanList { get; set; }	//プランリスト
	public string JudgeEndDate { get; set; }				//投票終了日時
	public int CloseJudgeId { get; set; }					//投票終了になったときのjudge_id
	public bool JudgeEntryStatus { get; set; }				//エントリー状態か false:エントリーしていない true:エントリーしている
	public bool EntryExecuteFlag { get; set; }				//エントリー自体をしたかのフラグ
	
	public IList<IVFTexture> TextureList { get; set; } //スワイプで使用するエントリー画像リスト
 	
	public String JudgeApproachSelectionFileName { get; set; } // 今回のエントリーされてるチャットファイル名
	public int JudgeApproachSelectionChoiceId { get; set; } // 今回のエントリーされてるチャットID
	
	public int VoteTabType { get; set; }									//どちらの投票タブを開いているか
	public int PlanId { get; set; }											//プラン選択肢
	public int UseType { get; set; }										//使用アイテム
	public int UseAmount { get; set; }										//使用数量	
	public bool FeverFlag { get; set; }										//フィーバー状態フラグ
	public List<OtokoFileDto> EarlyBonusCharaFilePopupList { get; set; }	//早期理解ボーナスポップアップを表示する場合に使用するファイル名リスト
	/// <summary>
	/// Paired with EarlyBonusCharaFilePopupList as a position in that list; it starts at 0.
	/// </summary>
	public int EarlyBonusCharaFilePopupIndex { get; set; }					//早期理解ボーナスポップアップを何個目まで表示し終わったか
	
	public JudgeVoteCampaignDto VoteCampaign { get; set; }					//投票キャンペーン

	public bool IsCommentSendingDisplay { get; set; }						//コメント送信するかを表示
	/// <summary>
	/// Starts as DateTime.MinValue until assigned.
	/// </summary>
	public DateTime SendCommentEndDate { get; set; }						//コメントが送信できるかの時間
	public bool IsCommentTermEnd { get; set; }								//コメントが送信可能期間外かどうか

	public int ForecastUseType { get; set; }								//予想の使用アイテム
	/// <summary>
	/// Null until assigned.
	/// </summary>
	public List<int> ForecastChoiceList { get; set; }						//予想ポップアップで使用する選択肢リスト
																			//0,1,2,3がA,B,C,D

	public IVFTexture JudgeCardGetPopupBase { get; set; }					//カード獲得演出に表示するキャラクター
}

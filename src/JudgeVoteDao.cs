/*
 * Turns the server reply for the judge-vote list request into one JudgeVoteDto, covering vote
 * totals, per-plan vote counts, cost per vote, the early bonus and rank bonus lists, their URLs
 * and the next-bonus thresholds. The constructor passes the callback to the
 * AbstractVFHttpConnectDicDao base, Cgi names the endpoint, and GetResult maps the decoded reply
 * dictionary. Two private helpers each build one list entry from a nested dictionary. Nothing here
 * writes session state; everything ends up in the returned DTO.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>審査員投票リスト取得通信用DAO</summary>
public class JudgeVoteDao : AbstractVFHttpConnectDicDao<JudgeVoteDto>
{
	#region Json用キー
	/// <summary>Json用キー</summary>
	private enum JsonKey
	{
		/// <summary>投票数</summary>
		vote_count,
		/// <summary>アクション回数</summary>
		amount,
		/// <summary>企画毎の投票数が入ったディクショナリ</summary>
		plan_by,
		/// <summary>審査投票画面の利用状況</summary>
		use_type,
		/// <summary>初回特典獲得条件投票数</summary>
		early_bonus_need_vote_count,
		/// <summary>初回特典有効期限</summary>
		early_bonus_limit_date,
		/// <summary>初回特典リスト</summary>
		early_bonus_list,
		/// <summary>初回特典リスト内、獲得条件コメント</summary>
		bonus_get_condition_comment,
		/// <summary>初回特典リスト内、プレゼントファイルコメント</summary>
		bonus_file_comment,
		/// <summary>初回特典リスト内、アイコン画像ファイル名</summary>
		icon_image_file_name,
		/// <summary>初回特典リスト内、レアリティ</summary>
		rarity,
		/// <summary>初回特典ボーナス詳細表示URL(WebView遷移用)</summary>
		early_bonus_detail_url,
		/// <summary>順位特典リスト</summary>
		rank_bonus_list,
		/// <summary>順位企画名</summary>
		plan_name,
		/// <summary>順位企画キー名</summary>
		plan_key_name,
		/// <summary>順位ランキング画面URL</summary>
		rank_bonus_detail_url,
		/// <summary>1票あたりに必要な消費コイン量</summary>
		need_coin_per_vote,
		/// <summary>1票あたりに必要な審査員候補割符の消費量</summary>
		need_judge_card_per_vote,
		/// <summary>審査員候補割符獲得方法一覧URL</summary>
		judge_card_get_info_url,
		/// <summary>次の順位の報酬順位</summary>
		next_bonus_rank,
		/// <summary>次の順位の報酬獲得に必要な票数</summary>
		need_vote_count_to_next_bonus,
		/// <summary>初回特典受け取りフラグ</summary>
		get_bonus_flag,
		/// <summary>票数集計フラグ</summary>
		vote_ranking_maintenance_flag,
	}
	#endregion

	/// <summary>
	/// The callback goes straight to the base class, and this class keeps no fields of its own.
	/// </summary>
	public JudgeVoteDao(Action<JudgeVoteDto> callback) : base(callback) { }

	/// <summary>
	/// Picks the judge-vote list endpoint; all other request handling lives in the base class.
	/// </summary>
	protected override IVFCgi Cgi { get { return WebCgi.JudgeVote; } }

	/// <summary>
	/// The lists below follow the SortedKeys order of their server dictionaries rather than
	/// arrival order, so callers find a plan by its position in the sorted key sequence.
	/// </summary>
	protected override JudgeVoteDto GetResult(VFJsonDictionary result)
	{
		JudgeVoteDto dto = new JudgeVoteDto();

		// 投票数
		var voteCount = result.GetJsonDic(JsonKey.vote_count);
		// Here vote_count is a dictionary, so amount is read from inside it alongside plan_by
		// rather than from the top level of the reply.
		dto.Amount = voteCount.GetInt(JsonKey.amount);
		// 企画毎の投票数リスト
		dto.VoteCountList = new List<int>();
		var voteDictionary = voteCount.GetJsonDic(JsonKey.plan_by);
		// Only the values are kept and the plan keys are dropped, so a plan is linked to its count
		// only by position. For keys planA with 3 votes and planB with 5, the list becomes [3, 5].
		foreach (var planKeyName in voteDictionary.SortedKeys)
		{
			dto.VoteCountList.Add(voteDictionary.GetInt(planKeyName));
		}

		// 審査投票画面の利用状況
		dto.UseType = result.GetInt(JsonKey.use_type);
		// 1票あたりに必要な消費コイン
		dto.NeedCoinPerVote = result.GetInt(JsonKey.need_coin_per_vote);
		// 1票あたり必要な審査員候補割符消費枚数
		dto.NeedJudgeCardPerVote = result.GetInt(JsonKey.need_judge_card_per_vote);

		// 初回特典獲得条件投票数
		dto.EarlyBonusNeedVoteCount = result.GetInt(JsonKey.early_bonus_need_vote_count);
		// 初回特典有効期限
		dto.EarlyBonusLimitDate = result.GetString(JsonKey.early_bonus_limit_date, string.Empty);
		// 初回特典リスト
		List<JudgeVoteEarlyBonusDto> earlyBonusList = new List<JudgeVoteEarlyBonusDto>();
		var earlyBonusDictionary = result.GetJsonDic(JsonKey.early_bonus_list);
		// Each entry under early_bonus_list is itself a dictionary and becomes one
		// JudgeVoteEarlyBonusDto; the entry keys are not kept.
		foreach (var bonusKey in earlyBonusDictionary.SortedKeys)
		{
			earlyBonusList.Add(CreateJudgeVoteEarlyBonusDto(earlyBonusDictionary.GetJsonDic(bonusKey)));
		}
		dto.EarlyBonusDtoList = earlyBonusList;
		// 初回特典詳細URL
		dto.EarlyBonusDetailUrl = result.GetString(JsonKey.early_bonus_detail_url, string.Empty);

		// 順位特典リスト
		List<JudgeVoteRankBonusDto> rankBonusList = new List<JudgeVoteRankBonusDto>();
		var rankBonusDictionary = result.GetJsonDic(JsonKey.rank_bonus_list);
		// Built like the early bonus list, with one JudgeVoteRankBonusDto per nested entry in
		// sorted key order.
		foreach (var bonusKey in rankBonusDictionary.SortedKeys)
		{
			rankBonusList.Add(CreateJudgeVoteRankBonusDto(rankBonusDictionary.GetJsonDic(bonusKey)));
		}
		dto.RankBonusDtoList = rankBonusList;
		// 順位ランキングURL
		dto.RankBonusDetailUrl = result.GetString(JsonKey.rank_bonus_detail_url, string.Empty);
		// 審査員候補割符獲得URL
		dto.JudgeCardGetInfoUrl = result.GetString(JsonKey.judge_card_get_info_url, string.Empty);

		// 次の順位報酬獲得に必要な票数
		dto.NeedVoteCountForNextBonus = result.GetInt(JsonKey.need_vote_count_to_next_bonus);
		// 次の報酬が獲得できる順位
		dto.NextRankBonus = result.GetInt(JsonKey.next_bonus_rank);
		// 票数集計中フラグ
		dto.VoteRankingCalculating = result.GetBool(JsonKey.vote_ranking_maintenance_flag);

		return dto;
	}

	/// <summary>DictionaryからJudgeVoteEarlyBonusDtoに成形する</summary>
	private JudgeVoteEarlyBonusDto CreateJudgeVoteEarlyBonusDto(VFJsonDictionary earlyBonus)
	{
		// The icon name gets ".png" appended unless it already contains ".png" anywhere, so
		// "bonus_01" becomes "bonus_01.png" and "bonus_01.png" stays as it is. get_bonus_flag is
		// read per entry, so each early bonus carries its own claimed state.
		JudgeVoteEarlyBonusDto dto = new JudgeVoteEarlyBonusDto();
		// 獲得条件コメント
		dto.GetConditionComment = earlyBonus.GetString(JsonKey.bonus_get_condition_comment, string.Empty);
		// 抽選プレゼントファイルコメント
		dto.BonusFileComment = earlyBonus.GetString(JsonKey.bonus_file_comment, string.Empty);
		// 抽選プレゼントアイコンファイル名
		dto.EarlyBonusIcon = new DlTexture(earlyBonus.GetString(JsonKey.icon_image_file_name, string.Empty).Contains(".png") ? earlyBonus.GetString(JsonKey.icon_image_file_name, string.Empty) : earlyBonus.GetString(JsonKey.icon_image_file_name, string.Empty) + ".png");
		// レアリティ
		dto.Rarity = earlyBonus.GetInt(JsonKey.rarity);
		// 獲得済みフラグ
		dto.IsGetEarlyBouns = earlyBonus.GetBool(JsonKey.get_bonus_flag);
		return dto;
	}

	/// <summary>DictionaryからJudgeVoteRankBonusDtoに成形する</summary>
	private JudgeVoteRankBonusDto CreateJudgeVoteRankBonusDto(VFJsonDictionary rankBonus)
	{
		// Inside a rank bonus entry, vote_count is read as a plain integer, unlike the nested
		// dictionary with the same key at the top of the reply. The icon name follows the same
		// ".png" rule as the early bonus helper.
		JudgeVoteRankBonusDto dto = new JudgeVoteRankBonusDto();
		// 企画名
		dto.ApproachName = rankBonus.GetString(JsonKey.plan_name, string.Empty);
		// 企画キー名
		dto.ApproachKeyName = rankBonus.GetString(JsonKey.plan_key_name, string.Empty);
		// 抽選投票数
		dto.VoteCount = rankBonus.GetInt(JsonKey.vote_count);
		// 抽選獲得条件コメント
		dto.GetConditionComment = rankBonus.GetString(JsonKey.bonus_get_condition_comment, string.Empty);
		// 抽選プレゼントファイルコメント
		dto.BonusFileComment = rankBonus.GetString(JsonKey.bonus_file_comment, string.Empty);
		// 抽選プレゼントアイコンファイル名
		dto.RankBonusIcon = new DlTexture(rankBonus.GetString(JsonKey.icon_image_file_name, string.Empty).Contains(".png") ? rankBonus.GetString(JsonKey.icon_image_file_name, string.Empty) : rankBonus.GetString(JsonKey.icon_image_file_name, string.Empty) + ".png");
		// レアリティ
		dto.Rarity = rankBonus.GetInt(JsonKey.rarity);
		return dto;
	}
}

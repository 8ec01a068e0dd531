/*
 * Parses the reply to a judge-vote execution request. The returned JudgeVoteExecuteDto holds only
 * the vote outcome, the fever start flag, the plan id and the vote totals. The early-bonus card
 * file list and the stamp campaign data are not put in the DTO. GetResult writes them to
 * SessionManager.Judge instead, so each parse replaces both session values. Four private helpers
 * each map one nested dictionary to one entry.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>審査員投票実行通信用DAO</summary>
public class JudgeVoteExecuteDao : AbstractVFHttpConnectDicDao<JudgeVoteExecuteDto>
{
	#region Json用キー
	/// <summary>Json用キー</summary>
	private enum JsonKey
	{
		/// <summary>(out)投票結果ステータス(0:成功 1:失敗:アクションポイント不足 2:失敗:投票回数上限 3:失敗:アクションポイント・投票回数上限 4:失敗:アクションポイント・投票回数上限 5:失敗:対象チャレンジキャンペーンが終了 6:失敗:割り付けられている企画が状態異常 7:失敗:投票の際に必要とされる審査員候補割符の不足)</summary>
		vote_status,
		/// <summary>(out)審査員投票フィーバー開始受信フラグ</summary>
		judge_vote_fever_start_flag,
		/// <summary>(out)審査月MSTのpkey</summary>
		m_judge_plan_id,

		/// <summary>{投票結果の情報}(単独票数)</summary>
		this_time_vote_count,
		/// <summary>{投票結果の情報}(総票数)</summary>
		vote_count,
		/// <summary>投票数内の合計数</summary>
		amount,
		/// <summary>企画毎の投票数が入ったディクショナリ</summary>
		plan_by,

		/// <summary>投票数リスト</summary>
		vote_count_list,
		/// <summary>画割符初回特典ファイルリスト</summary>
		early_bonus_chara_file_list,
		/// <summary>サムネイル画像データ</summary>
		thumbnail_image_file_name,
		/// <summary>ファイルナンバー</summary>
		file_number,
		/// <summary>レアリティ</summary>
		rarity,
		/// <summary>獲得条件タイトル</summary>
		get_condition_title,
		/// <summary>獲得条件説明</summary>
		get_condition_caption,

		/// <summary>ゲットしたスタンプ情報</summary>
		get_judge_vote_bonus_stamp_popup,

		/// <summary>(ゲットスタンプ)審査員投票マスタPkey</summary>
		m_judge_vote_bonus_id,
		/// <summary>スタンプボードファイル名</summary>
		stampboard_file_name,
		/// <summary>押印可能一覧情報</summary>
		stamp_list,
		/// <summary>押印可能一覧情報内 スタンプ貼り付けX座標</summary>
		stamp_x,
		/// <summary>押印可能一覧情報内 スタンプ貼り付けY座標</summary>
		stamp_y,
		/// <summary>押印可能一覧情報内 スタンプアイコンファイル名</summary>
		icon_image_file_name,
		/// <summary>押印したスタンプインデックス一覧</summary>
		get_stamp_list,
		/// <summary>スタンプインデックス</summary>
		stamp_index,
		/// <summary>スタンプ文言</summary>
		stamp_caption,
		/// <summary>次に押印するスタンプの番号</summary>
		next_stamp_index,
		/// <summary>次に押印するスタンプの文言</summary>
		next_stamp_caption,
		/// <summary>(ゲットスタンプ)押印したスタンプの期限</summary>
		judge_vote_bonus_limit_date,
	}
	#endregion

	public JudgeVoteExecuteDao(Action<JudgeVoteExecuteDto> callback) : base(callback) { }

	protected override IVFCgi Cgi { get { return WebCgi.JudgeVoteExecute; } }

	protected override JudgeVoteExecuteDto GetResult(VFJsonDictionary result)
	{
		JudgeVoteExecuteDto dto = new JudgeVoteExecuteDto();
		// Casting an int to an enum does no range check, so a status outside StatusCode's defined
		// members is kept as a raw number.
		dto.VoteStatus = (JudgeVoteExecuteDto.StatusCode)result.GetInt(JsonKey.vote_status);
		dto.FeverFlag = result.GetBool(JsonKey.judge_vote_fever_start_flag);
		dto.JudgePlanId = result.GetInt(JsonKey.m_judge_plan_id);

		// As in the list request, amount and plan_by sit under vote_count, while
		// this_time_vote_count is read from the top level of the reply.
		var voteCount = result.GetJsonDic(JsonKey.vote_count);
		dto.Amount = voteCount.GetInt(JsonKey.amount);
		dto.ThisTimeVoteCount = result.GetInt(JsonKey.this_time_vote_count);
		dto.VoteCountList = new List<int>();
		var voteDictionary = voteCount.GetJsonDic(JsonKey.plan_by);
		// Counts are kept by position in sorted key order, the same ordering the list request uses
		// for its VoteCountList.
		foreach (var planKeyName in voteDictionary.SortedKeys)
		{
			dto.VoteCountList.Add(voteDictionary.GetInt(planKeyName));
		}

		// 画割符初回特典ポップアップに表示する画割符リスト
		List<OtokoFileDto> charaFilePopupList = new List<OtokoFileDto>();
		var charaFileDictionary = result.GetJsonDic(JsonKey.early_bonus_chara_file_list);

		// This section is checked for null. When GetJsonDic returns null, the session still
		// receives an empty list instead of keeping the previous one.
		if (charaFileDictionary != null)
		{
			foreach (var charaFileKey in charaFileDictionary.SortedKeys)
			{
				charaFilePopupList.Add(CreateJudgeVoteCharaFileDto(charaFileDictionary.GetJsonDic(charaFileKey)));
			}
		}
		SessionManager.Judge.EarlyBonusCharaFilePopupList = charaFilePopupList;

		// The campaign object is created before the null check, so a reply with no stamp popup
		// section still stores a fresh campaign whose fields are not set here.
		JudgeVoteCampaignDto campaign = new JudgeVoteCampaignDto();
		var stamp = result.GetJsonDic(JsonKey.get_judge_vote_bonus_stamp_popup);
		if (stamp != null)
		{
			campaign.VoteBonusId = stamp.GetInt(JsonKey.m_judge_vote_bonus_id);
			// The board file name gets ".png" appended unless it already contains ".png".
			campaign.GetPopupBackgroundFileName = new DlTexture(stamp.GetString(JsonKey.stampboard_file_name, string.Empty).Contains(".png") ? stamp.GetString(JsonKey.stampboard_file_name, string.Empty) : stamp.GetString(JsonKey.stampboard_file_name, string.Empty) + ".png");
			List<JudgeVoteCampaignStampDto> stampList = new List<JudgeVoteCampaignStampDto>();
			var stampDictionary = stamp.GetJsonDic(JsonKey.stamp_list);
			// stamp_list entries carry a board position and an icon, while get_stamp_list entries
			// carry an index and a caption. Both map to JudgeVoteCampaignStampDto, each filling a
			// different subset of its fields.
			foreach (var key in stampDictionary.SortedKeys)
			{
				stampList.Add(CreateJudgeVoteCampaignStampDto(stampDictionary.GetJsonDic(key)));
			}
			campaign.StampList = stampList;
			List<JudgeVoteCampaignStampDto> getStampList = new List<JudgeVoteCampaignStampDto>();
			var getStampDictionary = stamp.GetJsonDic(JsonKey.get_stamp_list);
			foreach (var key in getStampDictionary.SortedKeys)
			{
				getStampList.Add(CreateJudgeVoteCampaignGetStampDto(getStampDictionary.GetJsonDic(key)));
			}
			campaign.GetStampList = getStampList;
			campaign.NextStampIndex = stamp.GetInt(JsonKey.next_stamp_index);
			campaign.NextStampCaption = stamp.GetString(JsonKey.next_stamp_caption, string.Empty);
			// This date comes from the top-level reply, not from the stamp section, yet it is only
			// assigned when the stamp section is present.
			campaign.JudgeVoteBonusLimitDate = result.GetString(JsonKey.judge_vote_bonus_limit_date, string.Empty);
		}
		SessionManager.Judge.VoteCampaign = campaign;

		return dto;
	}

	/// <summary>DictionaryからOtokoFileDtoに成形する</summary>
	private OtokoFileDto CreateJudgeVoteCharaFileDto(VFJsonDictionary otokoFile)
	{
		// Builds one card file entry for the popup: the thumbnail name follows the ".png" rule,
		// and the condition title and caption strings are wrapped in VFMessage.
		OtokoFileDto dto = new OtokoFileDto();
		// 画割符初回特典リストのサムネイル画像ファイル名
		dto.OtokoFileThumbnail = new DlTexture(otokoFile.GetString(JsonKey.thumbnail_image_file_name, string.Empty).Contains(".png") ? otokoFile.GetString(JsonKey.thumbnail_image_file_name, string.Empty) : otokoFile.GetString(JsonKey.thumbnail_image_file_name, string.Empty) + ".png");
		// 画割符初回特典リストのファイルナンバー
		dto.FileNumber = otokoFile.GetInt(JsonKey.file_number);
		// 画割符初回特典リストのレアリティ
		dto.Rarity = otokoFile.GetInt(JsonKey.rarity);
		// 画割符初回特典リスト内の獲得条件タイトル
		dto.GetConditionTitle = new VFMessage(otokoFile.GetString(JsonKey.get_condition_title, string.Empty));
		// 画割符初回特典リスト内の獲得条件説明
		dto.GetConditionCaption = new VFMessage(otokoFile.GetString(JsonKey.get_condition_caption, string.Empty));
		return dto;
	}

	/// <summary>DictionaryからJudgeVoteCampaignStampDtoに成形する</summary>
	private JudgeVoteCampaignStampDto CreateJudgeVoteCampaignStampDto(VFJsonDictionary stamp)
	{
		JudgeVoteCampaignStampDto dto = new JudgeVoteCampaignStampDto();
		// Coordinates are read as integers and placed in a VFPosition whose third component is 0f;
		// StampIndex and StampCaption are not set here.
		dto.StampPosition = new VFPosition(stamp.GetInt(JsonKey.stamp_x), stamp.GetInt(JsonKey.stamp_y), 0f);
		dto.StampIcon = new DlTexture(stamp.GetString(JsonKey.icon_image_file_name, string.Empty).Contains(".png") ? stamp.GetString(JsonKey.icon_image_file_name, string.Empty) : stamp.GetString(JsonKey.icon_image_file_name, string.Empty) + ".png");
		return dto;
	}

	/// <summary>DictionaryからJudgeVoteCampaignStampDtoに成形する</summary>
	private JudgeVoteCampaignStampDto CreateJudgeVoteCampaignGetStampDto(VFJsonDictionary getStamp)
	{
		// Only StampIndex and StampCaption are filled; position and icon are left unset.
		JudgeVoteCampaignStampDto dto = new JudgeVoteCampaignStampDto();
		dto.StampIndex = getStamp.GetInt(JsonKey.stamp_index);
		dto.StampCaption = getStamp.GetString(JsonKey.stamp_caption, string.Empty);
		return dto;
	}
}

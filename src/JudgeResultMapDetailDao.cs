/*
 * Parses the detail of one past result announcement from the JudgeResultMapDetail CGI into a
 * JudgeResultDetailDto. GetResult reads the forecast status, rank and vote counts, then the
 * optional per-plan comments, then four reward file lists. Each list is built by the same loop
 * over SortedKeys, with CreateOtokoFileDto turning each entry into an OtokoFileDto.
 * CreateVoteCountDto, CreateCommentListDto and CreateCommentDto have the same bodies as in
 * JudgeStatusDao, and both classes fill the same vote and comment DTO types.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 過去の結果発表一覧展開画面
/// </summary>
public class JudgeResultMapDetailDao : AbstractVFHttpConnectDicDao<JudgeResultDetailDto> {
    /// <summary>
    /// Jsonキー
    /// </summary>
    private enum JsonKey {
        /// <summary>
	    /// 男レア缶獲得状態
	    /// </summary>
	    forecast_result,
        /// <summary>
        /// ランキング順位
        /// </summary>
        vote_rank,
        /// <summary>
        /// 投票数
        /// </summary>
        vote_count,
        /// <summary>
        /// 総得票数
        /// </summary>
        amount,
        /// <summary>
        /// 開催プラン別投票数  
        /// </summary>
        plan_by,
        /// <summary>
        /// 只
        /// </summary>
        a,
        /// <summary>
        /// 喘
        /// </summary>
        b,
        /// <summary>
        /// 碑
        /// </summary>
        c,
        /// <summary>
        /// 堕
        /// </summary>
        d,
        /// <summary>
        /// 一括報酬配布男レア缶リストリスト
        /// </summary>
        early_clear_reward_file_list,
        /// <summary>
        /// レアリティ
        /// </summary>
        rarity,
        /// <summary>
        /// 男レア缶番号
        /// </summary>
        file_number,
        /// <summary>
        /// 獲得条件タイトル文言（動的
        /// </summary>
        get_condition_title,
        /// <summary>
        /// 獲得条件文言（動的
        /// </summary>
        get_condition_caption,
        /// <summary>
        /// 男レア缶獲得フラグ
        /// </summary>
        get_flag, 
        /// <summary>
        /// サムネイル男レア缶画像ファイル名
        /// </summary>
        thumbnail_file_name,
        /// <summary>
        /// 男レア缶画像ファイル名
        /// </summary>
        otoko_file_name,
        /// <summary>
        /// 属性タイトルバー文言
        /// </summary>
        file_title,
        /// <summary>
        /// 属性ポップアップ背景ファイル名
        /// </summary>
        popup_base_file_name,
        /// <summary>
        /// 男レア缶静止画画像ファイル名
        /// </summary>
        still_file_name,
        /// <summary>
        /// ダウンロード用男レア缶静止画画像ファイル名
        /// </summary>
        download_still_file_name,
        /// <summary>
        /// キャラコメント文言
        /// </summary>
        character_comment,
        /// <summary>
        /// キャラコメント背景
        /// </summary>
        character_comment_frame_file_name,
        /// <summary>
        /// キャラコメント枠
        /// </summary>
        character_comment_label_file_name,
        /// <summary>
        /// ヒロインコメント文言
        /// </summary>
        heroine_comment,
        /// <summary>
        /// ヒロインコメント背景ファイル名
        /// </summary>
        heroine_file_name,
        /// <summary>
        /// 思い出STORYID
        /// </summary>
        remember_story_id,
        /// <summary>
        /// キャラクター音声ファイル名
        /// </summary>
        voice_file_name,
        /// <summary>
        /// 男アレ缶ID
        /// </summary>
        otoko_file_id,
        /// <summary>
        /// 男アレ缶更新日
        /// </summary>
        last_update,
        /// <summary>
        /// キャラ名
        /// </summary>
        character_comment_name_text,
        /// <summary>
	    /// 投票報酬男レア缶リストリスト
	    /// </summary>
	    vote_reward_file_list,
        /// <summary>
	    /// 予想的中報酬男レア缶リストリスト
	    /// </summary>
	    forecast_reward_file_list,
        /// <summary>
	    /// 順位報酬男レア缶リストリスト
	    /// </summary>
	    ranking_reward_file_list,
        /// <summary>
        /// コメント情報
        /// </summary>
        comment,
        /// <summary>
        /// コメント本文
        /// </summary>
        body,
        /// <summary>
        /// コメントタイプ
        /// </summary>
        comment_type,
        /// <summary>
        /// 主年齢
        /// </summary>
        age,
        /// <summary>
        /// 職業タグ
        /// </summary>
        job,
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback"></param>
    public JudgeResultMapDetailDao(System.Action<JudgeResultDetailDto> callback)
        : base(callback) {
    }

    protected override IVFCgi Cgi {
        get { return WebCgi.JudgeResultMapDetail; }
    }

    /// <summary>
    /// 結果取得
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    protected override JudgeResultDetailDto GetResult(VFJsonDictionary result) {
        JudgeResultDetailDto detailDto = new JudgeResultDetailDto();
        // A response without forecast_result is treated as ForecastStatus.NotForecast. When the
        // key is present, its integer is cast straight to ForecastStatus.
        if (result.ContainsKey(JsonKey.forecast_result)) {
            detailDto.ForecastResult = (ForecastStatus)result.GetInt(JsonKey.forecast_result);
        } else {
            detailDto.ForecastResult = ForecastStatus.NotForecast;
        }
        // vote_rank and vote_count are read unconditionally. comment is read only when its key
        // exists, which leaves CommentList unset otherwise.
        detailDto.Rank = result.GetInt(JsonKey.vote_rank);
        detailDto.VoteCount = CreateVoteCountDto(result.GetJsonDic(JsonKey.vote_count));
        if (result.ContainsKey(JsonKey.comment)) {
            detailDto.CommentList = CreateCommentListDto(result.GetJsonDic(JsonKey.comment));
        }

        // Each reward list is assigned to the DTO only when its JSON object exists. A missing
        // object leaves the property unset rather than set to an empty list, while an existing but
        // empty object gives an empty list.
        IList<OtokoFileDto> fileList = new List<OtokoFileDto>();
        VFJsonDictionary voteFileListJson = result.GetJsonDic(JsonKey.vote_reward_file_list);
        if (voteFileListJson != null) {
            // Entries are added in SortedKeys order, and any key for which GetJsonDic returns null
            // is skipped, so the list can be shorter than the key count.
            foreach (string fileKey in voteFileListJson.SortedKeys) {
                VFJsonDictionary otokoFileJson = voteFileListJson.GetJsonDic(fileKey);
                if (otokoFileJson == null) {
                    continue;
                }
                fileList.Add(CreateOtokoFileDto(otokoFileJson));
            }
            detailDto.VoteBonusFileList = fileList;
        }
        IList<OtokoFileDto> clearBonusList = new List<OtokoFileDto>();
        // Same loop as the vote list, feeding EarlyClearBonusFileList from
        // early_clear_reward_file_list.
        VFJsonDictionary clearBonusFileListJson = result.GetJsonDic(JsonKey.early_clear_reward_file_list);
        if (clearBonusFileListJson != null) {
            foreach (string fileKey in clearBonusFileListJson.SortedKeys) {
                VFJsonDictionary otokoFileJson = clearBonusFileListJson.GetJsonDic(fileKey);
                if (otokoFileJson == null) {
                    continue;
                }
                clearBonusList.Add(CreateOtokoFileDto(otokoFileJson));
            }
            detailDto.EarlyClearBonusFileList = clearBonusList;
        }
        IList<OtokoFileDto> predictBonusList = new List<OtokoFileDto>();
        // Same loop again, feeding ForecastBonusFileList.
        VFJsonDictionary predictBonusFileListJson = result.GetJsonDic(JsonKey.forecast_reward_file_list);
        if (predictBonusFileListJson != null) {
            foreach (string fileKey in predictBonusFileListJson.SortedKeys) {
                VFJsonDictionary otokoFileJson = predictBonusFileListJson.GetJsonDic(fileKey);
                if (otokoFileJson == null) {
                    continue;
                }
                predictBonusList.Add(CreateOtokoFileDto(otokoFileJson));
            }
            detailDto.ForecastBonusFileList = predictBonusList;
        }
        IList<OtokoFileDto> rankingBonusList = new List<OtokoFileDto>();
        // Same loop, feeding RankingBonusFileList. The four lists are handled independently, so
        // any subset of them may end up set.
        VFJsonDictionary rankingBonusFileListJson = result.GetJsonDic(JsonKey.ranking_reward_file_list);
        if (rankingBonusFileListJson != null) {
            foreach (string fileKey in rankingBonusFileListJson.SortedKeys) {
                VFJsonDictionary otokoFileJson = rankingBonusFileListJson.GetJsonDic(fileKey);
                if (otokoFileJson == null) {
                    continue;
                }
                rankingBonusList.Add(CreateOtokoFileDto(otokoFileJson));
            }
            detailDto.RankingBonusFileList = rankingBonusList;
        }
        // The DTO is returned even when every list and the comments are missing, so consumers must
        // allow for those properties being unset.
        return detailDto;
    }

    /// <summary>
    /// 投票数情報作成
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    private JudgeStatusVoteCountDto CreateVoteCountDto(VFJsonDictionary json) {
        JudgeStatusVoteCountDto voteCountDto = new JudgeStatusVoteCountDto();
        // amount is copied as the total exactly as sent; it is not summed from the four per-plan
        // counts in plan_by. Keys a to d go in order to VoteCountA to VoteCountD.
        voteCountDto.VoteCountAmount = json.GetInt(JsonKey.amount);
        VFJsonDictionary planBy = json.GetJsonDic(JsonKey.plan_by);
        voteCountDto.VoteCountA = planBy.GetInt(JsonKey.a);
        voteCountDto.VoteCountB = planBy.GetInt(JsonKey.b);
        voteCountDto.VoteCountC = planBy.GetInt(JsonKey.c);
        voteCountDto.VoteCountD = planBy.GetInt(JsonKey.d);
        return voteCountDto;
    }

    /// <summary>
    /// コメントリスト作成
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    private JudgeStatusCommentListDto CreateCommentListDto(VFJsonDictionary json) {
        JudgeStatusCommentListDto dto = new JudgeStatusCommentListDto();
        // Only the comments whose keys exist are built, and missing ones leave their slot unset. A
        // comment object with only a and c sets just CommentA and CommentC.
        if (json.ContainsKey(JsonKey.a)) {
            dto.CommentA = CreateCommentDto(json.GetJsonDic(JsonKey.a));
        }
        if (json.ContainsKey(JsonKey.b)) {
            dto.CommentB = CreateCommentDto(json.GetJsonDic(JsonKey.b));
        }
        if (json.ContainsKey(JsonKey.c)) {
            dto.CommentC = CreateCommentDto(json.GetJsonDic(JsonKey.c));
        }
        if (json.ContainsKey(JsonKey.d)) {
            dto.CommentD = CreateCommentDto(json.GetJsonDic(JsonKey.d));
        }
        return dto;
    }

    /// <summary>
    /// コメント情報作成
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    private JudgeStatusCommentDto CreateCommentDto(VFJsonDictionary json) {
        JudgeStatusCommentDto dto = new JudgeStatusCommentDto();
        // comment_type is cast to CommentType. Only Bad selects the bad-comment background; every
        // other value, including numbers outside the enum, gets the good one.
        dto.Type = (CommentType)(json.GetInt(JsonKey.comment_type));
        // ネガティブコメント
        if (dto.Type == CommentType.Bad) {
            // Both backgrounds come from JudgeCommentAtlas, so this branch only selects which
            // atlas entry the view uses.
            dto.Background = JudgeCommentAtlas.BadComment;
        }
        // ポジティブコメント
        else {
            dto.Background = JudgeCommentAtlas.GoodComment;
        }
        // The body text is wrapped in VFMessage for display, while age and job are copied as sent.
        dto.Body = new VFMessage(json.GetString(JsonKey.body));
        dto.Age = json.GetInt(JsonKey.age);
        dto.Job = json.GetString(JsonKey.job);
        return dto;
    }

    /// <summary>
    /// 男レア缶情報作成
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    private OtokoFileDto CreateOtokoFileDto(VFJsonDictionary json) {
        OtokoFileDto otokoFileDto = new OtokoFileDto();
        if (json.GetBool(JsonKey.get_flag)) {
            // OtokoFileId and LastUpdate are read only for gained entries, so an entry not gained
            // keeps the DTO's default for both.
            otokoFileDto.OtokoFileId = json.GetInt(JsonKey.otoko_file_id);
            string thumbnail = json.GetString(JsonKey.thumbnail_file_name);
            // A null or empty thumbnail name leaves OtokoFileThumbnail unset instead of creating a
            // DlTexture.
            if (!string.IsNullOrEmpty(thumbnail)) {
                otokoFileDto.OtokoFileThumbnail = new DlTexture(thumbnail);
            }
            otokoFileDto.OtokoFileImageName = json.GetString(JsonKey.otoko_file_name);
            otokoFileDto.Rarity = json.GetInt(JsonKey.rarity);
            // Display texts are wrapped in VFMessage, while file names stay plain strings. The
            // exceptions are the thumbnail and popup base, which become DlTexture instances.
            otokoFileDto.FileTitle = new VFMessage(json.GetString(JsonKey.file_title));
            otokoFileDto.FileNumber = json.GetInt(JsonKey.file_number);
            otokoFileDto.StillFileName = json.GetString(JsonKey.still_file_name);
            otokoFileDto.CharacterComment = new VFMessage(json.GetString(JsonKey.character_comment));
            otokoFileDto.GetConditionTitle = new VFMessage(json.GetString(JsonKey.get_condition_title));
            otokoFileDto.GetConditionCaption = new VFMessage(json.GetString(JsonKey.get_condition_caption));
            otokoFileDto.HeroineComment = new VFMessage(json.GetString(JsonKey.heroine_comment));
            otokoFileDto.HeroineCommentTextureName = json.GetString(JsonKey.heroine_file_name);
            otokoFileDto.StoryId = json.GetInt(JsonKey.remember_story_id);
            otokoFileDto.VoiceFileName = json.GetString(JsonKey.voice_file_name);
            otokoFileDto.CharacterCommentImageName = json.GetString(JsonKey.character_comment_frame_file_name);
            // IsGained is assigned only in this branch, from the same flag that chose it. For
            // entries not gained it keeps the DTO's own default.
            otokoFileDto.IsGained = json.GetBool(JsonKey.get_flag);
            otokoFileDto.LastUpdate = json.GetLong(JsonKey.last_update);
            otokoFileDto.PopupBase = new DlTexture(json.GetString(JsonKey.popup_base_file_name));
            otokoFileDto.CharacterCommentNameText = new VFMessage(json.GetString(JsonKey.character_comment_name_text));
        } else {
            // For an entry not gained, only number, rarity and the condition title and caption are
            // kept from the response, so the view can still show how to obtain it.
            otokoFileDto.FileNumber = json.GetInt(JsonKey.file_number);
            otokoFileDto.Rarity = json.GetInt(JsonKey.rarity);
            // Entries not gained always get this fixed question icon, whatever thumbnail name the
            // response carries.
            otokoFileDto.OtokoFileThumbnail = new DlTexture("object_event_icon_otokofile_question.png");
            otokoFileDto.GetConditionTitle = new VFMessage(json.GetString(JsonKey.get_condition_title));
            otokoFileDto.GetConditionCaption = new VFMessage(json.GetString(JsonKey.get_condition_caption));
        }
        return otokoFileDto;
    }
}

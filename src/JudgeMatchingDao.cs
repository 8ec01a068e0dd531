/*
 * Turns the matching result reply into a MatchingDto for the ranking screen. It holds the user's
 * rank, votes and grade, the update and announce texts, the best-match chara, and three lists
 * built from JSON arrays by GetBorderList, GetCharaList and GetUserRankList. Every list helper
 * returns null for a missing or empty array, so each list on the DTO may be null on its own. The
 * display border and chara IDs are read last, from top-level keys.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// マッチング審査結果DAO
/// </summary>
public class JudgeMatchingDao : AbstractVFHttpConnectDicDao<MatchingDto>
{
    public JudgeMatchingDao(Action<MatchingDto> callback)
        : base(callback) { }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.JudgeMatching; }
    }

    /// <summary>
    /// Both indicator overrides return true here, while JudgeMyPageDao shows the indicator but
    /// returns false for hiding it.
    /// </summary>
    protected override bool IsShowIndicator
    {
        get { return true; }
    }

    protected override bool IsHideIndicator
    {
        get { return true; }
    }

    /// <summary>
    /// マッチングデータオブジェクト
    /// </summary>
    /// <param name="result"></param>
    protected override MatchingDto GetResult(VFJsonDictionary result)
    {
        // 結果が無い
        if (result == null || result.Count == 0)
        {
            return null;
        }

        // マッチングデータオブジェクト
        MatchingDto matchingDto = new MatchingDto();
        // Only rank and grade pass explicit defaults; the other top-level reads rely on the
        // getters' own fallback.
        matchingDto.Rank = result.GetInt(JsonKey.rank, 0);
        matchingDto.VoteCount = result.GetInt(JsonKey.vote_count);
        matchingDto.Grade = new VFMessage(result.GetString(JsonKey.grade, string.Empty));
        // The update time is prefixed with a label and a newline, so the text spans two lines.
        matchingDto.UpdateDate = new VFMessage("ランキング更新時間\n" + result.GetString(JsonKey.ranking_update_date));
        matchingDto.AnnounceDate = new VFMessage(result.GetString(JsonKey.announce_date));
        matchingDto.IsCalculating = result.GetBool(JsonKey.calculating_flag);
        matchingDto.BestMatchCharaId = result.GetInt(JsonKey.matching_chara_id);
        // 期間リストここから
        VFJsonArray border = result.GetJsonArray(JsonKey.border_list);
        matchingDto.BorderList = this.GetBorderList(border);
        // キャラリストここから
        VFJsonArray charaList = result.GetJsonArray(JsonKey.chara_list);
        matchingDto.CharaList = this.GetCharaList(charaList);
        // ユーザーランキングリストここから
        VFJsonArray rankList = result.GetJsonArray(JsonKey.rank_list);
        matchingDto.UserRankList = this.GetUserRankList(rankList);
        // 注目キャラ、注目期間
        matchingDto.DisplayBorderId = result.GetInt(JsonKey.display_target_range_type);
        matchingDto.DisplayCharaId = result.GetInt(JsonKey.display_chara_id);

        return matchingDto;
    }

    /// <summary>
    /// DTO： 期間セレクタ件
    /// </summary>
    /// <param name="result"></param>
    private IList<MatchingBorderDto> GetBorderList(VFJsonArray result)
    {
        if (result == null || result.Count == 0)
        {
            return null;
        }

        IList<MatchingBorderDto> borderList = new List<MatchingBorderDto>();
        // sortNumber rises by one for each element and no element is skipped, so SortNumber always
        // equals the array index: the first border gets 0, the third gets 2.
        int sortNumber = 0;
        for (int i = 0; i < result.Count; i++)
        {
            MatchingBorderDto border = new MatchingBorderDto();
            VFJsonDictionary data = result.GetJsonDic(i);

            border.BorderId = data.GetInt(JsonKey.target_range_type); //期間ID
            border.BorderBody = new VFMessage(data.GetString(JsonKey.display_text)); //期間名称
            border.SortNumber = sortNumber;
            // The integer is cast straight to BorderPositionType. C# keeps a value that has no
            // named member as it is.
            border.ScrollPosition = (BorderPositionType)data.GetInt(JsonKey.scroll_view_position_type); //スクロールポジション
            border.IsSelectable = data.GetBool(JsonKey.selectable_flag);    // 期間ごとの選択可能フラグ
            borderList.Add(border);
            sortNumber++;
        }

        return borderList;
    }

    /// <summary> 
    /// DTO： ヒロインセレクタ件
    /// </summary>
    /// <param name="result"></param>
    private IList<MatchingCharaDto> GetCharaList(VFJsonArray result)
    {
        if (result == null || result.Count == 0)
        {
            return null;
        }

        IList<MatchingCharaDto> charaList = new List<MatchingCharaDto>();
        int sortNumber = 0;

        for (int i = 0; i < result.Count; i++)
        {
            MatchingCharaDto chara = new MatchingCharaDto();
            VFJsonDictionary data = result.GetJsonDic(i);
            chara.CharaId = data.GetInt(JsonKey.chara_id);
            chara.CharaName = new VFMessage(data.GetString(JsonKey.display_text));
            // The nameplate texture is built from the image file name as given, with no .png
            // added, unlike the forecast thumbnail.
            chara.CharaNameplate = new DlTexture(data.GetString(JsonKey.nameplate_image_file_name));
            chara.SortNumber = sortNumber;// プラン並び順
            chara.IsSelectable = data.GetBool(JsonKey.selectable_flag); // キャラごとの選択可能フラグ
            charaList.Add(chara);
            sortNumber++;
        }

        return charaList;
    }

    /// <summary>
    /// DTO： ユーザーランキングリスト
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    private IList<LoveRankingUserDto> GetUserRankList(VFJsonArray result)
    {
        if (result == null || result.Count == 0)
        {
            return null;
        }

        IList<LoveRankingUserDto> userRankList = new List<LoveRankingUserDto>();

        for (int i = 0; i < result.Count; i++)
        {
            LoveRankingUserDto user = new LoveRankingUserDto();
            VFJsonDictionary data = result.GetJsonDic(i);
            user.Rank = data.GetInt(JsonKey.rank, 0);
            // The honorific さん is appended to every user name.
            user.UserName = new VFMessage(data.GetString(JsonKey.name, string.Empty) + "さん");
            user.VoteCount = data.GetInt(JsonKey.vote_count, 0);
            user.IsMyRank = data.GetBool(JsonKey.myrank_flag, false);

            // An absent or empty image name falls back to the shared default my-file texture
            // instead of a download.
            if (!string.IsNullOrEmpty(data.GetString(JsonKey.my_file_image_name, string.Empty)))
            {
                user.MyFile = new DlTexture(data.GetString(JsonKey.my_file_image_name, string.Empty));
            }
            else
            {
                user.MyFile = VoteRankingTexture.MyFileDefault;
            }

            // Grade is set only when non-empty; otherwise it stays at the DTO default.
            if (!string.IsNullOrEmpty(data.GetString(JsonKey.grade, string.Empty)))
            {
                user.Grade = new VFMessage(data.GetString(JsonKey.grade));
            }

            userRankList.Add(user);
        }

        return userRankList;
    }

    private enum JsonKey
    {
        rank,
        vote_count,
        grade,
        ranking_update_date,
        //注目対象データ
        display_target_range_type,
        display_chara_id,
        calculating_flag, //更新中フラグ
        announce_date, //結果発表日
        //期間selectリストデータ,
        border_list,
        target_range_type, //期間ID
        display_text, //期間名称
        scroll_view_position_type, //スクロールポジション
        selectable_flag, //選択可能フラグ
        //ランキングリストデータ
        rank_list,
        /// <summary>
        /// matching_chara_id is read at the top level for BestMatchCharaId, not from rank_list
        /// entries.
        /// </summary>
        matching_chara_id,
        name,
        myrank_flag, //自分の順位フラグ
        my_file_image_name,
        //キャラselectデータリスト
        chara_list,
        chara_id, //キャラID
        nameplate_image_file_name, //キャラ名称
    }
}

/*
 * Builds the data for the result-announcement effect from the JudgeResultEffect CGI response.
 * GetResult always fills the character ranking. Only when a non-empty forecast object is present
 * does it add the forecast outcome, the user's forecast list, the actual result list, and the
 * reward thumbnail and rarity. Three private helpers turn single JSON entries into DTOs. They
 * attach DlTexture instances whose file names either come from the response or are built from a
 * character ID.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 結果発表一覧演出情報取得クラス
/// </summary>
public class JudgeResultEffectDao : AbstractVFHttpConnectDicDao<JudgeResultEffectDto> {
	/// <summary>
	/// Jsonキー
	/// </summary>
	private enum JsonKey {
        /// <summary>
        /// キャラクターランキングリスト
        /// </summary>
        chara_ranking,
        /// <summary>
        /// キャラクターID
        /// </summary>
        chara_id,
        /// <summary>
        /// 投票数
        /// </summary>
        vote_count,
        /// <summary>
        /// キャラクコメント
        /// </summary>
        chara_comment,
        /// <summary>
        /// 結果報告発表一覧名画像（演出）
        /// </summary>
        result_image_file_name,
        /// <summary>
        /// 開催プラン名画像（演出）
        /// </summary>
        plan_plate_image_file_name,
        /// <summary>
        /// 順位
        /// </summary>
        rank,
        /// <summary>
        /// 開催プラン
        /// </summary>
        plan_type,
        /// <summary>
        /// 予想
        /// </summary>
        forecast,
        /// <summary>
        /// ユーザ予想リスト
        /// </summary>
        user_forecast,
        /// <summary>
        /// キャラクターID（予想）
        /// </summary>
        forecast_m_chara_id,
        /// <summary>
        /// 結果発表リスト
        /// </summary>
        chara_result,
        /// <summary>
        /// キャラクターID（結果）
        /// </summary>
        m_chara_id,
        /// <summary>
        /// 順序
        /// </summary>
        sort_number,
        /// <summary>
        /// 予想結果
        /// </summary>
        forecast_result,
        /// <summary>
        /// 報酬となる男レア缶のサムネイル画像ファイル名
        /// </summary>
        forecast_perfect_chara_file_thumbnail_image_filename,
        /// <summary>
        /// 報酬となる男レア缶のレアリティ
        /// </summary>
        forecast_perfect_chara_file_rarity,
	}

    /// <summary>
    /// コンストラクタ
    /// </summary>
	/// <param name="callback"></param>
    public JudgeResultEffectDao(System.Action<JudgeResultEffectDto> callback) : base(callback) { }

    protected override IVFCgi Cgi {
        get { return WebCgi.JudgeResultEffect; }
    }

    /// <summary>
    /// 結果取得
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    protected override JudgeResultEffectDto GetResult(VFJsonDictionary result) {
        JudgeResultEffectDto resultEffectDto = new JudgeResultEffectDto();

        // キャラクタランキング情報取得
        VFJsonArray charaRankingJsonArray = result.GetJsonArray(JsonKey.chara_ranking);
        resultEffectDto.CharaRanking = new List<JudgeResultCharaRankingDto>();
        // The ranking keeps the array order of chara_ranking, and each element becomes one DTO
        // through CreateRankingDto.
        for (int i = 0; i < charaRankingJsonArray.Count; i++ ) {
            resultEffectDto.CharaRanking.Add(CreateRankingDto(charaRankingJsonArray.GetJsonDic(i)));
        }

        // 予想情報取得
        VFJsonDictionary forecastJson = result.GetJsonDic(JsonKey.forecast);
        // With no forecast, or an empty one, the DTO is returned with only CharaRanking set.
        // IsForecastSuccess, UserForecast, ResultRanking and the reward fields are then left as
        // the DTO's constructor leaves them.
        if (forecastJson == null || forecastJson.Count == 0) {
            return resultEffectDto;
        }
        // 予想結果取得
        resultEffectDto.IsForecastSuccess = forecastJson.GetBool(JsonKey.forecast_result);

        // ユーザ予想リスト
        List<JudgeResultForecastDto> userForecastList = new List<JudgeResultForecastDto>();
        VFJsonDictionary userForecastJson = forecastJson.GetJsonDic(JsonKey.user_forecast);
        foreach (string key in userForecastJson.SortedKeys) {
            userForecastList.Add(CreateUserForecastDto(userForecastJson.GetJsonDic(key)));
        }
        // Entries were read in SortedKeys order and are reversed here, so the list ends up in the
        // opposite order. For keys ordered 1, 2, 3, the list holds the entries of 3, 2, 1.
        userForecastList.Reverse();
        resultEffectDto.UserForecast = userForecastList;

        // 予想結果リスト
        List<JudgeResultForecastDto> resulRankingList = new List<JudgeResultForecastDto>();
        VFJsonDictionary resulRankingJson = forecastJson.GetJsonDic(JsonKey.chara_result);
        foreach (string key in resulRankingJson.SortedKeys) {
            resulRankingList.Add(CreateForecastDto(resulRankingJson.GetJsonDic(key)));
        }
        // This is the same sorted-then-reversed order as the user forecast list, so entries with
        // matching keys sit at the same index in both lists.
        resulRankingList.Reverse();
        resultEffectDto.ResultRanking = resulRankingList;

        // 公開する男レア缶情報。予想に成功した時は表示します
        if (resultEffectDto.IsForecastSuccess) {
            resultEffectDto.RewardThumbnail = new DlTexture(forecastJson.GetString(JsonKey.forecast_perfect_chara_file_thumbnail_image_filename));
        } else {
            // A failed forecast ignores any thumbnail name in the response and always uses this
            // fixed texture name.
            resultEffectDto.RewardThumbnail = new DlTexture("icon_unacquired_otokofile_rarity_2.png");
        }
        // The rarity is read in both branches, so it is set even when the thumbnail is the fixed
        // one.
        resultEffectDto.RewardRarity = forecastJson.GetInt(JsonKey.forecast_perfect_chara_file_rarity);

        return resultEffectDto;
    }

    /// <summary>
    /// JsonよりJudgeResultCharaRankingDtoを作成
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    private JudgeResultCharaRankingDto CreateRankingDto(VFJsonDictionary json) {
        JudgeResultCharaRankingDto rankingDto = new JudgeResultCharaRankingDto();

        // Each field comes from one key of the ranking entry. plan_type is cast straight to
        // PlanType, so its numbers must match that enum's values.
        rankingDto.Rank = json.GetInt(JsonKey.rank);
        rankingDto.CharaId = json.GetInt(JsonKey.chara_id);
        rankingDto.VoteCount = json.GetInt(JsonKey.vote_count);
        rankingDto.Plan = (PlanType)json.GetInt(JsonKey.plan_type);
        rankingDto.CharaComment = json.GetString(JsonKey.chara_comment);

        rankingDto.ApproachTitle = new DlTexture(json.GetString(JsonKey.result_image_file_name));
        rankingDto.PlanPlateImage = new DlTexture(json.GetString(JsonKey.plan_plate_image_file_name));
        // The bust-up and name images are not sent by the server; they are built from the
        // character ID. For CharaId 12 the first becomes object_chara_bustup_large_12.png.
        rankingDto.CharaImage = new DlTexture("object_chara_bustup_large_" + rankingDto.CharaId + ".png");
        rankingDto.CharaNameImage = new DlTexture("object_judge_result_chara_name_" + rankingDto.CharaId + ".png");
        return rankingDto;
    }

    /// <summary>
    /// JsonよりJudgeResultForecastDtoを作成
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    private JudgeResultForecastDto CreateForecastDto(VFJsonDictionary json) {
        JudgeResultForecastDto rankingDto = new JudgeResultForecastDto();
        // Reads the character ID from m_chara_id, the key used in chara_result entries, and takes
        // Plan from sort_number cast to PlanType.
        rankingDto.CharaId = json.GetInt(JsonKey.m_chara_id);
        rankingDto.Plan = (PlanType)json.GetInt(JsonKey.sort_number);
        // The name image file is derived from the ID, so 7 gives object_chara_name_straight_7.png.
        rankingDto.NameImage = new DlTexture("object_chara_name_straight_" + rankingDto.CharaId + ".png");
        return rankingDto;
    }

    /// <summary>
    /// JsonよりCreateUserForecastDtoを作成
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    private JudgeResultForecastDto CreateUserForecastDto(VFJsonDictionary json) {
        JudgeResultForecastDto rankingDto = new JudgeResultForecastDto();
        // Differs from CreateForecastDto only in reading the character ID from
        // forecast_m_chara_id, the key used in user_forecast entries.
        rankingDto.CharaId = json.GetInt(JsonKey.forecast_m_chara_id);
        rankingDto.Plan = (PlanType)json.GetInt(JsonKey.sort_number);
        rankingDto.NameImage = new DlTexture("object_chara_name_straight_" + rankingDto.CharaId + ".png");
        return rankingDto;
    }
}

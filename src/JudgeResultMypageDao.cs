/*
 * Fetches the result data for the my page from the JudgeResultMypage CGI. It returns a banner
 * texture chosen by the matching character ID and the next announcement start time as display
 * text.
 */
using LANNEZO.Core;

public class JudgeResultMypageDao : AbstractVFHttpConnectDicDao<JudgeResultMypageDto> {
    /// <summary>
    /// Jsonキー
    /// </summary>
    private enum JsonKey {
        /// <summary>
        /// 結果マイページ一致キャラクターID
        /// </summary>
        matching_chara_id,
        /// <summary>
        /// 次回結果発表予定日時
        /// </summary>
        next_judge_start_date,
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback"></param>
    public JudgeResultMypageDao(System.Action<JudgeResultMypageDto> callback) : base(callback) { }

    protected override IVFCgi Cgi {
        get { return WebCgi.JudgeResultMypage; }
    }

    protected override JudgeResultMypageDto GetResult(VFJsonDictionary result) {
        JudgeResultMypageDto dto = new JudgeResultMypageDto();
        dto.MatchingCharaImage = new DlTexture("object_judge_result_mypage_banner_" + result.GetInt(JsonKey.matching_chara_id) + ".png");
        System.DateTime dateTime = System.DateTime.MinValue;
        // If the string is missing or cannot be parsed, TryParse leaves dateTime at
        // DateTime.MinValue. That value formats as 1月1日 0:00～ instead of causing an error.
        System.DateTime.TryParse(result.GetString(JsonKey.next_judge_start_date), out dateTime);
        dto.NextJudgeStartDate = new VFMessage(dateTime.ToString("M月d日 H:mm～"));
        return dto;
    }
}

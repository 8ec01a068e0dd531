/*
 * Fetches the list of past result announcements from the JudgeResultMap CGI. Each entry of
 * judge_list becomes a PastJudgeDto holding its ID and icon texture.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 過去の結果発表一覧展開画面
/// </summary>
public class JudgeResultMapDao: AbstractVFHttpConnectDicDao<IList<PastJudgeDto>> {
    /// <summary>
    /// Jsonキー
    /// </summary>
    private enum JsonKey {
        /// <summary>
	    /// 結果発表リストリスト
	    /// </summary>
	    judge_list,
        /// <summary>
        /// 結果発表一覧ID
        /// </summary>
        m_judge_id,
        /// <summary>
        /// 結果発表一覧アイコン画像ファイル名
        /// </summary>
        icon_image_file_name,
	}

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback"></param>
    public JudgeResultMapDao(System.Action<IList<PastJudgeDto>> callback) : base(callback) { }

    protected override IVFCgi Cgi {
        get { return WebCgi.JudgeResultMap; }
    }

    /// <summary>
    /// 結果取得
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    protected override IList<PastJudgeDto> GetResult(VFJsonDictionary result) {
        VFJsonDictionary json = result.GetJsonDic(JsonKey.judge_list);
        // A missing or empty judge_list yields null rather than an empty list, so the callback
        // must handle null.
        if (json == null || json.Count == 0) {
            return null;
        }
        IList<PastJudgeDto> dto = new List<PastJudgeDto>();
        // The list follows SortedKeys order of the judge_list keys.
        foreach (string judgeId in json.SortedKeys) {
            VFJsonDictionary judgeInfo = json.GetJsonDic(judgeId);
            PastJudgeDto pastJudge = new PastJudgeDto();
            // JudgeId is read from the entry's own m_judge_id value, not parsed from the key it
            // sits under.
            pastJudge.JudgeId = judgeInfo.GetInt(JsonKey.m_judge_id);
            pastJudge.JudgeIcon = new DlTexture(judgeInfo.GetString(JsonKey.icon_image_file_name));
            dto.Add(pastJudge);
        }
        return dto;
    }
}

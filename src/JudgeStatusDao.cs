/*
 * Fetches the status of the running result announcement from the JudgeStatus CGI and builds a
 * JudgeStatusDto. GetResult fills the logo texture, owned card count and vote counts from every
 * response. It adds forecast and comment data only when their keys exist. Helpers turn the nested
 * objects into DTOs, and CreateVoteCountDto, CreateCommentListDto and CreateCommentDto have the
 * same bodies as in JudgeResultMapDetailDao.
 */
using LANNEZO.Core;

/// <summary>
/// 開催中の結果発表一覧ステータス
/// </summary>
public class JudgeStatusDao : AbstractVFHttpConnectDicDao<JudgeStatusDto> {
    /// <summary>
    /// Jsonキー
    /// </summary>
    private enum JsonKey {
        /// <summary>
        /// 結果発表一覧ID
        /// </summary>
        m_judge_id,
        /// <summary>
        /// 保持要素数
        /// </summary>
        judge_card_count,
        /// <summary>
        /// 投票数情報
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
        /// 予想情報
        /// </summary>
        forecast,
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
    public JudgeStatusDao(System.Action<JudgeStatusDto> callback) : base(callback) { }

    protected override IVFCgi Cgi {
        get { return WebCgi.JudgeStatus; }
    }

    protected override JudgeStatusDto GetResult(VFJsonDictionary result) {
        JudgeStatusDto statusDto = new JudgeStatusDto();

        // The logo is not sent as a file name but built from the judge ID, so ID 5 gives
        // bar_judge_status_result_detail_common_5.png.
        statusDto.LogoImage = new DlTexture("bar_judge_status_result_detail_common_" +
                                    result.GetInt(JsonKey.m_judge_id) + ".png");
        statusDto.OwnCardCount = result.GetInt(JsonKey.judge_card_count);
        statusDto.VoteCountInfo = CreateVoteCountDto(result.GetJsonDic(JsonKey.vote_count));
        // ForecastInfo and CommentInfo are set only when their keys exist. Otherwise they keep
        // whatever the DTO starts with.
        if (result.ContainsKey(JsonKey.forecast)) {
            statusDto.ForecastInfo = CreateForecastDto(result.GetJsonDic(JsonKey.forecast));
        }
        if (result.ContainsKey(JsonKey.comment)) {
            statusDto.CommentInfo = CreateCommentListDto(result.GetJsonDic(JsonKey.comment));
        }
        return statusDto;
    }

    /// <summary>
    /// 投票数情報作成
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    private JudgeStatusVoteCountDto CreateVoteCountDto(VFJsonDictionary json) {
        JudgeStatusVoteCountDto voteCountDto = new JudgeStatusVoteCountDto();
        // The total comes from amount and is not recomputed from the four per-plan counts in
        // plan_by, so it is shown as the server sent it.
        voteCountDto.VoteCountAmount = json.GetInt(JsonKey.amount);
        VFJsonDictionary planBy = json.GetJsonDic(JsonKey.plan_by);
        // Keys a to d map in order to VoteCountA to VoteCountD. The same letters key the forecast
        // images and comments below.
        voteCountDto.VoteCountA = planBy.GetInt(JsonKey.a);
        voteCountDto.VoteCountB = planBy.GetInt(JsonKey.b);
        voteCountDto.VoteCountC = planBy.GetInt(JsonKey.c);
        voteCountDto.VoteCountD = planBy.GetInt(JsonKey.d);
        return voteCountDto;
    }

    /// <summary>
    /// 予想情報作成
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    private JudgeStatusForecastDto CreateForecastDto(VFJsonDictionary json) {
        JudgeStatusForecastDto dto = new JudgeStatusForecastDto();
        // Here a to d hold file names rather than objects, and each becomes the texture for the
        // matching approach slot A to D.
        dto.ApproachA = new DlTexture(json.GetString(JsonKey.a));
        dto.ApproachB = new DlTexture(json.GetString(JsonKey.b));
        dto.ApproachC = new DlTexture(json.GetString(JsonKey.c));
        dto.ApproachD = new DlTexture(json.GetString(JsonKey.d));
        return dto;
    }

    /// <summary>
    /// コメントリスト作成
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    private JudgeStatusCommentListDto CreateCommentListDto(VFJsonDictionary json) {
        JudgeStatusCommentListDto dto = new JudgeStatusCommentListDto();
        // Each comment is built only when its key exists, so one missing plan leaves just that
        // slot unset. An empty comment object gives a DTO with no comments at all.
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
        // Any comment_type other than Bad, including values outside CommentType, falls to the
        // good-comment background.
        dto.Type = (CommentType)(json.GetInt(JsonKey.comment_type));
        // ネガティブコメント
        if (dto.Type == CommentType.Bad) {
            dto.Background = JudgeCommentAtlas.BadComment;
        } 
        // ポジティブコメント
        else {
            dto.Background = JudgeCommentAtlas.GoodComment;
        }
        // Body becomes a VFMessage for display, while Age and Job are copied as sent.
        dto.Body = new VFMessage(json.GetString(JsonKey.body));
        dto.Age = json.GetInt(JsonKey.age);
        dto.Job = json.GetString(JsonKey.job);
        return dto;
    }
}

/*
 * Turns the reply of the judge comment send pop-up request into a JudgeCommentConfirmDto that
 * holds the plan and the comment before and after editing. GetResult parses the plan once and
 * passes it to GetCommentInfo for both the original and the updated record, so both records share
 * the same Plan.
 */
using System;
using System.Text;
using LANNEZO.Core;

/// <summary>
/// 審査員投稿確認画面のDAO
/// </summary>
public class JudgeCommentConfirmDao : AbstractVFHttpConnectDicDao<JudgeCommentConfirmDto>
{
    public JudgeCommentConfirmDao(Action<JudgeCommentConfirmDto> callback) : base(callback) { }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.JudgeCommentSendPopUp; }
    }

    protected override JudgeCommentConfirmDto GetResult(VFJsonDictionary result)
    {
        // 結果が無い
        if (result == null || result.Count == 0)
        {
            return null;
        }

        JudgeCommentConfirmDto dto = new JudgeCommentConfirmDto();

        // plan_name is upper-cased before Enum.Parse, so "a" maps to PlanType.A. A name with no
        // matching member makes Enum.Parse throw.
        dto.Plan = (PlanType)Enum.Parse(typeof(PlanType), result.GetString(JsonKey.plan_name).ToUpper());
        dto.OriginalPlanInfo = this.GetCommentInfo(result.GetJsonDic(JsonKey.original_plan_info), dto.Plan);
        dto.UpdatePlanInfo = this.GetCommentInfo(result.GetJsonDic(JsonKey.update_plan_info), dto.Plan);

        return dto;
    }

    private CommentInfoDto GetCommentInfo(VFJsonDictionary record, PlanType plan)
    {
        // A missing or empty record yields null, so one side of the DTO can be null while the
        // other is filled.
        if (record == null || record.Count == 0) return null;

        CommentInfoDto commentInfo = new CommentInfoDto();

        commentInfo.Plan = plan;
        commentInfo.Type = (CommentType)record.GetInt(JsonKey.comment_type);
        commentInfo.Body = new VFMessage(record.GetString(JsonKey.body));
        commentInfo.Job = record.GetString(JsonKey.job);
        commentInfo.Age = record.GetInt(JsonKey.age);

        return commentInfo;
    }

    private enum JsonKey
    {
        // プラン名
        plan_name = 0,
        // 修正後のプラン名情報
        update_plan_info,
        comment_type,
        body,
        job,
        age,
        // 修正前のプラン名情報
        original_plan_info
    }
}

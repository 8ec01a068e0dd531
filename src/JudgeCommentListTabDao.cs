/*
 * Builds the list of judge comments for the comment list tab, one CommentInfoDto per plan key
 * found under the reply's comment object. GetResult checks for the keys a to d and hands each
 * record to GetCommentInfo with the matching PlanType.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 審査員投稿一覧タブのDAO
/// </summary>
public class JudgeCommentListTabDao : AbstractVFHttpConnectDicDao<IList<CommentInfoDto>>
{
    public JudgeCommentListTabDao(Action<IList<CommentInfoDto>> callback) : base(callback) { }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.JudgeCommentListTab; }
    }

    protected override IList<CommentInfoDto> GetResult(VFJsonDictionary result)
    {
        // 結果が無い
        if (result == null || result.Count == 0)
        {
            return null;
        }

        // An empty reply and an empty comment object both return null, not an empty list.
        VFJsonDictionary comment = result.GetJsonDic(JsonKey.comment);
        // 該当結果無し
        if (comment == null || comment.Count == 0)
        {
            return null;
        }

        IList<CommentInfoDto> commentList = new List<CommentInfoDto>();

        // Keys are checked in the fixed order A, B, C, D, so list order follows the plan letter
        // and not the JSON. A reply holding only b and d gives two entries, B then D.
        if (comment.ContainsKey(JsonKey.a))
        {
            commentList.Add(this.GetCommentInfo(comment.GetJsonDic(JsonKey.a), PlanType.A));
        }
        if (comment.ContainsKey(JsonKey.b))
        {
            commentList.Add(this.GetCommentInfo(comment.GetJsonDic(JsonKey.b), PlanType.B));
        }
        if (comment.ContainsKey(JsonKey.c))
        {
            commentList.Add(this.GetCommentInfo(comment.GetJsonDic(JsonKey.c), PlanType.C));
        }
        if (comment.ContainsKey(JsonKey.d))
        {
            commentList.Add(this.GetCommentInfo(comment.GetJsonDic(JsonKey.d), PlanType.D));
        }

        return commentList;
    }

    private CommentInfoDto GetCommentInfo(VFJsonDictionary record, PlanType plan)
    {
        // Unlike the confirm DAO's helper, this one rejects only null. An empty record still
        // produces a DTO filled from the getters.
        if (record == null) return null;

        CommentInfoDto commentInfo = new CommentInfoDto();

        commentInfo.Type = (CommentType)record.GetInt(JsonKey.comment_type);
        commentInfo.Plan = plan;
        commentInfo.Body = new VFMessage(record.GetString(JsonKey.body));
        commentInfo.Job = record.GetString(JsonKey.job);
        commentInfo.Age = record.GetInt(JsonKey.age);

        return commentInfo;
    }

    private enum JsonKey
    {
        comment = 0,
        a,
        comment_type,
        body,
        job,
        age,
        b,
        c,
        d
    }
}

/*
 * Requests the judge comment send tab and passes only the comment_story_start_date string from the
 * reply to the callback, unconverted.
 */
using System;
using LANNEZO.Core;

public class JudgeCommentSendTabDao : AbstractVFHttpConnectDicDao<string>
{
    public JudgeCommentSendTabDao(Action<string> callback) : base(callback) { }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.JudgeCommentSendTab; }
    }

    protected override string GetResult(VFJsonDictionary result)
    {
        return result.GetString(JsonKey.comment_story_start_date);
    }

    private enum JsonKey
    {
        comment_story_start_date = 0
    }
}

using System;
using LANNEZO.Core;

/// <summary>
/// 推理合戦チャット表示の通信完了報告を行う。
/// </summary>
public class CommentSendCompleteDao : AbstractVFHttpConnectDicDao<bool>
{
	/// <summary>
	/// Cgiを返します。
	/// </summary>
	protected override IVFCgi Cgi
	{
		get { return WebCgi.JudgeCommentComplete; }
	}

	public CommentSendCompleteDao (Action<bool> callback) : base (callback, null)
	{
	}

	/// <summary>
	/// 通信結果を返します。
	/// </summary>
	/// <param name="result">API通信結果</param>
	/// <returns>通信結果</returns>
	protected override bool GetResult(VFJsonDictionary result)
	{
		// Any non-empty reply counts as success and its contents are never read; a null or empty
		// reply gives false.
		return !(result == null || result.Count == 0);
    }
}

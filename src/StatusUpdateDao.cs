/*
 * Sends a status update to WebCgi.StatusUpdate with both indicator properties false. The response
 * body is not read; only its non-emptiness decides the bool result.
 */
using LANNEZO.Core;

/// <summary>
/// ステータス更新データアクセスオブジェクト
/// </summary>
public class StatusUpdateDao : AbstractVFHttpConnectDicDao<bool>
{
	public StatusUpdateDao(System.Action<bool> callback) : base(callback)
	{
	}

	protected override IVFCgi Cgi
	{
		get { return WebCgi.StatusUpdate; }
	}

	protected override bool IsShowIndicator
	{
		get { return false; }
	}

	protected override bool IsHideIndicator
	{
		get { return false; }
	}

	protected override bool GetResult(VFJsonDictionary result)
	{
		if ( result == null || result.Count == 0 ) return false;

		return true;
	}
}

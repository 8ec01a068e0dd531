/*
 * Calls WebCgi.StaminaRecover and stores the returned exchange status in
 * SessionManager.AppealTime. It reports true whenever parsing completes.
 */
using LANNEZO.Core;

/// <summary>
/// スタミナ回復データアクセスオブジェクト
/// </summary>
public class StaminaRecoverDao : AbstractVFHttpConnectDicDao<bool>
{
	public StaminaRecoverDao( System.Action<bool> callback ) : base(callback)
	{
	}

	protected override IVFCgi Cgi
	{
		get { return WebCgi.StaminaRecover; }
	}

	protected override bool GetResult(VFJsonDictionary result)
	{
		// An absent exchange_status is stored as 0.
		SessionManager.AppealTime.ExchangeStatus = result.GetInt( JsonKey.exchange_status, 0 );

		return true;
	}
	
	private enum JsonKey
	{
		exchange_status,
	}
}

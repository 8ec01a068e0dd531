/*
 * Sends the file request to WebCgi.EventMyFileRequest and turns the reply into a bool. An empty
 * reply gives false; otherwise exchange_result is returned, defaulting to false.
 */
using System;
using LANNEZO.Core;

public class MyFileUpdateDao : AbstractVFHttpConnectDicDao<bool>
{
	/// [Response]
	enum JsonKey
	{
		exchange_result,
	}
	
	/// @param callback 結果を受け取ったときのコールバック
	public MyFileUpdateDao( Action<bool> callback ) : base( callback )
	{
	}
	
	/// 使用するCGI
	protected override IVFCgi Cgi { get { return WebCgi.EventMyFileRequest; } }
	
	protected override bool GetResult( VFJsonDictionary result )
	{
		if (result.Count == 0) {
			return false;
		}
		return result.GetBool( JsonKey.exchange_result, false );
	}
}

using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// 引き継ぎ設定Dao
/// </summary>
public class TransferDao : AbstractVFHttpConnectDicDao<TransferDto>
{
    /// <summary>
    /// JsonのKey
    /// </summary>
	private enum JsonKey
    {
        /// <summary>DLAPUID</summary>
        new_dlap_uid,
		/// <summary>機変ID</summary>
        transfer_id,
		/// <summary>引き継ぎ新規発行したDLAPUID</summary>
        new_code_dlap_uid,
		/// <summary>実行結果</summary>
        transfer_status
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">成功時に呼ばれるコールバックメソッド</param>
    public TransferDao(System.Action<TransferDto> callback)
		: base(callback)
	{}

	/// <summary>
	/// Cgi情報
	/// </summary>
	protected override IVFCgi Cgi { get { return WebCgi.TransferSetting; } }

	/// <summary>
	/// Web通信後の結果セットから、目的のデータを取得するメソッド
	/// </summary>
	/// <param name="result">Web通信から得られた結果</param>
	/// <returns>取得した値</returns>
	protected override TransferDto GetResult(VFJsonDictionary result)
	{
		// This only fills the DTO; nothing is written to UserPrefs or the session here. Anything
		// that stores the new uid or transfer id has to work from the returned DTO.
		TransferDto dto = new TransferDto();

		//DLAPUID
		dto.NewDlapUid = result.GetString(JsonKey.new_dlap_uid);

		//実行結果
		dto.TransferStatus = result.GetInt(JsonKey.transfer_status);
		
		//機変ID
		dto.NewTransferId = result.GetString(JsonKey.transfer_id);

		// TransferStatus is passed on as the raw int; it is not interpreted here.
		return dto;
	}
}

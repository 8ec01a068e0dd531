/*
 * Fetches the end-info image for the current love part episode and stores it in
 * SessionManager.Story.LovePartEndInfo under the current episode id; the callback gets only
 * whether anything was stored.
 */
using System;
using LANNEZO.Core;

public class LovePartEndInfoDao : AbstractVFHttpConnectDicDao<bool>
{
	#region Json用キー
	/// <summary>Json用キー</summary>
	private enum JsonKey
	{
		/// <summary>エンド情報表示画像</summary>
		end_info_image_file_name,
	}
	#endregion

	public LovePartEndInfoDao(Action<bool> callback) : base(callback) { }

	protected override IVFCgi Cgi { get { return WebCgi.LovePartEndInfo; } }

	protected override bool GetResult(VFJsonDictionary result)
	{
		if (null == result || 0 == result.Count)
		{
			return false;
		}

		var loveEndInfo = SessionManager.Story.LovePartEndInfo;
		// The file name is used as received, without the ".png" suffix rule applied elsewhere in
		// these DAOs.
		loveEndInfo[SessionManager.Story.EpisodeId] = new DlTexture(result.GetString(JsonKey.end_info_image_file_name, string.Empty));
		return true;
	}
}

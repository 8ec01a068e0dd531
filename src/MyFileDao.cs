/*
 * Requests the user's files from the EventMyFileRequest endpoint and turns the response into a
 * list of thumbnail DTOs for the callback handed to the base class. While parsing, it also stores
 * in the session the thumbnail whose id matches the response's myfile_id.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;


public class MyFileDao : AbstractVFHttpConnectDicDao<List<MyFileThumbNailDto>> {
	/// <summary>
	/// Keys into the response JSON, passed directly to the JSON dictionary getters.
	/// </summary>
	private enum JsonKey {
        myfile_id,
        myfile_name,
		chara_file_list,
		m_chara_file_id,
		thumbnail_file_name,
		file_title,
	}
	
	public MyFileDao(Action<List<MyFileThumbNailDto>> callback) : base(callback) {
	}
	
	protected override IVFCgi Cgi {
		get {
			return WebCgi.EventMyFileRequest;
		}
	}
	
	protected override List<MyFileThumbNailDto> GetResult(VFJsonDictionary result) {
		// レスポンスが取得出来なかったとき.
		if (result.Count == 0) 
		{
			// An empty response returns null before the session is touched, so the current
			// selection keeps its previous value.
			return null;
		}
		
		List<MyFileThumbNailDto> thumbnails = new List<MyFileThumbNailDto>();
		
		VFJsonDictionary json = result.GetJsonDic(JsonKey.chara_file_list);
		
		if(json != null) {
			// Entries are added in SortedKeys order, one DTO per sub-dictionary. If
			// chara_file_list is missing, the result is an empty list.
			foreach(string key in json.SortedKeys) {
				thumbnails.Add(CreateOtokoFileThumbNailDto(json.GetJsonDic(key)));
			}
		}
		
		// 選択しているマイファイル情報をセッションに保持
		SessionManager.MyFile.CurrentMyFileThumbNailDto = thumbnails.Find(delegate(MyFileThumbNailDto dto) {
			return dto.OtokoFileId == result.GetInt(JsonKey.myfile_id);
		});
		if(SessionManager.MyFile.CurrentMyFileThumbNailDto == null) {
			// When nothing matches, including when the list is empty, the session holds a blank
			// DTO rather than null.
			SessionManager.MyFile.CurrentMyFileThumbNailDto = new MyFileThumbNailDto();
		}
		
		return thumbnails;
	}

    /// <summary>
    /// Maps one file entry. Its m_chara_file_id becomes OtokoFileId, which is the value compared
    /// against myfile_id above.
    /// </summary>
    private MyFileThumbNailDto CreateOtokoFileThumbNailDto(VFJsonDictionary json) {
        MyFileThumbNailDto dto = new MyFileThumbNailDto();
		
		dto.OtokoFileId = json.GetInt(JsonKey.m_chara_file_id);
		dto.FileTitle = json.GetString(JsonKey.file_title);
		dto.ThumbNailFileName = json.GetString(JsonKey.thumbnail_file_name);

		return dto;
    }
}

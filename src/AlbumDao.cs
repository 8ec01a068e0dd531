/*
 * Reads the album list response into a list of AlbumStillDto, one for each usable entry of the
 * m_album_list dictionary. Each entry carries a clear flag, an icon file name and a download file
 * name.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class AlbumDao : AbstractVFHttpConnectDicDao<IList<AlbumStillDto>>
{
	protected override IVFCgi Cgi
	{
		get { return WebCgi.AlbumList; }
	}

	public AlbumDao(Action<IList<AlbumStillDto>> callback)
		: base(callback, null)
	{
	}

	protected override IList<AlbumStillDto> GetResult(VFJsonDictionary result)
	{
		IList<AlbumStillDto> stillDtoList = new List<AlbumStillDto>();

		VFJsonDictionary m_album_list_json = result.GetJsonDic(JsonKey.m_album_list);
		// The list follows the order of the dictionary's Keys. Entries for which GetJsonDic
		// returns null are skipped, so the list can be shorter than the key count.
		foreach (string key in m_album_list_json.Keys)
		{
			VFJsonDictionary dto = m_album_list_json.GetJsonDic(key);

			if (dto == null)
			{
				continue;
			}

			stillDtoList.Add(this.CreateAlbumStillDto(dto));
		}

		return stillDtoList;
	}

	private AlbumStillDto CreateAlbumStillDto(VFJsonDictionary json)
	{
		AlbumStillDto dto = new AlbumStillDto();
		dto.ClearFlag = json.GetBool(JsonKey.clear_flag, false);
		dto.IconFileName = json.GetString(JsonKey.icon_file_name, string.Empty);
		dto.DownloadFileName = json.GetString(JsonKey.download_file_name, string.Empty);
		return dto;
	}

	private enum JsonKey
	{
		m_album_list,
		clear_flag,
		icon_file_name,
		download_file_name,
	}
}

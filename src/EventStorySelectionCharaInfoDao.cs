/*
 * Reads the event character selection rows from an SQLite database file and turns each row into an
 * EventStorySelectionCharaInfoDto. The constructor hands the database file and the callback to the
 * base select DAO. The base takes Query and ParamList, and GetResult maps the returned records,
 * read by column alias, into a list. File name columns become downloadable textures through
 * ToTexture, while flags, numbers and text are copied as they are.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// イベントストーリー_キャラ選択ボタン情報Dao. Result is every live row, ordered by sort_number.
/// </summary>
public class EventStorySelectionCharaInfoDao : AbstractVFSqliteSelectDao<IList<EventStorySelectionCharaInfoDto>>
{
	/// <summary>
	/// Each member name matches an alias in Query, written as table and column joined by a double
	/// underscore; the record getters are passed these members, so an alias and its member must
	/// change together.
	/// </summary>
	private enum Key
	{
		m_event_chara_info__m_event_chara_info_id,
		m_event_chara_info__chara_icon_file_name,
		m_event_chara_info__chara_standing_pose_file_name,
		m_event_chara_info__chara_info_file_name_1,
		m_event_chara_info__chara_info_file_name_2,
		m_event_chara_info__chara_info_file_name_3,
		m_event_chara_info__chara_info_file_name_4,
		m_event_chara_info__story_and_reward_file_name,
		m_event_chara_info__coming_soon_flag,
		m_event_chara_info__coming_soon_title,
		m_event_chara_info__coming_soon_body,
		m_event_chara_info__sort_number,
	}

	public EventStorySelectionCharaInfoDao(IVFResource dbFile, Action<IList<EventStorySelectionCharaInfoDto>> callback) : base(dbFile, callback, null)
	{
	}

	protected override string Query
	{
		get
		{
			// Only rows with del_flag 0 are kept, sorted by sort_number ascending; rows that share
			// a sort_number come back in no set order, as SQL does not fix ties.
			return @"
			SELECT
				`m_event_chara_info`.`m_event_chara_info_id`			AS `m_event_chara_info__m_event_chara_info_id`,
				`m_event_chara_info`.`chara_icon_file_name`				AS `m_event_chara_info__chara_icon_file_name`,
				`m_event_chara_info`.`chara_standing_pose_file_name`	AS `m_event_chara_info__chara_standing_pose_file_name`,
				`m_event_chara_info`.`chara_info_file_name_1`			AS `m_event_chara_info__chara_info_file_name_1`,
				`m_event_chara_info`.`chara_info_file_name_2`			AS `m_event_chara_info__chara_info_file_name_2`,
				`m_event_chara_info`.`chara_info_file_name_3`			AS `m_event_chara_info__chara_info_file_name_3`,
				`m_event_chara_info`.`chara_info_file_name_4`			AS `m_event_chara_info__chara_info_file_name_4`,
				`m_event_chara_info`.`story_and_reward_file_name`		AS `m_event_chara_info__story_and_reward_file_name`,
				`m_event_chara_info`.`coming_soon_flag`					AS `m_event_chara_info__coming_soon_flag`,
				`m_event_chara_info`.`coming_soon_title`				AS `m_event_chara_info__coming_soon_title`,
				`m_event_chara_info`.`coming_soon_body`					AS `m_event_chara_info__coming_soon_body`,
				`m_event_chara_info`.`sort_number`						AS `m_event_chara_info__sort_number`
			FROM
				`m_event_chara_info`
			WHERE
				`m_event_chara_info`.`del_flag` = 0
			ORDER BY
				`m_event_chara_info`.`sort_number` ASC
			";
		}
	}

	/// <summary>
	/// The query has no placeholders, so the parameter list is empty; a new list is built on each
	/// read.
	/// </summary>
	protected override IList<object> ParamList
	{
		get { return new List<object>(); }
	}

	/// <summary>
	/// Rows map one to one in the order given, so the list keeps the sort_number order; no rows
	/// give an empty list, never null.
	/// </summary>
	protected override IList<EventStorySelectionCharaInfoDto> GetResult(IList<VFJsonDictionary> result)
	{
		IList<EventStorySelectionCharaInfoDto> list = new List<EventStorySelectionCharaInfoDto>();
		foreach (VFJsonDictionary record in result)
		{
			EventStorySelectionCharaInfoDto dto = new EventStorySelectionCharaInfoDto();
			// The second argument of each getter is the default it falls back on, here 0, false or
			// an empty string.
			dto.EventCharaInfoId = record.GetInt(Key.m_event_chara_info__m_event_chara_info_id, 0);
			// Each file name column passes through ToTexture, so an empty column leaves that
			// texture field null.
			dto.CharaIconFile = ToTexture(record.GetString(Key.m_event_chara_info__chara_icon_file_name, string.Empty));
			dto.CharaStandingPoseFile = ToTexture(record.GetString(Key.m_event_chara_info__chara_standing_pose_file_name, string.Empty));
			dto.CharaInfoFile1 = ToTexture(record.GetString(Key.m_event_chara_info__chara_info_file_name_1, string.Empty));
			dto.CharaInfoFile2 = ToTexture(record.GetString(Key.m_event_chara_info__chara_info_file_name_2, string.Empty));
			dto.CharaInfoFile3 = ToTexture(record.GetString(Key.m_event_chara_info__chara_info_file_name_3, string.Empty));
			dto.CharaInfoFile4 = ToTexture(record.GetString(Key.m_event_chara_info__chara_info_file_name_4, string.Empty));
			dto.StoryAndRewardFile = ToTexture(record.GetString(Key.m_event_chara_info__story_and_reward_file_name, string.Empty));
			dto.ComingSoonFlag = record.GetBool(Key.m_event_chara_info__coming_soon_flag, false);
			dto.ComingSoonTitle = record.GetString(Key.m_event_chara_info__coming_soon_title, string.Empty);
			dto.ComingSoonBody = record.GetString(Key.m_event_chara_info__coming_soon_body, string.Empty);
			dto.SortNumber = record.GetInt(Key.m_event_chara_info__sort_number, 0);
			list.Add(dto);
		}
		return list;
	}

	/// <summary>
	/// An empty name gives null; ".png" is appended unless the name holds it already.
	/// </summary>
	private static IVFTexture ToTexture(string fileName)
	{
		// Both null and empty names return null, so no DlTexture is made for a missing file.
		if (string.IsNullOrEmpty(fileName))
		{
			return null;
		}
		// This is a substring test: "icon" becomes "icon.png", while "icon.png", or any name with
		// ".png" anywhere in it, is kept unchanged.
		return new DlTexture(fileName.Contains(".png") ? fileName : fileName + ".png");
	}
}

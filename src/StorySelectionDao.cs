/*
 * Reads the selection header from m_story_selection, skipping rows whose del_flag is not 0. It
 * builds one StorySelectionDto from the first non-null row, and the result is null when no such
 * row exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Core;
using LANNEZO.Sqlite;

public class StorySelectionDao : AbstractVFSqliteSelectDao<StorySelectionDto>
{
	private enum Key
	{
		m_story_selection__m_story_selection_id,
		m_story_selection__question,
		m_story_selection__bg_file_name,
		m_story_selection__swf_file_name,
	}

	/// <summary>
	/// Stays empty because the query takes no parameters.
	/// </summary>
	private List<object> _ParamList = new List<object>();

	public StorySelectionDao(IVFResource dbFile, Action<StorySelectionDto> callback)
		: base(dbFile, callback, null)
	{
	}

	#region implement AbstractVFSqliteSelectDao<T>

	protected override string Query {
		get {

			StringBuilder b = new StringBuilder();
			b.Append("\n\t\t\tSELECT \n\t\t\t\t`m_story_selection`.`m_story_selection_id`\tAS\t`m_story_selection__m_story_selection_id`, \n\t\t\t\t`m_story_selection`.`question`\t\t\t\tAS\t`m_story_selection__question`, \n\t\t\t\t`m_story_selection`.`bg_file_name`\t\t\tAS\t`m_story_selection__bg_file_name`, \n\t\t\t\t`m_story_selection`.`swf_file_name`\t\t\tAS\t`m_story_selection__swf_file_name`\n\t\t\tFROM \n\t\t\t\t`m_story_selection` \n\t\t\tWHERE \n\t\t\t\t`m_story_selection`.`del_flag` = 0 \n\t\t\t");

			return b.ToString();
		}
	}

	protected override IList<object> ParamList { get { return _ParamList; } }

	protected override StorySelectionDto GetResult(IList<VFJsonDictionary> result)
	{
		StorySelectionDto dto = CreateDto(result);
		return dto;
	}

	#endregion

	private StorySelectionDto CreateDto(IList<VFJsonDictionary> dataTable)
	{
		foreach (VFJsonDictionary data in dataTable) {
			if (data == null) {
				continue;
			}
			StorySelectionDto dto = new StorySelectionDto();

			dto.StorySelectionId = data.GetInt(Key.m_story_selection__m_story_selection_id, 0);
			// The question is wrapped in VFMessage here, whereas StorySelectionCharaDao keeps its
			// question as a plain string.
			dto.Question = new VFMessage(data.GetString(Key.m_story_selection__question, string.Empty));

			string filename = data.GetString(Key.m_story_selection__bg_file_name, string.Empty);
			// The background name is passed to DlTexture exactly as stored, without the .png
			// completion the character DAOs apply. An empty name leaves BgFileName unset.
			if (!string.IsNullOrEmpty(filename)) {
				dto.BgFileName = new DlTexture(filename);
			}

			dto.SwfFileName = data.GetString(Key.m_story_selection__swf_file_name, string.Empty);

			// Returning inside the loop means only the first row counts, and without an ORDER BY
			// that is whichever row SQLite returns first.
			return dto;
		}
		return null;
	}

}

/*
 * Loads every choice row with del_flag 0 from m_story_selection_choice, sorted by sort_number,
 * into StorySelectionChoiceDto objects. The rows are not filtered by selection, so choices for all
 * selections come back in one list. Each choice carries the StorySelectionId that links it to its
 * parent selection. GetResult passes the rows to CreateChoiceDto and copies the outcome into a new
 * List.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Sqlite;
using LANNEZO.Core;

public class StorySelectionChoiceDao : AbstractVFSqliteSelectDao<IList<StorySelectionChoiceDto>>
{
	private enum Key
	{
		m_story_selection_choice__m_story_selection_choice_id,
		m_story_selection_choice__m_story_selection_id,
		m_story_selection_choice__answer,
		m_story_selection_choice__swf_file_name,
		m_story_selection_choice__se_file_name,
	}

	private List<object> _ParamList = new List<object>();

	public StorySelectionChoiceDao(IVFResource dbFile, Action<IList<StorySelectionChoiceDto>> callback)
		: base(dbFile, callback, null)
	{
	}

	#region implement AbstractVFSqliteSelectDao<T>

	protected override string Query {
		get {

			StringBuilder b = new StringBuilder();
			// sort_number drives the ORDER BY but is not selected, so the DTOs keep that order
			// without holding the number itself.
			b.Append("\n\t\t\tSELECT \n\t\t\t\t`m_story_selection_choice`.`m_story_selection_choice_id`\tAS\t`m_story_selection_choice__m_story_selection_choice_id`, \n\t\t\t\t`m_story_selection_choice`.`m_story_selection_id`\t\t\tAS\t`m_story_selection_choice__m_story_selection_id`, \n\t\t\t\t`m_story_selection_choice`.`answer`\t\t\t\t\t\t\tAS\t`m_story_selection_choice__answer`, \n\t\t\t\t`m_story_selection_choice`.`swf_file_name`\t\t\t\t\tAS\t`m_story_selection_choice__swf_file_name`,\n\t\t\t\t`m_story_selection_choice`.`se_file_name`\t\t\t\t\tAS\t`m_story_selection_choice__se_file_name`\n\t\t\tFROM \n\t\t\t\t`m_story_selection_choice` \n\t\t\tWHERE \n\t\t\t\t`m_story_selection_choice`.`del_flag` = 0 \n\t\t\tORDER BY \n\t\t\t\t`m_story_selection_choice`.`sort_number` ASC \n\t\t\t");

			return b.ToString();
		}
	}

	protected override IList<object> ParamList { get { return _ParamList; } }

	protected override IList<StorySelectionChoiceDto> GetResult(IList<VFJsonDictionary> result)
	{
		List<StorySelectionChoiceDto> returns = new List<StorySelectionChoiceDto>();
		returns.AddRange(CreateChoiceDto(result));
		return returns;
	}

	#endregion

	private IList<StorySelectionChoiceDto> CreateChoiceDto(IList<VFJsonDictionary> dataTable)
	{
		IList<StorySelectionChoiceDto> returns = new List<StorySelectionChoiceDto>();
		foreach (VFJsonDictionary data in dataTable) {
			// Null rows are dropped, and every other row yields one DTO even if all its columns
			// are missing.
			if (data == null) {
				continue;
			}
			StorySelectionChoiceDto dto = new StorySelectionChoiceDto();
			dto.StorySelectionChoiceId = data.GetInt(Key.m_story_selection_choice__m_story_selection_choice_id, 0);
			dto.StorySelectionId = data.GetInt(Key.m_story_selection_choice__m_story_selection_id, 0);
			// Missing text fields become empty strings. The answer is wrapped in VFMessage, while
			// the swf and se names stay raw strings with no .png or other suffix added.
			dto.ChoiceText = new VFMessage(data.GetString(Key.m_story_selection_choice__answer, string.Empty));
			dto.SwfFileName = data.GetString(Key.m_story_selection_choice__swf_file_name, string.Empty);
			dto.SeFileName = data.GetString(Key.m_story_selection_choice__se_file_name, string.Empty);
			returns.Add(dto);
		}
		return returns;
	}

}

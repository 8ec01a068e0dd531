/*
 * Loads every character-choice row whose del_flag is 0 from one SQLite table, ordered by
 * sort_number ascending, and turns each row into a StorySelectionCharaChoiceDto. The class fills
 * the three hooks of AbstractVFSqliteSelectDao. Query supplies the SQL and ParamList the bind
 * values. GetResult converts the returned rows into the same list type that the constructor's
 * callback accepts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Sqlite;
using LANNEZO.Core;

public class StorySelectionCharaChoiceDao : AbstractVFSqliteSelectDao<IList<StorySelectionCharaChoiceDto>>
{
	/// <summary>
	/// Each member name is spelled exactly like one column alias in Query (table name, double
	/// underscore, column name), so renaming one side without the other breaks the match.
	/// </summary>
	private enum Key
	{
		m_story_selection_chara_choice__m_story_selection_chara_choice_id,
		m_story_selection_chara_choice__chara_image_file_name,
		m_story_selection_chara_choice__caption_image_file_name,
		m_story_selection_chara_choice__icon_file_name,
		m_story_selection_chara_choice__sort_number,
	}

	/// <summary>
	/// Stays empty because the query has no placeholders to bind.
	/// </summary>
	private List<object> _ParamList = new List<object>();

	public StorySelectionCharaChoiceDao(IVFResource dbFile, Action<IList<StorySelectionCharaChoiceDto>> callback)
		: base(dbFile, callback, null)
	{
	}

	#region implement AbstractVFSqliteSelectDao<T>

	protected override string Query {
		get {

			StringBuilder b = new StringBuilder();
			b.Append("\n\t\t\tSELECT \n\t\t\t\t`m_story_selection_chara_choice`.`m_story_selection_chara_choice_id`\tAS `m_story_selection_chara_choice__m_story_selection_chara_choice_id`, \n\t\t\t\t`m_story_selection_chara_choice`.`chara_image_file_name`\t\t\t\tAS `m_story_selection_chara_choice__chara_image_file_name`, \n\t\t\t\t`m_story_selection_chara_choice`.`caption_image_file_name`\t\t\t\tAS `m_story_selection_chara_choice__caption_image_file_name`, \n\t\t\t\t`m_story_selection_chara_choice`.`icon_file_name`\t\t\t\t\t\tAS `m_story_selection_chara_choice__icon_file_name`, \n\t\t\t\t`m_story_selection_chara_choice`.`sort_number`\t\t\t\t\t\t\tAS `m_story_selection_chara_choice__sort_number` \n\t\t\tFROM \n\t\t\t\t`m_story_selection_chara_choice` \n\t\t\tWHERE \n\t\t\t\t`m_story_selection_chara_choice`.`del_flag` = 0 \n\t\t\tORDER BY \n\t\t\t\t`m_story_selection_chara_choice`.`sort_number` ASC \n\t\t\t");

			return b.ToString();
		}
	}

	protected override IList<object> ParamList { get { return _ParamList; } }

	/// <summary>
	/// Wraps the converted rows in a fresh List, so an empty result set yields an empty list rather
	/// than null.
	/// </summary>
	protected override IList<StorySelectionCharaChoiceDto> GetResult(IList<VFJsonDictionary> result)
	{
		List<StorySelectionCharaChoiceDto> returns = new List<StorySelectionCharaChoiceDto>();
		returns.AddRange(CreateCharaChoiceDto(result));
		return returns;
	}

	#endregion

	private IList<StorySelectionCharaChoiceDto> CreateCharaChoiceDto(IList<VFJsonDictionary> dataTable)
	{
		IList<StorySelectionCharaChoiceDto> returns = new List<StorySelectionCharaChoiceDto>();
		foreach (VFJsonDictionary data in dataTable) {
			// Null rows are skipped, so the output can be shorter than the row list.
			if (data == null) {
				continue;
			}
			StorySelectionCharaChoiceDto dto = new StorySelectionCharaChoiceDto();
			// 0 is the default handed to GetInt for a missing id, and SortNumber below uses the
			// same default.
			dto.SelectionCharaChoiceId = data.GetInt(Key.m_story_selection_chara_choice__m_story_selection_chara_choice_id, 0);

			//画像
			string charaImageFilename = data.GetString(Key.m_story_selection_chara_choice__chara_image_file_name, string.Empty);
			// An empty or missing name leaves the texture field unset. A name like chara_a becomes
			// chara_a.png, while a name that already contains .png anywhere, such as chara_a.png,
			// is used as is. The caption and icon images follow the same rule.
			if (!string.IsNullOrEmpty(charaImageFilename)) {
				dto.ImageFileName = new DlTexture(charaImageFilename.Contains(".png") ? charaImageFilename : charaImageFilename + ".png");
			}
			//疑惑画像
			string suspicionImageFilename = data.GetString(Key.m_story_selection_chara_choice__caption_image_file_name, string.Empty);
			if (!string.IsNullOrEmpty(suspicionImageFilename)) {
				dto.SuspicionImageFileName = new DlTexture(suspicionImageFilename.Contains(".png") ? suspicionImageFilename : suspicionImageFilename + ".png");
			}
			//選択肢画像
			string iconImageFilename = data.GetString(Key.m_story_selection_chara_choice__icon_file_name, string.Empty);
			if (!string.IsNullOrEmpty(iconImageFilename)) {
				dto.IconFileName = new DlTexture(iconImageFilename.Contains(".png") ? iconImageFilename : iconImageFilename + ".png");
			}

			dto.SortNumber = data.GetInt(Key.m_story_selection_chara_choice__sort_number, 0);
			returns.Add(dto);
		}
		return returns;
	}

}

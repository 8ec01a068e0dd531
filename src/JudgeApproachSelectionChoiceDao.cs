/*
 * Reads every approach choice whose del_flag is 0, ascending by sort_number. Each row becomes a
 * JudgeApproachSelectionChoiceDto with downloadable textures and a raw color code. Query and
 * ParamList describe the select, and GetResult maps the returned rows into the list handed to the
 * constructor's callback.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// Reads the choices of the approach selection screen from the judge's approach selection file,
/// every live row ordered by sort_number.
/// </summary>
public class JudgeApproachSelectionChoiceDao : AbstractVFSqliteSelectDao<IList<JudgeApproachSelectionChoiceDto>>
{
	/// <summary>
	/// Members must match the AS aliases in Query letter for letter, because records are read by
	/// these names.
	/// </summary>
	private enum Key
	{
		m_judge_approach_selection_choice__m_judge_approach_selection_choice_id,
		m_judge_approach_selection_choice__choice_button_file_name,
		m_judge_approach_selection_choice__chara_standing_pose_file_name,
		m_judge_approach_selection_choice__chara_name_file_name,
		m_judge_approach_selection_choice__chara_color_code,
	}

	public JudgeApproachSelectionChoiceDao(IVFResource dbFile, Action<IList<JudgeApproachSelectionChoiceDto>> callback) : base(dbFile, callback, null)
	{
	}

	/// <summary>
	/// The query has no placeholder, so it returns the same rows whichever story is running.
	/// </summary>
	protected override string Query
	{
		get
		{
			return @"
			SELECT
				`m_judge_approach_selection_choice`.`m_judge_approach_selection_choice_id`	AS `m_judge_approach_selection_choice__m_judge_approach_selection_choice_id`,
				`m_judge_approach_selection_choice`.`choice_button_file_name`				AS `m_judge_approach_selection_choice__choice_button_file_name`,
				`m_judge_approach_selection_choice`.`chara_standing_pose_file_name`			AS `m_judge_approach_selection_choice__chara_standing_pose_file_name`,
				`m_judge_approach_selection_choice`.`chara_name_file_name`					AS `m_judge_approach_selection_choice__chara_name_file_name`,
				`m_judge_approach_selection_choice`.`chara_color_code`						AS `m_judge_approach_selection_choice__chara_color_code`
			FROM
				`m_judge_approach_selection_choice`
			WHERE
				`m_judge_approach_selection_choice`.`del_flag` = 0
			ORDER BY
				`m_judge_approach_selection_choice`.`sort_number` ASC
			";
		}
	}

	protected override IList<object> ParamList
	{
		get { return new List<object>(); }
	}

	/// <summary>
	/// One DTO per row, in row order; no rows gives an empty list. The three *FileName properties
	/// receive textures built by ToTexture, not strings, and a blank column leaves them null.
	/// </summary>
	protected override IList<JudgeApproachSelectionChoiceDto> GetResult(IList<VFJsonDictionary> result)
	{
		IList<JudgeApproachSelectionChoiceDto> list = new List<JudgeApproachSelectionChoiceDto>();
		foreach (VFJsonDictionary record in result)
		{
			JudgeApproachSelectionChoiceDto dto = new JudgeApproachSelectionChoiceDto();
			dto.ChoiceId = record.GetInt(Key.m_judge_approach_selection_choice__m_judge_approach_selection_choice_id, 0);
			dto.ChoiceButtonFileName = ToTexture(record.GetString(Key.m_judge_approach_selection_choice__choice_button_file_name, string.Empty));
			dto.CharaStandingPoseFileName = ToTexture(record.GetString(Key.m_judge_approach_selection_choice__chara_standing_pose_file_name, string.Empty));
			dto.CharaNameFileName = ToTexture(record.GetString(Key.m_judge_approach_selection_choice__chara_name_file_name, string.Empty));
			// Kept as the stored text, with no parsing. It is an empty string when the column is
			// missing.
			dto.CharaColorCode = record.GetString(Key.m_judge_approach_selection_choice__chara_color_code, string.Empty);
			list.Add(dto);
		}
		return list;
	}

	/// <summary>
	/// An empty name gives null; ".png" is appended unless the name holds it already.
	/// </summary>
	private static IVFTexture ToTexture(string fileName)
	{
		// A null or empty name gives no texture instead of a DlTexture for a blank file.
		if (string.IsNullOrEmpty(fileName))
		{
			return null;
		}
		// ".png" is added only when absent anywhere in the name: "chara_a" becomes "chara_a.png".
		return new DlTexture(fileName.Contains(".png") ? fileName : fileName + ".png");
	}
}

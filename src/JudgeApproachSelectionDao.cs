using System;
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// Reads the approach selection screen's images from the judge's approach selection file. Only the
/// first live row is used; with none the result is null.
/// </summary>
public class JudgeApproachSelectionDao : AbstractVFSqliteSelectDao<JudgeApproachSelectionDto>
{
	private enum Key
	{
		m_judge_approach_selection__background_image_file_name,
		m_judge_approach_selection__theme_image_file_name,
		m_judge_approach_selection__chara_lineup_image_file_name,
	}

	public JudgeApproachSelectionDao(IVFResource dbFile, Action<JudgeApproachSelectionDto> callback) : base(dbFile, callback, null)
	{
	}

	protected override string Query
	{
		get
		{
			return @"
			SELECT
				`m_judge_approach_selection`.`background_image_file_name`	AS `m_judge_approach_selection__background_image_file_name`,
				`m_judge_approach_selection`.`theme_image_file_name`		AS `m_judge_approach_selection__theme_image_file_name`,
				`m_judge_approach_selection`.`chara_lineup_image_file_name`	AS `m_judge_approach_selection__chara_lineup_image_file_name`
			FROM
				`m_judge_approach_selection`
			WHERE
				`m_judge_approach_selection`.`del_flag` = 0
			";
		}
	}

	protected override IList<object> ParamList
	{
		get { return new List<object>(); }
	}

	protected override JudgeApproachSelectionDto GetResult(IList<VFJsonDictionary> result)
	{
		if (result.Count == 0)
		{
			return null;
		}
		JudgeApproachSelectionDto dto = new JudgeApproachSelectionDto();
		dto.BackgroundImageFile = ToTexture(result[0].GetString(Key.m_judge_approach_selection__background_image_file_name, string.Empty));
		dto.ThemeImageFile = ToTexture(result[0].GetString(Key.m_judge_approach_selection__theme_image_file_name, string.Empty));
		dto.CharalineupImageFile = ToTexture(result[0].GetString(Key.m_judge_approach_selection__chara_lineup_image_file_name, string.Empty));
		return dto;
	}

	/// <summary>
	/// An empty name gives null; ".png" is appended unless the name holds it already.
	/// </summary>
	private static IVFTexture ToTexture(string fileName)
	{
		if (string.IsNullOrEmpty(fileName))
		{
			return null;
		}
		return new DlTexture(fileName.Contains(".png") ? fileName : fileName + ".png");
	}
}

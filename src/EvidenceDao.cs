/*
 * Reads every evidence row whose del_flag is 0 from the evidence file and turns each row into an
 * EvidenceDto, in sort_number order. Query and ParamList describe the select for the base class,
 * and GetResult maps the rows it gets back into a list. The list handed to the constructor's
 * callback keeps row order. Picture columns become textures through ToTexture, so a blank file
 * name leaves that texture null.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// Reads every evidence of the story's evidence file, in box order.
/// </summary>
public class EvidenceDao : AbstractVFSqliteSelectDao<IList<EvidenceDto>>
{
	/// <summary>
	/// Each member is read back by name, so it must match an AS alias in Query exactly: table name,
	/// then "__", then the column.
	/// </summary>
	private enum Key
	{
		m_story_evidence__m_story_evidence_id,
		m_story_evidence__name,
		m_story_evidence__caption,
		m_story_evidence__sort_number,
		m_story_evidence__select_flag,
		m_story_evidence__small_icon_file_name,
		m_story_evidence__default_small_icon_file_name,
		m_story_evidence__image_file_name,
		m_story_evidence__expand_image_file_name,
		m_story_evidence__evidence_bar_icon_file_name,
		m_story_evidence__hint,
	}

	public EvidenceDao(IVFResource dbFile, Action<IList<EvidenceDto>> callback) : base(dbFile, callback)
	{
	}

	/// <summary>
	/// Rows with del_flag other than 0 never reach GetResult. Rows that share a sort_number come
	/// back in no fixed order.
	/// </summary>
	protected override string Query
	{
		get
		{
			return @"
			SELECT
			    `m_story_evidence`.`m_story_evidence_id`           AS `m_story_evidence__m_story_evidence_id`,
			    `m_story_evidence`.`name`                          AS `m_story_evidence__name`,
			    `m_story_evidence`.`caption`                       AS `m_story_evidence__caption`,
			    `m_story_evidence`.`sort_number`                   AS `m_story_evidence__sort_number`,
			    `m_story_evidence`.`select_flag`                   AS `m_story_evidence__select_flag`,
			    `m_story_evidence`.`small_icon_file_name`          AS `m_story_evidence__small_icon_file_name`,
			    `m_story_evidence`.`default_small_icon_file_name`  AS `m_story_evidence__default_small_icon_file_name`,
			    `m_story_evidence`.`image_file_name`               AS `m_story_evidence__image_file_name`,
			    `m_story_evidence`.`expand_image_file_name`        AS `m_story_evidence__expand_image_file_name`,
			    `m_story_evidence`.`evidence_bar_icon_file_name`   AS `m_story_evidence__evidence_bar_icon_file_name`,
			    `m_story_evidence`.`hint`                          AS `m_story_evidence__hint`
			FROM `m_story_evidence`
			WHERE
			    `m_story_evidence`.`del_flag` = 0
			ORDER BY `m_story_evidence`.`sort_number`";
		}
	}

	/// <summary>
	/// Empty because Query has no ? placeholder. A new list is built on each read.
	/// </summary>
	protected override IList<object> ParamList
	{
		get { return new List<object>(); }
	}

	/// <summary>
	/// An empty result gives an empty list, not null. Missing columns fall back to 0, an empty
	/// string or false. Hint is wrapped in a VFMessage even when blank, so it is never null.
	/// </summary>
	protected override IList<EvidenceDto> GetResult(IList<VFJsonDictionary> result)
	{
		IList<EvidenceDto> list = new List<EvidenceDto>();
		foreach (VFJsonDictionary record in result)
		{
			EvidenceDto dto = new EvidenceDto();
			dto.EvidenceId = record.GetInt(Key.m_story_evidence__m_story_evidence_id, 0);
			dto.Name = record.GetString(Key.m_story_evidence__name, string.Empty);
			dto.Caption = record.GetString(Key.m_story_evidence__caption, string.Empty);
			dto.SortNumber = record.GetInt(Key.m_story_evidence__sort_number, 0);
			dto.Select = record.GetBool(Key.m_story_evidence__select_flag, false);
			dto.SmallIcon = ToTexture(record.GetString(Key.m_story_evidence__small_icon_file_name, string.Empty));
			dto.DefaultSmallIcon = ToTexture(record.GetString(Key.m_story_evidence__default_small_icon_file_name, string.Empty));
			dto.LargeIcon = ToTexture(record.GetString(Key.m_story_evidence__image_file_name, string.Empty));
			dto.ExpandImage = ToTexture(record.GetString(Key.m_story_evidence__expand_image_file_name, string.Empty));
			dto.EvidenceBarIcon = ToTexture(record.GetString(Key.m_story_evidence__evidence_bar_icon_file_name, string.Empty));
			dto.Hint = new VFMessage(record.GetString(Key.m_story_evidence__hint, string.Empty));
			list.Add(dto);
		}
		return list;
	}

	/// <summary>
	/// An empty name gives null; ".png" is appended unless the name holds it already.
	/// </summary>
	private static IVFTexture ToTexture(string fileName)
	{
		// A null or empty name yields no texture, and DlTexture is never created.
		if (string.IsNullOrEmpty(fileName))
		{
			return null;
		}
		// The check looks for ".png" anywhere in the name: "ev_01" becomes "ev_01.png", and
		// "ev_01.png" is kept as it is.
		return new DlTexture(fileName.Contains(".png") ? fileName : fileName + ".png");
	}
}

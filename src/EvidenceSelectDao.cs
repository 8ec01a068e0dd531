using System;
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// 証拠選択画面の情報のDatabase接続クラス
/// </summary>
public class EvidenceSelectDao : AbstractVFSqliteSelectDao<EvidenceSelectDto>
{
	/// <summary>
	/// 証拠選択のカラム名
	/// レイアウト名 + '__' + カラム名
	/// </summary>
	private enum Key
	{
		/// <summary>
		/// 証拠選択画面のタイトル
		/// </summary>
		m_story_evidence_select__title,
	}

	private IList<object> _ParamList = new List<object>();

	/// <summary>
	/// Reads the select screen of the story being played (SessionManager.Story.StoryId).
	/// </summary>
	public EvidenceSelectDao(IVFResource dbFile, Action<EvidenceSelectDto> callback) : base(dbFile, callback)
	{
		_ParamList.Add(SessionManager.Story.StoryId);
	}

	protected override string Query
	{
		get
		{
			return @"
			SELECT
			    `m_story_evidence_select`.`title`             AS `m_story_evidence_select__title`
			FROM `m_story_evidence_select`
			WHERE
			    `m_story_evidence_select`.`m_story_id` = ?
			AND `m_story_evidence_select`.`del_flag` = 0";
		}
	}

	protected override IList<object> ParamList
	{
		get { return _ParamList; }
	}

	/// <summary>
	/// Only the first row is used. No row gives an empty title.
	/// </summary>
	protected override EvidenceSelectDto GetResult(IList<VFJsonDictionary> result)
	{
		EvidenceSelectDto dto = new EvidenceSelectDto();
		string title = (result == null || result.Count == 0) ? string.Empty : result[0].GetString(Key.m_story_evidence_select__title, string.Empty);
		dto.Title = new VFMessage(title);
		return dto;
	}
}

using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// 証拠取得エフェクト情報のDatabaseアクセスクラス
/// </summary>
public class GetEvidenceSearchEffectDao: AbstractVFSqliteSelectDao<bool>
{
	/// <summary>
	/// 証拠取得エフェクト情報のカラム名
	/// レイアウト名 + '__' + カラム名
	/// </summary>
	private enum Key
	{
		m_get_evidence_effect__m_story_evidence_id,
		m_get_evidence_effect__tap_close_flag,
		m_get_evidence_effect__get_evidence_type,
	}

	private IList<object> _ParamList = new List<object>();

	private GetEvidenceSearchEffect Effect;

	/// <summary>
	/// The evidence, its tap close flag and type are written into the given effect object, and the
	/// evidence's icon is read from the evidence file. The callback only learns whether a row was
	/// found.
	/// </summary>
	public GetEvidenceSearchEffectDao(IVFResource dbFile, System.Action<bool> callback,
		int effectId, GetEvidenceSearchEffect effect):base(dbFile, callback)
	{
		_ParamList.Add (effectId);
		Effect = effect;
	}

	protected override string Query
	{
		get{
			return @"
SELECT
    `m_get_evidence_effect`.`m_story_evidence_id` AS `m_get_evidence_effect__m_story_evidence_id`,
    `m_get_evidence_effect`.`tap_close_flag`      AS `m_get_evidence_effect__tap_close_flag`,
    `m_get_evidence_effect`.`get_evidence_type`   AS `m_get_evidence_effect__get_evidence_type`
FROM `m_get_evidence_effect`
WHERE
        `m_get_evidence_effect`.`m_effect_id` = ?
    AND `m_get_evidence_effect`.`del_flag` = 0";
		}
	}

	protected override IList<object> ParamList{
		get{
			return _ParamList;
		}
	}

	/// <summary>
	/// Only the first matching row is used. With no rows, the effect is left untouched and false
	/// is reported.
	/// </summary>
	protected override bool GetResult(IList<VFJsonDictionary> result)
	{
		if (result.Count == 0) {
			return false;
		}

		Effect.EvidenceId = result[0].GetInt(Key.m_get_evidence_effect__m_story_evidence_id, 0);
		Effect.IsTapClose = result[0].GetBool(Key.m_get_evidence_effect__tap_close_flag, false);
		Effect.Type = (GetEvidenceType)result[0].GetInt(Key.m_get_evidence_effect__get_evidence_type, 0);

		var dao = new StorySeekGetEvidenceDao(ResourceSqlite.Evidence, texture =>
		{
			Effect.IconTexture = texture;
		}, Effect.EvidenceId);
		dao.Execute();

		return true;
	}
}

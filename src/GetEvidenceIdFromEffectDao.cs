using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// Reads the ids of the evidence that the story's get-evidence effects hand out into the evidence
/// bar session. The callback learns whether any id was found.
/// </summary>
public class GetEvidenceIdFromEffectDao: AbstractVFSqliteSelectDao<bool>
{
	private enum Key
	{
		m_get_evidence_effect__m_story_evidence_id,
	}

	public GetEvidenceIdFromEffectDao(IVFResource dbFile, System.Action<bool> callback):base(dbFile, callback)
	{
	}

	protected override string Query
	{
		get{
			return @"
SELECT DISTINCT
    `m_get_evidence_effect`.`m_story_evidence_id` AS `m_get_evidence_effect__m_story_evidence_id`
FROM `m_get_evidence_effect`
WHERE
    `m_get_evidence_effect`.`del_flag` = 0";
		}
	}

	protected override IList<object> ParamList{
		get{
			return new List<object>();
		}
	}

	protected override bool GetResult(IList<VFJsonDictionary> result)
	{
		List<int> evidenceIdList = new List<int>();
		foreach (VFJsonDictionary record in result) {
			evidenceIdList.Add(record.GetInt(Key.m_get_evidence_effect__m_story_evidence_id, 0));
		}
		SessionManager.EvidenceBar.EvidenceIdList = evidenceIdList;
		return evidenceIdList.Count > 0;
	}
}

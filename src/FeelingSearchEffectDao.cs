using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// 気持ちエフェクト情報のDatabaseアクセスクラス
/// </summary>
public class FeelingSearchEffectDao: AbstractVFSqliteSelectDao<bool>
{
	/// <summary>
	/// 気持ちエフェクト情報のカラム名
	/// レイアウト名 + '__' + カラム名
	/// </summary>
	private enum Key
	{
		m_feeling_effect__body,
	}

	private IList<object> _ParamList = new List<object>();

	private FeelingSearchEffect Effect;

	/// <summary>
	/// The feelings of the effect are added to the given effect object. The callback only learns
	/// whether a row was found.
	/// </summary>
	public FeelingSearchEffectDao(IVFResource dbFile, System.Action<bool> callback,
		int effectId, FeelingSearchEffect effect):base(dbFile, callback)
	{
		_ParamList.Add (effectId);
		Effect = effect;
	}

	protected override string Query
	{
		get{
			return @"
SELECT
    `m_feeling_effect`.`body` AS `m_feeling_effect__body`
FROM `m_feeling_effect`
WHERE
        `m_feeling_effect`.`m_effect_id` = ?
    AND `m_feeling_effect`.`del_flag` = 0";
		}
	}

	protected override IList<object> ParamList{
		get{
			return _ParamList;
		}
	}

	protected override bool GetResult(IList<VFJsonDictionary> result)
	{
		foreach (VFJsonDictionary record in result) {
			Effect.FeelingList.Add(new VFMessage(record.GetString(Key.m_feeling_effect__body, string.Empty)));
		}
		return result.Count > 0;
	}
}

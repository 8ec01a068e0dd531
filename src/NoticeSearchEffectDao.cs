/*
 * Looks up the body text of one notification effect by effect id, writes it into a
 * NoticeSearchEffect supplied by the caller, and returns whether a row was found.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// 通知エフェクト情報のDatabaseアクセスクラス
/// </summary>
public class NoticeSearchEffectDao: AbstractVFSqliteSelectDao<bool>
{
    /// <summary>
    /// 通知エフェクト情報のカラム名
	/// レイアウト名 + '__' + カラム名
	/// 英数字(アンダースコア含む)のみで入力すること
    /// </summary>
    private enum Key
    {
    	/// <summary>
    	/// 通知エフェクト情報_本文
    	/// </summary>
    	m_notification_effect__body,
    }

	private IList<object> _ParamList = new List<object>();

	public NoticeSearchEffectDao(IVFResource dbFile, System.Action<bool> callback, 
		int effectId, NoticeSearchEffect effect):base(dbFile, callback)
	{		
		// effectId is the only value, and it is bound to the single ? in Query.
		_ParamList.Add (effectId);
		Effect = effect;
	}
	private NoticeSearchEffect Effect;
	
	protected override string Query
    {
    	get{
			//Query文を返す    
    		return @"
SELECT
    `m_notification_effect`.`body` AS `m_notification_effect__body`
FROM `m_notification_effect`
WHERE
        `m_notification_effect`.`m_effect_id` = ?
    AND `m_notification_effect`.`del_flag` = 0";
		}
    } 

    protected override IList<object> ParamList{
		get{
			//引数がある場合、ここにListで渡す
			return _ParamList;
		}
	}

	protected override bool GetResult(IList<VFJsonDictionary> result)
	{
		// When no live row matches, Effect.Text is left untouched and false is returned.
		if (result.Count == 0) {
			return false;
		}

		// Only the first row is read, and a missing body becomes a message built from an empty
		// string.
		Effect.Text = new VFMessage(result [0].GetString (Key.m_notification_effect__body, string.Empty));

		return true;
	}
}

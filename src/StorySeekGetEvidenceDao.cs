/*
 * Looks up the image file name of one live evidence record by id and returns it as a DlTexture, or
 * null when no row matches.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// 証拠情報のDatabase接続クラス
/// </summary>
public class StorySeekGetEvidenceDao: AbstractVFSqliteSelectDao<IVFTexture>
{
    /// <summary>
    /// 証拠情報のカラム名
	/// レイアウト名 + '__' + カラム名
	/// 英数字(アンダースコア含む)のみで入力すること
    /// </summary>
    private enum Key
    {
		/// <summary>
		/// 証拠情報image
		/// </summary>
		m_story_evidence__image_file_name,
    }

	private IList<object> _ParamList = new List<object>();

	public StorySeekGetEvidenceDao(IVFResource dbFile, System.Action<IVFTexture> callback,
		int evidenceId):base(dbFile, callback)
	{		
		// The evidence id is bound to the single ? in Query.
		_ParamList.Add (evidenceId);
	}
	
	protected override string Query
    {
    	get{
			//Query文を返す    
    		return @"
			SELECT
			    `m_story_evidence`.`image_file_name`             AS `m_story_evidence__image_file_name`
			FROM `m_story_evidence`
			WHERE
		        `m_story_evidence`.`m_story_evidence_id` = ?
		    AND `m_story_evidence`.`del_flag` = 0";
		}
    } 

    protected override IList<object> ParamList{
		get{
			//引数がある場合、ここにListで渡す
			return _ParamList;
		}
	}

	protected override IVFTexture GetResult(IList<VFJsonDictionary> result)
	{
		if (result == null || result.Count == 0) {
			return null;
		}

		// Only the first row is used, and a missing name becomes an empty string.
		string imageFileName = result [0].GetString (Key.m_story_evidence__image_file_name,string.Empty);
		// The .png extension is appended unless the name already contains it anywhere: key01
		// becomes key01.png while map.png is kept as it is, and an empty name therefore becomes
		// .png.
		VFTexture dlTexture = new DlTexture(imageFileName.Contains(".png")?imageFileName:imageFileName+".png");
		return dlTexture;
	}
}

/*
 * Loads every row of the judge comment table and returns them grouped first by sheet number and
 * then by line number. Query supplies a SELECT without parameters whose aliases match the Key
 * members, GetResult builds the nested dictionaries from the rows, and CreateDto turns each row
 * into one JudgeCommentDto. The callback given to the constructor takes the same nested dictionary
 * type that GetResult returns.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// 判定コメント情報のDatabase接続クラス
/// </summary>
public class JudgeCommentDao: AbstractVFSqliteSelectDao<IDictionary<int, IDictionary<int, IList<JudgeCommentDto>>>>
{
    /// <summary>
    /// 判定コメント情報のカラム名
	/// レイアウト名 + '__' + カラム名
	/// 英数字(アンダースコア含む)のみで入力すること
    /// </summary>
    private enum Key
    {
		/// <summary>
		/// 判定コメントjudge_comment_id
		/// </summary>
		m_judge_comment__judge_comment_id,
		/// <summary>
		/// 判定コメントcomment
		/// </summary>
		m_judge_comment__comment,
        /// <summary>
		/// 判定コメントline_number
		/// </summary>
		m_judge_comment__line_number,
		/// <summary>
		/// 判定コメントsheet_number
		/// </summary>
        m_judge_comment__sheet_number,
		/// <summary>
		/// 判定コメントtype
		/// </summary>
        m_judge_comment__type,
		/// <summary>
		/// 判定コメントposition_x
		/// </summary>
        m_judge_comment__position_x,
		/// <summary>
		/// 判定コメントposition_y
		/// </summary>
        m_judge_comment__position_y,
		/// <summary>
		/// 判定コメントprofile
		/// </summary>
        m_judge_comment__profile,
		/// <summary>
		/// 判定コメントsize
		/// </summary>
        m_judge_comment__size,
		/// <summary>
		/// 判定コメントdisplay_time
		/// </summary>
        m_judge_comment__display_time,
    }

	/// <summary>
	/// Adds no state of its own; the database resource and the callback go straight to the base
	/// class.
	/// </summary>
	public JudgeCommentDao(IVFResource dbFile, System.Action<IDictionary<int, IDictionary<int, IList<JudgeCommentDto>>>> callback):base(dbFile, callback)
	{		
	}
	
	/// <summary>
	/// Each column is aliased as table name, two underscores, then column name, so each alias
	/// matches a Key member; there is no WHERE or ORDER BY, so every row is returned in whatever
	/// order SQLite yields them.
	/// </summary>
	protected override string Query
    {
    	get{
			//Query文を返す  
			string query = @"
			SELECT
			    `m_judge_comment`.`judge_comment_id`         			AS `m_judge_comment__judge_comment_id`,
			    `m_judge_comment`.`comment`                        		AS `m_judge_comment__comment`,
			    `m_judge_comment`.`sheet_number`          			   	AS `m_judge_comment__sheet_number`,
			    `m_judge_comment`.`line_number`          			   	AS `m_judge_comment__line_number`,
				`m_judge_comment`.`type`             					AS `m_judge_comment__type`,
			    `m_judge_comment`.`position_x`  	           			AS `m_judge_comment__position_x`,
			    `m_judge_comment`.`position_y`  	           			AS `m_judge_comment__position_y`,
				`m_judge_comment`.`profile` 							AS `m_judge_comment__profile`,
			    `m_judge_comment`.`size`        						AS `m_judge_comment__size`,
			    `m_judge_comment`.`display_time`     					AS `m_judge_comment__display_time`
			FROM
			    `m_judge_comment`
			";
			
			return query;
			
		}
    } 
    /// <summary>
    /// Null because Query has no ? placeholders to bind.
    /// </summary>
    protected override IList<object> ParamList{
		get{
			//引数がある場合、ここにListで渡す
			return null;
		}
	}

    /// <summary>
    /// 実行
    /// </summary>
	protected override IDictionary<int, IDictionary<int, IList<JudgeCommentDto>>> GetResult(IList<VFJsonDictionary> result)
	{
        IDictionary<int, IDictionary<int, IList<JudgeCommentDto>>> ins = new Dictionary<int, IDictionary<int, IList<JudgeCommentDto>>>();

        // The first pass only creates one empty inner dictionary per distinct sheet number, so the
        // second pass can index ins by sheet without checking that the key exists.
        foreach (VFJsonDictionary record in result) {
            if (!ins.ContainsKey(record.GetInt(Key.m_judge_comment__sheet_number, 0))) {
                ins[record.GetInt(Key.m_judge_comment__sheet_number, 0)] = new Dictionary<int, IList<JudgeCommentDto>>();
            }
        }

        foreach (VFJsonDictionary record in result) {
            // The second pass creates the line list the first time a sheet and line pair is seen,
            // then appends the row, so rows that share both numbers keep their query order inside
            // one list.
            if (!ins[record.GetInt(Key.m_judge_comment__sheet_number, 0)].ContainsKey(record.GetInt(Key.m_judge_comment__line_number, 0))) {
                ins[record.GetInt(Key.m_judge_comment__sheet_number, 0)][record.GetInt(Key.m_judge_comment__line_number, 0)] = new List<JudgeCommentDto>();
            }

            ins[record.GetInt(Key.m_judge_comment__sheet_number, 0)][record.GetInt(Key.m_judge_comment__line_number, 0)].Add(this.CreateDto(record));
        }

        return ins;
    }

    
    /// <summary>
    /// DTO生成処理
    /// </summary>
    /// <returns>JudgeCommentDto</returns>
    private JudgeCommentDto CreateDto(VFJsonDictionary record) 
	{
	    // A null record yields a null DTO instead of a half-filled one.
	    if (record == null) {
	        return null;
	    }
	    
        // Fields are copied one by one with 0 or an empty string as the fallback; type and size
        // are cast from int to their enums, and a C# enum cast does not check the range, so an
        // unknown number becomes an undefined enum value rather than an error.
        JudgeCommentDto dto = new JudgeCommentDto();
        
		//判定コメントID
		dto.CommentId = record.GetInt(Key.m_judge_comment__judge_comment_id, 0);
		//判定コメント
		dto.CommentSentence = record.GetString(Key.m_judge_comment__comment, string.Empty);
		//判定コメントシート番号
		dto.CommentSheetNumber = record.GetInt(Key.m_judge_comment__sheet_number, 0);
		//判定コメント行番号
		dto.CommentLineNumber = record.GetInt(Key.m_judge_comment__line_number, 0);
		//判定コメント補足説明表示タイプ
        dto.CommentType = (CommentType)record.GetInt(Key.m_judge_comment__type, 0);
		//判定コメントX座標
		dto.CommentPositionX = record.GetInt(Key.m_judge_comment__position_x, 0);
		//判定コメントY座標
		dto.CommentPositionY = record.GetInt(Key.m_judge_comment__position_y, 0);
		//判定コメントプロフィール
		dto.CommentProfile = record.GetString(Key.m_judge_comment__profile, string.Empty);
		// 判定コメント大きさ
		dto.CommentLargeScale = (JudgeCommentLargeType)record.GetInt(Key.m_judge_comment__size, 0);
		//判定コメント表示時間
		dto.CommentDisplayTime = record.GetInt(Key.m_judge_comment__display_time, 0);
		
		return dto;
	}
	
}

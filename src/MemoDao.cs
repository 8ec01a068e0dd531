/*
 * Reads all live memo rows joined to their live index entries and folds them into memo pages.
 * Query orders the rows by index sort number and then by memo sort number. CreateDto walks them in
 * that order, starting a new MemoPageDto whenever the index image file name changes and otherwise
 * appending the body to the current page. GetResult only copies that list into a new one.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// メモ情報のDatabase接続クラス
/// </summary>
public class MemoDao: AbstractVFSqliteSelectDao<IList<MemoPageDto>>
{
    /// <summary>
    /// メモ情報のカラム名
	/// レイアウト名 + '__' + カラム名
	/// 英数字(アンダースコア含む)のみで入力すること
    /// </summary>
    private enum Key
    {
    	/// <summary>
    	/// 目次情報_目次画像ファイル名
    	/// </summary>
    	m_story_memo_index__image_file_name,
    	/// <summary>
    	/// 目次情報_色
    	/// </summary>
    	m_story_memo_index__color,
    	/// <summary>
    	/// メモ情報_本文
    	/// </summary>
    	m_story_memo__body,
    }

	public MemoDao(IVFResource dbFile, System.Action<IList<MemoPageDto>> callback):base(dbFile, callback)
	{		
	}
	
	protected override string Query
    {
    	get{
			//Query文を返す  
			StringBuilder queryBuilder = new StringBuilder();
			// The del_flag tests in the join and in WHERE drop a memo when either it or its index
			// is deleted; the ORDER BY keeps the rows of one index next to each other, which the
			// grouping in CreateDto depends on.
			queryBuilder.Append(@"
			SELECT 
				`m_story_memo_index`.`m_story_memo_index_id`	AS `m_story_memo_index__m_story_memo_index_id`, 
				`m_story_memo_index`.`image_file_name`			AS `m_story_memo_index__image_file_name`, 
				`m_story_memo_index`.`color`					AS `m_story_memo_index__color`, 
				`m_story_memo_index`.`sort_number`				AS `m_story_memo_index__sort_number`, 
				`m_story_memo`		.`m_story_memo_id`			AS `m_story_memo__m_story_memo_id`, 
				`m_story_memo`		.`m_story_memo_index_id`	AS `m_story_memo__m_story_memo_index_id`, 
				`m_story_memo`		.`body`						AS `m_story_memo__body`, 
				`m_story_memo`		.`sort_number`				AS `m_story_memo__sort_number` 
			FROM 
				`m_story_memo` 
			INNER JOIN 
				`m_story_memo_index` 
				ON ( 
					`m_story_memo_index`.`m_story_memo_index_id` = `m_story_memo`.`m_story_memo_index_id` 
				AND `m_story_memo_index`.`del_flag` = 0 
				) 
			WHERE 
				`m_story_memo`.`del_flag` = 0 
			ORDER BY 
				`m_story_memo_index`.`sort_number` ASC, 
				`m_story_memo`.`sort_number` ASC 
			");
    		return queryBuilder.ToString();
		}
    } 

    protected override IList<object> ParamList{
		get{
			// No placeholders in Query, so no parameters are supplied.
			return null;
		}	
	}

	protected override IList<MemoPageDto> GetResult(IList<VFJsonDictionary> result)
	{
		List<MemoPageDto> dtoList = new List<MemoPageDto>();
		dtoList.AddRange(this.CreateDto(result));
		return dtoList;
	}

	private List<MemoPageDto> CreateDto(IList<VFJsonDictionary> result) 
	{
		List<MemoPageDto> dtoList = new List<MemoPageDto>();
		// Starts as null so the first row, whose name is at least an empty string, always opens a
		// page. Example: rows with image names A, A, B give two pages, A with two items and B with
		// one.
		string oldImageName = null;
		MemoPageDto dto = null;

		foreach (VFJsonDictionary record in result) 
		{
			string newImageName = record.GetString(Key.m_story_memo_index__image_file_name, string.Empty);
			if (newImageName != oldImageName) {
				// 新規のページ
				if (dto != null) {
					dtoList.Add(dto);
				}
				dto = new MemoPageDto();
				dto.ItemList = new List<string>();
				// The first body of a page is added here, and later rows with the same name add
				// theirs in the else branch; each body passes through StringUtil.ReplaceUserName,
				// and the colour string passes through HexToColor.
				dto.ItemList.Add(StringUtil.ReplaceUserName(record.GetString(Key.m_story_memo__body, string.Empty)));
				dto.HeadColor = StringUtil.HexToColor(record.GetString(Key.m_story_memo_index__color, string.Empty));
				// An atlas object is built for each new page, and a sprite is fetched only when
				// the image name is not empty; otherwise NameImage is left unset.
				VFAtlas memoAtlas = new VFAtlas("MemoAtlas", ResourceDirectory.MemoAtlas);
				if (!string.IsNullOrEmpty(newImageName)) {
					dto.NameImage = memoAtlas.GetSprite(newImageName);
				}
			} else {
				// 同じページ
				dto.ItemList.Add(StringUtil.ReplaceUserName(record.GetString(Key.m_story_memo__body, string.Empty)));
			}

			oldImageName = newImageName;
		}
		// The page still open after the loop has not been added yet; with no rows dto stays null
		// and the list comes back empty.
		if (dto != null) {
			dtoList.Add(dto);
		}

		return dtoList;
	}
}

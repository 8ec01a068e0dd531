/*
 * Reads the character-selection screen settings from m_event_chara_select rows whose del_flag is
 * 0. It returns one EventStorySelectionCharaDto built from the first non-null row, or null. Most
 * columns are image file names, each wrapped in a DlTexture with ".png" added when the name does
 * not already contain it; the header text is copied as is. GetResult simply forwards the rows to
 * CreateCharaDto, and the constructor's callback is typed to receive that single DTO.
 */
using LANNEZO.Core;
using LANNEZO.Sqlite;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

/**
 * イベントストーリー_キャラ選択Dao
 */
public class EventStorySelectionCharaDao :  AbstractVFSqliteSelectDao<EventStorySelectionCharaDto>
{
	/// <summary>
	/// Stays empty because the query binds no placeholders.
	/// </summary>
	private List<object> _ParamList = new List<object>();

	/**
	 * クエリー結果キー定義
	 */
	private enum Key
	{
		/** m_event_chara_select.m_event_chara_select_id */
		m_event_chara_select__m_event_chara_select_id = 0,
		
		/** m_event_chara_select.detail_button_file_name */
		m_event_chara_select__detail_button_file_name,
		
		/** m_event_chara_select.detail_button_background_file_name */
		m_event_chara_select__detail_button_background_file_name,
		
		/** m_event_chara_select.ok_button_file_name */
		m_event_chara_select__ok_button_file_name,
		
		/** m_event_chara_select.background_file_name */
		m_event_chara_select__background_file_name,
		
		/** m_event_chara_select.selected_frame_file_name */
		m_event_chara_select__selected_frame_file_name,
		
		/** m_event_chara_select.coming_soon_icon_file_name */
		m_event_chara_select__coming_soon_icon_file_name,
		
		/** m_event_chara_select.cleared_icon_file_name */
		m_event_chara_select__cleared_icon_file_name,
		
		/** m_event_chara_select.header_text */
		m_event_chara_select__header_text,
	}
	
	//
	//- public -
	//
	/**
	 * <summary>コンストラクタ</summary>
	 * @param dbFile
	 * @param callback コールバック定義
	 */
	public EventStorySelectionCharaDao(IVFResource dbFile, Action<EventStorySelectionCharaDto> callback) : base(dbFile, callback, null)
	{
	}
	
	//
	//- protected -
	//
	/**
	 * 使用するクエリ
	 */
	protected override string Query
	{
		get
		{
			var builder = new StringBuilder();
			// del_flag = 0 keeps only rows not flagged deleted. With no ORDER BY, when several
			// rows qualify, the one used depends on the order SQLite returns them.
			builder.Append(@"
			SELECT
				`m_event_chara_select`.`m_event_chara_select_id`			AS `m_event_chara_select__m_event_chara_select_id`,
				`m_event_chara_select`.`detail_button_file_name`			AS `m_event_chara_select__detail_button_file_name`,
				`m_event_chara_select`.`detail_button_background_file_name`	AS `m_event_chara_select__detail_button_background_file_name`,
				`m_event_chara_select`.`ok_button_file_name`				AS `m_event_chara_select__ok_button_file_name`,
				`m_event_chara_select`.`background_file_name`				AS `m_event_chara_select__background_file_name`,
				`m_event_chara_select`.`selected_frame_file_name`			AS `m_event_chara_select__selected_frame_file_name`,
				`m_event_chara_select`.`coming_soon_icon_file_name`			AS `m_event_chara_select__coming_soon_icon_file_name`,
				`m_event_chara_select`.`cleared_icon_file_name` 			AS `m_event_chara_select__cleared_icon_file_name`,
				`m_event_chara_select`.`header_text`						AS `m_event_chara_select__header_text`
			FROM
				`m_event_chara_select`
			WHERE
				`m_event_chara_select`.`del_flag` = 0
			");
			
			return builder.ToString();
		}
	}
	
	/**
	 * クエリ組み立て用パラメータ
	 */
	protected override IList<object> ParamList
	{
		get
		{
			return this._ParamList;
		}
	}
	
	/**
	 * <summary>クエリー結果を使いやすい形に変換するする為に実装するメソッドです。
	 * <para>DaoでDB参照した結果を受け取り、DTOを作って返します。</para></summary>
	 * @param result クエリー結果
	 */
	protected override EventStorySelectionCharaDto GetResult(IList<VFJsonDictionary> result)
	{
		// The result can be null: CreateCharaDto returns null when there are no rows or every row
		// is null.
		EventStorySelectionCharaDto list = CreateCharaDto(result);
		
		return list;
	}
	
	//
	//- private -
	//
	/**
	 * <summary>キャラ選択情報Dto</summary>
	 * @param dataTable
	 * @return キャラ選択情報リスト
	 */
	private EventStorySelectionCharaDto CreateCharaDto(IList<VFJsonDictionary> dataTable)
	{
		// The loop returns from inside its body, so at most one row is ever converted. Null rows
		// are skipped, and the first non-null row decides the result.
		foreach (VFJsonDictionary dataRow in dataTable)
		{
			if (dataRow == null)
			{
				continue ;
			}
			
			// Properties whose file name is empty are never assigned, so they keep whatever value
			// the new DTO starts with.
			EventStorySelectionCharaDto eventStorySelectionChara = new EventStorySelectionCharaDto();
			
			// 詳細ボタン画像のファイル名
			string detailButtonFile = dataRow.GetString(Key.m_event_chara_select__detail_button_file_name, string.Empty);
			// An empty name leaves the property unset instead of creating a DlTexture. Otherwise
			// "bg_event" becomes "bg_event.png", and "bg_event.png" is kept as is, since Contains
			// finds ".png" anywhere in the name.
			if (!string.IsNullOrEmpty(detailButtonFile))
			{
				eventStorySelectionChara.DetailButtonFile = new DlTexture(detailButtonFile.Contains(".png") ? detailButtonFile : detailButtonFile + ".png");
			}
			
			// 詳細ボタン用背景ファイル
			string detailButtonBackgroundFile = dataRow.GetString(Key.m_event_chara_select__detail_button_background_file_name, string.Empty);
			// Same empty check and ".png" rule, applied to the detail button background.
			if (!string.IsNullOrEmpty(detailButtonBackgroundFile))
			{
				eventStorySelectionChara.DetailButtonBackgroundFile = new DlTexture(detailButtonBackgroundFile.Contains(".png") ? detailButtonBackgroundFile : detailButtonBackgroundFile + ".png");
			}
			
			// OKボタンのファイル名
			string okButtonFile = dataRow.GetString(Key.m_event_chara_select__ok_button_file_name, string.Empty);
			// Same pattern for the OK button image.
			if (!string.IsNullOrEmpty(okButtonFile))
			{
				eventStorySelectionChara.OkButtonFile = new DlTexture(okButtonFile.Contains(".png") ? okButtonFile : okButtonFile + ".png");
			}
			
			// 背景画像のファイル名
			string backgroundFile = dataRow.GetString(Key.m_event_chara_select__background_file_name, string.Empty);
			// Same pattern for the background image.
			if (!string.IsNullOrEmpty(backgroundFile))
			{
				eventStorySelectionChara.BackgroundFile = new DlTexture(backgroundFile.Contains(".png") ? backgroundFile : backgroundFile + ".png");
			}
			
			// キャラを選択した時の枠画像のファイル名
			string selectedFrameFile = dataRow.GetString(Key.m_event_chara_select__selected_frame_file_name, string.Empty);
			// Same pattern for the frame shown around the selected character.
			if (!string.IsNullOrEmpty(selectedFrameFile))
			{
				eventStorySelectionChara.SelectedFrameFile = new DlTexture(selectedFrameFile.Contains(".png") ? selectedFrameFile : selectedFrameFile + ".png");
			}
			
			// 待ってましたアイコン画像のファイル名
			string comingSoonIconFile = dataRow.GetString(Key.m_event_chara_select__coming_soon_icon_file_name, string.Empty);
			// Same pattern for the coming-soon icon.
			if (!string.IsNullOrEmpty(comingSoonIconFile))
			{
				eventStorySelectionChara.ComingSoonIconFile = new DlTexture(comingSoonIconFile.Contains(".png") ? comingSoonIconFile : comingSoonIconFile + ".png");
			}
			
			// クリアアイコン画像のファイル名
			string clearedIconFile = dataRow.GetString(Key.m_event_chara_select__cleared_icon_file_name, string.Empty);
			// Same pattern for the cleared icon, the last image field.
			if (!string.IsNullOrEmpty(clearedIconFile))
			{
				eventStorySelectionChara.ClearedIconFile = new DlTexture(clearedIconFile.Contains(".png") ? clearedIconFile : clearedIconFile + ".png");
			}
			
			// ヘッダーテキストを返す
			eventStorySelectionChara.HeaderText = dataRow.GetString(Key.m_event_chara_select__header_text, string.Empty);
			
			// HeaderText is the only field kept as raw text, falling back to an empty string
			// rather than null. Returning here ends the loop after the first usable row.
			return eventStorySelectionChara;
		}
		
		// Reached only when the row list is empty or all its rows are null. GetResult passes this
		// null on unchanged.
		return null;
	}
}

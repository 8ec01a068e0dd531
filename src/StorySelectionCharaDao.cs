/*
 * Reads the selection-character data from the m_story_selection_chara table, ignoring rows whose
 * del_flag is not 0, and returns a single StorySelectionCharaDto rather than a list. Query,
 * ParamList and GetResult are the overrides the base select DAO needs. GetResult hands the rows to
 * CreateCharaDto, which builds an object only from the first usable row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Sqlite;
using LANNEZO.Core;

public class StorySelectionCharaDao : AbstractVFSqliteSelectDao<StorySelectionCharaDto>
{
	private enum Key
	{
		m_story_selection_chara__m_story_selection_chara_id,
		m_story_selection_chara__heroine_image_file_name,
		m_story_selection_chara__question,
		m_story_selection_chara__fade_in_image_file_name_top,
		m_story_selection_chara__fade_in_image_file_name_bottom,
	}

	/// <summary>
	/// Always empty, since the query binds no parameters.
	/// </summary>
	private List<object> _ParamList = new List<object>();

	public StorySelectionCharaDao(IVFResource dbFile, Action<StorySelectionCharaDto> callback)
		: base(dbFile, callback, null)
	{
	}

	#region implement AbstractVFSqliteSelectDao<T>

	protected override string Query {
		get {

			StringBuilder b = new StringBuilder();
			// There is no ORDER BY here, so when several rows pass the del_flag filter, the row
			// CreateCharaDto picks depends on the order SQLite returns them in.
			b.Append("\n\t\t\tSELECT\n\t\t\t\t`m_story_selection_chara`.`m_story_selection_chara_id`\tAS `m_story_selection_chara__m_story_selection_chara_id`,\n\t\t\t\t`m_story_selection_chara`.`heroine_image_file_name`\t\tAS `m_story_selection_chara__heroine_image_file_name`,\n\t\t\t\t`m_story_selection_chara`.`question`\t\t\t\t\tAS `m_story_selection_chara__question`,\n\t\t\t\t`m_story_selection_chara`.`fade_in_image_file_name_top`\tAS `m_story_selection_chara__fade_in_image_file_name_top`,\n\t\t\t\t`m_story_selection_chara`.`fade_in_image_file_name_bottom`\tAS `m_story_selection_chara__fade_in_image_file_name_bottom`\n\t\t\tFROM\n\t\t\t\t`m_story_selection_chara`\n\t\t\tWHERE\n\t\t\t\t`m_story_selection_chara`.`del_flag` = 0\n\t\t\t");

			return b.ToString();
		}
	}

	protected override IList<object> ParamList { get { return _ParamList; } }

	protected override StorySelectionCharaDto GetResult(IList<VFJsonDictionary> result)
	{
		StorySelectionCharaDto dto = CreateCharaDto(result);
		return dto;
	}

	#endregion

	private StorySelectionCharaDto CreateCharaDto(IList<VFJsonDictionary> dataTable)
	{
		// Returns on the first non-null row and ignores later rows. It returns null when the list
		// is empty or holds only nulls.
		foreach (VFJsonDictionary data in dataTable) {
			if (data == null) {
				continue;
			}
			StorySelectionCharaDto dto = new StorySelectionCharaDto();

			//ヒロイン画像
			string heroineImageFilename = data.GetString(Key.m_story_selection_chara__heroine_image_file_name, string.Empty);
			if (!string.IsNullOrEmpty(heroineImageFilename)) {
				// For the heroine image, an empty name leaves the field unset. Otherwise .png is
				// appended unless the name already contains it, so hero becomes hero.png.
				dto.HeroineImageFileName = new DlTexture(heroineImageFilename.Contains(".png") ? heroineImageFilename : heroineImageFilename + ".png");
			}

			//選択メッセージ
			dto.Question = data.GetString(Key.m_story_selection_chara__question, string.Empty);

			//フェードイン画像（上）
			string topFadeInImageFilename = data.GetString(Key.m_story_selection_chara__fade_in_image_file_name_top, string.Empty);
			if (!string.IsNullOrEmpty(topFadeInImageFilename)) {
				// Unlike the heroine image, the fade-in names stay plain strings rather than
				// DlTexture, but they get the same .png rule.
				dto.FadeInImageFileNameTop = topFadeInImageFilename.Contains(".png") ? topFadeInImageFilename : topFadeInImageFilename + ".png";
			}
			//フェードイン画像（下）
			string bottomFadeInImageFilename = data.GetString(Key.m_story_selection_chara__fade_in_image_file_name_bottom, string.Empty);
			if (!string.IsNullOrEmpty(bottomFadeInImageFilename)) {
				dto.FadeInImageFileNameBottom = bottomFadeInImageFilename.Contains(".png") ? bottomFadeInImageFilename : bottomFadeInImageFilename + ".png";
			}

			return dto;
		}
		return null;
	}

}

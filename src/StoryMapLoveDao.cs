/*
 * Builds the love-part tab as a three-level tree: GetTabData walks episode types, the episodes of
 * each type and the chapters of each episode, and hands each level's dictionary to its own Create
 * method. A missing dictionary at any level is skipped rather than failing, so a type can end up
 * with no episodes and an episode with no chapters. Every image name follows one rule: an empty
 * name leaves the texture unset, and a name without .png gets the extension appended.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// ラブパートの情報を取得する
public class StoryMapLoveDao : AbstractStoryMapDao<IList<StoryMapLoveEpisodeTypeDto>>
{
    /// <summary>
    /// Keys shared across the three levels; name, m_episode_id and m_episode_type_id are each read
    /// at more than one level.
    /// </summary>
    private enum JsonKey
    {
        episode_type_list,          // ラブ回別情報リスト
        m_episode_type_id,          // ラブ回別ID
        name,                       // ラブ回別タイトル
        release_flag,               // ラブ回別リリースフラグ
        chara_icon_file_name,       // ラブ回別キャラアイコン画像ファイル名
        unreleased_chara_icon_file_name, // ラブ回別未登録キャラアイコン画像ファイル名
        episode_list,               // ラブ回エピソードリスト
        m_episode_id,               // ラブ回エピソードID
        m_episode_rate_id,          // ラブ回エピソードレートID
        purchase_flag,              // ラブ回エピソード購入済みフラグ
        available_flag,             // ラブ回エピソードレート購入可能フラグ
        coin_count,                 // ラブ回エピソードエピソードレート購入料金
        header_file_name,           // ラブ回エピソードトップページヘッダー画像ファイル名
        image_file_name,            // ラブ回エピソードトップページイメージ画像ファイル名
        outline_file_name,          // ラブ回エピソード概要ページ画像ファイル名
        free_read_button_file_name, // ラブ回エピソードの次の話を読むボタン画像ファイル名
        pay_button_file_name,       // ラブ回エピソードの次の話を読むボタン画像ファイル名
        episode_detail_button_file_name, // これまでのあらすじを読むボタン画像ファイル名
        name_icon_file_name,        // 名前表示用ファイル名
        chapter_link_button_file_name, // チャプターリストへボタン画像ファイル名
        album_link_button_file_name, // フォトアルバムへボタン画像ファイル名
        outline_link_button_file_name, // 概要リンクボタン画像ファイル名
        chapter_list,               // ラブ回エピソードチャプターリスト
        m_chapter_id,               // ラブ回エピソードチャプターID
        m_chapter_type_id,          // ラブ回エピソードチャプタータイプID
        chapter_status,             // チャプター状態
        first_m_story_id,           // 開始ストーリーID(コーナー開始とコーナーダイジェスト開始で使用)
        icon_file_name,             // 既読時のチャプターアイコン画像ファイル名
        unreleased_icon_file_name,  // 未読時のチャプターアイコン画像ファイル名
        clear_icon_file_name        // 既読画像ファイル名
    }

    /// <summary>
    /// Passes the callback to the base class; its type fixes the tab data to a list of episode-type
    /// dtos.
    /// </summary>
    public StoryMapLoveDao(Action<StoryMapDto<IList<StoryMapLoveEpisodeTypeDto>>> callback) : base(callback)
    {
    }

    /// <summary>
    /// Selects the StoryMapLove endpoint.
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.StoryMapLove; }
    }

    /// <summary>
    /// Returns an empty list when episode_type_list is missing. Iteration uses Keys, not
    /// SortedKeys, so order at each level follows whatever Keys enumerates rather than a sort.
    /// </summary>
    protected override IList<StoryMapLoveEpisodeTypeDto> GetTabData(VFJsonDictionary result)
    {
        IList<StoryMapLoveEpisodeTypeDto> storyMapLoveEpisodeTypeInfo = new List<StoryMapLoveEpisodeTypeDto>();

        var episodeTypes = result.GetJsonDic(JsonKey.episode_type_list);
        if (episodeTypes == null) return storyMapLoveEpisodeTypeInfo;

        foreach (string episodeTypeKey in episodeTypes.Keys)
        {
            var episodeTypeJson = episodeTypes.GetJsonDic(episodeTypeKey);
            // When GetJsonDic yields null for a key, that entry is dropped and no dto is added for
            // it.
            if (episodeTypeJson == null) continue;

            var episodeTypeDto = CreateStoryMapLoveEpisodeTypeDto(episodeTypeJson);

            var episodes = episodeTypeJson.GetJsonDic(JsonKey.episode_list);
            IList<StoryMapLoveEpisodeDto> storyMapLoveEpisodeInfo = new List<StoryMapLoveEpisodeDto>();

            // A missing episode_list keeps the type in the result with no episodes instead of
            // skipping it.
            if (episodes != null)
            {
                foreach (string episodeKey in episodes.Keys)
                {
                    var episodeJson = episodes.GetJsonDic(episodeKey);
                    if (episodeJson == null) continue;

                    // The episode is added to the list before its chapters are read; the chapter
                    // list is attached afterwards through the same dto reference, so the listed
                    // entry sees it.
                    var episodeDto = CreateStoryMapLoveEpisodeDto(episodeJson);
                    storyMapLoveEpisodeInfo.Add(episodeDto);

                    var chapters = episodeJson.GetJsonDic(JsonKey.chapter_list);
                    IList<StoryMapLoveChapterDto> storyMapLoveChapterInfo = new List<StoryMapLoveChapterDto>();
                    
                    // Likewise a missing chapter_list keeps the episode with no chapters.
                    if (chapters != null)
                    {
                        foreach (string chapterKey in chapters.Keys)
                        {
                            var chapterJson = chapters.GetJsonDic(chapterKey);
                            if (chapterJson == null) continue;

                            var chapterDto = CreateStoryMapLoveChapterDto(chapterJson);
                            storyMapLoveChapterInfo.Add(chapterDto);
                        }
                    }

                    // Assigned even when chapter_list is absent, so every kept episode gets a
                    // list, possibly empty.
                    episodeDto.ChapterDtoList = storyMapLoveChapterInfo;
                }
            }

            // Every kept type likewise gets an episode list, possibly empty, before it is added to
            // the result.
            episodeTypeDto.EpisodeDtoList = storyMapLoveEpisodeInfo;

            storyMapLoveEpisodeTypeInfo.Add(episodeTypeDto);
        }

        return storyMapLoveEpisodeTypeInfo;
    }

    /// <summary>
    /// Reads the type header and its two character icons. By the .png rule chara_01 becomes
    /// chara_01.png while chara_01.png stays as is; Contains matches anywhere in the name, so
    /// a.png.bak is also left unchanged.
    /// </summary>
    private StoryMapLoveEpisodeTypeDto CreateStoryMapLoveEpisodeTypeDto(VFJsonDictionary json)
    {
        var dto = new StoryMapLoveEpisodeTypeDto();
        dto.EpisodeTypeId = json.GetInt(JsonKey.m_episode_type_id, 0);
        dto.EpisodeName = json.GetString(JsonKey.name, string.Empty);
        dto.ReleaseFlag = json.GetBool(JsonKey.release_flag, false);

        // An empty or absent name leaves ReleasedFileName unset rather than creating a texture for
        // an empty name.
        var mainFileName = json.GetString(JsonKey.chara_icon_file_name, string.Empty);
        if (!string.IsNullOrEmpty(mainFileName))
        {
            dto.ReleasedFileName = new DlTexture(mainFileName.Contains(".png") ? mainFileName : mainFileName + ".png");
        }

        // The unreleased icon follows the same rule independently, so a type may have one icon set
        // and not the other.
        var unreleasedFileName = json.GetString(JsonKey.unreleased_chara_icon_file_name, string.Empty);
        if (!string.IsNullOrEmpty(unreleasedFileName))
        {
            dto.UnreleasedFileName = new DlTexture(unreleasedFileName.Contains(".png") ? unreleasedFileName : unreleasedFileName + ".png");
        }

        return dto;
    }

    /// <summary>
    /// Maps the episode-level purchase data and its nine button and image textures; coin_count
    /// becomes Price. Each texture is set only when its file name is non-empty, so consumers must
    /// allow for unset properties.
    /// </summary>
    private StoryMapLoveEpisodeDto CreateStoryMapLoveEpisodeDto(VFJsonDictionary json)
    {
        var dto = new StoryMapLoveEpisodeDto();
        dto.EpisodeId = json.GetInt(JsonKey.m_episode_id, 0);
        dto.EpisodeTypeId = json.GetInt(JsonKey.m_episode_type_id, 0);
        dto.EpisodeRateId = json.GetInt(JsonKey.m_episode_rate_id, 0);
        dto.PurchaseFlag = json.GetBool(JsonKey.purchase_flag, false);
        dto.Price = json.GetInt(JsonKey.coin_count, 0);
        dto.Name = json.GetString(JsonKey.name, string.Empty);

        // For example a header name of top_01 is loaded as top_01.png.
        var headerFileName = json.GetString(JsonKey.header_file_name, string.Empty);
        if (!string.IsNullOrEmpty(headerFileName))
        {
            dto.HeaderFileName = new DlTexture(headerFileName.Contains(".png") ? headerFileName : headerFileName + ".png");
        }

        var imageFileName = json.GetString(JsonKey.image_file_name, string.Empty);
        if (!string.IsNullOrEmpty(imageFileName))
        {
            dto.ImageFileName = new DlTexture(imageFileName.Contains(".png") ? imageFileName : imageFileName + ".png");
        }

        var freeReadButtonFileName = json.GetString(JsonKey.free_read_button_file_name, string.Empty);
        if (!string.IsNullOrEmpty(freeReadButtonFileName))
        {
            dto.FreeReadButtonFileName = new DlTexture(freeReadButtonFileName.Contains(".png") ? freeReadButtonFileName : freeReadButtonFileName + ".png");
        }

        var payButtonFileName = json.GetString(JsonKey.pay_button_file_name, string.Empty);
        if (!string.IsNullOrEmpty(payButtonFileName))
        {
            dto.PayButtonFileName = new DlTexture(payButtonFileName.Contains(".png") ? payButtonFileName : payButtonFileName + ".png");
        }

        var episodeDetailButtonFileName = json.GetString(JsonKey.episode_detail_button_file_name, string.Empty);
        if (!string.IsNullOrEmpty(episodeDetailButtonFileName))
        {
            dto.EpisodeDetailButtonFileName = new DlTexture(episodeDetailButtonFileName.Contains(".png") ? episodeDetailButtonFileName : episodeDetailButtonFileName + ".png");
        }

        var nameIconFileName = json.GetString(JsonKey.name_icon_file_name, string.Empty);
        if (!string.IsNullOrEmpty(nameIconFileName))
        {
            dto.NameIconFileName = new DlTexture(nameIconFileName.Contains(".png") ? nameIconFileName : nameIconFileName + ".png");
        }

        var chapterLinkButtonFileName = json.GetString(JsonKey.chapter_link_button_file_name, string.Empty);
        if (!string.IsNullOrEmpty(chapterLinkButtonFileName))
        {
            dto.ChapterLinkButtonFileName = new DlTexture(chapterLinkButtonFileName.Contains(".png") ? chapterLinkButtonFileName : chapterLinkButtonFileName + ".png");
        }

        var albumLinkButtonFileName = json.GetString(JsonKey.album_link_button_file_name, string.Empty);
        if (!string.IsNullOrEmpty(albumLinkButtonFileName))
        {
            dto.AlbumLinkButtonFileName = new DlTexture(albumLinkButtonFileName.Contains(".png") ? albumLinkButtonFileName : albumLinkButtonFileName + ".png");
        }

        var outlineLinkButtonFileName = json.GetString(JsonKey.outline_link_button_file_name, string.Empty);
        if (!string.IsNullOrEmpty(outlineLinkButtonFileName))
        {
            dto.OutlineLinkButtonFileName = new DlTexture(outlineLinkButtonFileName.Contains(".png") ? outlineLinkButtonFileName : outlineLinkButtonFileName + ".png");
        }

        return dto;
    }

    /// <summary>
    /// Maps one chapter; chapter_status stays a raw integer and first_m_story_id becomes
    /// OpeningStoryId. Its three icons follow the same empty check and .png rule as the other
    /// textures.
    /// </summary>
    private StoryMapLoveChapterDto CreateStoryMapLoveChapterDto(VFJsonDictionary json)
    {
        var dto = new StoryMapLoveChapterDto();
        dto.ChapterId = json.GetInt(JsonKey.m_chapter_id, 0);
        dto.Episodeid = json.GetInt(JsonKey.m_episode_id, 0);
        dto.ChapterTypeId = json.GetInt(JsonKey.m_chapter_type_id, 0);
        dto.Name = json.GetString(JsonKey.name, string.Empty);
        dto.ChapterStatus = json.GetInt(JsonKey.chapter_status, 0);
        dto.OpeningStoryId = json.GetInt(JsonKey.first_m_story_id, 0);

        var iconFileName = json.GetString(JsonKey.icon_file_name, string.Empty);
        if (!string.IsNullOrEmpty(iconFileName))
        {
            dto.IconFileName = new DlTexture(iconFileName.Contains(".png") ? iconFileName : iconFileName + ".png");
        }

        var unreleasedIconFileName = json.GetString(JsonKey.unreleased_icon_file_name, string.Empty);
        if (!string.IsNullOrEmpty(unreleasedIconFileName))
        {
            dto.UnreleasedIconFileName = new DlTexture(unreleasedIconFileName.Contains(".png") ? unreleasedIconFileName : unreleasedIconFileName + ".png");
        }

        var clearIconFileName = json.GetString(JsonKey.clear_icon_file_name, string.Empty);
        if (!string.IsNullOrEmpty(clearIconFileName))
        {
            dto.ClearIconFileName = new DlTexture(clearIconFileName.Contains(".png") ? clearIconFileName : clearIconFileName + ".png");
        }

        return dto;
    }
}

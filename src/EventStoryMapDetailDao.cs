/*
 * Turns the event story map detail response into one EventStorymapDetailDto. Scalar fields are
 * copied first. The event_rank_hurdle_list dictionary becomes a rank-to-value map. Four file lists
 * (obtained files, early-clear rewards, all-character-clear rewards and ranking rewards) are each
 * built entry by entry through CreateOtokoFileDto. The DAO is bound to WebCgi.EventStorymapDetail,
 * and GetResult returns the same type the constructor's callback accepts. CreateOtokoFileDto fills
 * a full DTO for entries whose get_flag is set and only a reduced DTO with a fixed thumbnail for
 * the rest.
 */
using System;
using System.Collections.Generic;

public class EventStorymapDetailDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<EventStorymapDetailDto>
{
    public EventStorymapDetailDao(Action<EventStorymapDetailDto> callback)
        : base(callback, null)
    { }

    protected override LANNEZO.Core.IVFCgi Cgi
    {
        get
        {
            return WebCgi.EventStorymapDetail;
        }
    }

    /// <summary>
    /// The members are handed to the dictionary's Get* accessors in place of key strings, so they
    /// keep the response's snake_case spelling; renaming a member changes which field is read.
    /// </summary>
    private enum JsonKey
    {
        event_storymap_detail,
        target_event_open_flag,
        current_story_name,
        early_clear_date_text,
        event_story_id,
        rank_icon_file_name,
        get_otoko_file_count,
        get_otoko_file_list,
        otoko_file_id,
        thumbnail_file_name,
        otoko_file_name,
        rarity,
        file_title,
        file_number,
        still_file_name,
        character_comment,
        get_condition_title,
        get_condition_caption,
        heroine_comment,
        heroine_file_name,
        remember_story_id,
        voice_file_name,
        character_comment_frame_file_name,
        character_comment_label_file_name,
        get_flag,
        last_update,
        popup_base_file_name,
        character_comment_name_text,
        early_clear_reward_file_list,
        all_chara_clear_reward_file_list,
        ranking_reward_file_list,
        event_rank_hurdle_list,
        event_rank,
        target_event_entry_flag,
    }

    /// <summary>
    /// Builds a new DTO on each call and reads fields in a fixed order. The nested blocks only
    /// limit the scope of the temporary lists, and the single return sits at the innermost level,
    /// so every list step runs before it.
    /// </summary>
    protected override EventStorymapDetailDto GetResult(LANNEZO.Core.VFJsonDictionary result)
    {
        EventStorymapDetailDto dto = new EventStorymapDetailDto();
        dto.IsTargetEventOpen = result.GetBool(JsonKey.target_event_open_flag);
        dto.CurrentStoryName = result.GetString(JsonKey.current_story_name);
        // Rank holds the rank icon file name string; the numeric rank is read separately into
        // EventRank below.
        dto.Rank = result.GetString(JsonKey.rank_icon_file_name);
        dto.EarlyClearDateText = result.GetString(JsonKey.early_clear_date_text);
        // Only an exactly empty string is replaced with "---"; a null value passes through
        // unchanged.
        if (dto.EarlyClearDateText == string.Empty)
        {
            dto.EarlyClearDateText = "---";
        }
        dto.EventStoryId = result.GetInt(JsonKey.event_story_id);
        dto.OtokoFileCount = result.GetInt(JsonKey.get_otoko_file_count);
        {
            // The hurdle list must be present, because tmpDic is dereferenced with no null check;
            // each key is a numeric rank and each value the number stored for it.
            LANNEZO.Core.VFJsonDictionary tmpDic = result.GetJsonDic(JsonKey.event_rank_hurdle_list);
            dto.RankHurdle = new Dictionary<AchievementRank, int>();
            // Each key is parsed with int.Parse and cast to AchievementRank, so a non-numeric key
            // throws FormatException and a repeated rank throws from Dictionary.Add. For example,
            // key "2" with value 500 adds (AchievementRank)2 → 500 to the map.
            foreach (string key in tmpDic.SortedKeys)
            {
                dto.RankHurdle.Add((AchievementRank)int.Parse(key), tmpDic.GetInt(key));
            }
        }
        dto.EventRank = result.GetInt(JsonKey.event_rank);
        dto.IsTargetEventEntry = result.GetBool(JsonKey.target_event_entry_flag);

        {
            List<OtokoFileDto> tmpList = new List<OtokoFileDto>();
            {
                // A list is assigned to the DTO only when its dictionary exists, so a missing list
                // leaves the DTO property at its default rather than an empty list. Entries that
                // are not dictionaries are skipped. Iteration uses Keys, not SortedKeys, so the
                // list order follows that enumeration.
                LANNEZO.Core.VFJsonDictionary otokoFileJson = result.GetJsonDic(JsonKey.get_otoko_file_list);
                if (otokoFileJson != null)
                {
                    foreach (string key in otokoFileJson.Keys)
                    {
                        LANNEZO.Core.VFJsonDictionary json = otokoFileJson.GetJsonDic(key);
                        if (json == null)
                        {
                            continue;
                        }

                        tmpList.Add(CreateOtokoFileDto(json));
                    }
                    dto.OtokoFileDtolist = tmpList;
                }

                {
                    List<OtokoFileDto> tmpList2 = new List<OtokoFileDto>();
                    {
                        // otokoFileJson is reused for the remaining three lists, and each one
                        // follows the same skip-and-assign pattern: early-clear rewards here, then
                        // all-character-clear rewards, then ranking rewards.
                        otokoFileJson = result.GetJsonDic(JsonKey.early_clear_reward_file_list);
                        if (otokoFileJson != null)
                        {
                            foreach (string key in otokoFileJson.Keys)
                            {
                                LANNEZO.Core.VFJsonDictionary json = otokoFileJson.GetJsonDic(key);
                                if (json == null)
                                {
                                    continue;
                                }

                                tmpList2.Add(CreateOtokoFileDto(json));
                            }
                            dto.EarlyClearRewardOtokoFileList = tmpList2;
                        }

                        {
                            List<OtokoFileDto> tmpList3 = new List<OtokoFileDto>();
                            {
                                otokoFileJson = result.GetJsonDic(JsonKey.all_chara_clear_reward_file_list);
                                if (otokoFileJson != null)
                                {
                                    foreach (string key in otokoFileJson.Keys)
                                    {
                                        LANNEZO.Core.VFJsonDictionary json = otokoFileJson.GetJsonDic(key);
                                        if (json == null)
                                        {
                                            continue;
                                        }

                                        tmpList3.Add(CreateOtokoFileDto(json));
                                    }
                                    dto.AllClearRewardOtokoFileList = tmpList3;
                                }

                                {
                                    List<OtokoFileDto> tmpList4 = new List<OtokoFileDto>();
                                    {
                                        otokoFileJson = result.GetJsonDic(JsonKey.ranking_reward_file_list);
                                        if (otokoFileJson != null)
                                        {
                                            foreach (string key in otokoFileJson.Keys)
                                            {
                                                LANNEZO.Core.VFJsonDictionary json = otokoFileJson.GetJsonDic(key);
                                                if (json == null)
                                                {
                                                    continue;
                                                }

                                                tmpList4.Add(CreateOtokoFileDto(json));
                                            }
                                            dto.RankRewardOtokoFileList = tmpList4;
                                        }
                                        // Reached for every response that got past the hurdle
                                        // parsing, whether or not any of the four lists were
                                        // present.
                                        return dto;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /**
     * <summary>
     * オトコファイル一覧を作成。
     * </summary>
     */
    private OtokoFileDto CreateOtokoFileDto(LANNEZO.Core.VFJsonDictionary json)
    {
        // Both branches read file_number, rarity and the get-condition title and caption. Only
        // obtained files (get_flag true) also get their id, images, comments, voice and story id.
        OtokoFileDto dto = new OtokoFileDto();
        if (json.GetBool(JsonKey.get_flag))
        {
            dto.OtokoFileId = json.GetInt(JsonKey.otoko_file_id);
            string thumbnailFileName = json.GetString(JsonKey.thumbnail_file_name);
            if (!string.IsNullOrEmpty(thumbnailFileName))
            {
                // The thumbnail texture is created only for a non-empty name, and
                // OtokoFileThumbnail stays unset otherwise; PopupBase below is created from
                // whatever name the entry carries.
                dto.OtokoFileThumbnail = new DlTexture(thumbnailFileName);
            }
            dto.OtokoFileImageName = json.GetString(JsonKey.otoko_file_name);
            dto.Rarity = json.GetInt(JsonKey.rarity);
            dto.FileTitle= new LANNEZO.Core.VFMessage(json.GetString(JsonKey.file_title));
            dto.FileNumber = json.GetInt(JsonKey.file_number);
            dto.StillFileName = json.GetString(JsonKey.still_file_name);
            dto.CharacterComment = new LANNEZO.Core.VFMessage(json.GetString(JsonKey.character_comment));
            dto.GetConditionTitle = new LANNEZO.Core.VFMessage(json.GetString(JsonKey.get_condition_title));
            dto.GetConditionCaption = new LANNEZO.Core.VFMessage(json.GetString(JsonKey.get_condition_caption));
            dto.HeroineComment = new LANNEZO.Core.VFMessage(json.GetString(JsonKey.heroine_comment));
            dto.HeroineCommentTextureName = json.GetString(JsonKey.heroine_file_name);
            dto.StoryId = json.GetInt(JsonKey.remember_story_id);
            dto.VoiceFileName = json.GetString(JsonKey.voice_file_name);
            dto.CharacterCommentImageName = json.GetString(JsonKey.character_comment_frame_file_name);
            // get_flag is already known to be true inside this branch, so IsGained is always true
            // here; the else branch never assigns it.
            dto.IsGained = json.GetBool(JsonKey.get_flag);
            dto.LastUpdate = json.GetLong(JsonKey.last_update);
            dto.PopupBase = new DlTexture(json.GetString(JsonKey.popup_base_file_name));
            dto.CharacterCommentNameText = new LANNEZO.Core.VFMessage(json.GetString(JsonKey.character_comment_name_text));
        }
        else
        {
            dto.FileNumber = json.GetInt(JsonKey.file_number);
            dto.Rarity = json.GetInt(JsonKey.rarity);
            // Files that are not yet obtained always get this fixed thumbnail, and their id,
            // title, comments and images stay unset.
            dto.OtokoFileThumbnail = new DlTexture("object_event_icon_otokofile_question.png");
            dto.GetConditionTitle = new LANNEZO.Core.VFMessage(json.GetString(JsonKey.get_condition_title));
            dto.GetConditionCaption = new LANNEZO.Core.VFMessage(json.GetString(JsonKey.get_condition_caption));
        }

        
        return dto;
    }

}

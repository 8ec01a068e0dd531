/*
 * Reads the save slot list from WebCgi.SaveSlotList. GetResult walks the save_slot_list dictionary
 * and builds a SaveSlotDto through CreateSaveSlotDto for each value that GetJsonDic returns. Each
 * DTO carries the story position (season, episode, chapter and story), the story's script file
 * names, and the ticket and purchase flags. Slot order follows the dictionary's Keys, not
 * SortedKeys.
 */
using System.Collections.Generic;

using LANNEZO.Core;

public class SaveSlotDao : AbstractVFHttpConnectDicDao<IList<SaveSlotDto>> {
    public SaveSlotDao(System.Action<IList<SaveSlotDto>> callback) : base(callback)
    {
    }
    
    protected override IVFCgi Cgi {
        get { return WebCgi.SaveSlotList; }
    }
    
    protected override IList<SaveSlotDto> GetResult (VFJsonDictionary result)
    {
        List<SaveSlotDto> saveSlotList = new List<SaveSlotDto>();
        // save_slot_list is read without a presence check, so the response must contain it before
        // its Keys are walked.
        VFJsonDictionary oneSaveSlot = result.GetJsonDic(JsonKey.save_slot_list);
        
        // セーブスロットリストを取り出す
        foreach (string key in oneSaveSlot.Keys) {
            // Values for which GetJsonDic gives null are skipped, so the list can hold fewer slots
            // than there are keys.
            VFJsonDictionary slotList = oneSaveSlot.GetJsonDic(key);        
            
            if (slotList == null) {
                continue;
            }
            
            saveSlotList.Add(
                CreateSaveSlotDto(slotList)
            );
        }
        
        return saveSlotList;
    }
    /// <summary>
    /// Only SeasonId is converted to an enum. The other ids stay ints, and the names and script
    /// file names stay plain strings.
    /// </summary>
    private SaveSlotDto CreateSaveSlotDto(VFJsonDictionary json)
    {
        SaveSlotDto save = new SaveSlotDto();
        // The cast accepts any integer, including ones with no SeasonId member.
        save.SeasonId                               = (SeasonId) json.GetInt(JsonKey.season_id);
        save.EpisodeTypeId                        = json.GetInt(JsonKey.episode_type_id);
        save.EpisodeId                              = json.GetInt(JsonKey.episode_id);
        save.ChapterId                              = json.GetInt(JsonKey.chapter_id);
        save.StoryId                                = json.GetInt(JsonKey.story_id);
        save.StoryName                             = json.GetString(JsonKey.story_name);
        save.StoryTypeId                        = json.GetInt(JsonKey.story_type_id);
        save.StoryTypeName                      = json.GetString(JsonKey.story_type_name);
        save.StoryScenarioScriptFileName       = json.GetString(JsonKey.story_scenario_script_file_name);
        save.StorySnsScriptFileName         = json.GetString(JsonKey.story_sns_script_file_name);
        save.StoryChatScriptFileName      = json.GetString(JsonKey.story_chat_script_file_name);
        save.StoryEvidenceScriptFileName    = json.GetString(JsonKey.story_evidence_script_file_name);
        save.StoryMemoScriptFileName    = json.GetString(JsonKey.story_memo_script_file_name);
        save.StorySeekScriptFileName    = json.GetString(JsonKey.story_seek_script_file_name);
        save.StorySelectionCharaScriptFileName    = json.GetString(JsonKey.story_selection_chara_script_file_name);
        save.StorySelectionScriptFileName    = json.GetString(JsonKey.story_selection_script_file_name);
        save.TicketNeedFlag                          = json.GetBool(JsonKey.ticket_need_flag);
        save.PurchaseFlag                           = json.GetBool(JsonKey.purchase_flag);
        return save;
    }
    private enum JsonKey {
        save_slot_list,
        season_id,
        episode_type_id,
        episode_id,
        chapter_id,
        story_id,
        story_name,
        story_type_id,
        story_type_name,
        story_scenario_script_file_name,
        story_sns_script_file_name,
        story_chat_script_file_name,
        story_evidence_script_file_name,
        story_memo_script_file_name,
        story_seek_script_file_name,
        story_selection_chara_script_file_name,
        story_selection_script_file_name,
        ticket_need_flag,
        purchase_flag,
    }
}

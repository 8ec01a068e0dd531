/*
 * Builds the zukan ranking view from WebCgi.ZukanRanking, with both indicator properties
 * overridden to true. GetResult reads the update date and the selected border id from the top
 * level. It hands the border_list and rank_list arrays to two builders, and each builder returns
 * null, not an empty list, when its array is missing or empty. Border entries get a running
 * SortNumber from their position, and user entries get a display name and either a downloaded or a
 * default file texture.
 */
using System;
using System.Collections.Generic;

using LANNEZO.Core;

public class OtokoZukanRankingDao : AbstractVFHttpConnectDicDao<OtokoZukanRankingDto> {
    
    public OtokoZukanRankingDao(System.Action<OtokoZukanRankingDto> callback) : base(callback) {
    }
    
    protected override IVFCgi Cgi {
        get { return WebCgi.ZukanRanking; }
    }
    
    protected override bool IsShowIndicator {
        get { return true; }
    }
    
    protected override bool IsHideIndicator {
        get { return true; }
    }
    
    protected override OtokoZukanRankingDto GetResult (VFJsonDictionary result)
    {
        // A null or empty response gives null instead of a DTO.
        if (result == null || result.Count == 0) {
            return null;
        }
        
        OtokoZukanRankingDto dto = new OtokoZukanRankingDto();
        
        // The date string is shown under a fixed label line, joined to it by a newline.
        dto.UpdateDate = new VFMessage("ランキング更新時間\n" + result.GetString(Key.ranking_update_date));
        dto.BorderList = GetBorderList(result.GetJsonArray(Key.border_list));
        dto.UserRankList = GetUserRankList(result.GetJsonArray(Key.rank_list));
        dto.DisplayBorderId = result.GetInt(Key.display_target_range_type);
        
        return dto;
    }
    
    private IList<OtokoZukanRankingBorderDto> GetBorderList(VFJsonArray result)
    {
        if (result == null || result.Count == 0) {
            return null;
        }
        
        IList<OtokoZukanRankingBorderDto> list = new List<OtokoZukanRankingBorderDto>();
        
        // sortNumber starts at 0 and equals i on every pass, so the first border gets 0 and the
        // third gets 2.
        int sortNumber = 0;
        for (int i=0; i<result.Count; i++) {
            OtokoZukanRankingBorderDto dto = new OtokoZukanRankingBorderDto();
            
            VFJsonDictionary json = result.GetJsonDic(i);
            dto.BorderId = json.GetInt(Key.target_range_type);
            dto.BorderBody = new VFMessage(json.GetString(Key.display_text));
            dto.SortNumber = sortNumber;
            // A C# enum cast accepts any integer, so a value with no BorderPositionType member
            // passes through unchanged.
            dto.ScrollPosition = (OtokoZukanScene.BorderPositionType)json.GetInt(Key.scroll_view_position_type);
            dto.IsSelectable = json.GetBool(Key.selectable_flag);
            
            list.Add(dto);
            
            sortNumber ++;
        }
        
        return list;
    }
    
    /// <summary>
    /// This returns a List, while GetBorderList returns an IList. Both give null for a missing or
    /// empty array.
    /// </summary>
    private List<OtokoZukanRankingUserDto> GetUserRankList(VFJsonArray result)
    {
        if (result == null || result.Count == 0) {
            return null;
        }
        
        List<OtokoZukanRankingUserDto> list = new List<OtokoZukanRankingUserDto>();
        
        for (int i=0; i<result.Count; i++) {
            
            OtokoZukanRankingUserDto dto = new OtokoZukanRankingUserDto();
            VFJsonDictionary json = result.GetJsonDic(i);
            
            dto.Rank = json.GetInt(Key.rank);
            // A fixed honorific suffix is appended to every name.
            dto.UserName = new VFMessage(json.GetString(Key.name) + "さん");
            dto.FilePointAmount = json.GetInt(Key.file_point_amount);
            dto.IsMyRank = json.GetBool(Key.myrank_flag);
            
            // A null or empty image name falls back to the shared default from
            // EventRankingTexture, so MyFile is never left unset.
            if (!string.IsNullOrEmpty(json.GetString(Key.my_file_image_name))) {
                dto.MyFile = new DlTexture(json.GetString(Key.my_file_image_name));
            } else {
                dto.MyFile = EventRankingTexture.MyFileDefault;
            }
            
            list.Add(dto);
        }
        
        return list;
    }
    
    
    private enum Key
    {
        rank,
        file_point_amount,
        my_file_image_name,
        ranking_update_date,
        display_target_range_type,
        border_list,
        target_range_type,
        display_text,
        scroll_view_position_type,
        selectable_flag,
        rank_list,
        name,
        myrank_flag,
    }
}

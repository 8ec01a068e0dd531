/*
 * Turns the zukan response from WebCgi.OtokoZukan into an OtokoZukanDto. GetResult reads the
 * top-level level and point fields and walks two nested dictionaries. Each entry of
 * get_otoko_file_list becomes a thumbnail DTO through CreateFileThumbNailDto, which passes the
 * same entry on to CreateOtokoFileDto. Each entry of next_level_item_list becomes a
 * NextLevelItemDto. The collected-file count is derived from the finished thumbnail list, so it
 * has to come after that list is filled.
 */
using System.Collections.Generic;

using LANNEZO.Core;

public class OtokoZukanDao : AbstractVFHttpConnectDicDao<OtokoZukanDto> {
    
    public OtokoZukanDao(System.Action<OtokoZukanDto> callback) : base(callback) {
    }
    
    protected override IVFCgi Cgi {
        get { return WebCgi.OtokoZukan; }
    }
    
    /// <summary>
    /// An empty response returns null, so callers must handle a missing DTO. Otherwise every DTO
    /// field below is assigned, partly from result and partly from fixed values.
    /// </summary>
    protected override OtokoZukanDto GetResult (VFJsonDictionary result)
    {
        if (result.Count == 0) {
            return null;
        }

        OtokoZukanDto otokoZukanDto = new OtokoZukanDto();

        // The background is a fixed texture and is not taken from the response.
        otokoZukanDto.BackgroundImage = OtokoZukanTexture.Background;
        
        // Both lists are created before any parsing. They therefore stay non-null, just empty,
        // when the server omits the nested dictionaries.
        otokoZukanDto.AllFileThumbNailDtoList = new System.Collections.Generic.List<OtokoZukanGainedFileThumbNailDto>();
        otokoZukanDto.RequireNextLevelFilePt = result.GetInt(JsonKey.require_next_level_file_pt);

        otokoZukanDto.NextLevelItemDtoList = new System.Collections.Generic.List<NextLevelItemDto>();

        VFJsonDictionary oneOtokoFile = result.GetJsonDic(JsonKey.get_otoko_file_list);
        if (oneOtokoFile != null) {
            // Entries are added in the order SortedKeys yields. The keys themselves are dropped
            // and only their dictionary values are kept.
            foreach(string key in oneOtokoFile.SortedKeys) {
                otokoZukanDto.AllFileThumbNailDtoList.Add(
                    CreateFileThumbNailDto(
                        oneOtokoFile.GetJsonDic(key)
                    )
                );
            }
        }

        VFJsonDictionary oneNextLevelItem = result.GetJsonDic(JsonKey.next_level_item_list);
        if(oneNextLevelItem != null) {
            foreach(string key in oneNextLevelItem.SortedKeys) {
                otokoZukanDto.NextLevelItemDtoList.Add(
                    CreateNextLevelItemDto(
                        oneNextLevelItem.GetJsonDic(key)
                    )
                );
            }
        }

        // This runs only after the list is built. For example, with 5 thumbnails of which 3 have
        // IsGained true, FindAll returns 3 items and the count is 3.
        otokoZukanDto.CollectedOtokoFileCount = otokoZukanDto.AllFileThumbNailDtoList.FindAll(
            elem => elem.OtokoFileDto.IsGained
        ).Count;

        otokoZukanDto.CurrentZukanLevel = result.GetInt(JsonKey.current_zukan_level);
        otokoZukanDto.CurrentFilePt = result.GetInt(JsonKey.current_file_pt);

        otokoZukanDto.IsLevelUpNew = result.GetBool(JsonKey.level_up_new_flag);

        otokoZukanDto.RareBonusOtokoFileName = result.GetString(JsonKey.rare_bonus_otokofile_name);
        otokoZukanDto.RareBonusOtokoFileRarity = result.GetInt(JsonKey.rare_bonus_otokofile_rarity);

        otokoZukanDto.NextFiveMultiLevel = result.GetInt(JsonKey.next_five_multi_level);
        otokoZukanDto.PreviousFiveMultiLevel = result.GetInt(JsonKey.previous_five_multi_level);

        return otokoZukanDto;
    }
    
    /// <summary>
    /// One dictionary holds both the thumbnail fields and the full file fields. It is read here and
    /// then handed unchanged to CreateOtokoFileDto.
    /// </summary>
    private OtokoZukanGainedFileThumbNailDto CreateFileThumbNailDto(VFJsonDictionary ThumbNailInfoDictionary)
    {
        OtokoZukanGainedFileThumbNailDto fileThumbNailDto = new OtokoZukanGainedFileThumbNailDto();

        fileThumbNailDto.isNew = ThumbNailInfoDictionary.GetBool (JsonKey.is_new_flag);
        
        string thumbNailName = ThumbNailInfoDictionary.GetString(JsonKey.thumbnail_file_name);
        // A null or empty name leaves ThumbNailImageName at whatever value the new DTO starts
        // with.
        if (!string.IsNullOrEmpty(thumbNailName)) {
            fileThumbNailDto.ThumbNailImageName = thumbNailName;
        }

        fileThumbNailDto.OtokoFileDto = CreateOtokoFileDto(ThumbNailInfoDictionary);
           
        return fileThumbNailDto;
        
    }
    
    private NextLevelItemDto CreateNextLevelItemDto(VFJsonDictionary NextLevelItemDictionary)
    {
        NextLevelItemDto nextLevelItemDto = new NextLevelItemDto();
        
        // The explanation is wrapped in a VFMessage for display, while the image name stays a
        // plain string.
        nextLevelItemDto.Explanation = new VFMessage(NextLevelItemDictionary.GetString(JsonKey.explanation));
        nextLevelItemDto.ImageName = NextLevelItemDictionary.GetString(JsonKey.image_file_name);
           
        return nextLevelItemDto;
        
    }
    
    /// <summary>
    /// Text shown to the user is wrapped in VFMessage and file names stay plain strings. The popup
    /// base becomes a DlTexture built from its file name, and LastUpdate is the only field read as
    /// a long.
    /// </summary>
    private OtokoFileDto CreateOtokoFileDto(VFJsonDictionary json)
    {
        OtokoFileDto otokoFileDto = new OtokoFileDto();

        otokoFileDto.OtokoFileId = json.GetInt(JsonKey.otoko_file_id);
        otokoFileDto.OtokoFileImageName = json.GetString(JsonKey.otoko_file_name);
        otokoFileDto.Rarity = json.GetInt(JsonKey.rarity);
        otokoFileDto.FileTitle = new VFMessage(json.GetString(JsonKey.file_title));
        otokoFileDto.FileNumber = json.GetInt(JsonKey.file_number);
        otokoFileDto.StillFileName = json.GetString(JsonKey.still_file_name);
        otokoFileDto.CharacterComment = new VFMessage(json.GetString(JsonKey.character_comment));
        otokoFileDto.GetConditionTitle = new VFMessage(json.GetString(JsonKey.get_condition_title));
        otokoFileDto.GetConditionCaption = new VFMessage(json.GetString(JsonKey.get_condition_caption));
        otokoFileDto.HeroineComment = new VFMessage(json.GetString(JsonKey.heroine_comment));
        otokoFileDto.HeroineCommentTextureName = json.GetString(JsonKey.heroine_file_name);
        otokoFileDto.StoryId = json.GetInt(JsonKey.remember_story_id);
        otokoFileDto.VoiceFileName = json.GetString(JsonKey.voice_file_name);
        otokoFileDto.CharacterCommentImageName = json.GetString(JsonKey.character_comment_frame_file_name);
        otokoFileDto.IsGained = json.GetBool(JsonKey.get_flag);
        otokoFileDto.LastUpdate = json.GetLong(JsonKey.last_update);
        otokoFileDto.PopupBase = new DlTexture(json.GetString(JsonKey.popup_base_file_name));
        otokoFileDto.CharacterCommentNameText = new VFMessage(json.GetString(JsonKey.character_comment_name_text));
        
        return otokoFileDto;

    }
    
    /// <summary>
    /// Each member is passed to the Get calls as the key of a response field.
    /// </summary>
    enum JsonKey {
        get_otoko_file_list,
        is_new_flag,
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
        current_zukan_level,
        current_file_pt,
        require_next_level_file_pt,
        next_level_item_list,
        explanation,
        image_file_name,
        rare_bonus_otokofile_name,
        rare_bonus_otokofile_rarity,
        previous_five_multi_level,
        next_five_multi_level,
        level_up_new_flag,
    }
}

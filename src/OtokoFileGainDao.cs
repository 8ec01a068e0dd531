/*
 * Parses the file gain response into one OtokoFileGainDto per element of get_otoko_file_list,
 * keeping array order. An empty response returns null rather than an empty list, so the callback
 * must handle null. Zukan level fields are filled only for entries whose show flag is true.
 */
using System.Collections.Generic;
using System;
using LANNEZO.Core;

public class OtokoFileGainDao : AbstractVFHttpConnectDicDao<IList<OtokoFileGainDto>>
{

    private enum Key
    {
        get_otoko_file_list, //男子ファイルリスト
        thumbnail_image_file_name, //　サムネイル画像ファイル名
        rarity, //　　レアリティ
        title, //　　　男子ファイルタイトル
        get_condition, //　　男子ファイル獲得条件文
        ungain_otoko_file_count, //　　未獲得男子ファイル数
        show_zukan_level_up_flag, //　　図鑑レベル上昇表示フラグ
        collection_level, //　　　　　　図鑑レベル
        previous_collection_level, //　　　上昇前の図鑑レベル
        is_otoko_file_get_level, //　　　　　男子ファイル獲得でのレベル上昇か
    }

    public OtokoFileGainDao(Action<IList<OtokoFileGainDto>> callback)
        : base(callback, null)
    {
    }

    protected override IVFCgi Cgi
    {
        get
        {
            return WebCgi.OtokoFileGain;
        }
    }

    protected override IList<OtokoFileGainDto> GetResult(VFJsonDictionary result)
    {
        //0件なら取得情報はない
        if (result.Count == 0)
        {
            return null;
        }
        VFJsonArray getOtokoFileList = result.GetJsonArray(Key.get_otoko_file_list);
        IList<OtokoFileGainDto> dtoList = new List<OtokoFileGainDto>();

        // Array index order is kept, so dtoList[i] comes from element i.
        for (int i = 0; i < getOtokoFileList.Count; i++)
        {
            dtoList.Add(CreateDto(getOtokoFileList.GetJsonDic(i)));
        }

        return dtoList;
    }

    private OtokoFileGainDto CreateDto(VFJsonDictionary dic)
    {
        OtokoFileGainDto dto = new OtokoFileGainDto();
        //サムネイル画像ファイル名
        dto.Thumbnail = new DlTexture(dic.GetString(Key.thumbnail_image_file_name));
        dto.Rarity = dic.GetInt(Key.rarity);
        dto.FileTitle = new VFMessage(dic.GetString(Key.title));
        dto.GetCondition = dic.GetString(Key.get_condition);
        // UnGainCount is copied per entry as sent; nothing here totals or compares it.
        dto.UnGainCount = dic.GetInt(Key.ungain_otoko_file_count);

        //図鑑レベル上昇表示判定
        dto.ShowZukanLevelUpFlag = dic.GetBool(Key.show_zukan_level_up_flag);
        // When the flag is false, ZukanLevelUpBackground, CurrentLevel and PreviousLevel keep
        // their default values.
        if (dto.ShowZukanLevelUpFlag)
        {
            // Same background choice as the ZukanLevelUp popup in MyPageDao: special when the
            // level rose from a file gain, otherwise normal.
            dto.ZukanLevelUpBackground = dic.GetBool(Key.is_otoko_file_get_level) ?
                MyPageTexture.ZukanLevelUpPopupBGSpecal : MyPageTexture.ZukanLevelUpPopupBGNormal;         //モード
            dto.CurrentLevel = dic.GetInt(Key.collection_level);                     //現在のレベル
            dto.PreviousLevel = dic.GetInt(Key.previous_collection_level);           // 以前のレベル
        }

        return dto;
    }
}

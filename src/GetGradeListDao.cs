/*
 * Converts the grade list response into one GetGradeDto per character, in SortedKeys order, and
 * builds each icon file name from the character id.
 */
using System;
using System.Collections.Generic;

public class GetGradeListDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<IList<GetGradeDto>>
{
    public GetGradeListDao(Action<IList<GetGradeDto>> callback)
        : base(callback, null)
    { }

    protected override LANNEZO.Core.IVFCgi Cgi
    {
        get
        {
            return WebCgi.GetGradeList;
        }
    }

    private enum JsonKey
    {
        get_grade_list,
        chara_id,
        chara_name,
        grade,
        best_matching_flag,
    }

    protected override IList<GetGradeDto> GetResult(LANNEZO.Core.VFJsonDictionary result)
    {
        LANNEZO.Core.VFJsonDictionary dic = result.GetJsonDic(JsonKey.get_grade_list);
        // A missing or empty list returns null rather than an empty list, so the code receiving
        // the result must check for null.
        if (dic == null || dic.Count == 0)
        {
            return null;
        }

        IList<GetGradeDto> dtoList = new List<GetGradeDto>();
        foreach (var key in dic.SortedKeys)
        {
            LANNEZO.Core.VFJsonDictionary json = dic.GetJsonDic(key);

            GetGradeDto tmp = new GetGradeDto();
            tmp.CharaId = json.GetInt(JsonKey.chara_id);
            // For example, chara_id 3 gives the icon name object_judge_matching_title_icon_3.png.
            tmp.CharaIcon = new DlTexture("object_judge_matching_title_icon_" + tmp.CharaId + ".png");
            tmp.CharaName = json.GetString(JsonKey.chara_name);
            tmp.Grade = new LANNEZO.Core.VFMessage(json.GetString(JsonKey.grade));
            tmp.IsBestMatch = json.GetBool(JsonKey.best_matching_flag);
            dtoList.Add(tmp);
        }
        return dtoList;
    }
}

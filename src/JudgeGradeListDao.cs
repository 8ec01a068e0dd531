/*
 * Builds the grade list for the ranking screen from grade_list, one GradeDto per child in
 * SortedKeys order. It also records which position holds the user's own grade.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ランキング：ヒロイン、作品一覧取得のDAO
/// </summary>
public class JudgeGradeListDao : AbstractVFHttpConnectDicDao<GradeListDto>
{
    public JudgeGradeListDao(Action<GradeListDto> callback) : base(callback) { }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.CharaGradeList; }
    }

    protected override GradeListDto GetResult(VFJsonDictionary result)
    {
        VFJsonDictionary gradeListDic = result.GetJsonDic(JsonKey.grade_list);

        // A missing or empty grade_list returns null instead of an empty DTO.
        if (gradeListDic == null || gradeListDic.Count == 0)
        {
            return null;
        }

        GradeListDto gradeListDto = new GradeListDto();
        IList<GradeDto> gradeList = new List<GradeDto>();

        foreach (string key in gradeListDic.SortedKeys)
        {
            VFJsonDictionary grade_status = gradeListDic.GetJsonDic(key);

            GradeDto gradeDto = new GradeDto();
            gradeDto.Grade = new VFMessage(grade_status.GetString(JsonKey.grade, string.Empty));
            gradeDto.VoteCount = grade_status.GetInt(JsonKey.vote_count, 0);
            gradeDto.IsMyGrade = grade_status.GetBool(JsonKey.my_grade_flag, false);

            // 自分のランクの場合
            if (gradeDto.IsMyGrade)
            {
                // The index is taken before Add, so it equals this entry's position; a flagged
                // third entry gives 2. If several entries are flagged the last one wins, and if
                // none is flagged, MyGradeIndex keeps the DTO's default.
                gradeListDto.MyGradeIndex = gradeList.Count;
            }

            gradeList.Add(gradeDto);
        }

        gradeListDto.GradeList = gradeList;

        return gradeListDto;
    }

    private enum JsonKey
    {
        grade_list = 0,
        grade,
        vote_count,
        my_grade_flag
    }
}

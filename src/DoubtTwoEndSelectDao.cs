/*
 * Requests the epilogue selection data and maps it to an EndSelectDto. GetResult picks the header
 * images from the episode id and achievement rank. CreateEndDto then turns each end_list entry
 * into an EndDto with its button, explanation image, label, and release and clear flags. An empty
 * response yields null.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// エピソードクリア情報
/// </summary>
public class DoubtTwoEndSelectDao : AbstractVFHttpConnectDicDao<EndSelectDto>
{
    /// <summary>
    /// KeyValue
    /// </summary>
    private enum Key
    {
        //エピソードID
        episode_id = 0,
        //シナリオエントリランク
        achievement_rank = 1,
        //エンドリスト
        end_list = 2,

        story_id = 3,
        story_name = 4,
        epilogue_type = 5,
        end_release_flag = 6,
        end_clear_flag = 7,
    }

    public DoubtTwoEndSelectDao(System.Action<EndSelectDto> callback)
        : base(callback, null)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.EpilogueSelect; }
    }

    protected override EndSelectDto GetResult(VFJsonDictionary result)
    {
        if (result.Count == 0) {
            return null;
        }

        EndSelectDto dto = new EndSelectDto();
        // The episode id is formatted into the file name: episode_id 12 gives
        // bar_achievement_endselect_12.png, and a missing id gives
        // bar_achievement_endselect_0.png.
        dto.TopImage = new DlTexture(string.Format("bar_achievement_endselect_{0}.png", result.GetInt(Key.episode_id, 0)));


        // Only rank S gets its own title image. A, B, C and any other value, including the 0 used
        // when the key is absent, share the abc image.
        switch ((AchievementRank)result.GetInt(Key.achievement_rank, 0))
        {
            case AchievementRank.S:
                dto.ExplainImage = new DlTexture("d2_object_achievement_endselect_title_s.png");
                break;
            case AchievementRank.A:
            case AchievementRank.B:
            case AchievementRank.C:
                dto.ExplainImage = new DlTexture("d2_object_achievement_endselect_title_abc.png");
                break;
            default:
                dto.ExplainImage = new DlTexture("d2_object_achievement_endselect_title_abc.png");
                break;
        }

        VFJsonDictionary endListDic = result.GetJsonDic(Key.end_list);
        dto.EndList = new List<EndDto>();
        // Entries are converted in SortedKeys order, which becomes the order of dto.EndList.
        foreach (string key in endListDic.SortedKeys)
        {
            dto.EndList.Add(CreateEndDto(endListDic.GetJsonDic(key)));
        }

        return dto;
    }

    private EndDto CreateEndDto(VFJsonDictionary dic)
    {
        EndDto endDto = new EndDto();
        endDto.StoryId = dic.GetInt(Key.story_id, 0);
        // The label starts from SessionManager.Story.EpisodeName, which CheckCommonData in
        // DaoHelper stores, followed by a line break and the end's title. An epilogue type that
        // matches no case below leaves both images unset and the label as the episode name plus
        // the line break.
        endDto.EndName = SessionManager.Story.EpisodeName + "\n";
        switch((EpilogueType)dic.GetInt(Key.epilogue_type, 0))
        {
                  
            case EpilogueType.TrueEnd:
                endDto.ButtonImage = new DlTexture("button_achievement_endselect_true.png");
                endDto.EndExplainImage = new DlTexture("d2_object_achievement_endselect_text_true.png");
                endDto.EndName = endDto.EndName +"TRUE END";
                break;
            case EpilogueType.SecretEnd:
                endDto.ButtonImage = new DlTexture("button_achievement_endselect_secret.png");
                endDto.EndExplainImage = new DlTexture("d2_object_achievement_endselect_text_secret.png");
                endDto.EndName = endDto.EndName +"SECRET END";
                break;
            case EpilogueType.LoveEnd:
                endDto.ButtonImage = new DlTexture("button_achievement_endselect_love.png");
                endDto.EndExplainImage = new DlTexture("d2_object_achievement_endselect_text_love.png");
                endDto.EndName = endDto.EndName +"LOVE END";
                break;
            case EpilogueType.DameoEnd:
                endDto.ButtonImage = new DlTexture("d2_button_achievement_endselect_damember.png");
                endDto.EndExplainImage = new DlTexture("d2_object_achievement_endselect_text_damember.png");
                endDto.EndName = endDto.EndName +"DAMEMBER END";
                break;
        }
        endDto.IsRelease = dic.GetBool(Key.end_release_flag, false);
        endDto.IsClear = dic.GetBool(Key.end_clear_flag, false);

        return endDto;
    }
}

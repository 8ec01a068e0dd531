/*
 * Builds the finale epilogue-select screen data from the response. It sets a top banner named
 * after the episode id and an explanation image chosen by achievement rank. It also adds one
 * EndDto per entry of end_list, in SortedKeys order. An empty response yields null instead of a
 * dto.
 */
using System.Collections.Generic;
using LANNEZO.Core;

// フィナーレエピソード Epilogue選択画面情報取得CGIのDao
public class EndSelectDao : AbstractVFHttpConnectDicDao<EndSelectDto> {
    public EndSelectDao(System.Action<EndSelectDto> callback) : base(callback) {}

    protected override IVFCgi Cgi { get { return WebCgi.EpilogueSelect; } }

    protected override EndSelectDto GetResult(VFJsonDictionary result) {
        if (result.Count == 0) {
            return null;
        }

        // The top banner file name is formed from episode_id: episode 12 gives
        // bar_achievement_endselect_12.png, and a missing id gives
        // bar_achievement_endselect_0.png.
        EndSelectDto dto = new EndSelectDto();

        // トップ画像ファイル名
        dto.TopImage = new DlTexture(string.Format("bar_achievement_endselect_{0}.png", result.GetInt(Key.episode_id, 0)));
        // 解説画像ファイル名
        switch ((AchievementRank)result.GetInt(Key.achievement_rank, 0)) {
        // Only rank S gets its own title image; A, B, C and any unmatched value all share the abc
        // image.
        case AchievementRank.S:
            dto.ExplainImage = new DlTexture("object_achievement_endselect_title_s.png");
            break;
        case AchievementRank.A:
        case AchievementRank.B:
        case AchievementRank.C:
            dto.ExplainImage = new DlTexture("object_achievement_endselect_title_abc.png");
            break;
        default:
            dto.ExplainImage = new DlTexture("object_achievement_endselect_title_abc.png");
            break;
        }

        // 【エンド情報リスト】
        VFJsonDictionary endDictionary = result.GetJsonDic(Key.end_list);
        // end_list is iterated without a null check, and its entries are added in SortedKeys
        // order.
        dto.EndList = new List<EndDto>();
        foreach (string key in endDictionary.SortedKeys) {
            dto.EndList.Add(this.CreateEndDto(endDictionary.GetJsonDic(key)));
        }

        return dto;
    }

    /// <summary>
    /// Maps one end entry, with story_name filling EndName. The epilogue type picks a matching
    /// button image and explanation image from four fixed file-name pairs; a type with no case
    /// leaves both images unassigned. The release and clear flags default to false.
    /// </summary>
    private EndDto CreateEndDto(VFJsonDictionary dic) {
        EndDto dto = new EndDto();

        // ストーリーID
        dto.StoryId = dic.GetInt(Key.story_id, 0);
        // エンド名
        dto.EndName = dic.GetString(Key.story_name, string.Empty);
        switch ((EpilogueType)dic.GetInt(Key.epilogue_type, 0)) {
        case EpilogueType.TrueEnd:
            // ボタンイメージ
            dto.ButtonImage = new DlTexture("button_achievement_endselect_true.png");
            // エンド解説
            dto.EndExplainImage = new DlTexture("object_achievement_endselect_text_true.png");
            break;
        case EpilogueType.SecretEnd:
            // ボタンイメージ
            dto.ButtonImage = new DlTexture("button_achievement_endselect_secret.png");
            // エンド解説
            dto.EndExplainImage = new DlTexture("object_achievement_endselect_text_secret.png");
            break;
        case EpilogueType.LoveEnd:
            // ボタンイメージ
            dto.ButtonImage = new DlTexture("button_achievement_endselect_love.png");
            // エンド解説
            dto.EndExplainImage = new DlTexture("object_achievement_endselect_text_love.png");
            break;
        case EpilogueType.DameoEnd:
            // ボタンイメージ
            dto.ButtonImage = new DlTexture("button_achievement_endselect_dameo.png");
            // エンド解説
            dto.EndExplainImage = new DlTexture("object_achievement_endselect_text_dameo.png");
            break;
        }
        // エンド出現フラグ
        dto.IsRelease = dic.GetBool(Key.end_release_flag, false);
        // エンドクリアフラグ
        dto.IsClear = dic.GetBool(Key.end_clear_flag, false);

        return dto;
    }

    /// <summary>
    /// Members serve as the lookup keys for this response's fields.
    /// </summary>
    private enum Key {
        // エピソードID
        episode_id,
        // 疑惑評価
        achievement_rank,
        // 【エンド情報リスト】
        end_list,
        // ストーリーID
        story_id,
        // エンド名
        story_name,
        // エピローグ種別
        epilogue_type,
        // エンド出現フラグ
        end_release_flag,
        // エンドクリアフラグ
        end_clear_flag,
        }
}

/*
 * Reads the event doubt-part result into an EventAchievementDto: the rank, the rank and popup
 * images, an optional decoration image, the points, and a rank threshold map. An empty response
 * yields null.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

// イベント疑惑パート結果取得CGIのDao
public class EventAchievementDao : AbstractVFHttpConnectDicDao<EventAchievementDto> {
    public EventAchievementDao(System.Action<EventAchievementDto> callback) : base(callback) {}

    protected override IVFCgi Cgi { get { return WebCgi.EventAchievement; } }

    protected override EventAchievementDto GetResult(VFJsonDictionary result) {
        if (result.Count == 0) {
            return null;
        }

        // achievement_rank is cast straight to AchievementRank, so an unknown number becomes an
        // unnamed enum value rather than an error.
        EventAchievementDto dto = new EventAchievementDto();

        // イベント疑惑パート結果 ランク
        dto.Rank = (AchievementRank)result.GetInt(Key.achievement_rank, 0);
        // イベント疑惑パート結果 ランク画像ファイル名
        dto.RankImage = new DlTexture(result.GetString(Key.rank_image_file_name, string.Empty));
        // イベント疑惑パート結果 ランク装飾画像ファイル名
        // (データない人はnullが送られてくる可能性があるので、nullでも落ちないように変更)
        string decorationImageFileName = result.GetString(Key.decoration_image_file_name, string.Empty);
        // Decoration stays unassigned when the name is null or empty, instead of wrapping an empty
        // file name.
        if (!string.IsNullOrEmpty(decorationImageFileName)) {
            dto.Decoration = new DlTexture(decorationImageFileName);
        }
        // イベント疑惑パート結果 詳細ポップアップ画像ファイル名
        dto.EndDetail = new DlTexture(result.GetString(Key.popup_image_file_name, string.Empty));
        // ポイント
        dto.OtokoFilePoint = result.GetInt(Key.otoko_file_point, 0);
        // イベント疑惑評価しきい値リスト
        VFJsonDictionary rankHurdleDictionary = result.GetJsonDic(Key.event_rank_hurdle_list);
        // Each threshold key is a rank number written as a string: key "2" with value 800 stores
        // RankHurdle[(AchievementRank)2] = 800. A non-numeric key makes Int32.Parse throw
        // FormatException, and event_rank_hurdle_list is read without a null check.
        dto.RankHurdle = new Dictionary<AchievementRank, int>();
        foreach (string key in rankHurdleDictionary.SortedKeys) {
            dto.RankHurdle.Add((AchievementRank)Int32.Parse(key), rankHurdleDictionary.GetInt(key, 0));
        }

        return dto;
    }


    private enum Key {
        // イベント疑惑パート結果 ランク
        achievement_rank,
        // イベント疑惑パート結果 ランク画像ファイル名
        rank_image_file_name,
        // イベント疑惑パート結果 ランク装飾画像ファイル名
        decoration_image_file_name,
        // イベント疑惑パート結果 詳細ポップアップ画像ファイル名
        popup_image_file_name,
        // ポイント
        otoko_file_point,
        // イベント疑惑評価しきい値リスト
        event_rank_hurdle_list,
    }
}

/*
 * Assembles the data for the event result-select screen. The current event affection score comes
 * from SessionManager rather than the response, while the required score and the header banner
 * come from the response. The background and button images use fixed names, and bonus banners are
 * collected from an optional list. GetDlTexture, CreateDlTexture and CreateJpegDlTexture add the
 * missing file extensions. An empty response yields null.
 */
using System.Collections.Generic;
using LANNEZO.Core;

// イベント結果選択画面情報取得CGIのDao
public class EventEndSelectDao : AbstractVFHttpConnectDicDao<EventEndSelectDto> {
    public EventEndSelectDao(System.Action<EventEndSelectDto> callback) : base(callback) {}

    protected override IVFCgi Cgi { get { return WebCgi.EventEndSelect; } }

    protected override EventEndSelectDto GetResult(VFJsonDictionary result) {
        if (result.Count == 0) {
            return null;
        }

        EventEndSelectDto dto = new EventEndSelectDto();

        // 現在のイベント播磨くん好感度ポイントの値
        dto.CurrentEventMotedo = SessionManager.UserStatus.EventMotedoScore;
        // この結果を選択する為に必要なイベント播磨くん好感度
        dto.HappyRequireEventMotedo = result.GetInt(JsonKey.happy_require_event_motedo, 0);
        // タイトル
        dto.HeaderBannerImage = this.GetDlTexture(result, JsonKey.header_banner_image_file_name);
        // 背景
        dto.BackgroundImage = this.CreateDlTexture("bg_event_common");
        // ボタン背景(GOOD)
        dto.GoodBodyImage = this.CreateDlTexture("bg_event_endselect_good");
        // ボタン背景(HAPPY)
        dto.HappyBodyImage = this.CreateDlTexture("bg_event_endselect_happy");
        // 獲得ボーナスバナーリスト
        VFJsonDictionary bannerDictionary = result.GetJsonDic(JsonKey.bonus_request_banner_list);
        // The banner list is always created, so it is empty rather than null when
        // bonus_request_banner_list is absent. Entries with an empty image name produce no texture
        // and are skipped.
        dto.BonusRequestBannerImageList = new List<IVFTexture>();
        if (bannerDictionary != null) {
            foreach (string key in bannerDictionary.SortedKeys) {
                DlTexture texture = this.CreateJpegDlTexture(bannerDictionary.GetJsonDic(key).GetString(JsonKey.image_file_name, string.Empty));
                if (texture != null) {
                    dto.BonusRequestBannerImageList.Add(texture);
                }
            }
        }

        return dto;
    }

    /// <summary>
    /// Returns null for a missing or empty name, which leaves HeaderBannerImage null.
    /// </summary>
    private DlTexture GetDlTexture(VFJsonDictionary result, JsonKey key) {
        string fileName = result.GetString(key, string.Empty);
        if (!string.IsNullOrEmpty(fileName)) {
            return this.CreateDlTexture(fileName);
        }

        return null;
    }

    private DlTexture CreateDlTexture(string filename) {
        // Appends .png only when the name contains no ".png" anywhere: bg_event_common becomes
        // bg_event_common.png, while a name that already holds .png is kept as it is.
        return new DlTexture(!filename.Contains(".png") ? filename + ".png" : filename);
    }

    /// <summary>
    /// Applies the same rule with .jpg, but a null or empty name gives null so that the caller
    /// drops it.
    /// </summary>
    private DlTexture CreateJpegDlTexture(string filename) {
        if (!string.IsNullOrEmpty(filename)) {
            return new DlTexture(!filename.Contains(".jpg") ? filename + ".jpg" : filename);
        }
        return null;
    }

    private enum JsonKey {
        // この結果を選択する為に必要なイベント播磨くん好感度 
        happy_require_event_motedo,
        // 予選リザルト画面用：タイトルバナー情報
        header_banner_image_file_name,
        // 予選リザルト画面用：獲得ボーナスバナーリスト
        bonus_request_banner_list,
        // 予選リザルト画面用：獲得ボーナスバナー画像ファイル名
        image_file_name,
    }
}

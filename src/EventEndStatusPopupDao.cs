/*
 * Builds the event ending status popup list. The logo file name goes into a static field on
 * EventEndStatusPopupBuildHelper. Each entry of end_status_list becomes one dto holding the
 * character name and end image file names, in SortedKeys order.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// Eventエンディング用結果画面に渡す情報取得のCGI
/// Eventのエンディング結果画面に使用する情報を返す
public class EventEndStatusPopupDao : AbstractVFHttpConnectDicDao<IList<EventEndStatusPopupDto>> {
    public EventEndStatusPopupDao(System.Action<IList<EventEndStatusPopupDto>> callback) : base(callback) {}

    protected override IVFCgi Cgi { get { return WebCgi.EvenetEndStatusPopup; } }

    protected override IList<EventEndStatusPopupDto> GetResult(VFJsonDictionary result) {
        // Only a null response is rejected here; an empty response still reaches the
        // end_status_list lookup, which has no null check.
        if (result == null) {
            return null;
        }

        // This static write happens before the list is built, on every non-null response.
        EventEndStatusPopupBuildHelper.EventEndStatusLogoFileName = result.GetString(JsonKey.logo_file_name, string.Empty);
        IList<EventEndStatusPopupDto> list = new List<EventEndStatusPopupDto>();
        VFJsonDictionary endStatusListDictionary = result.GetJsonDic(JsonKey.end_status_list);
        foreach (string key in endStatusListDictionary.SortedKeys) {
            VFJsonDictionary json = endStatusListDictionary.GetJsonDic(key);
            list.Add(this.EventEndStatusList(json));
        }
        return list;
    }

    private EventEndStatusPopupDto EventEndStatusList(VFJsonDictionary endStatusListDic) {
        EventEndStatusPopupDto dto = new EventEndStatusPopupDto();

        // キャラ名画像ファイル名
        dto.CharacterNameFileName = endStatusListDic.GetString(JsonKey.character_name_file_name, string.Empty);

        // ハッピーエンド画像ファイル名
        if (endStatusListDic.ContainsKey(JsonKey.happy_end_file_name)) {
            // The happy end image fills the right slot and the good end image fills the left. Each
            // slot is set only when its key is present; otherwise it keeps the dto's initial
            // value.
            dto.RightEndFileName = endStatusListDic.GetString(JsonKey.happy_end_file_name, string.Empty);
        }
        // グッドエンド画像ファイル名
        if (endStatusListDic.ContainsKey(JsonKey.good_end_file_name)) {
            dto.LeftEndFileName = endStatusListDic.GetString(JsonKey.good_end_file_name, string.Empty);
        }

        return dto;
    }

    private enum JsonKey {
        // ロゴ画像ファイル名
        logo_file_name,
        // 結果表示リスト
        end_status_list,
        // キャラ名画像ファイル名
        character_name_file_name,
        // グッドエンドファイル名
        good_end_file_name,
        // ハッピーエンドファイル名
        happy_end_file_name,
    }
}

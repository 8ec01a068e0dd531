/*
 * Builds the motedo shop item list from the response and records the exchange holding cap.
 * GetResult walks the objects under event_motedo_item_list in key order and hands each one to
 * CreateEventMotedoList. That method copies the rate id, coin cost, motedo amount, name, caption,
 * purchase flag and an icon texture into a MotedoShopDto. The cap goes to
 * SessionManager.Shop.EventMotedoLimit, not into the returned list.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// [API-0027] モテ度ショップ
/// </summary>
public class EventMotedoShopDao : AbstractVFHttpConnectDicDao<IList<MotedoShopDto>> {

    /// <summary>
    /// Jsonキー名.
    /// </summary>
    private enum JsonKey {
        event_motedo_limit, // イベント用モテ度交換所持上限数
        event_motedo_item_list, // リスト配列
        m_event_motedo_rate_id, // イベント用モテ度レートマスタのID
        coin_number, // プラチナコイン必要数
        motedo_number, // イベント用モテ度交換数
        name, // 名称
        caption, // 説明
        icon_image_file_name, // アイコン画像のファイル名
        purchase_flag, // 購入済みフラグ
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    /// <param name="callback">呼出元へのコールバック.</param>
    public EventMotedoShopDao(Action<IList<MotedoShopDto>> callback) : base(callback) {
    }

    /// <summary>
    /// 継承先で必ず動的ロードサーバーphp名を指定すること.
    /// </summary>
    protected override IVFCgi Cgi {
        get { return WebCgi.EventMotedoShopList; }
    }

    /// <summary>
    /// 結果を返す.
    /// </summary>
    /// <param name="result">結果.</param>
    /// <returns>戻り値.</returns>
    protected override IList<MotedoShopDto> GetResult(VFJsonDictionary result) {
        IList<MotedoShopDto> eventMotedoList = new List<MotedoShopDto>();
        VFJsonDictionary eventMotedoItemList = result.GetJsonDic(JsonKey.event_motedo_item_list);

        // Itemの取得.
        if (eventMotedoItemList != null)
        foreach (string key in eventMotedoItemList.Keys) {
            VFJsonDictionary json = eventMotedoItemList.GetJsonDic(key);
            // An entry that is not a JSON object comes back null and is skipped.
            if (json == null) {
                continue;
            }

            eventMotedoList.Add(CreateEventMotedoList(json));
        }
        SessionManager.Shop.EventMotedoLimit = result.GetInt(JsonKey.event_motedo_limit);

        return eventMotedoList;
    }

    /// <summary>
    /// ショップアイテムの作成.
    /// </summary>
    /// <param name="json">JSON.</param>
    /// <returns>ショップアイテム</returns>
    private MotedoShopDto CreateEventMotedoList(VFJsonDictionary json) {
        MotedoShopDto motedoShop = new MotedoShopDto();

        // データを格納
        motedoShop.MotedoRateId = json.GetInt(JsonKey.m_event_motedo_rate_id);
        motedoShop.CoinNumber = json.GetInt(JsonKey.coin_number);
        motedoShop.MotedoNumber = json.GetInt(JsonKey.motedo_number);
        motedoShop.Name = json.GetString(JsonKey.name);
        motedoShop.Caption = json.GetString(JsonKey.caption);
        // ".png" is appended unless the name already contains that text anywhere. For example, "a"
        // becomes "a.png" while "a.png" is kept as is.
        motedoShop.Icon = new DlTexture((json.GetString(JsonKey.icon_image_file_name).Contains(".png")) ? json.GetString(JsonKey.icon_image_file_name) : json.GetString(JsonKey.icon_image_file_name) + ".png");
        motedoShop.IsPurchase = json.GetBool(JsonKey.purchase_flag);
        return motedoShop;
    }
}

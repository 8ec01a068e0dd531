/*
 * Parses the ticket shop list response into TicketShopDto items for the callback, and stores the
 * ticket limit in SessionManager.Shop along the way. GetResult reads the amount already paid this
 * month and a table of payment limits keyed by limit type. It picks the limit for
 * SessionManager.Shop.PaymentLimitType and hands each product entry to CreateTicketShopList with
 * that limit and the paid amount. CreateTicketShopList decides per product whether it can be
 * bought and fills the display fields. SessionManager.Shop.PaymentLimitType must be set before the
 * response arrives, because the limit lookup depends on it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using LANNEZO.Core;

/// <summary>
/// チケットショップボタンDao
/// </summary>
public class TicketShopDao : AbstractVFHttpConnectDicDao<IList<TicketShopDto>>
{
    #region JsonKey
    /// <summary>
    /// jsonのKey
    /// </summary>
    private enum JsonKey
    {
        ///今月すでに課金している金額
        total_payment_in_month,
        ///チケット枚数上限(この上限を超えた場合はチケットショップが購入不可になる)
        ticket_limit,
        ///課金上限設定-ガチャ上限額管理対応
        payment_limit_list,
        ///チケット商品リスト
        ticket_item_list,
        /// 商品識別子
        product_number,
        /// 購入フラグ
        purchase_flag,
        /// アイコン
        icon,
        /// チケット数
        item_number,
        /// 名称
        name,
        /// 金額
        price,
        /// 注意書き
        caption,
        /// アナリティクストークン
        analytics_token

    }
    #endregion //JsonKey

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">成功時に呼ばれるコールバックメソッド</param>
    public TicketShopDao(Action<IList<TicketShopDto>> callback)
        : base(callback)
    { }

    /// <summary>
    /// Cgi情報
    /// </summary>
    protected override IVFCgi Cgi { get { return WebCgi.TicketShopList; } }

    /// <summary>
    /// Web通信後の結果セットから、目的のデータを取得するメソッド
    /// </summary>
    /// <param name="result">Web通信から得られた結果</param>
    /// <returns>取得した値</returns>
    protected override IList<TicketShopDto> GetResult(VFJsonDictionary result)
    {
        //チケット枚数の上限
        SessionManager.Shop.TicketLimit = result.GetInt(JsonKey.ticket_limit);

        //購入結果をセットし返却
        var ticketShopList = new List<TicketShopDto>();

        //課金上限額
        var paymentLimitList = result.GetJsonDic(JsonKey.payment_limit_list);

        //今月課金済み金額
        var paymentMonth = result.GetInt(JsonKey.total_payment_in_month);

        // The keys of payment_limit_list are numeric strings that int.Parse turns into limit-type
        // ids, so a non-numeric key raises FormatException. A missing amount defaults to 0. The
        // dictionary indexer used afterwards needs the current PaymentLimitType to be among these
        // keys, or it raises KeyNotFoundException.
        Dictionary<int,int> typePaymentLimitMapping = new Dictionary<int,int>();
        foreach (string paymentLimitKey in paymentLimitList.Keys)
		{
            typePaymentLimitMapping.Add(int.Parse(paymentLimitKey), paymentLimitList.GetInt(paymentLimitKey, 0));
		}

        //運営者が設定した上限金額
        var paymentLimit = typePaymentLimitMapping[SessionManager.Shop.PaymentLimitType];

        //チケット商品リスト
        var ticketJsonList = result.GetJsonDic(JsonKey.ticket_item_list);

        // Every object entry becomes one DTO, including products that fail the limit check. Those
        // stay in the list and are marked only through IsPurchase.
        foreach (string ticketJsonKey in ticketJsonList.Keys)
        {
            //チケットショップリストの送り値のリストが変わるのは
            //リスト位置が変わるタイミングだけなので直接参照
            var ticketShopJson = ticketJsonList.GetJsonDic(ticketJsonKey);
            // Entries that are not JSON objects are skipped and do not shift the other items.
            if(ticketShopJson == null) continue;

            /// 購入重複チェックをした上で、課金額以下だけを追加
            ticketShopList.Add(CreateTicketShopList(ticketShopJson, paymentLimit, paymentMonth));
        }

        return ticketShopList;
    }

    /// <summary>
    /// チケットショプリストのDTO取得
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    private TicketShopDto CreateTicketShopList(VFJsonDictionary json,int paymentLimit,int total_payment_in_month)
    {
        /// DTO
        var ticketShopItem = new TicketShopDto();
        ///商品識別子
        ticketShopItem.ProductId = json.GetString(JsonKey.product_number);
        ///購入フラグ
        ticketShopItem.IsPurchase = json.GetBool(JsonKey.purchase_flag) && (paymentLimit - json.GetInt(JsonKey.price) >= total_payment_in_month);
        ///アイコン
        if (!string.IsNullOrEmpty(json.GetString(JsonKey.icon)))
        {
            // ".png" is appended only when the name does not already contain it, so "ticket01"
            // becomes "ticket01.png" and "ticket01.png" is kept as is.
            ticketShopItem.Icon =
                new DlTexture(json.GetString(JsonKey.icon).Contains(".png")
                              ? json.GetString(JsonKey.icon)
                              : json.GetString(JsonKey.icon) + ".png");
        }
        ///金額
        ticketShopItem.Price = json.GetInt(JsonKey.price);
        ///チケット数
        ticketShopItem.TicketNumber = json.GetInt(JsonKey.item_number);
        ///チケットレート名
        ticketShopItem.TicketRateName = json.GetString(JsonKey.name);
        ///注意書き
        ticketShopItem.Caption = json.GetString(JsonKey.caption);
        ///アナリティクストークン
        ticketShopItem.AnalyticsToken = json.GetString(JsonKey.analytics_token);
        // IsPurchase needs both the server's purchase flag and room under the limit. With a limit
        // of 10000, a price of 3000 and 7000 already paid, 10000 - 3000 = 7000 >= 7000 gives true;
        // with 7001 paid it gives false. Icon stays unset when the icon name is empty.
        return ticketShopItem;
    }
}

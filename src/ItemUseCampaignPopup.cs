/*
 * Opens a web view for one item-use campaign and runs the given action when that web view closes.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// アイテム消費キャンペーンのWebviewポップアップクラス
/// </summary>
public class ItemUseCampaignPopup
{
    /// <summary>
    /// ポップアップ生成処理
    /// </summary>
    /// <param name="close">前ポップアップを閉じる処理</param>
    /// <param name="campaignId">アイテム消費キャンペーンID</param>
    public static void Create(Action close, int campaignId)
    {
        var builer = new WebViewBuilder();
        // The campaign id is encoded before being appended as a query parameter.
        builer.Url = WebCgi.ItemUseCampaign.Url + "&m_item_use_campaign_id=" + VFEncryptUtil.Encode(campaignId.ToString());
        builer.ClosePopupAction += close;
        builer.Create();
    }
}

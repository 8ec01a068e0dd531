using System;

/// <summary>
/// ショップセッション
/// </summary>
public class ShopSession {

    #region プロパティ

    /// <summary>
    /// 課金制限タイプ
    /// </summary>
    public int PaymentLimitType { get; set; }

    /// <summary>
    /// 当月累計課金額
    /// </summary>
    public int TotalPaymentInMonth { get; set; }

    /// <summary>
    /// チケットレートID
    /// </summary>
    public int TicketRateId { get; set; }

    /// <summary>
    /// もてだレートID
    /// </summary>
    public int MotedoRateId { get; set; }

    /// <summary>
    /// 商品番号
    /// </summary>
    public string ProductNumber { get; set; }

    /// <summary>
    /// コインキャンペーンフラグ
    /// </summary>
    public int CampaignId { get; set; }

    /// <summary>
    /// コンテンツID
    /// </summary>
    public int ContentsId { get; set; }

    /// <summary>
    /// コンバージョン測定ポイントID
    /// </summary>
    public int ConversionPointId { get; set; }

    /// <summary>
    /// コイン上限
    /// </summary>
    public int CoinLimit { get; set; }

    /// <summary>
    /// チケット上限
    /// </summary>
    public int TicketLimit { get; set; }

    /// <summary>
    /// もてだ上限
    /// </summary>
    public int MotedoLimit { get; set; }

    /// <summary>
    /// エピソードID
    /// </summary>
    public int EpisodeId { get; set; }

    /// <summary>
    /// エピソードタイプID
    /// </summary>
    public int EpisodeTypeId { get; set; }

    /// <summary>
    /// エピローグの際のレートID
    /// </summary>
    public int EpilogueRateId { get; set; }

    /// <summary>
    /// エピソードの際のレートID
    /// </summary>
    public int EpisodeRateId { get; set; }

    /// <summary>
    /// キャンペーンタイプ
    /// </summary>
    public Int32 CampaignType { get; set; }

    /// <summary>
    /// イベント用もてだのレートID
    /// </summary>
    public int EventMotedoRateId { get; set; }

    /// <summary>
    /// イベント用もてだの上限
    /// </summary>
    public int EventMotedoLimit { get; set; }

    /// <summary>
    /// Read by ShopScene. When true, the ticket or coin button gets a balloon; setting it false
    /// causes that balloon to be destroyed.
    /// </summary>
    public bool IsBegginerTicketSetAttention { get; set; }
    public bool IsBegginerCoinSetAttention { get; set; }

    /// <summary>
    /// Set on every click of the exchange button from whether the event scene is displayed.
    /// </summary>
    public bool IsEventMotedoTabSelect { get; set; }
    #endregion // プロパティ
}

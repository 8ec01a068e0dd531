/// <summary>
/// Every member is a settable auto-property with no range or consistency checks. Ids, counts and
/// CampaignType default to 0, IncentiveFlag defaults to false, and every string stays null until
/// filled in. Nothing here ties the numeric ids to one another or limits CampaignType to a known
/// set of values, so consumers must check those themselves.
/// </summary>
public class IncentiveCampaignDto
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public IncentiveCampaignDto() { }

    /// <summary>
    /// 募集要項ID
    /// </summary>
    public int IncentiveCampaignId { get; set; }

    /// <summary>
    /// 対象コンテンツID
    /// </summary>
    public int IncentiveConversionPointId { get; set; }

    /// <summary>
    /// 募集要項コンテンツID
    /// </summary>
    public int IncentiveContentsId { get; set; }

    /// <summary>
    /// コンテンツID
    /// </summary>
    public int ContentsId { get; set; }

    /// <summary>
    /// インセンティブフラグ
    /// </summary>
    public bool IncentiveFlag { get; set; }

    /// <summary>
    /// コイン数
    /// </summary>
    public int CoinNumber { get; set; }

    /// <summary>
    /// チケット数
    /// </summary>
	public int TicktCount { get; set; }

    /// <summary>
    /// 件名
    /// </summary>
    public string Subject { get; set; }

    /// <summary>
    /// 本文
    /// </summary>
    public string Body { get; set; }

    /// <summary>
    /// アイコンファイル名
    /// </summary>
    public string IconFileName { get; set; }

    /// <summary>
    /// アプリ詳細タイトル
    /// </summary>
	public string AppliDetailTitle { get; set; }

    /// <summary>
    /// アプリ詳細ファイル名
    /// </summary>
    public string AppliDetailFileName { get; set; }

    /// <summary>
    /// ストアURL
    /// </summary>
    public string StoreUrl { get; set; }
    
    // App Links
    public string AppScheme { get; set; }

    /// <summary>
    /// ムービーファイル名
    /// </summary>
    public string MovieName { get; set; }

    
    /// <summary>
    /// キャンペーン区分
    /// </summary>
    /// <value>The CampaignType</value>
    public int  CampaignType { get; set; }
}

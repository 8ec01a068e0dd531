/// <summary>
/// サーバーからレスポンスで貰ったデータを格納しておくクラス
/// </summary>
public class EventDoubtPartInfoDto
{
    /// <value>The miss count limit.</value>
    public int MissCountLimit { get; set; }
}

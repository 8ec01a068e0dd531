/// <summary>
/// @file StoryMapData.cs
/// @brief ストーリーMAPのデータ格納用クラス
/// @date 2013/09/18
/// @verson 1.0
/// </summary>
public class StoryMapCommonDto
{
    /// <summary>
    /// Does nothing, so every flag starts false, meaning no new information, until it is set.
    /// </summary>
    public StoryMapCommonDto()
    {
    }
    /// <summary>
    /// 疑惑の部分新着情報有無フラグ
    /// </summary>
    /// <value><c>true</c> if has doubt part new info; otherwise, <c>false</c>.</value>
    public bool HasDoubtPartNewInfo { get; set; }
    /// <summary>
    /// 愛の部分新着情報有無フラグ
    /// </summary>
    /// <value><c>true</c> if has love part new info; otherwise, <c>false</c>.</value>
    public bool HasLovePartNewInfo { get; set; }
    /// <summary>
    /// イベントモード新着情報有無フラグ
    /// </summary>
    /// <value><c>true</c> if has event new info; otherwise, <c>false</c>.</value>
    public bool HasEventNewInfo { get; set; }
    /// <summary>
    /// おすすめアプリ新着情報有無フラグ
    /// </summary>
    /// <value><c>true</c> if has recommend new info; otherwise, <c>false</c>.</value>
    public bool HasRecommendNewInfo { get; set; }
}
/// <summary>
/// ストーリーMAPのDto
/// </summary>
public class StoryMapDto<T>
{
    /// <summary>
    /// 共通部分情報格納データ
    /// </summary>
    /// <value>The common dto.</value>
    public StoryMapCommonDto CommonDto { get; set; }
    /// <summary>
    /// データ格納領域
    /// </summary>
    /// <value>The tab dto.</value>
    public T TabDataContainer { get; set; }
}

using System.Collections.Generic;

/// <summary>
/// ステータスポップアップ用のデータ
/// </summary>
public class StatusPopupDto
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public StatusPopupDto()
    {

    }

    /// <summary>
    /// Nothing here initializes this list, so it stays null until a caller assigns it.
    /// </summary>
    public List<StatusPopupDoubtPartStatusDto> DoubtPartStatusList { get; set; }
}

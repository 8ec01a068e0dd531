/// <summary>
/// 審査 決選予想で使うキャラクター情報
/// </summary>
public class JudgeForecastCharaDto
{
	/// <summary>
	/// 譜面プレート ファイル名
	/// </summary>
	public string PlanPlateFileName { get; set; }

	/// <summary>
	/// キャラID
	/// </summary>
	public int CharaId { get; set; }

	/// <summary>
	/// キャラネームプレート ファイル名
	/// </summary>
	public string CharaNameplateFileName { get; set; }

}

/// <summary>
/// オトコファイル表示用のセッションを管理します
/// </summary>
public class OtokoFileSession
{
	/// <summary>
	/// おとこファイルの識別子
	/// </summary>
	public int OtokoFileId { get; set; }

	/// <summary>
	/// BGMがオフかどうかを示す値
	/// </summary>
	public bool IsBgmOff { get; set; }
}

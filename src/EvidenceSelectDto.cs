using LANNEZO.Core;

/// <summary>
/// 証拠選択画面の情報
/// </summary>
public class EvidenceSelectDto
{
	// 証拠選択画面のタイトル
	public IVFMessage Title { get; set; }
}

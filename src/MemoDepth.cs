/// <summary>
/// メモの部品の表示深度。
/// </summary>
public enum MemoDepth
{
	Background,
	Head,
	Label,
	MemoText,
	BackToStory,
}

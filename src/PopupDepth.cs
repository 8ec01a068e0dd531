/// <summary>
/// 共通ポップアップの部品の表示深度。マスク、背景、飾り、文言、ボタンの順に手前になる。
/// </summary>
public enum PopupDepth
{
	/// <summary>
	/// Values count up from zero, so reordering members changes which part draws in front.
	/// </summary>
	Mask,
	Background,
	Charm,
	CautionIcon,
	Title,
	Label,
	OKButton,
	NGButton,
	OtherButton,
	CloseButton,
	ButtonLabel,
}

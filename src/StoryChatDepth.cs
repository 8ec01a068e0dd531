/// <summary>
/// ストーリーチャットの部品の表示深度。背景、投稿、ヘッダー、フッター、演出の順に手前になる。
/// </summary>
public enum StoryChatDepth
{
	/// <summary>
	/// Numbered from zero in listed order; a part added in the middle moves every later part's
	/// depth up by one.
	/// </summary>
	Background,
	Content,
	Post,
	Balloon,
	FriendBack,
	FriendIcon,
	Icon,
	FriendNameLabel,
	Name,
	DateBack,
	DateLabel,
	TextArea,
	Image,
	ReadMark,
	UnreadMark,
	UnreadLabel,
	HeaderBar,
	HeaderLabel,
	BackButton,
	FooterBar,
	CloseFooterBackground,
	InputText,
	SubmitButton,
	CloseButton,
	Complete,
	Splash,
}

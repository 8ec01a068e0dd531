/*
 * Holds the shared texture references for the receive box screen, each a file name in the receive
 * box texture directory.
 */
using LANNEZO.Core;

/// <summary>
/// The fields are static readonly, so each texture object is created once and shared by every panel
/// built.
/// </summary>
public static class ReceiveBoxTexture
{
	/// <summary>
	/// 受取ボックスパネル画像
	/// </summary>
	public static readonly IVFTexture Background = new VFTexture("bg_receivebox.png", ResourceDirectory.ReceiveBoxTexture);

	/// <summary>
	/// 受取ボックス閉じるボタン画像
	/// </summary>
	public static readonly IVFTexture BackgroundCloseButton = new VFTexture("close_btn.png", ResourceDirectory.ReceiveBoxTexture);

	/// <summary>
	/// 一括で受け取りボタン画像
	/// </summary>
	public static readonly IVFTexture WholeReceiveButton = new VFTexture("button_receivebox_all.png", ResourceDirectory.ReceiveBoxTexture);

	/// <summary>
	/// スクロールバー背景画像
	/// </summary>
	public static readonly IVFTexture ScrollBarForeground = new VFTexture("scrollbar_base.png", ResourceDirectory.ReceiveBoxTexture);

	/// <summary>
	/// スクロールバー前面画像
	/// </summary>
	public static readonly IVFTexture ScrollBarBackground = new VFTexture("scrollbar_box.png", ResourceDirectory.ReceiveBoxTexture);
}

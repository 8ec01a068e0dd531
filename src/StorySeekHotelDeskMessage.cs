/*
 * Messages for each thing that can be examined at the hotel desk in a story seek. Each static
 * readonly field is built once, on first use of the class, and is then shared by every reader.
 */
using LANNEZO.Core;

/// <summary>
/// 捜索(ホテルの机)で調べたものへのコメント。
/// 文言はこのリポジトリにないため、各項目の名前をそのまま文言にしている。
/// </summary>
public static class StorySeekHotelDeskMessage
{
	public static readonly IVFMessage Clock = new VFMessage("Clock");
	/// <summary>
	/// Memo1 and Memo2 are separate objects, and each holds only its own name.
	/// </summary>
	public static readonly IVFMessage Memo1 = new VFMessage("Memo1");
	public static readonly IVFMessage Memo2 = new VFMessage("Memo2");
	public static readonly IVFMessage NotePc = new VFMessage("NotePc");
	public static readonly IVFMessage Novel1 = new VFMessage("Novel1");
	public static readonly IVFMessage Novel2 = new VFMessage("Novel2");
	public static readonly IVFMessage Novel3 = new VFMessage("Novel3");
	public static readonly IVFMessage Plot1 = new VFMessage("Plot1");
	public static readonly IVFMessage Plot2 = new VFMessage("Plot2");
	public static readonly IVFMessage Plot3 = new VFMessage("Plot3");
}

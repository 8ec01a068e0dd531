/*
 * Messages for each thing that can be examined in the office story seek. Each field is a static
 * message built once and then shared.
 */
using LANNEZO.Core;

/// <summary>
/// 捜索(事務所)で調べたものへのコメント。
/// 文言はこのリポジトリにないため、各項目の名前をそのまま文言にしている。
/// </summary>
public static class StorySeekKashiOfficeMessage
{
	public static readonly IVFMessage Book = new VFMessage("Book");
	public static readonly IVFMessage Design1 = new VFMessage("Design1");
	public static readonly IVFMessage Design2 = new VFMessage("Design2");
	public static readonly IVFMessage Dustbox = new VFMessage("Dustbox");
	/// <summary>
	/// There is a single Hole message, while StorySeekKashiOfficeTexture has four hole pictures,
	/// Hole1 to Hole4.
	/// </summary>
	public static readonly IVFMessage Hole = new VFMessage("Hole");
	public static readonly IVFMessage Magazine = new VFMessage("Magazine");
	public static readonly IVFMessage Pc = new VFMessage("Pc");
	public static readonly IVFMessage Poster = new VFMessage("Poster");
	public static readonly IVFMessage Whiteboard1 = new VFMessage("Whiteboard1");
	public static readonly IVFMessage Whiteboard2 = new VFMessage("Whiteboard2");
}

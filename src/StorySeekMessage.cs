/*
 * Speaker names for story seek comments, with one static message per person, created on first use
 * and shared.
 */
using LANNEZO.Core;

/// <summary>
/// 捜索でコメントする人の名前。
/// 文言はこのリポジトリにないため、各項目の名前をそのまま文言にしている。
/// </summary>
public static class StorySeekMessage
{
	public static readonly IVFMessage Heroine = new VFMessage("Heroine");
	public static readonly IVFMessage Muroi = new VFMessage("Muroi");
	public static readonly IVFMessage Shiga = new VFMessage("Shiga");
	public static readonly IVFMessage Yazawa = new VFMessage("Yazawa");
	public static readonly IVFMessage Yuikawa = new VFMessage("Yuikawa");
}

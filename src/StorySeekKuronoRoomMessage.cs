/*
 * Messages for each thing that can be examined in the room story seek. Each field is a static
 * message built once and then shared.
 */
using LANNEZO.Core;

/// <summary>
/// 捜索(部屋)で調べたものへのコメント。
/// 文言はこのリポジトリにないため、各項目の名前をそのまま文言にしている。
/// </summary>
public static class StorySeekKuronoRoomMessage
{
	/// <summary>
	/// There are four DocumentBox messages, while StorySeekKuronoRoomTexture has one DocumentBox
	/// texture.
	/// </summary>
	public static readonly IVFMessage DocumentBox1 = new VFMessage("DocumentBox1");
	public static readonly IVFMessage DocumentBox2 = new VFMessage("DocumentBox2");
	public static readonly IVFMessage DocumentBox3 = new VFMessage("DocumentBox3");
	public static readonly IVFMessage DocumentBox4 = new VFMessage("DocumentBox4");
	public static readonly IVFMessage MyGuraduation1 = new VFMessage("MyGuraduation1");
	public static readonly IVFMessage MyGuraduation2 = new VFMessage("MyGuraduation2");
	public static readonly IVFMessage Photo = new VFMessage("Photo");
	public static readonly IVFMessage PotPlant = new VFMessage("PotPlant");
	public static readonly IVFMessage Sofa = new VFMessage("Sofa");
	public static readonly IVFMessage Sundries = new VFMessage("Sundries");
}

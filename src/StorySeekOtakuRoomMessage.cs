/*
 * Messages for each thing that can be examined in the otaku room story seek. Each field is a
 * static message built once, when the class is first used. Numbered fields such as Memo1 to Memo8
 * are distinct objects that share a base name with one texture in StorySeekOtakuRoomTexture.
 */
using LANNEZO.Core;

/// <summary>
/// 捜索(オタクの部屋)で調べたものへのコメント。
/// 文言はこのリポジトリにないため、各項目の名前をそのまま文言にしている。
/// </summary>
public static class StorySeekOtakuRoomMessage
{
	/// <summary>
	/// Bed1 and Bed2 share the base name of the single Bed texture.
	/// </summary>
	public static readonly IVFMessage Bed1 = new VFMessage("Bed1");
	public static readonly IVFMessage Bed2 = new VFMessage("Bed2");
	/// <summary>
	/// There are five CuffsButton messages. The texture class has two cuffs button pictures,
	/// CuffsButtonBack and CuffsButtonForward, and no plain CuffsButton.
	/// </summary>
	public static readonly IVFMessage CuffsButton1 = new VFMessage("CuffsButton1");
	public static readonly IVFMessage CuffsButton2 = new VFMessage("CuffsButton2");
	public static readonly IVFMessage CuffsButton3 = new VFMessage("CuffsButton3");
	public static readonly IVFMessage CuffsButton4 = new VFMessage("CuffsButton4");
	public static readonly IVFMessage CuffsButton5 = new VFMessage("CuffsButton5");
	public static readonly IVFMessage Door = new VFMessage("Door");
	/// <summary>
	/// Dustbox1 to Dustbox5 share the base name of the single Dustbox texture.
	/// </summary>
	public static readonly IVFMessage Dustbox1 = new VFMessage("Dustbox1");
	public static readonly IVFMessage Dustbox2 = new VFMessage("Dustbox2");
	public static readonly IVFMessage Dustbox3 = new VFMessage("Dustbox3");
	public static readonly IVFMessage Dustbox4 = new VFMessage("Dustbox4");
	public static readonly IVFMessage Dustbox5 = new VFMessage("Dustbox5");
	/// <summary>
	/// IdleCostume, Door and Window are single messages, each with a texture of the same name.
	/// </summary>
	public static readonly IVFMessage IdleCostume = new VFMessage("IdleCostume");
	/// <summary>
	/// There are eight memo messages against one Memo texture, the largest numbered group in this
	/// class.
	/// </summary>
	public static readonly IVFMessage Memo1 = new VFMessage("Memo1");
	public static readonly IVFMessage Memo2 = new VFMessage("Memo2");
	public static readonly IVFMessage Memo3 = new VFMessage("Memo3");
	public static readonly IVFMessage Memo4 = new VFMessage("Memo4");
	public static readonly IVFMessage Memo5 = new VFMessage("Memo5");
	public static readonly IVFMessage Memo6 = new VFMessage("Memo6");
	public static readonly IVFMessage Memo7 = new VFMessage("Memo7");
	public static readonly IVFMessage Memo8 = new VFMessage("Memo8");
	public static readonly IVFMessage Pamphlet1 = new VFMessage("Pamphlet1");
	public static readonly IVFMessage Pamphlet2 = new VFMessage("Pamphlet2");
	public static readonly IVFMessage Pamphlet3 = new VFMessage("Pamphlet3");
	public static readonly IVFMessage Pamphlet4 = new VFMessage("Pamphlet4");
	public static readonly IVFMessage Panel1 = new VFMessage("Panel1");
	public static readonly IVFMessage Panel2 = new VFMessage("Panel2");
	public static readonly IVFMessage Panel3 = new VFMessage("Panel3");
	public static readonly IVFMessage Panel4 = new VFMessage("Panel4");
	/// <summary>
	/// Posters come in front and right sets of three messages each, matching the PosterFront and
	/// PosterRight textures.
	/// </summary>
	public static readonly IVFMessage PosterFront1 = new VFMessage("PosterFront1");
	public static readonly IVFMessage PosterFront2 = new VFMessage("PosterFront2");
	public static readonly IVFMessage PosterFront3 = new VFMessage("PosterFront3");
	public static readonly IVFMessage PosterRight1 = new VFMessage("PosterRight1");
	public static readonly IVFMessage PosterRight2 = new VFMessage("PosterRight2");
	public static readonly IVFMessage PosterRight3 = new VFMessage("PosterRight3");
	public static readonly IVFMessage Slippers1 = new VFMessage("Slippers1");
	public static readonly IVFMessage Slippers2 = new VFMessage("Slippers2");
	public static readonly IVFMessage Slippers3 = new VFMessage("Slippers3");
	public static readonly IVFMessage Window = new VFMessage("Window");
}

/*
 * Declares sprite handles for one texture atlas, each looked up by name. The nested Sprite class
 * passes the single static ResourceAtlas instance to its base, tying every sprite declared here to
 * this atlas. The Name and LocalDir overrides supply the atlas name and the local directory it
 * loads from.
 */
using LANNEZO.Core;

/// <summary>
/// モテ男みにくるアトラスクラス.
/// </summary>
public class EventMotedoMissionAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "EventMotedoMissionAtlas";

	/// <summary>
	/// Static field initializers run in textual order, so this instance must stay above the sprite
	/// fields. If it were moved below them, every Sprite would be constructed with a null atlas.
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new EventMotedoMissionAtlas();

	/// <summary>アピールタイム成功画像</summary>
	public static readonly IVFSprite BgClear = new Sprite("bg_event_motedomission_clear");

	/// <summary>アピールタイム失敗画像</summary>
	public static readonly IVFSprite BgUnClear = new Sprite("bg_event_motedomission_notclear");

	/// <summary>アピールタイムボタン画像</summary>
	public static readonly IVFSprite AppealTime = new Sprite("button_motedomission_apealtime");

	/// <summary>モテ男限定ボタン画像</summary>
	public static readonly IVFSprite MotedoShop = new Sprite("button_motedomission_shop");

	/// <summary>一回ちゃれんじボタン画像</summary>
	public static readonly IVFSprite Challenge = new Sprite("button_motedomission_challenge");

	/// <summary>モテ男クラウン画像</summary>
	public static readonly IVFSprite Charm = new Sprite("object_button_charm_king");

	/// <summary>モテ男PopUpボタン画像</summary>
	public static readonly IVFSprite PopupButton = new Sprite("button_popup_challenge_event_motedomission");

	/// <summary>
	/// アトラスの名前を返す.
	/// </summary>
	protected override string Name
	{
		get
		{
			return AtlasName;
		}
	}

	/// <summary>
	/// ローカルディレクトリ.
	/// </summary>
	protected override IVFLocalDirectory LocalDir
	{
		get
		{
			return ResourceDirectory.EventMotedoMissionAtlas;
		}
	}

	/// <summary>
	/// スプライト.
	/// </summary>
	private class Sprite : VFSprite
	{
		/// <summary>
		/// See <see cref="Sprite"/>.
		/// </summary>
		/// <param name="name">名前.</param>
		public Sprite(string name) : base(ResourceAtlas, name)
		{
		}
	}
}

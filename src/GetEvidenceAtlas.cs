/*
 * Declares the sprites of the get-evidence popup atlas. Each sprite is bound to the static
 * ResourceAtlas at static initialization. Name and LocalDir return the same name and directory
 * that ResourceAtlas is built from.
 */
using LANNEZO.Core;

/// <summary>
/// 証拠獲得ポップアップのアトラス
/// </summary>
public class GetEvidenceAtlas : AbstractVFResourceAtlas
{
	/// <summary>
	/// Used by both ResourceAtlas and Name, so they cannot drift apart.
	/// </summary>
	private const string AtlasName = "GetEvidenceAtlas";

	/// <summary>
	/// Static field initializers run in textual order, so this field must stay above the sprites.
	/// </summary>
	static private readonly VFAtlas ResourceAtlas = new VFAtlas(AtlasName, ResourceDirectory.GetEvidenceAtlas);

	/// <summary>
	/// Buttons come in pairs: a normal sprite and a "_pressed" sprite.
	/// </summary>
	public static readonly IVFSprite ButtonStoryChatSave = new Sprite("get_evidence_button_story_chat_save");

	public static readonly IVFSprite ButtonStoryChatSavePressed = new Sprite("get_evidence_button_story_chat_save_pressed");

	public static readonly IVFSprite ButtonStorySnsSave = new Sprite("get_evidence_button_story_sns_save");

	public static readonly IVFSprite ButtonStorySnsSavePressed = new Sprite("get_evidence_button_story_sns_save_pressed");

	public static readonly IVFSprite CameraIcon = new Sprite("get_evidence_camera_icon");

	public static readonly IVFSprite CameraIconPressed = new Sprite("get_evidence_camera_icon_pressed");

	public static readonly IVFSprite Tape = new Sprite("get_evidence_tape");

	protected override string Name
	{
		get { return AtlasName; }
	}

	protected override IVFLocalDirectory LocalDir
	{
		get { return ResourceDirectory.GetEvidenceAtlas; }
	}

	/// <summary>
	/// Binds each sprite to ResourceAtlas, so a new sprite needs only its name.
	/// </summary>
	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name) {}
	}
}

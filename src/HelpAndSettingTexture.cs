/*
 * Declares the textures for the help and settings screen and its popups. Each one pairs an asset
 * name with the HelpAndSettingTexture resource directory. The scene uses BgHelp as its background;
 * the others are named for the name-register, name-edit, BGM/SE and transfer-ID popups.
 */
using LANNEZO.Core;

public static class HelpAndSettingTexture
{
	/// <summary>
	/// Static readonly fields are created once when the class is first used and are then shared by
	/// every caller.
	/// </summary>
	public static readonly IVFTexture BgHelp = new VFTexture("bg_help", ResourceDirectory.HelpAndSettingTexture);
	public static readonly IVFTexture BgNameRegister = new VFTexture("bg_help_popup_nameregister", ResourceDirectory.HelpAndSettingTexture);
	public static readonly IVFTexture BgNameEdit = new VFTexture("bg_help_popup_nameedit", ResourceDirectory.HelpAndSettingTexture);
	public static readonly IVFTexture BgBgms = new VFTexture("bg_help_popup_bgmse", ResourceDirectory.HelpAndSettingTexture);
    public static readonly IVFTexture BgTrasferPopup = new VFTexture("bg_help_transfer", ResourceDirectory.HelpAndSettingTexture);
    public static readonly IVFTexture BgConfirmTransferId = new VFTexture("object_help_transfer_first", ResourceDirectory.HelpAndSettingTexture);
    public static readonly IVFTexture BgInputTransferId = new VFTexture("object_help_transfer_reinstall", ResourceDirectory.HelpAndSettingTexture);
}

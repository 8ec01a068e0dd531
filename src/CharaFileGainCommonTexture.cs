/// <summary>
/// Shares one texture, built once at class initialization, through a static read-only field.
/// </summary>
public class CharaFileGainCommonTexture
{
	public CharaFileGainCommonTexture()
	{
	}

	static public readonly LANNEZO.Core.IVFTexture CharaFileGainPopupBackground = new DlTexture("bg_gain_otokofile_popup.png");
}

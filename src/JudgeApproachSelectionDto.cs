/*
 * Carries the background, theme and character-lineup textures for a selection screen.
 */
using LANNEZO.Core;

public class JudgeApproachSelectionDto {
	
	
	public IVFTexture BackgroundImageFile {
		get;
		set;
	}
	
	public IVFTexture ThemeImageFile {
		get;
		set;
	}
	
	public IVFTexture CharalineupImageFile {
		get;
		set;
	}
	
	
}

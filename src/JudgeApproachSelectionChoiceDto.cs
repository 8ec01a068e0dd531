/*
 * Holds one selectable choice: an id, the button, standing-pose and name textures, and a color
 * code string.
 */
using LANNEZO.Core;

public class JudgeApproachSelectionChoiceDto {
	public int ChoiceId {
		get;
		set;
	}

	public IVFTexture ChoiceButtonFileName {
		get;
		set;
	}
	
	public IVFTexture CharaStandingPoseFileName {
		get;
		set;
	}
	
	public IVFTexture CharaNameFileName {
		get;
		set;
	}
	
	public string CharaColorCode {
		get;
		set;
	}
}

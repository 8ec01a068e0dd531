using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// One step of a tutorial: what it shows (masks, popup, finger, effect, picture, proxy button) and
/// what runs. Each tutorial helper keys its steps by its own enum, held here as System.Enum; a
/// null NextTutorialNumber marks the last step.
/// </summary>
public class TutorialDto
{
	public Enum TutorialNumber { get; set; }
	public Enum NextTutorialNumber { get; set; }

	/// <summary>
	/// Set once the step has run, so a repeated request skips it.
	/// </summary>
	public bool IsExecStarted { get; set; }
	/// <summary>
	/// Seconds between the masks and the rest of the step.
	/// </summary>
	public float WaitSec { get; set; }

	public IList<TutorialMaskDto> MaskDtoList { get; set; }

	public IVFMessage Message { get; set; }
	public VFPosition DialogPosition { get; set; }
	public int DialogHeight { get; set; }
	public IVFTexture MessageTextureMask { get; set; }
	public Action OkButtonCallback { get; set; }

	public FingerDto FingerAnimeDto { get; set; }

	public IVFTexture EffectPic { get; set; }
	public VFPosition EffectPosition { get; set; }

	public IVFTexture NormalPic { get; set; }
	public VFPosition NormalPicPosition { get; set; }
	public bool NormalPicHasCollider { get; set; }
	public Action NormalPicTapCallback { get; set; }

	public VFPosition ProxyButtonPosition { get; set; }
	public int ProxyButtonWidth { get; set; }
	public int ProxyButtonHeight { get; set; }
	public Action OnClickAction { get; set; }

	public Action ExecuteAction { get; set; }
	public Action StepEndAction { get; set; }
}

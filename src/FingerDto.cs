using System;
using LANNEZO.Core;

/// <summary>
/// The pointing finger of a tutorial step.
/// </summary>
public class FingerDto
{
	public FingerDirection Direction { get; set; }
	public VFPosition LocalPosition { get; set; }
	public bool IsHideAttention { get; set; }
	public Enum NameAndDepth { get; set; }
}

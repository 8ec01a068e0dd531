// Stand-in for NGUI's UIBasicSprite: the sprite type, fill and border settings shared by UISprite and UITexture.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	public enum AdvancedType { Invisible, Sliced, Tiled }

	public Type type = Type.Simple;
	public FillDirection fillDirection = FillDirection.Radial360;
	public float fillAmount = 1f;
	public AdvancedType centerType = AdvancedType.Sliced;
	public AdvancedType leftType = AdvancedType.Sliced;
	public AdvancedType rightType = AdvancedType.Sliced;

	public Vector4 border;
}

// Stand-in for NGUI's UITexture: keeps its texture and border.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }

	public override Vector4 border { get; set; }
}

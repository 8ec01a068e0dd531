// Stand-in for NGUI's UITexture: keeps its texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

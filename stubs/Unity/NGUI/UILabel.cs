// Stand-in for NGUI's UILabel: keeps its text and text settings; it draws nothing.
using UnityEngine;

/// <summary>
/// Settings are plain fields here, so setting text redraws nothing, unlike NGUI's.
/// </summary>
public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	public enum Effect { None, Shadow, Outline, Outline8 }

	public string text = "";
	public UIFont bitmapFont;
	public int fontSize = 16;
	public FontStyle fontStyle = FontStyle.Normal;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public int maxLineCount;
	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = Color.white;
	public int spacingX;
	public int spacingY;
}

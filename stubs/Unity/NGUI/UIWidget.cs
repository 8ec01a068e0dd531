// Stand-in for NGUI's UIWidget: a widget that keeps its depth, size, colour and pivot; it draws nothing.
using UnityEngine;

/// <summary>
/// MakePixelPerfect, ParentHasChanged and UpdateVisibility are empty here, whereas NGUI's snap
/// size, refind the panel and update visibility.
/// </summary>
public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth;
	public int width = 100;
	public int height = 100;
	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public bool autoResizeBoxCollider;
	public UIDrawCall drawCall;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public float aspectRatio
	{
		get { return height == 0 ? 1f : (float)width / height; }
	}

	public Vector2 localSize
	{
		get { return new Vector2(width, height); }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	public void MakePixelPerfect()
	{
	}

	public void ParentHasChanged()
	{
	}

	public void UpdateVisibility(bool visibleByAlpha, bool visibleByPanel)
	{
	}
}

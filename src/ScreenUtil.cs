/*
 * Every edge comes from the configured display fit, and all other values are derived from those
 * edges: widths and heights as differences, and the body area by cutting the fixed header and
 * footer heights off the display. The mask sizes use the draw size instead, so a mask reaches past
 * the display edges.
 */
using LANNEZO.Core;

/// <summary>
/// 画面の表示領域。座標は基準解像度の単位で、画面の中心が原点。
/// ヘッダーとフッターを除いた部分がボディ領域。
/// </summary>
public static class ScreenUtil
{
	/// <summary> ヘッダーの高さ。</summary>
	public const float HeaderHeight = 60f;

	/// <summary> フッターの高さ。</summary>
	public const float FooterHeight = 100f;

	/// <summary> 画面外に置くときの位置。</summary>
	public static readonly VFPosition OffscreenPosition = new VFPosition(10000f, 10000f, 0f);

	private static IVFDisplayFitType Scale
	{
		// Read on every access, so each value follows the current config.
		get { return VFSettingManager.Config.Scale; }
	}

	public static float DisplayTop
	{
		get { return Scale.Top; }
	}

	public static float DisplayBottom
	{
		get { return Scale.Bottom; }
	}

	public static float DisplayLeft
	{
		get { return Scale.Left; }
	}

	public static float DisplayRight
	{
		get { return Scale.Right; }
	}

	public static float DisplayWidth
	{
		get { return DisplayRight - DisplayLeft; }
	}

	public static float DisplayHeight
	{
		get { return DisplayTop - DisplayBottom; }
	}

	/// <summary> マスクの幅。表示領域の外まで、画面全体を覆う。</summary>
	public static int MaskWidth
	{
		// The cast truncates, so a draw width of 1136.8 gives 1136.
		get { return (int)Scale.DrawWidth; }
	}

	/// <summary> マスクの高さ。表示領域の外まで、画面全体を覆う。</summary>
	public static int MaskHeight
	{
		get { return (int)Scale.DrawHeight; }
	}

	public static float BodyAreaTop
	{
		// With a top of 480 and a bottom of -480, the body runs from 420 down to -380, is 800 high
		// and is centred at y = 20.
		get { return DisplayTop - HeaderHeight; }
	}

	public static float BodyAreaBottom
	{
		get { return DisplayBottom + FooterHeight; }
	}

	public static float BodyAreaHeight
	{
		get { return BodyAreaTop - BodyAreaBottom; }
	}

	public static VFPosition BodyAreaPosition
	{
		get { return new VFPosition(0f, (BodyAreaTop + BodyAreaBottom) / 2f, 0f); }
	}

	/// <summary> フッターがない画面のボディ領域の高さ。</summary>
	public static float BodyAreaHeightOnlyHeader
	{
		// Same top, but down to the display bottom: 420 to -480 gives 900.
		get { return BodyAreaTop - DisplayBottom; }
	}

	/// <summary> フッターがない画面のボディ領域の中心。</summary>
	public static VFPosition BodyAreaPositionOnlyHeader
	{
		get { return new VFPosition(0f, (BodyAreaTop + DisplayBottom) / 2f, 0f); }
	}
}

/// <summary>
/// レイアウトの共通定数。
/// </summary>
public static class Setting
{
	/// <summary> 座標の基準となる 0。</summary>
	public const float ZERO_FLOAT = 0f;
}

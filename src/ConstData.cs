/// <summary>
/// 共通の定数。
/// </summary>
public static class ConstData
{
	public static class Story
	{
		/// <summary> 1番目の選択肢。</summary>
		public const int ONE = 1;
	}
}

// Stand-in for UnityEngine.FilterMode.
namespace UnityEngine
{
	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}
}

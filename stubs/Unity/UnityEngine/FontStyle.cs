// Stand-in for UnityEngine.FontStyle.
namespace UnityEngine
{
	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic
	}
}

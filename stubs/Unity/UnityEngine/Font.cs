// Stand-in for UnityEngine.Font: a font placeholder.
namespace UnityEngine
{
	public class Font : Object
	{
	}
}

// Stand-in for UnityEngine.Shader: a named shader that draws nothing.
namespace UnityEngine
{
	public class Shader : Object
	{
	}
}

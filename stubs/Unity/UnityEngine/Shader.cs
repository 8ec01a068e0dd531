// Stand-in for UnityEngine.Shader: a named shader that draws nothing.
namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}
}

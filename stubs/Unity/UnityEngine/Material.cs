// Stand-in for UnityEngine.Material: nothing is drawn, the values are only kept.
namespace UnityEngine
{
	public class Material : Object
	{
		public Material(Shader shader)
		{
			this.shader = shader;
			name = "";
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
		public int renderQueue { get; set; } = 3000;
	}
}

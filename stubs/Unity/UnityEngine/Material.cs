// Stand-in for UnityEngine.Material: nothing is drawn; the render queue is only kept.
namespace UnityEngine
{
	public class Material : Object
	{
		public int renderQueue { get; set; } = 3000;
	}
}

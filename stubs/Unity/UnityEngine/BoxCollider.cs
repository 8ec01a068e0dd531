// Stand-in for UnityEngine.BoxCollider: a box-shaped touch area (center, size).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
	}
}

// Stand-in for UnityEngine.Collider: a touch area; no physics runs.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
}

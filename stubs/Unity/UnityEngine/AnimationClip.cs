// Stand-in for UnityEngine.AnimationClip: a named clip without frames.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get { return 0f; } }
	}
}

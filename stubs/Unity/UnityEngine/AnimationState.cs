// Stand-in for UnityEngine.AnimationState: the play state of one clip of an Animation.
namespace UnityEngine
{
	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get { return clip.name; } }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float normalizedTime { get; set; }
		public float length { get { return 0f; } }
	}
}

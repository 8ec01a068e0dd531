// Stand-in for UnityEngine.AudioClip: a sound that is never heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}
}

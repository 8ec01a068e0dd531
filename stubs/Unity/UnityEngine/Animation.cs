// Stand-in for UnityEngine.Animation: nothing is animated; playing a clip ends at once. Its default clip is named after the
// GameObject, as a placeholder prefab gives no clip name.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		AnimationClip _clip;

		public AnimationClip clip
		{
			get
			{
				if (_clip == null)
				{
					_clip = new AnimationClip();
					_clip.name = gameObject.name;
				}
				return _clip;
			}
			set { _clip = value; }
		}

		public bool isPlaying { get { return false; } }

		public bool Play()
		{
			return true;
		}

		public bool Play(string animation)
		{
			return true;
		}
	}
}

// Stand-in for UnityEngine.Animation: nothing is animated; playing a clip ends at once. Its default clip is named after the
// GameObject, as a placeholder prefab gives no clip name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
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

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
				{
					AnimationClip c = new AnimationClip();
					c.name = name;
					state = new AnimationState { clip = c };
					states[name] = state;
				}
				return state;
			}
		}

		public bool Play()
		{
			return true;
		}

		public bool Play(string animation)
		{
			return true;
		}

		public bool IsPlaying(string name)
		{
			return false;
		}

		public void Stop()
		{
		}

		public void Stop(string name)
		{
		}
	}
}

// Stand-in for UnityEngine.Animation: nothing is animated. Its default clip is named after the GameObject, as a placeholder
// prefab gives no clip name; played, that prefab clip ends, as the game's prefab clips do, with its end event (EndEvent) on
// the GameObject, after 3 seconds (timed on the GameObject's first MonoBehaviour): the appeal time builds its choices 2.5 s
// into its start clip, before the clip's end. A clip set from code has no event and ends at once.
using System.Collections;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		AnimationClip _clip;
		AnimationClip _prefabClip;

		public AnimationClip clip
		{
			get
			{
				if (_clip == null)
				{
					_clip = _prefabClip = new AnimationClip();
					_clip.name = gameObject.name;
				}
				return _clip;
			}
			set { _clip = value; }
		}

		public bool isPlaying { get { return false; } }

		public bool Play()
		{
			return Play(clip.name);
		}

		public bool Play(string animation)
		{
			MonoBehaviour host = gameObject.GetComponent<MonoBehaviour>();
			if (clip == _prefabClip && host != null) host.StartCoroutine(EndEvent());
			return true;
		}

		IEnumerator EndEvent()
		{
			yield return new WaitForSeconds(3f);
			gameObject.SendMessage("EndEvent");
		}
	}
}

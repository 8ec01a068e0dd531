// Stand-in for UnityEngine.AudioSource: plays nothing; a sound is over as soon as it starts.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return false; } }

		public void Play()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void Stop()
		{
		}
	}
}

using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// The two audio sources, one for BGM and one for SE, on the scene controller's object.
	/// </summary>
	internal static class VFAudioSource
	{
		private static AudioSource _BGM;
		private static AudioSource _SE;

		public static AudioSource BGM
		{
			get { return _BGM = _BGM ?? VFSceneManager.SceneController.gameObject.AddComponent<AudioSource>(); }
		}

		public static AudioSource SE
		{
			get { return _SE = _SE ?? VFSceneManager.SceneController.gameObject.AddComponent<AudioSource>(); }
		}
	}
}

namespace LANNEZO.Core
{
	/// <summary>
	/// Background music, by default in Resources/BGM. It loops until stopped or until another
	/// track plays; playing the track already playing changes nothing.
	/// </summary>
	public class VFBGM : AbstractVFResource, IVFResourceBGM
	{
		private static IVFResourceBGM Current;

		private readonly string _Name;
		private readonly IVFLocalDirectory _LocalDir;

		public VFBGM(string name, IVFLocalDirectory localDir = null)
		{
			_Name = name;
			_LocalDir = localDir;
		}

		protected override string Name
		{
			get { return _Name; }
		}

		protected override IVFLocalDirectory LocalDir
		{
			get { return _LocalDir ?? VFResourceDirectory.BGM; }
		}

		public void Play()
		{
			if (!VFSettingManager.Config.CanBgmPlay) {
				return;
			}
			var source = VFAudioSource.BGM;
			if (Current != null && Current.PathWithExtention == PathWithExtention && source.isPlaying) {
				return;
			}
			source.clip = LoadAsset<UnityEngine.AudioClip>();
			source.loop = true;
			source.Play();
			Current = this;
		}

		public void Stop()
		{
			VFAudioSource.BGM.Stop();
			Current = null;
		}
	}
}

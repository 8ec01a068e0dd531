namespace LANNEZO.Core
{
	/// <summary>
	/// A sound effect, by default in Resources/SE, played when the site allows SE.
	/// </summary>
	public class VFSE : AbstractVFResource, IVFResourceSE
	{
		private readonly string _Name;
		private readonly IVFLocalDirectory _LocalDir;

		public VFSE(string name, IVFLocalDirectory localDir = null)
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
			get { return _LocalDir ?? VFResourceDirectory.SE; }
		}

		public void Play()
		{
			if (!VFSettingManager.Config.CanSePlay) {
				return;
			}
			VFAudioSource.SE.PlayOneShot(LoadAsset<UnityEngine.AudioClip>());
		}
	}
}

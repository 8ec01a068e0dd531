/*
 * Names a font resource and loads it as a UIFont through the base LoadAsset. Without a given
 * directory, LocalDir falls back to VFResourceDirectory.Font on each access.
 */
namespace LANNEZO.Core
{
	/// <summary>
	/// An NGUI font, by default in Resources/Font.
	/// </summary>
	public class VFFont : AbstractVFResource, IVFResourceFont
	{
		private readonly string _Name;
		private readonly IVFLocalDirectory _LocalDir;

		public VFFont(string name, IVFLocalDirectory localDir = null)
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
			get { return _LocalDir ?? VFResourceDirectory.Font; }
		}

		public UIFont GetUIFont()
		{
			return LoadAsset<UIFont>();
		}
	}
}

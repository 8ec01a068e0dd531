/*
 * Names a texture file with optional local and server directories, which the base texture class
 * reads through the overridden properties.
 */
namespace LANNEZO.Core
{
	public class VFTexture : AbstractVFTexture
	{
		private readonly string _Name;
		private readonly IVFLocalDirectory _LocalDir;
		private readonly IVFServerDirectory _ServerDir;

		/// <summary>
		/// A null directory means the default image directory.
		/// </summary>
		public VFTexture(string name, IVFLocalDirectory directory = null, IVFServerDirectory serverDir = null)
		{
			_Name = name;
			_LocalDir = directory;
			_ServerDir = serverDir;
		}

		protected override string Name
		{
			get { return _Name; }
		}

		protected override IVFLocalDirectory LocalDir
		{
			// A null directory falls back to the base class's default one.
			get { return _LocalDir ?? base.LocalDir; }
		}

		protected override IVFServerDirectory ServerDir
		{
			get { return _ServerDir; }
		}
	}
}

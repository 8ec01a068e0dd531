/*
 * Atlas resource whose name and directories are fixed at construction. AbstractVFResourceAtlas
 * loads it through VFAtlasManager, which caches it by Path.
 */
namespace LANNEZO.Core
{
	public class VFAtlas : AbstractVFResourceAtlas
	{
		private readonly string _Name;
		private readonly IVFLocalDirectory _LocalDir;
		private readonly IVFServerDirectory _ServerDir;

		/// <summary>
		/// A null localDir means the default atlas directory.
		/// </summary>
		public VFAtlas(string name, IVFLocalDirectory localDir = null, IVFServerDirectory serverDir = null)
		{
			_Name = name;
			_LocalDir = localDir;
			_ServerDir = serverDir;
		}

		protected override string Name
		{
			get { return _Name; }
		}

		protected override IVFLocalDirectory LocalDir
		{
			// base.LocalDir is VFResourceDirectory.Atlas.
			get { return _LocalDir ?? base.LocalDir; }
		}

		protected override IVFServerDirectory ServerDir
		{
			// Null unless given, in which case Url is null.
			get { return _ServerDir; }
		}
	}
}

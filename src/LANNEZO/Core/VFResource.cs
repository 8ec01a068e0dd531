/*
 * Holds a file's name and optional directories given at construction and hands them to the base
 * resource through the overridden properties.
 */
namespace LANNEZO.Core
{
	/// <summary>
	/// Any file, by name and directories.
	/// </summary>
	public class VFResource : AbstractVFResource
	{
		private readonly string _Name;
		private readonly IVFLocalDirectory _LocalDir;
		private readonly IVFServerDirectory _ServerDir;

		public VFResource(string name, IVFLocalDirectory localDir = null, IVFServerDirectory serverDir = null)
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
			// A null local directory falls back to the base class's default.
			get { return _LocalDir ?? base.LocalDir; }
		}

		protected override IVFServerDirectory ServerDir
		{
			get { return _ServerDir; }
		}
	}
}

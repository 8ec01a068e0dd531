using System;

namespace LANNEZO.Core
{
	/// <summary>
	/// A download that does not fit into the free space of its local directory.
	/// </summary>
	public class VFDiskSpaceShortageException : Exception
	{
		public VFDiskSpaceShortageException(IVFResource resource, long requiredSize)
			: base(resource.PathWithExtention + " needs " + requiredSize + " bytes, more than are free.")
		{
			Resource = resource;
		}

		public IVFResource Resource { get; private set; }
	}
}

using System;

namespace LANNEZO.Core
{
	/// <summary>
	/// A resource file that should exist is missing.
	/// </summary>
	public class VFResourceNotFoundException : Exception
	{
		public VFResourceNotFoundException(IVFResource resource) : base(resource.PathWithExtention + " is not found.")
		{
			Resource = resource;
		}

		public IVFResource Resource { get; private set; }
	}
}

using System;

namespace LANNEZO.Core
{
	/// <summary>
	/// The named feature is not supported.
	/// </summary>
	public class VFUnsupportedException : NotSupportedException
	{
		public VFUnsupportedException(string feature) : base(feature + " is not supported.")
		{
		}
	}
}

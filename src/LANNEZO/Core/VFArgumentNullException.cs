using System;

namespace LANNEZO.Core
{
	/// <summary>
	/// A required argument was null.
	/// </summary>
	public class VFArgumentNullException : ArgumentNullException
	{
		public VFArgumentNullException(string paramName) : base(paramName)
		{
		}
	}
}

using System;

namespace LANNEZO.Core
{
	/// <summary>
	/// An unexpected failure inside the framework, optionally wrapping its cause.
	/// </summary>
	public class VFRuntimeException : Exception
	{
		public VFRuntimeException()
		{
		}

		public VFRuntimeException(string message) : base(message)
		{
		}

		public VFRuntimeException(Exception innerException) : base(innerException.Message, innerException)
		{
		}

		public VFRuntimeException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}

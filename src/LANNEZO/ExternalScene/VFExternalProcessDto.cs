using System;

namespace LANNEZO.ExternalScene
{
	/// <summary>
	/// A converted process list: the action that runs it, the raw text its control_return named,
	/// and the arguments an event hands to it ("$ARG(0)").
	/// </summary>
	public class VFExternalProcessDto
	{
		public Action Process { get; set; }
		public string ReturnValue { get; set; }
		public string[] Args { get; set; }
	}
}

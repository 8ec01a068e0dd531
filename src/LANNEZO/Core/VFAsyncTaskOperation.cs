using System;

namespace LANNEZO.Core
{
	/// <summary>
	/// What an error or result check may do with a running task: retry it, finish it, or finish it
	/// and move to another scene.
	/// </summary>
	public class VFAsyncTaskOperation
	{
		public Action Retry { get; set; }
		public Action Finish { get; set; }
		public Action<IVFScene> FinishAndMove { get; set; }
	}
}

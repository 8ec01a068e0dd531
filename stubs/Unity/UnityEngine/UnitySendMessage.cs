// Stand-in for the native-plugin side of UnitySendMessage: a plugin's reply is queued and, on the next frame, the named method
// is invoked with the one string argument on the components of the GameObject of that name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class UnitySendMessage
	{
		static readonly Queue<string[]> queue = new Queue<string[]>();

		public static void Send(string objectName, string methodName, string message)
		{
			lock (queue) queue.Enqueue(new[] { objectName, methodName, message });
		}

		internal static void Deliver()
		{
			List<string[]> calls;
			lock (queue)
			{
				calls = queue.ToList();
				queue.Clear();
			}
			foreach (string[] call in calls)
			{
				GameObject target = GameObject.All.FirstOrDefault(go => !go.destroyed && go.name == call[0]);
				if (target == null) Debug.Log("UnitySendMessage: no GameObject " + call[0]);
				else target.SendMessage(call[1], call[2]);
			}
		}
	}
}

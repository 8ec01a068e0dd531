// Stand-in for UnityEngine.Input: a key pressed by the host (PressKey) is "down" for the one following frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static void PressKey(KeyCode key)
		{
			lock (pressed) pressed.Add(key);
		}

		internal static void NextFrame()
		{
			down.Clear();
			lock (pressed)
			{
				down.UnionWith(pressed);
				pressed.Clear();
			}
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}
	}
}

// Stands in for the story script engine core (not rebuilt): only the members the game code calls.
using System.Collections.Generic;

namespace ScriptEngine
{
	/// <summary>
	/// Values the site hands to the engine by key, kept for the app's run.
	/// </summary>
	public class PermanentMemory
	{
		static PermanentMemory instance;
		readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static PermanentMemory Singleton()
		{
			if (instance == null) instance = new PermanentMemory();
			return instance;
		}

		public void Set(string key, string value)
		{
			values[key] = value;
		}

		public string Get(string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : null;
		}
	}
}

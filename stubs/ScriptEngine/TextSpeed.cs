// Stands in for the story script engine core (not rebuilt): only the members the game code calls.
namespace ScriptEngine
{
	/// <summary>
	/// Text speed. NORMAL is manual play (a tap shows the next line); the AUTO_* speeds turn auto forward on.
	/// </summary>
	public enum TextSpeed
	{
		NORMAL,
		AUTO_LOW,
		AUTO_NORMAL,
		AUTO_HIGH,
	}
}

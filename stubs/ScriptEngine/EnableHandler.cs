// Stands in for the story script engine core (not rebuilt): only the members the game code calls.
namespace ScriptEngine
{
	/// <summary>
	/// Turns a setting (BGM, SE, vibration) on or off.
	/// </summary>
	public delegate void EnableHandler(bool flag);
}

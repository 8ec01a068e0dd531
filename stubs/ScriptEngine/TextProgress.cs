// Stands in for the story script engine core (not rebuilt): only the members the game code calls.
namespace ScriptEngine
{
	/// <summary>
	/// Where the shown line stands: its text is being typed out, or is shown in full.
	/// </summary>
	public enum TextProgress
	{
		TYPING,
		SHOWN,
	}
}

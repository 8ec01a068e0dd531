// Stands in for the story script engine core (not rebuilt): only the members the game code calls.
namespace ScriptEngine
{
	/// <summary>
	/// Asks for the history; the callback gets it.
	/// </summary>
	public delegate void RequestToShowHistoryHandler(ReadyToShowHistoryHandler callback);
}

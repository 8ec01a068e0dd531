// Stands in for the story script engine core (not rebuilt): only the members the game code calls.
namespace ScriptEngine
{
	/// <summary>
	/// Receives the history as a JSON array of {"sheet","label","speaker","text"} entries, oldest first.
	/// </summary>
	public delegate void ReadyToShowHistoryHandler(string json);
}

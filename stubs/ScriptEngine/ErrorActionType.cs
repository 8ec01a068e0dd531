// Stands in for the story script engine core (not rebuilt): only the members the game code calls.
namespace ScriptEngine
{
	/// <summary>
	/// An error happened, or play returned from one.
	/// </summary>
	public enum ErrorActionType
	{
		ERROR,
		RETURN,
	}
}

// Stands in for the story script engine core (not rebuilt): only the members the game code calls.
namespace ScriptEngine
{
	/// <summary>
	/// Jump order from a script. The stand-in's plain scripts give none.
	/// </summary>
	public enum StoryJumpType
	{
		NONE,
	}
}

// Stands in for the story script engine core (not rebuilt): only the members the game code calls.
namespace ScriptEngine
{
	/// <summary>
	/// How a script ended: it reached its last line.
	/// </summary>
	public enum FinishSetting
	{
		END,
	}
}

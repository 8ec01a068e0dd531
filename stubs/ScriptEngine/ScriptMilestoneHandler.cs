// Stands in for the story script engine core (not rebuilt): only the members the game code calls.
namespace ScriptEngine
{
	/// <summary>
	/// Names a place in a script: script name, sheet number and line label.
	/// </summary>
	public delegate void ScriptMilestoneHandler(string scriptName, int sheetNumber, string label);
}

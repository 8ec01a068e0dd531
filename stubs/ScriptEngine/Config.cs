// Stands in for the story script engine core (not rebuilt): only the members the game code calls.
namespace ScriptEngine
{
	/// <summary>
	/// Engine settings filled by the site.
	/// </summary>
	public class Config
	{
		public string DlapUid { get; set; }
		public string BaseUrl { get; set; }
		public string UserFirstName { get; set; }
		public string UserLastName { get; set; }
	}
}

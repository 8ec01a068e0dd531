namespace LANNEZO.Core
{
	/// <summary>
	/// The root of a web server, whose URL depends on the configured environment.
	/// </summary>
	public interface IVFServer : IVFServerDirectory
	{
	}
}

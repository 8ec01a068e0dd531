namespace LANNEZO.Core
{
	/// <summary>
	/// A directory on a web server; Path is its URL.
	/// </summary>
	public interface IVFServerDirectory : IVFDirectory
	{
	}
}

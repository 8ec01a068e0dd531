namespace LANNEZO.Core
{
	/// <summary>
	/// A data access task a scene can run.
	/// </summary>
	public interface IVFDao : IVFAsyncTask
	{
	}
}

namespace LANNEZO.Core
{
	/// <summary>
	/// A display language; AbstractVFMessage picks its text by comparing the site's language with
	/// the VFLanguage instances.
	/// </summary>
	public interface IVFLanguage
	{
	}
}

/*
 * Base a site extends to supply its loading indicator's panel builder.
 */
namespace LANNEZO.Core
{
	public abstract class AbstractVFSiteBuilder : IVFSiteBuilder
	{
		public abstract IVFPanelBuilder LoadingIndicator { get; }
	}
}

/*
 * Site builder contract exposing the panel builder used as a loading indicator.
 */
namespace LANNEZO.Core
{
    public interface IVFSiteBuilder
    {
        IVFPanelBuilder LoadingIndicator { get; }
    }
}

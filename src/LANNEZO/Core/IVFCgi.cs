namespace LANNEZO.Core
{
    /// <summary>
    /// Url and UrlWithParams are separate values, and IsPost selects the method. EncryptType is set
    /// per command, apart from IVFSiteConfig.ConnectEncryptType, so commands may differ.
    /// </summary>
    public interface IVFCgi
    {
        /// <summary>Gets the URL.</summary>
        /// <value>The URL.</value>
        string Url
        {
            get;
        }

        /// <summary>Gets the URL with parameters.</summary>
        /// <value>The URL with parameters.</value>
        string UrlWithParams
        {
            get;
        }

        /// <summary>Gets the name.</summary>
        /// <value>The name.</value>
        string Name
        {
            get;
        }

        /// <summary>Gets the parameters.</summary>
        /// <value>The parameters dictionary.</value>
        VFJsonDictionary Params
        {
            get;
        }

        /// <summary>Gets the type of the encrypt.</summary>
        /// <value>The type of the encrypt.</value>
        IVFEncryptType EncryptType
        {
            get;
        }

        /// <summary>
        /// gets whether the command uses POST
        /// </summary>
        bool IsPost { get; }
    }
}

namespace LANNEZO.Core
{
	/// <summary>
	/// Holds the site's config, builder and delegate, handed over once by the start component.
	/// </summary>
	public static class VFSettingManager
	{
		public static IVFSiteConfig Config { get; set; }
		public static IVFSiteBuilder Builder { get; set; }
		public static IVFSiteDelegate Delegate { get; set; }
	}
}

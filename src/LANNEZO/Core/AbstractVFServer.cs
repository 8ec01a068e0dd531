namespace LANNEZO.Core
{
	/// <summary>
	/// A server whose Path is the URL of the environment in VFSettingManager.Config.Environment,
	/// read on every access.
	/// </summary>
	public abstract class AbstractVFServer : IVFServer
	{
		protected abstract string TestUrl { get; }
		protected abstract string StagingUrl { get; }
		protected abstract string ActualUrl { get; }

		public string Path {
			get {
				var environment = VFSettingManager.Config.Environment;
				if (environment == VFEnvironment.Test) {
					return TestUrl;
				}
				if (environment == VFEnvironment.Staging) {
					return StagingUrl;
				}
				return ActualUrl;
			}
		}

		public string GetPath(string fileName)
		{
			return Path + "/" + fileName;
		}
	}
}

namespace LANNEZO.Core
{
	/// <summary>
	/// The server environment a build talks to. Instances are compared by reference.
	/// </summary>
	public class VFEnvironment : IVFEnvironment
	{
		public static readonly VFEnvironment Actual = new VFEnvironment(string.Empty);
		public static readonly VFEnvironment Staging = new VFEnvironment("_staging");
		public static readonly VFEnvironment Test = new VFEnvironment("_test");

		private VFEnvironment(string suffix)
		{
			Suffix = suffix;
		}

		public string Suffix { get; private set; }
	}
}

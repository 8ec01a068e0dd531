namespace LANNEZO.Core
{
	/// <summary>
	/// A text with a Japanese and an English form; Message gives the one of the site's language.
	/// </summary>
	public abstract class AbstractVFMessage : IVFMessage
	{
		protected abstract string Japanese { get; }
		protected abstract string English { get; }

		public string Message
		{
			get { return VFSettingManager.Config.Language == VFLanguage.English ? English : Japanese; }
		}

		public override string ToString()
		{
			return Message;
		}
	}
}

namespace LANNEZO.Core
{
	/// <summary>
	/// A text that reads the same in every language.
	/// </summary>
	public class VFMessage : AbstractVFMessage
	{
		private readonly string _Text;

		public VFMessage(string text)
		{
			_Text = text;
		}

		protected override string Japanese { get { return _Text; } }
		protected override string English { get { return _Text; } }
	}
}

namespace LANNEZO.Core
{
	/// <summary>
	/// A component a builder may be given in place of its GameObject callback; the code only ever
	/// passes null.
	/// </summary>
	public interface IVFComponent
	{
	}
}

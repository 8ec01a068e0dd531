// Stand-in for the Facebook SDK's IFacebook interface: a platform implementation of the SDK; nothing is called on it.
namespace Facebook
{
	public interface IFacebook
	{
	}
}

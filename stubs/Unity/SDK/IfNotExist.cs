// Stand-in for the Facebook SDK's IfNotExist: what FBComponentFactory does when the component is missing.
namespace Facebook
{
	public enum IfNotExist
	{
		AddNew,
		ReturnNull,
	}
}

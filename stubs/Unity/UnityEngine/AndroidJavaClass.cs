// Stand-in for UnityEngine.AndroidJavaClass: a Java class, answering as AndroidJavaObject does.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}

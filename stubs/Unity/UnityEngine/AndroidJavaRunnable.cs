// Stand-in for UnityEngine.AndroidJavaRunnable: code handed to the Java side to run.
namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();
}

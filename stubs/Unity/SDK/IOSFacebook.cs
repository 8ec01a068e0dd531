// Stand-in for the Facebook SDK's IOSFacebook component: the iOS implementation; it does nothing.
using UnityEngine;

namespace Facebook
{
	public class IOSFacebook : MonoBehaviour, IFacebook
	{
	}
}

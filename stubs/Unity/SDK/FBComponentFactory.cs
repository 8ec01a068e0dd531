// Stand-in for the Facebook SDK's FBComponentFactory: finds a component on one shared GameObject, adding it if asked.
using UnityEngine;

namespace Facebook
{
	public static class FBComponentFactory
	{
		static GameObject facebookGameObject;

		public static T GetComponent<T>(IfNotExist ifNotExist = IfNotExist.AddNew) where T : MonoBehaviour
		{
			if (facebookGameObject == null) facebookGameObject = new GameObject("UnityFacebookSDKPlugin");
			T component = facebookGameObject.GetComponent<T>();
			if (component == null && ifNotExist == IfNotExist.AddNew) component = facebookGameObject.AddComponent<T>();
			return component;
		}
	}
}

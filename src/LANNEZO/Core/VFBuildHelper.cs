using System.Collections;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Component helpers shared by the builders and the site code.
	/// </summary>
	public static class VFBuildHelper
	{
		/// <summary>
		/// Adds a box collider of the given size, centred on the object, so it can be touched.
		/// </summary>
		public static BoxCollider AddBoxCollider(GameObject gameObject, int width, int height)
		{
			var collider = gameObject.AddComponent<BoxCollider>();
			collider.size = new Vector3(width, height, 0);
			return collider;
		}

		/// <summary>
		/// Plays the clip on the object. When the clip has run its length, the object's
		/// VFAnimationController gets its end event, as the clip's end event gives it in a build.
		/// </summary>
		public static Animation AddAnimation(GameObject gameObject, IVFResourceAnimation resource)
		{
			var clip = resource.GetAnimation();
			var animation = gameObject.GetComponent<Animation>() ?? gameObject.AddComponent<Animation>();
			animation.clip = clip;
			animation.Play();
			VFSceneManager.SceneController.StartCoroutine(EndEvent(gameObject, clip.length));
			return animation;
		}

		private static IEnumerator EndEvent(GameObject gameObject, float length)
		{
			yield return new WaitForSeconds(length);
			if (gameObject != null) {
				gameObject.SendMessage(VFAnimationController.EndEventFunctionName);
			}
		}
	}
}

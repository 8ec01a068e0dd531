using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Polls the back key once a frame for VFSceneManager.
	/// </summary>
	public class VFBackKeyController : MonoBehaviour
	{
		private void Update()
		{
			try {
				VFSceneManager.CheckBackKey();
			} catch (Exception e) {
				VFSettingManager.Delegate.HandleError(e);
			}
		}
	}
}

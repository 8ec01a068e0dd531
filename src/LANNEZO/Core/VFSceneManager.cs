using System;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Moves between scenes. A move logs the scene, destroys the old scene's panels, runs the new
	/// scene's DAOs in order under the loading indicator, then calls Init, builds its panels,
	/// plays its BGM and calls the site's SceneInit.
	/// </summary>
	public static class VFSceneManager
	{
		private static MonoBehaviour _SceneController;

		/// <summary>
		/// The behaviour coroutines run on. It also gets the controller that polls the back key.
		/// </summary>
		public static MonoBehaviour SceneController
		{
			get { return _SceneController; }
			set
			{
				_SceneController = value;
				if (value != null && value.GetComponent<VFBackKeyController>() == null) {
					value.gameObject.AddComponent<VFBackKeyController>();
				}
			}
		}

		/// <summary>
		/// Panels are created under this camera.
		/// </summary>
		public static Camera MainCamera { get; set; }

		public static IVFScene CurrentScene { get; private set; }

		/// <summary>
		/// The current scene's back-key flag; a new scene starts with its own.
		/// </summary>
		public static bool IsBackKeyEnabled
		{
			get { return CurrentScene != null && CurrentScene.IsBackKeyEnabled; }
			set
			{
				if (CurrentScene != null) {
					CurrentScene.IsBackKeyEnabled = value;
				}
			}
		}

		public static void Move(IVFScene scene)
		{
			Debug.Log("Scene: " + scene.Name);

			if (CurrentScene != null) {
				CurrentScene.Destroy();
			}
			DestroyPanels();
			CurrentScene = scene;

			var initialDao = scene.InitialDao;
			var daoList = scene.AdditionalDaoList ?? new List<IVFDao>();
			if (initialDao != null || daoList.Count > 0) {
				VFLoadingIndicator.Show();
			}
			if (initialDao == null) {
				ExecuteDao(scene, daoList, 0);
				return;
			}
			Execute(initialDao, result => {
				if (!result) {
					VFLoadingIndicator.Hide();
					return;
				}
				ExecuteDao(scene, daoList, 0);
			});
		}

		/// <summary>
		/// Runs the additional DAOs one after another, reading the list anew each time so DAOs
		/// queued meanwhile run too. A failed DAO stops the move, leaving its error handling to
		/// the DAO.
		/// </summary>
		private static void ExecuteDao(IVFScene scene, IList<IVFDao> daoList, int index)
		{
			if (scene != CurrentScene) {
				return;
			}
			if (index >= daoList.Count) {
				VFLoadingIndicator.Hide();
				try {
					Build(scene);
				} catch (Exception e) {
					VFSettingManager.Delegate.HandleError(e);
				}
				return;
			}
			if (daoList[index] == null) {
				ExecuteDao(scene, daoList, index + 1);
				return;
			}
			Execute(daoList[index], result => {
				if (!result) {
					VFLoadingIndicator.Hide();
					return;
				}
				ExecuteDao(scene, daoList, index + 1);
			});
		}

		/// <summary>
		/// Runs one DAO. A DAO that throws (a SQLite DAO does on a missing or broken file) stops the
		/// move as a failed one does, and its exception goes to the site's HandleError.
		/// </summary>
		private static void Execute(IVFDao dao, Action<bool> callback)
		{
			try {
				dao.Execute(callback);
			} catch (Exception e) {
				VFLoadingIndicator.Hide();
				VFSettingManager.Delegate.HandleError(e);
			}
		}

		private static void Build(IVFScene scene)
		{
			// Init runs before PanelList is read: the appeal time scenes' Init reads IsStartAnimation,
			// which their PanelList getter clears. Each property is read once: a scene may build its
			// panels in the getter.
			scene.Init();
			var panelList = scene.PanelList;
			if (panelList != null) {
				foreach (var panel in panelList) {
					if (panel != null) {
						panel.Create();
					}
				}
			}
			var bgm = scene.BGM;
			if (bgm != null && VFSettingManager.Config.CanBgmPlay) {
				bgm.Play();
			}
			if (VFSettingManager.Delegate.SceneInit != null) {
				VFSettingManager.Delegate.SceneInit();
			}
		}

		/// <summary>
		/// Destroys every panel under the camera, the loading indicator through its own Hide so it
		/// can be shown again at once.
		/// </summary>
		private static void DestroyPanels()
		{
			VFLoadingIndicator.Hide();
			if (MainCamera == null) {
				return;
			}
			var transform = MainCamera.transform;
			for (int i = transform.childCount - 1; i >= 0; i--) {
				UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// Called each frame: hands the back key to the site while the scene allows it. The key is
		/// off until the site's close action turns it back on.
		/// </summary>
		public static void CheckBackKey()
		{
			if (!Input.GetKeyDown(KeyCode.Escape) || !IsBackKeyEnabled) {
				return;
			}
			var scene = CurrentScene;
			IsBackKeyEnabled = false;
			VFSettingManager.Delegate.OnBackKeyEvent(() => scene.IsBackKeyEnabled = true);
		}
	}
}

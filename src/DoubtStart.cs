using UnityEngine;
using LANNEZO.Core;
using LANNEZO.DebugWindow;

/// <summary>
/// The start component: hands the site to the framework and moves to the start scene. Its object
/// carries the UI camera the panels are built under.
/// </summary>
public class DoubtStart : MonoBehaviour
{
	private enum Depth
	{
		DebugWindow = 1000,
	}

	private void Start()
	{
		VFSettingManager.Config = new DoubtConfig();
		VFSettingManager.Builder = new DoubtBuilder();
		VFSettingManager.Delegate = new DoubtDelegate();
		VFSceneManager.SceneController = this;
		VFSceneManager.MainCamera = gameObject.AddComponent<Camera>();

		VFDebugWindowManager.NameAndDepth = Depth.DebugWindow;
		VFDebugWindowManager.ScenePortal = new VFScenePortalBuildHelper(ScenePortal.PortalList);
		VFDebugWindowManager.Create();

		VFSettingManager.Config.StartScene.Move();
	}
}

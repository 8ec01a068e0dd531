using System;
using System.IO;
using System.Linq;
using System.Threading;
using LANNEZO.Core;
using LANNEZO.DebugWindow;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

// The debug window and its scene portal. A Player process always runs DoubtConfig (not debug), so this test
// hosts the game in-process under the frame loop, as the Player does, and hands in a config that says debug.
[Collection(InProcessGame.Name)]
public class DebugWindowTests
{
	class DebugConfig : DoubtConfig
	{
		public override bool IsDebug { get { return true; } }
	}

	[Fact]
	public void DebugConfigOpensTheDebugWindowWhoseScenePortalMovesToAScene()
	{
		string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		string proxy = Environment.GetEnvironmentVariable("http_proxy");
		WebApplication server = Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", Path.Combine(AppContext.BaseDirectory, "data") });
		server.StartAsync().GetAwaiter().GetResult();
		try
		{
			Environment.SetEnvironmentVariable("http_proxy", server.Urls.First());
			Application.persistentDataPath = data;
			Directory.CreateDirectory(data);

			new GameObject("DoubtStart").AddComponent<DoubtStart>();
			Run(1);
			Assert.Null(Button("デバッグ\nボタン"));

			VFSettingManager.Config = new DebugConfig();
			VFDebugWindowManager.Create();
			Run(0.5);
			Button("デバッグ\nボタン").Click();
			Run(0.5);
			Button("シーンポータル").Click();
			Run(0.5);
			Button("終了画面").Click();
			Run(0.5);
			Assert.IsType<JudgeFinishScene>(VFSceneManager.CurrentScene);
			Assert.NotNull(Button("デバッグ\nボタン"));
		}
		finally
		{
			// Leaves the shared process as it found it: no game objects running on, the proxy setting back.
			foreach (GameObject root in GameObject.RootObjects()) UnityEngine.Object.Destroy(root);
			PlayerLoop.RunFrame();
			Environment.SetEnvironmentVariable("http_proxy", proxy);
			server.StopAsync().GetAwaiter().GetResult();
			try { Directory.Delete(data, true); } catch (Exception) { }
		}
	}

	// Frames in real time, about 30 a second, as the Player runs them.
	static void Run(double seconds)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(seconds);
		while (DateTime.UtcNow < end)
		{
			PlayerLoop.RunFrame();
			Thread.Sleep(33);
		}
	}

	// The active button whose own label shows the text, as a player picks it by sight.
	static UIButton Button(string label)
	{
		return GameObject.RootObjects().SelectMany(root => root.GetComponentsInChildren<UILabel>())
			.Where(l => l.text == label).Select(l => l.transform.parent.GetComponent<UIButton>()).FirstOrDefault(b => b != null);
	}
}

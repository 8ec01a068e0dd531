using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using LANNEZO.Core;
using LANNEZO.Sqlite;
using UnityEngine;
using Xunit;

// The LANNEZO rules every screen rests on: where builders place objects, which depth they draw at, and the order of a
// scene move. The framework is called in-process under the frame loop, with a site whose delegate, loading indicator,
// DAOs and BGM write what happens into one log.
[Collection(InProcessGame.Name)]
public class FrameworkTests
{
	enum Part
	{
		Back = 3,
		Text = 5,
		Button = 7,
	}

	// A parent placed off the centre; LocalPosition is relative to it, Position is on the screen. A position type
	// anchors the object inside the site's scale (480 x 854 base: x -240..240, y -427..427) by the object's own
	// size, a label's by its drawn size (twice its given size, scaled down by half). UpdatePosition moves it each frame.
	[Fact]
	public void BuildersPlaceRelativeAndScreenPositionsAndAnchorPositionTypesBySizeInsideTheScale()
	{
		using (Host host = new Host())
		{
			float moving = 0;
			VFGameObjectBuilder frame = new VFGameObjectBuilder { Name = "Frame", Width = 200, Height = 200, LocalPosition = new VFPosition(100, 50) };
			frame.Children.Add(new VFGameObjectBuilder { Name = "Relative", LocalPosition = new VFPosition(10, 20) });
			frame.Children.Add(new VFGameObjectBuilder { Name = "Screen", Position = new VFPosition(10, 20) });
			VFPanelBuilder panel = new VFPanelBuilder { Name = "Anchors" };
			panel.Children.Add(frame);
			panel.Children.Add(new VFGameObjectBuilder { Name = "TopLeft", Width = 40, Height = 60, LocalPosition = new VFPosition(VFPositionType.TopLeft) });
			panel.Children.Add(new VFGameObjectBuilder { Name = "BottomRight", Width = 40, Height = 60, LocalPosition = new VFPosition(VFPositionType.BottomRight) });
			panel.Children.Add(new VFGameObjectBuilder { Name = "Center", Width = 40, Height = 60, LocalPosition = new VFPosition(VFPositionType.Center, null, 3) });
			panel.Children.Add(new VFLabelBuilder { Name = "Top", Width = 100, Height = 30, LocalPosition = new VFPosition(VFPositionType.Top) });
			panel.Children.Add(new VFGameObjectBuilder { Name = "Moving", UpdatePosition = () => new VFPosition(0, moving) });
			panel.Create();

			Assert.Equal((110f, 70f, 0f), host.At("Anchors/Frame/Relative"));
			Assert.Equal((10f, 20f, 0f), host.At("Anchors/Frame/Screen"));
			Assert.Equal((-220f, 397f, 0f), host.At("Anchors/TopLeft"));
			Assert.Equal((220f, -397f, 0f), host.At("Anchors/BottomRight"));
			Assert.Equal((0f, 0f, 3f), host.At("Anchors/Center"));
			Assert.Equal((0f, 412f, 0f), host.At("Anchors/Top"));
			moving = 120;
			PlayerLoop.RunFrame();
			Assert.Equal((0f, 120f, 0f), host.At("Anchors/Moving"));
		}
	}

	// NGUI draws panels by their depth and, inside a panel, widgets by theirs. NameAndDepth names each object and gives
	// a panel builder's UIPanel and every widget its value; a nested panel (a popup part, a scroll view) draws on its
	// own depth, and a popup panel built later over the screen draws above all of it.
	[Fact]
	public void NameAndDepthGivesPanelsAndWidgetsTheDepthsTheyDrawIn()
	{
		using (Host host = new Host())
		{
			VFPanelBuilder screen = new VFPanelBuilder { NameAndDepth = PanelDepth.ReceiveBox };
			screen.Children.Add(new VFGameObjectBuilder { NameAndDepth = Part.Back, Width = 10, Height = 10 });
			screen.Children.Add(new VFLabelBuilder { NameAndDepth = Part.Text });
			screen.Children.Add(new VFButtonBuilder { NameAndDepth = Part.Button, Width = 10, Height = 10 });
			VFScrollViewBuilder scroll = new VFScrollViewBuilder { NameAndDepth = PanelDepth.ReceiveBoxScrollView, Width = 100, Height = 100 };
			scroll.Children.Add(new VFGameObjectBuilder { NameAndDepth = Part.Back, Width = 10, Height = 10 });
			screen.Children.Add(scroll);
			screen.Create();
			VFPanelBuilder popup = new VFPanelBuilder { NameAndDepth = PanelDepth.CommonPopup };
			popup.Children.Add(new VFGameObjectBuilder { NameAndDepth = Part.Back, Width = 10, Height = 10 });
			popup.Create();

			Assert.Equal((int)PanelDepth.ReceiveBox, host.Camera.transform.Find("ReceiveBox").GetComponent<UIPanel>().depth);
			Assert.Equal(new[] {
				"ReceiveBox/Back 3", "ReceiveBox/Text 5", "ReceiveBox/Button 7",
				"ReceiveBoxScrollView/Back 3",
				"CommonPopup/Back 3",
			}, host.DrawOrder());
		}
	}

	// A move ends the old scene and its panels, runs the new scene's DAOs one after another (a DAO queued meanwhile
	// too) under the loading indicator, then, with the indicator gone, calls Init, builds PanelList, plays the BGM and
	// runs the site's SceneInit. A DAO answering for a scene already left builds nothing.
	[Fact]
	public void SceneMoveDestroysOldPanelsRunsDaosInTurnUnderTheIndicatorThenInitPanelsBgmAndSceneInit()
	{
		using (Host host = new Host())
		{
			List<string> log = host.Log;
			new StepScene("Old", log).Move();
			GameObject oldPanel = host.Camera.transform.Find("OldPanel").gameObject;
			log.Clear();

			StepDao first = new StepDao("first", log), second = new StepDao("second", log), queued = new StepDao("queued", log);
			StepScene scene = new StepScene("New", log) { Initial = first, Steps = { second } };
			scene.Move();
			PlayerLoop.RunFrame();
			Assert.True(oldPanel == null);
			Assert.Equal(new[] { "Old.Destroy", "first under indicator" }, log);
			scene.Queue(queued);
			first.Answer(true);
			Assert.Equal("second under indicator", log.Last());
			second.Answer(true);
			Assert.Equal("queued under indicator", log.Last());
			queued.Answer(true);
			Assert.Equal(new[] {
				"Old.Destroy", "first under indicator", "second under indicator", "queued under indicator",
				"New.Init", "New.PanelList", "panel NewPanel", "New.BGM", "SceneInit",
			}, log);

			StepDao late = new StepDao("late", log);
			new StepScene("Left", log) { Initial = late }.Move();
			new StepScene("Next", log).Move();
			late.Answer(true);
			Assert.Contains("Next.Init", log);
			Assert.DoesNotContain("Left.Init", log);
			Assert.Equal("Next", VFSceneManager.CurrentScene.Name);
		}
	}

	// A scene DAO that fails stops the move: nothing of the scene is built and the loading indicator goes, so the
	// site's error popup can be used. A SQLite DAO on a missing file throws, which reaches the site's HandleError; an
	// HTTP DAO whose answer fails reaches HandleOperationalAsyncTaskError, and its Retry completes the move.
	[Fact]
	public void AFailingSceneDaoBuildsNothingHidesTheIndicatorAndGoesToTheSiteErrorHandling()
	{
		using (Host host = new Host())
		{
			List<string> log = host.Log;
			new StepScene("Broken", log) { Initial = new CountDao(Path.Combine(host.Dir, "missing.sqlite")) }.Move();
			Assert.Equal(new[] { "HandleError VFResourceNotFoundException" }, log);
			Assert.False(VFLoadingIndicator.IsDisplay);

			log.Clear();
			string answer = Path.Combine(host.Dir, "answer.json");
			new StepScene("Http", log) { Initial = new FileDao(answer) }.Move();
			host.RunUntil(() => host.Operation != null);
			Assert.Equal(new[] { "Broken.Destroy", "HandleOperationalAsyncTaskError 0" }, log);
			Assert.False(VFLoadingIndicator.IsDisplay);
			File.WriteAllText(answer, "{}");
			host.Operation.Retry();
			host.RunUntil(() => log.Contains("SceneInit"));
			Assert.Equal(new[] { "Broken.Destroy", "HandleOperationalAsyncTaskError 0", "Http.Init", "Http.PanelList", "panel HttpPanel", "Http.BGM", "SceneInit" }, log);
		}
	}

	// A list among a request's params (a CGI's id lists) is sent as its items joined by commas, not as its type name.
	[Fact]
	public void AListAmongARequestsParamsIsSentAsItsItemsJoinedByCommas()
	{
		using (Host host = new Host())
		{
			new FileDao(Path.Combine(host.Dir, "missing.json"), new VFJsonDictionary { { "ids", new List<int> { 12, 7 } } }).Execute();
			host.RunUntil(() => host.Error != null);
			Assert.Equal("ids=" + Uri.EscapeDataString("12,7"), ((VFHttpConnectException)host.Error).Request);
		}
	}

	// The game hosted in-process as the Player hosts it: one object carrying the scene controller and the camera panels
	// are built under. Dispose leaves the framework's statics and the game objects as they were found.
	class Host : IDisposable
	{
		public readonly List<string> Log = new List<string>();
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "framework-tests-" + Guid.NewGuid().ToString("N"));
		public readonly Camera Camera;
		public VFAsyncTaskOperation Operation;
		public Exception Error;

		readonly IVFSiteConfig config = VFSettingManager.Config;
		readonly IVFSiteBuilder builder = VFSettingManager.Builder;
		readonly IVFSiteDelegate siteDelegate = VFSettingManager.Delegate;
		readonly MonoBehaviour controller = VFSceneManager.SceneController;
		readonly Camera camera = VFSceneManager.MainCamera;
		readonly IVFScene scene = VFSceneManager.CurrentScene;
		readonly GameObject[] roots = GameObject.RootObjects();

		public Host()
		{
			Directory.CreateDirectory(Dir);
			VFSettingManager.Config = new Config();
			VFSettingManager.Builder = new Builder();
			VFSettingManager.Delegate = new Delegate(this);
			GameObject host = new GameObject("FrameworkTests");
			VFSceneManager.SceneController = host.AddComponent<Controller>();
			VFSceneManager.MainCamera = Camera = host.AddComponent<Camera>();
			SetCurrentScene(null);
		}

		static void SetCurrentScene(IVFScene value)
		{
			typeof(VFSceneManager).GetProperty("CurrentScene").SetValue(null, value);
		}

		public (float, float, float) At(string path)
		{
			Vector3 p = Camera.transform.Find(path).position;
			return (p.x, p.y, p.z);
		}

		// Widgets as NGUI stacks them, back to front: by their panel's depth, then by their own.
		public string[] DrawOrder()
		{
			return Camera.GetComponentsInChildren<UIWidget>().Select(w => (panel: w.GetComponentInParent<UIPanel>(), widget: w))
				.OrderBy(p => p.panel.depth).ThenBy(p => p.widget.depth)
				.Select(p => p.panel.gameObject.name + "/" + p.widget.gameObject.name + " " + p.widget.depth).ToArray();
		}

		public void RunUntil(Func<bool> done)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(5);
			while (!done() && DateTime.UtcNow < end)
			{
				PlayerLoop.RunFrame();
				Thread.Sleep(10);
			}
		}

		public void Dispose()
		{
			VFLoadingIndicator.Hide();
			foreach (GameObject root in GameObject.RootObjects().Except(roots)) UnityEngine.Object.Destroy(root);
			PlayerLoop.RunFrame();
			VFSettingManager.Config = config;
			VFSettingManager.Builder = builder;
			VFSettingManager.Delegate = siteDelegate;
			typeof(VFSceneManager).GetField("_SceneController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, controller);
			VFSceneManager.MainCamera = camera;
			SetCurrentScene(scene);
			try { Directory.Delete(Dir, true); } catch (Exception) { }
		}

		class Controller : MonoBehaviour
		{
		}

		class Config : DoubtConfig
		{
			public override bool CanBgmPlay { get { return true; } }
		}

		class Builder : AbstractVFSiteBuilder
		{
			readonly IVFPanelBuilder loading = new VFPanelBuilder { Name = "Loading" };

			public override IVFPanelBuilder LoadingIndicator { get { return loading; } }
		}

		class Delegate : AbstractVFSiteDelegate
		{
			readonly Host host;

			public Delegate(Host host)
			{
				this.host = host;
			}

			public override Action SceneInit { get { return () => host.Log.Add("SceneInit"); } }
			public override Func<VFJsonDictionary, VFAsyncTaskOperation, bool> CheckDictionaryDaoResultCorrect { get { return null; } }
			public override Func<VFJsonArray, VFAsyncTaskOperation, bool> CheckArrayDaoResultCorrect { get { return null; } }
			public override Action<Exception> HandleError { get { return e => host.Log.Add("HandleError " + e.GetType().Name); } }
			public override Action<Action> OnBackKeyEvent { get { return close => { }; } }

			public override Action<VFAsyncTaskOperation, int, Exception> HandleOperationalAsyncTaskError
			{
				get
				{
					return (operation, retryCount, e) => {
						host.Operation = operation;
						host.Error = e;
						host.Log.Add("HandleOperationalAsyncTaskError " + retryCount);
					};
				}
			}
		}
	}

	// A scene that logs each step of its move; its one panel is named after it.
	class StepScene : AbstractVFScene
	{
		readonly string name;
		readonly List<string> log;

		public StepScene(string name, List<string> log)
		{
			this.name = name;
			this.log = log;
		}

		public IVFDao Initial;
		public List<IVFDao> Steps = new List<IVFDao>();

		public override string Name { get { return name; } }
		protected override IVFDao Dao { get { return Initial; } }
		protected override IList<IVFDao> DaoList { get { return Steps; } }
		public override IVFResourceBGM BGM { get { return new StepBgm(name, log); } }

		public override IList<IVFPanelBuilder> PanelList
		{
			get
			{
				log.Add(name + ".PanelList");
				return new List<IVFPanelBuilder> { new VFPanelBuilder(gameObject => log.Add("panel " + gameObject.name)) { Name = name + "Panel" } };
			}
		}

		public void Queue(IVFDao dao)
		{
			AddDaoList(dao);
		}

		public override void Init()
		{
			log.Add(name + ".Init" + (VFLoadingIndicator.IsDisplay ? " under indicator" : ""));
		}

		public override void Destroy()
		{
			log.Add(name + ".Destroy");
		}
	}

	// A DAO that answers when the test says, as an HTTP DAO answers frames later.
	class StepDao : IVFDao
	{
		readonly string name;
		readonly List<string> log;
		Action<bool> callback;

		public StepDao(string name, List<string> log)
		{
			this.name = name;
			this.log = log;
		}

		public void Execute(Action<bool> callback = null)
		{
			this.callback = callback;
			log.Add(name + (VFLoadingIndicator.IsDisplay ? " under indicator" : ""));
		}

		public void Answer(bool result)
		{
			callback(result);
		}
	}

	class StepBgm : AbstractVFResource, IVFResourceBGM
	{
		readonly string scene;
		readonly List<string> log;

		public StepBgm(string scene, List<string> log)
		{
			this.scene = scene;
			this.log = log;
		}

		protected override string Name { get { return scene + ".mp3"; } }

		public void Play()
		{
			log.Add(scene + ".BGM");
		}

		public void Stop()
		{
		}
	}

	class FileDao : AbstractVFHttpConnectDicDao<VFJsonDictionary>
	{
		readonly string path;
		readonly VFJsonDictionary parameters;

		public FileDao(string path, VFJsonDictionary parameters = null) : base(null)
		{
			this.path = path;
			this.parameters = parameters;
		}

		protected override IVFCgi Cgi { get { return new FileCgi(path, parameters); } }

		protected override VFJsonDictionary GetResult(VFJsonDictionary json)
		{
			return json;
		}
	}

	class FileCgi : IVFCgi
	{
		public FileCgi(string path, VFJsonDictionary parameters)
		{
			Url = path;
			Params = parameters;
		}

		public string Url { get; private set; }
		public string UrlWithParams { get { return Url; } }
		public string Name { get { return Path.GetFileName(Url); } }
		public VFJsonDictionary Params { get; private set; }
		public IVFEncryptType EncryptType { get { return VFEncryptType.None; } }
		public bool IsPost { get { return false; } }
	}

	class CountDao : AbstractVFSqliteSelectDao<int>
	{
		public CountDao(string file) : base(new FileResource(file), count => { })
		{
		}

		protected override string Query { get { return "SELECT 1"; } }
		protected override IList<object> ParamList { get { return new List<object>(); } }

		protected override int GetResult(IList<VFJsonDictionary> result)
		{
			return result.Count;
		}
	}

	class FileResource : AbstractVFResource
	{
		readonly string file;

		public FileResource(string file)
		{
			this.file = file;
		}

		protected override string Name { get { return file; } }
		protected override IVFLocalDirectory LocalDir { get { return null; } }
	}
}

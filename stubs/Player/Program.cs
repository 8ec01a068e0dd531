// Stand-in for the Unity player (the host): sets persistentDataPath (first argument, else PLAYER_DATA, else ./playerdata),
// creates the GameObject with the game's start component, runs frames in real time (about 30 a second) and between frames
// takes typed commands: tap NAME, tree, type NAME TEXT, back, link TEXT, swipe NAME DX DY, pinch NAME DISTANCE, select NAME ITEM,
// date YYYY MM DD, wait SECONDS, quit (also at end of input, after the last wait).
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string data = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PLAYER_DATA") ?? "playerdata";
		Application.persistentDataPath = Path.GetFullPath(data);
		Directory.CreateDirectory(Application.persistentDataPath);

		BlockingCollection<string> commands = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) commands.Add(line);
			commands.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();

		new GameObject("DoubtStart").AddComponent<DoubtStart>();

		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		double waitUntil = 0;
		while (!Application.isQuitting)
		{
			double frameStart = clock.Elapsed.TotalSeconds;
			PlayerLoop.RunFrame();
			int rest = (int)((frameStart + 1.0 / 30 - clock.Elapsed.TotalSeconds) * 1000);
			if (rest > 0) Thread.Sleep(rest);
			if (clock.Elapsed.TotalSeconds < waitUntil) continue;
			string command;
			if (commands.TryTake(out command))
			{
				string[] words = command.Trim().Split(new[] { ' ' }, 2);
				string arg = words.Length > 1 ? words[1].Trim() : "";
				switch (words[0])
				{
					case "": break;
					case "tap": Tap(arg); break;
					case "tree": foreach (GameObject root in GameObject.RootObjects()) Print(root, 0); break;
					case "type": Type(arg); break;
					case "back": Input.PressKey(KeyCode.Escape); break;
					case "link": Link(arg); break;
					case "swipe": Swipe(arg.Split(' ')); break;
					case "pinch": Pinch(arg.Split(' ')); break;
					case "select": Select(arg); break;
					case "date": Date(arg); break;
					case "wait": waitUntil = clock.Elapsed.TotalSeconds + double.Parse(arg, CultureInfo.InvariantCulture); break;
					case "quit": return 0;
					default: Console.WriteLine("unknown command: " + command); break;
				}
			}
			else if (commands.IsCompleted)
			{
				return 0;
			}
		}
		return 0;
	}

	// The click NGUI would deliver to the active button named name.
	static void Tap(string name)
	{
		// Buttons that share a GameObject name are told apart by their sprite or texture name, as a player tells them by sight.
		UIButton[] buttons = GameObject.RootObjects().SelectMany(root => root.GetComponentsInChildren<UIButton>()).ToArray();
		// NGUI's raycast reaches only a button whose GameObject has an enabled collider.
		UIButton button = Find(buttons.Where(b => Touchable(b.gameObject)).ToArray(), name);
		if (button == null)
		{
			Console.WriteLine("tap: " + name + (Find(buttons, name) != null ? " has no enabled collider" : " not found"));
			return;
		}
		try
		{
			button.Click();
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	// A button with neither a unique name nor art is named with its parents, "Parent/Name".
	static UIButton Find(UIButton[] buttons, string name)
	{
		return buttons.FirstOrDefault(b => b.gameObject.name == name) ?? buttons.FirstOrDefault(b => Art(b.gameObject) == name)
			?? buttons.FirstOrDefault(b => name.Contains('/') && PathOf(b.gameObject).EndsWith("/" + name));
	}

	static bool Touchable(GameObject go)
	{
		Collider collider = go.GetComponent<Collider>();
		return collider != null && collider.enabled;
	}

	// An object is named by its name, or with its parents, "Parent/Name".
	static bool Named(GameObject go, string name)
	{
		return go.name == name || name.Contains('/') && PathOf(go).EndsWith("/" + name);
	}

	static string PathOf(GameObject go)
	{
		return (go.transform.parent != null ? PathOf(go.transform.parent.gameObject) : "") + "/" + go.name;
	}

	static string Art(GameObject go)
	{
		UISprite sprite = go.GetComponent<UISprite>();
		UITexture texture = go.GetComponent<UITexture>();
		if (sprite != null) return sprite.spriteName;
		return texture != null && texture.mainTexture != null ? texture.mainTexture.name : null;
	}

	// The device keyboard typing text into the active input named name (the rest of arg): the input's value becomes the text.
	static void Type(string arg)
	{
		string[] words = arg.Split(new[] { ' ' }, 2);
		string name = words[0];
		// Inputs are told apart as tap tells buttons apart, by name or "Parent/Name"; inputs that share both are numbered in tree order, "Name#2".
		int mark = name.LastIndexOf('#');
		int place;
		if (mark > 0 && int.TryParse(name.Substring(mark + 1), out place)) name = name.Substring(0, mark);
		else place = 1;
		UIInput input = GameObject.RootObjects().SelectMany(root => root.GetComponentsInChildren<UIInput>())
			.Where(i => Named(i.gameObject, name)).Skip(place - 1).FirstOrDefault();
		if (input == null)
		{
			Console.WriteLine("type: " + words[0] + " not found");
			return;
		}
		try
		{
			input.value = words.Length > 1 ? words[1] : "";
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	// A finger on the link text in the open web view's page.
	static void Link(string text)
	{
		WebViewObject view = GameObject.RootObjects().SelectMany(root => root.GetComponentsInChildren<WebViewObject>()).LastOrDefault();
		try
		{
			if (view == null || !view.Follow(text)) Console.WriteLine("link: " + text + " not found");
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	// A finger pressed on the active object named words[0] (or "Parent/Name") that has an enabled collider, moved by DX, DY
	// (words[1], words[2]) and lifted.
	static void Swipe(string[] words)
	{
		GameObject target = Touched(words[0]);
		if (target == null) return;
		Vector2 from = target.transform.position;
		Vector2 by = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
		Touch(target, new[] { from }, new[] { from + by });
	}

	// Two fingers on the active object named words[0], either side of it, whose distance changes by words[1].
	static void Pinch(string[] words)
	{
		GameObject target = Touched(words[0]);
		if (target == null) return;
		float change = float.Parse(words[1], CultureInfo.InvariantCulture) / 2;
		Vector2 at = target.transform.position;
		Vector2 gap = new Vector2(100 + Math.Abs(change), 0);
		Vector2 to = gap + new Vector2(change, 0);
		Touch(target, new[] { at - gap, at + gap }, new[] { at - to, at + to });
	}

	static GameObject Touched(string name)
	{
		GameObject target = GameObject.RootObjects().SelectMany(root => root.GetComponentsInChildren<Collider>()).Select(c => c.gameObject)
			.FirstOrDefault(go => Touchable(go) && Named(go, name));
		if (target == null) Console.WriteLine(name + " not found");
		return target;
	}

	// The touches pressed on target, moved from their from to their to in five steps, a frame after each, then released.
	static void Touch(GameObject target, Vector2[] from, Vector2[] to)
	{
		for (int id = 0; id < from.Length; id++) UICamera.Press(id, target, from[id]);
		for (int step = 1; step <= 5; step++)
		{
			PlayerLoop.RunFrame();
			Thread.Sleep(1000 / 30);
			for (int id = 0; id < from.Length; id++) UICamera.Move(id, from[id] + (to[id] - from[id]) * (step / 5f));
		}
		for (int id = 0; id < from.Length; id++) UICamera.Release(id);
	}

	// The popup list named name (the first word of arg) opened and its item (the rest) chosen: the list takes the item as NGUI's does.
	static void Select(string arg)
	{
		string[] words = arg.Split(new[] { ' ' }, 2);
		string item = words.Length > 1 ? words[1] : "";
		// NGUI opens the list on a click, which its raycast delivers only through an enabled collider.
		UIPopupList list = GameObject.RootObjects().SelectMany(root => root.GetComponentsInChildren<UIPopupList>())
			.FirstOrDefault(l => l.gameObject.name == words[0] && Touchable(l.gameObject) && l.items.Contains(item));
		if (list == null)
		{
			Console.WriteLine("select: " + arg + " not found");
			return;
		}
		try
		{
			list.value = item;
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	// The date picked in the open date dialog.
	static void Date(string arg)
	{
		DateTime date;
		if (!DateTime.TryParseExact(arg, "yyyy M d", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) Console.WriteLine("date: " + arg + " is no date");
		else if (!DateDialog.Pick(date)) Console.WriteLine("date: no date dialog open");
	}

	static void Print(GameObject go, int depth)
	{
		if (!go.activeSelf) return;
		string line = new string(' ', depth * 2) + go.name;
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		UITexture texture = go.GetComponent<UITexture>();
		if (label != null) line += " label=\"" + (label.text ?? "").Replace("\n", "\\n") + "\"";
		if (sprite != null) line += " sprite=" + sprite.spriteName;
		if (texture != null && texture.mainTexture != null) line += " texture=" + texture.mainTexture.name;
		if (go.GetComponent<UIButton>() != null) line += " [button]";
		Console.WriteLine(line);
		foreach (Transform child in go.transform) Print(child.gameObject, depth + 1);
	}
}

// Stand-in for the Unity player (the host): sets persistentDataPath (first argument, else PLAYER_DATA, else ./playerdata),
// creates the GameObject with the game's start component, runs frames in real time (about 30 a second) and between frames
// takes typed commands: tap NAME, tree, back, wait SECONDS, quit (also at end of input, after the last wait).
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
					case "back": Input.PressKey(KeyCode.Escape); break;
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
		// A button with neither a unique name nor art is named with its parents, "Parent/Name".
		UIButton button = buttons.FirstOrDefault(b => b.gameObject.name == name) ?? buttons.FirstOrDefault(b => Art(b.gameObject) == name)
			?? buttons.FirstOrDefault(b => name.Contains('/') && PathOf(b.gameObject).EndsWith("/" + name));
		if (button == null)
		{
			Console.WriteLine("tap: " + name + " not found");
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

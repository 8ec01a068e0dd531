// Stands in for the story script engine core (not rebuilt): only the members the game code calls.
// It plays a plain script file, one line of dialogue per text line:
//   speaker|text|ACTION|evidence_file   (ACTION and evidence_file optional; a line without '|' is narration)
// Blank lines and lines starting with '#' are skipped. Every line is on sheet 1 and its label is its
// number among the played lines ("1", "2", ...).
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

namespace ScriptEngine
{
	/// <summary>
	/// Plays the story named in PermanentMemory "Story" ({"temp_dir","scenario_id","sheet_number","sheet_label"...})
	/// from temp_dir/scenario_id.bytes, once the site's story scene is shown. Each line is shown on the
	/// GameObject "StoryWindow" (a UILabel with "speaker\ntext" and a UIButton: tapping it is a tap anywhere)
	/// and reported to the site; after the last line the site gets the finish.
	/// </summary>
	public class StoryHandler : MonoBehaviour
	{
		public class Line
		{
			public int Sheet;
			public string Label;
			public string Speaker;
			public string Text;
			public string Action;
			public string Evidence;
		}

		static StoryHandler instance;

		/// <summary>Site callbacks, set when the handler is made.</summary>
		public DelegateSite2Engine Site { get; set; }

		/// <summary>The line on screen, or null.</summary>
		public Line CurrentLine { get { return IsPlaying && index < lines.Count ? lines[index] : null; } }

		public bool IsPlaying { get; private set; }

		public string ScriptName { get; private set; }

		List<Line> lines = new List<Line>();
		List<Line> history = new List<Line>();
		int index;
		PlaySetting play = PlaySetting.NORMAL;
		TextSpeed speed = TextSpeed.NORMAL;
		float shownTime;
		object playedScene;
		GameObject window;

		public bool IsBgmOn { get; private set; }
		public bool IsSeOn { get; private set; }
		public bool IsVibrationOn { get; private set; }

		public static StoryHandler Singleton()
		{
			if (instance == null)
			{
				instance = new GameObject("StoryHandler").AddComponent<StoryHandler>();
				instance.Site = new global::ScriptEngine.Site.SiteDelegate(instance);
			}
			return instance;
		}

		void Update()
		{
			object scene = global::ScriptEngine.Site.SiteDelegate.ShownStoryScene();
			if (scene != null && scene != playedScene)
			{
				playedScene = scene;
				Begin();
				return;
			}
			if (!IsPlaying) return;
			if (scene == null)
			{
				Stop();
				return;
			}
			if (play == PlaySetting.FAST_FORWARD)
			{
				Next();
			}
			else if (play == PlaySetting.AUTO_FORWARD && Time.time - shownTime >= AutoWait())
			{
				Next();
			}
		}

		/// <summary>
		/// Reads the script named in PermanentMemory "Story" and shows its first line, or the line
		/// at sheet_label when the site resumes.
		/// </summary>
		void Begin()
		{
			JsonData story = JsonMapper.ToObject(PermanentMemory.Singleton().Get("Story") ?? "{}");
			ScriptName = Read(story, "scenario_id");
			string path = Read(story, "temp_dir") + "/" + ScriptName + ".bytes";
			if (!File.Exists(path))
			{
				Debug.Log("ScriptEngine: script not found: " + path);
				Site.OnReceiveErrorAction(ErrorActionType.ERROR);
				return;
			}
			Load(path);
			history.Clear();
			IsPlaying = true;
			Show(Find(Read(story, "sheet_label")));
			Site.OnReceivePlaySetting(play);
		}

		void Load(string path)
		{
			lines.Clear();
			foreach (string raw in File.ReadAllLines(path))
			{
				string text = raw.Trim();
				if (text.Length == 0 || text.StartsWith("#")) continue;
				string[] parts = text.Split('|');
				Line line = new Line();
				line.Sheet = 1;
				line.Label = (lines.Count + 1).ToString();
				line.Speaker = parts.Length > 1 ? parts[0] : string.Empty;
				line.Text = parts.Length > 1 ? parts[1] : parts[0];
				line.Action = parts.Length > 2 ? parts[2] : null;
				line.Evidence = parts.Length > 3 ? parts[3] : null;
				lines.Add(line);
			}
		}

		static string Read(JsonData json, string key)
		{
			return json.IsObject && json.ContainsKey(key) && json[key] != null ? json[key].ToString() : null;
		}

		int Find(string label)
		{
			int found = lines.FindIndex(l => l.Label == label);
			return found < 0 ? 0 : found;
		}

		void Show(int lineIndex)
		{
			index = lineIndex;
			if (index >= lines.Count)
			{
				Finish();
				return;
			}
			Line line = lines[index];
			Site.OnLoadScript(ScriptName, line.Sheet, line.Label);
			Site.OnReceiveTextProgress(TextProgress.TYPING);
			if (window == null)
			{
				window = new GameObject("StoryWindow");
				window.AddComponent<UILabel>();
				window.AddComponent<BoxCollider>();
				EventDelegate.Set(window.AddComponent<UIButton>().onClick, PressAnywhere);
			}
			window.GetComponent<UILabel>().text = line.Speaker + "\n" + line.Text;
			history.Add(line);
			shownTime = Time.time;
			Site.OnReceiveTextProgress(TextProgress.SHOWN);
			Site.OnShownFullText();
		}

		void Next()
		{
			Show(index + 1);
		}

		void Finish()
		{
			Stop();
			Site.OnReceiveFinishSetting(FinishSetting.END);
		}

		void Stop()
		{
			IsPlaying = false;
			if (window != null) Destroy(window);
			window = null;
		}

		float AutoWait()
		{
			switch (speed)
			{
				case TextSpeed.AUTO_LOW: return 3f;
				case TextSpeed.AUTO_HIGH: return 1f;
				default: return 2f;
			}
		}

		void SetPlay(PlaySetting setting)
		{
			play = setting;
			Site.OnReceivePlaySetting(play);
		}

		/// <summary>A tap on the story window shows the next line.</summary>
		public void PressAnywhere()
		{
			if (!IsPlaying) return;
			Site.OnPressAnywhere();
			Next();
		}

		public void FastForward()
		{
			SetPlay(PlaySetting.FAST_FORWARD);
			Site.OnFastForward();
		}

		public void StopForward()
		{
			SetPlay(PlaySetting.NORMAL);
			Site.OnStopForward();
		}

		/// <summary>An AUTO_* speed starts auto forward; NORMAL stops it.</summary>
		public void SetTextSpeed(TextSpeed textSpeed)
		{
			speed = textSpeed;
			Site.OnSetTextSpeed(speed);
			if (speed == TextSpeed.NORMAL)
			{
				SetPlay(PlaySetting.NORMAL);
				return;
			}
			shownTime = Time.time;
			SetPlay(PlaySetting.AUTO_FORWARD);
			Site.OnAutoForward();
		}

		/// <summary>Plays the same script again from the line with the label.</summary>
		public void PlayFrom(string scriptName, int sheetNumber, string label)
		{
			if (!IsPlaying) return;
			int from = Find(label);
			history.RemoveAll(l => lines.IndexOf(l) >= from);
			Show(from);
		}

		public void SetBgm(bool flag)
		{
			IsBgmOn = flag;
			Site.OnSetBgm(flag);
		}

		public void SetSe(bool flag)
		{
			IsSeOn = flag;
			Site.OnSetSe(flag);
		}

		public void SetVibration(bool flag)
		{
			IsVibrationOn = flag;
			Site.OnSetVibration(flag);
		}

		/// <summary>Hands the lines shown so far, oldest first, as [{"sheet","label","speaker","text"}].</summary>
		public void RequestToShowHistory(ReadyToShowHistoryHandler callback)
		{
			Site.OnRequestToShowHistory(json => callback(HistoryJson()));
		}

		string HistoryJson()
		{
			JsonWriter writer = new JsonWriter();
			writer.WriteArrayStart();
			foreach (Line line in history)
			{
				writer.WriteObjectStart();
				writer.WritePropertyName("sheet");
				writer.Write(line.Sheet);
				writer.WritePropertyName("label");
				writer.Write(line.Label);
				writer.WritePropertyName("speaker");
				writer.Write(line.Speaker);
				writer.WritePropertyName("text");
				writer.Write(line.Text);
				writer.WriteObjectEnd();
			}
			writer.WriteArrayEnd();
			return writer.ToString();
		}
	}
}

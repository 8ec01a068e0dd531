// Stands in for the story script engine's site glue (not rebuilt): it hands the engine's events to the
// game's StoryManager and the engine's controls to the game through StoryDelegateDto.
namespace ScriptEngine.Site
{
	public class SiteDelegate : DelegateSite2Engine
	{
		readonly StoryHandler handler;

		/// <summary>
		/// Hands the engine's controls to the site at once, so the site can stop or resume forwarding
		/// before the first line.
		/// </summary>
		public SiteDelegate(StoryHandler storyHandler)
		{
			handler = storyHandler;
			handler.Site = this;
			var dto = new StoryDelegateDto();
			dto.FastForward = handler.FastForward;
			dto.StopForward = handler.StopForward;
			dto.SetTextSpeed = handler.SetTextSpeed;
			dto.PlayFromOthers = handler.PlayFrom;
			dto.SetBgmSetting = handler.SetBgm;
			dto.SetSeSetting = handler.SetSe;
			dto.SetVibrationSetting = handler.SetVibration;
			dto.RequestToShowHistory = handler.RequestToShowHistory;
			StoryManager.InitAtEngine(dto);
		}

		/// <summary>
		/// The site's story scene while it is the scene shown, else null. Each move to the story
		/// makes a new scene object, so a new object means a story to start.
		/// </summary>
		public static object ShownStoryScene()
		{
			return LANNEZO.Core.VFSceneManager.CurrentScene as StoryScene;
		}

		public void OnPressAnywhere() { }

		public void OnFastForward() { }

		public void OnAutoForward() { }

		public void OnStopForward() { }

		public void OnSetTextSpeed(TextSpeed speed) { }

		public void OnReceiveTextProgress(TextProgress progress) { }

		/// <summary>Head of a line: the site keeps the place for resuming.</summary>
		public void OnLoadScript(string scriptName, int sheetNumber, string label)
		{
			StoryManager.SaveScriptInfoAtHeadOfLine(sheetNumber, label);
		}

		public void OnSetBgm(bool flag) { }

		public void OnSetSe(bool flag) { }

		public void OnSetVoice(bool flag) { }

		public void OnSetVibration(bool flag) { }

		public void OnReceiveFinishSetting(FinishSetting finish)
		{
			StoryManager.ContinueStory();
		}

		public void OnReceivePlaySetting(PlaySetting play) { }

		public void OnReceiveJumpOrder(StoryJumpType jump) { }

		public void OnRequestToShowHistory(ReadyToShowHistoryHandler callback)
		{
			callback(null);
		}

		/// <summary>End of a line: the site shows the line's notice (evidence, memo, message).</summary>
		public void OnShownFullText()
		{
			StoryHandler.Line line = handler.CurrentLine;
			StoryManager.CheckNoticeAtEndOfLine(line.Action, line.Evidence);
		}

		public void OnReceiveErrorAction(ErrorActionType error) { }
	}
}

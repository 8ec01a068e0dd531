/// <summary>
/// マイページ・ストーリーマップへの遷移先を、シーズンや表示中の画面で振り分ける。
/// </summary>
public static class SceneMoveUtil
{
	/// <summary>
	/// 2期ならば2期のマイページ、それ以外はマイページへ。
	/// </summary>
	public static void MyPageSceneMove()
	{
		// This reads the current story's season flag, while StoryMapSceneMove reads the season
		// stored for the story map, a different part of the session.
		if (SessionManager.Story.IsDoubtTwoSeason)
		{
			Scene.DoubtTwoMypage.Move();
		}
		else
		{
			Scene.MyPage.Move();
		}
	}

	/// <summary>
	/// 浮気探偵判定からマイページへ。
	/// </summary>
	public static void MyPageSceneMoveFromJudge()
	{
		// This always goes to the standard my page, whatever the season.
		Scene.MyPage.Move();
	}

	/// <summary>
	/// イベントからマイページへ。
	/// </summary>
	public static void MyPageSceneMoveFromEvent()
	{
		// This always goes to the standard my page, whatever the season.
		Scene.MyPage.Move();
	}

	/// <summary>
	/// ストーリーマップのシーズンが2期ならば2期のストーリーマップ、それ以外はストーリーマップへ。
	/// </summary>
	public static void StoryMapSceneMove()
	{
		if (SessionManager.StoryMap.SeasonId == SeasonId.DoubtTwo)
		{
			Scene.DoubtTwoStoryMap.Move();
		}
		else
		{
			Scene.StoryMap.Move();
		}
	}

	/// <summary>
	/// 浮気探偵判定の表示中の画面のマイページへ。結果発表中ならば結果のマイページ。
	/// </summary>
	public static void JudgeMyPageFromWeb()
	{
		// The flag is read at call time, so the target follows the judge session's state at that
		// moment.
		if (SessionManager.Judge.IsJudgeResultSceneDisplay)
		{
			Scene.JudgeResultMypage.Move();
		}
		else
		{
			Scene.JudgeMypage.Move();
		}
	}
}

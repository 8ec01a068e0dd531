/*
 * Records which talks of the current story have been read, as one dictionary stored through the
 * base class's Load and Save, together with the story id it belongs to.
 */
using LANNEZO.Core;

public class DoubtTwoStoryChatPrefs : AbstractVFPrefs
{
	private enum StoryChatPrefsKey
	{
		TalkReadFlagDic
	}

	private enum TalkReadFlagKey
	{
		StoryId
	}

	/// <summary>
	/// Each get loads a fresh dictionary, empty if nothing is stored, and each set writes the whole
	/// dictionary back.
	/// </summary>
	private static VFJsonDictionary TalkReadFlagDic
	{
		get
		{
			return Load(StoryChatPrefsKey.TalkReadFlagDic, new VFJsonDictionary());
		}
		set
		{
			Save(StoryChatPrefsKey.TalkReadFlagDic, value);
		}
	}

	public static void InitTalkReadFlag()
	{
		VFJsonDictionary talkReadFlagDic = TalkReadFlagDic;
		// A differing story id replaces every read flag with an empty set.
		if (talkReadFlagDic.GetInt(TalkReadFlagKey.StoryId) != SessionManager.Story.StoryId)
		{
			talkReadFlagDic = new VFJsonDictionary();
			talkReadFlagDic[TalkReadFlagKey.StoryId] = SessionManager.Story.StoryId;
			TalkReadFlagDic = talkReadFlagDic;
		}
	}

	public static void Save(int talkId)
	{
		VFJsonDictionary talkReadFlagDic = TalkReadFlagDic;
		// The talk id becomes a string key, so it sits beside the StoryId entry.
		talkReadFlagDic[talkId.ToString()] = true;
		TalkReadFlagDic = talkReadFlagDic;
	}

	public static bool IsFinish(int talkId)
	{
		VFJsonDictionary talkReadFlagDic = TalkReadFlagDic;
		return talkReadFlagDic.GetBool(talkId.ToString());
	}

	public static void ResetPrefs()
	{
		TalkReadFlagDic = new VFJsonDictionary();
	}
}

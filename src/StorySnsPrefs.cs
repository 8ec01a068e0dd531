/*
 * Remembers, per story, which post ids have been flagged. Whenever the recorded story id differs
 * from the session's, Init replaces the stored dictionary with a fresh one that holds only the
 * session's story id, which drops older flags. Save and IsSaved then key each post by its decimal
 * string.
 */
using LANNEZO.Core;

public class StorySnsPrefs : AbstractVFPrefs
{
	private enum StorySnsPrefsKey { PostEventFlagDic }
	private enum PostEventFlagKey { StoryId }

	private static VFJsonDictionary PostEventFlagDic {
		get { return Load(StorySnsPrefsKey.PostEventFlagDic, new VFJsonDictionary()); }
		set { Save(StorySnsPrefsKey.PostEventFlagDic, value); }
	}
		
	#region -- Public.

	public static void Init()
	{
		var dic = PostEventFlagDic;
		// A dictionary with no story id reads as 0, so a session story id of 0 keeps the stored
		// flags.
		if (dic.GetInt(PostEventFlagKey.StoryId, 0) == SessionManager.Story.StoryId) return;
		
		dic = new VFJsonDictionary();
		dic[PostEventFlagKey.StoryId] = SessionManager.Story.StoryId;
		
		PostEventFlagDic = dic;
	}

	public static void Save(int postId)
	{
		var dic = PostEventFlagDic;
		dic[postId.ToString()] = true;
		
		PostEventFlagDic = dic;
	}
		
	public static bool IsSaved(int postId)
	{
		return PostEventFlagDic.GetBool(postId.ToString(), false);
	}

	public static void ResetPrefs()
	{
		PostEventFlagDic = new VFJsonDictionary();
		SessionManager.StorySns.CurrentSceneDto = null;
	}

	#endregion
}

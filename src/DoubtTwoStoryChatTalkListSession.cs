using System.Collections.Generic;

/// <summary>
/// The talk list of the season two story chat and its state.
/// </summary>
public class DoubtTwoStoryChatTalkListSession
{
	public IList<DoubtTwoStoryChatTalkDto> TalkList { get; set; }

	/// <summary>
	/// True while the chat is opened from the search part of a story.
	/// </summary>
	public bool IsSearch { get; set; }

	/// <summary>
	/// True once the opening splash has been shown.
	/// </summary>
	public bool IsInit { get; set; }

	/// <summary>
	/// Sum of the unread badge numbers of the talks.
	/// </summary>
	public int UnreadNumber
	{
		get
		{
			int result = 0;
			if (TalkList == null) {
				return result;
			}
			foreach (DoubtTwoStoryChatTalkDto talk in TalkList) {
				result += talk.UnReadNumber;
			}
			return result;
		}
	}

	/// <summary>
	/// True when every talk with posts to replay is finished, leaving aside the talk now open.
	/// </summary>
	public bool IsAllComplete
	{
		get
		{
			foreach (DoubtTwoStoryChatTalkDto talk in TalkList) {
				if (talk.HasUnreadPost && !DoubtTwoStoryChatPrefs.IsFinish(talk.TalkId) && talk != SessionManager.DoubtTwoStoryChatPost.Talk) {
					return false;
				}
			}
			return true;
		}
	}
}

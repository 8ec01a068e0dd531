/// <summary>
/// The talk open in the story chat detail.
/// </summary>
public class StoryChatTalkDetailSession
{
	public StoryChatTalkDto Talk { get; set; }
}

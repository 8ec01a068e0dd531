/// <summary>
/// The talk open in the season two story chat detail.
/// </summary>
public class DoubtTwoStoryChatTalkDetailSession
{
	public DoubtTwoStoryChatTalkDto Talk { get; set; }
}

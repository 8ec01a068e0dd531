/// <summary>
/// Vote counts of a judge: the total as sent and the count of each plan A to D.
/// </summary>
public class JudgeStatusVoteCountDto
{
	public int VoteCountAmount { get; set; }
	public int VoteCountA { get; set; }
	public int VoteCountB { get; set; }
	public int VoteCountC { get; set; }
	public int VoteCountD { get; set; }
}

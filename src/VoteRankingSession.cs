/// <summary>
/// Settable vote ranking state: a border id, a tab type and the IsHideDoutyna flag.
/// </summary>
public class VoteRankingSession
{
    public int BorderId { get; set; }
    public int TabType { get; set; }
    public bool IsHideDoutyna { get; set; }

}

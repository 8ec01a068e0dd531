/// <summary>
/// Holds a file id and a ranking border id as settable values.
/// </summary>
public class OtokoZukanSession
{
    public long OtokoFileId { get; set; }
    public int RankingBorderId { get; set; }
}

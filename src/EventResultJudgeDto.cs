/// <summary>
/// ゴール判定系に使用するDTO。
/// </summary>
public class EventResultJudgeDto
{
    /// <summary>
    /// ユーザーMISS回数。
    /// </summary>
    public int UserMissCount
    {
        get;
        set;
    }

    /// <summary>
    /// クリア条件MISS回数。
    /// </summary>
    public int ClearCondition
    {
        // The limit is inclusive: a miss count equal to this value still succeeds.
        get;
        set;
    }
}

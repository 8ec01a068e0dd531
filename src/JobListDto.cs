using LANNEZO.Core;

/// <summary>
/// One job entry. IsSelect marks the job the user currently has.
/// </summary>
public class JobListDto
{
    /// <summary>
    /// 職業ID
    /// </summary>
    public int JobId { get; set; }

    /// <summary>
    /// 職業名
    /// </summary>
    public string JobName { get; set; }

    /// <summary>
    /// ユーザが選択している職業か？
    /// </summary>
    public bool IsSelect { get; set; }
}

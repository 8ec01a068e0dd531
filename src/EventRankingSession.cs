/// <summary>
/// Holds ranking view settings as two integer properties and one flag, with no logic.
/// </summary>
public class EventRankingSession {
    public EventRankingSession() {
    }
    public int BorderId {
        get;
        set;
    }
    public int TabType {
        get;
        set;
    }
    public bool IsHideDoutyna {
        get;
        set;
    }
}

/// <summary>
/// Holds a rank as text and an item count, with no logic.
/// </summary>
public class EventStoryMapAchivementDto {
    public EventStoryMapAchivementDto() {
    }
    public string Rank {
        get;
        set;
    }
    public int GetItemCount {
        get;
        set;
    }
}

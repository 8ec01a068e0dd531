/// <summary>
/// Carries the three texture file names shown in one popup row.
/// </summary>
public class EventEndStatusPopupDto
{
    public string CharacterNameFileName { get; set; }

    public string RightEndFileName { get; set; }

    public string LeftEndFileName { get; set; }
}

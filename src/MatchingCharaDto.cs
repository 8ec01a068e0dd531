/// <summary>
/// Carries one chara entry as unvalidated settable properties. MatchingDto.CharaList holds these,
/// and IsSelectable stays false and SortNumber 0 unless assigned.
/// </summary>
public class MatchingCharaDto
{
    public MatchingCharaDto()
    {
    }

    public int CharaId
    {
        get;
        set;
    }

    public LANNEZO.Core.IVFMessage CharaName
    {
        get;
        set;
    }

    public LANNEZO.Core.IVFTexture CharaNameplate
    {
        get;
        set;
    }

    public int SortNumber
    {
        get;
        set;
    }

    public bool IsSelectable
    {
        get;
        set;
    }
}

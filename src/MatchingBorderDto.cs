/*
 * Carries one border entry as a plain property bag with no validation. MatchingDto.BorderList
 * holds these.
 */
using LANNEZO.Core;

public class MatchingBorderDto
{
    public MatchingBorderDto()
    {
    }

    public int BorderId
    {
        get;
        set;
    }

    public IVFMessage BorderBody
    {
        get;
        set;
    }

    public int SortNumber
    {
        get;
        set;
    }

    /// <summary>
    /// Defaults to the zero value of BorderPositionType until assigned.
    /// </summary>
    public BorderPositionType ScrollPosition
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

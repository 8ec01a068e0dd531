/// <summary>
/// Pairs an int Id with a SearchEffectType in two settable auto-properties.
/// </summary>
public class SearchEffectDto
{
    public SearchEffectDto() { }

    public int Id
    {
        get;
        set;
    }

    public SearchEffectType Type
    {
        get;
        set;
    }
}

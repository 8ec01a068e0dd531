/// <summary>
/// Holds a user's status values as plain get/set auto-properties with no validation. Each value
/// stays at its type default (0, false, null, or RegStep's zero value) until something assigns it.
/// The Tmp-prefixed properties and TmpPolicyVersion are separate storage next to their
/// counterparts, and nothing in this class copies values between them.
/// </summary>
public class UserStatusSession
{
    public int TicketCount
    {
        get;
        set;
    }

    public int CoinCount
    {
        get;
        set;
    }

    public int DailyFreeTicket
    {
        get;
        set;
    }

    public string UserFirstName
    {
        get;
        set;
    }

    public string UserLastName
    {
        get;
        set;
    }

    public string TmpUserFirstName
    {
        get;
        set;
    }

    public string TmpUserLastName
    {
        get;
        set;
    }

    public int MotedoScore
    {
        get;
        set;
    }

    public int EventMotedoScore
    {
        get;
        set;
    }

    public int Stamina
    {
        get;
        set;
    }

    public int FreeStamina
    {
        get;
        set;
    }

    public bool SubmissionFlag
    {
        get;
        set;
    }

    public UStatusRegStep RegStep
    {
        get;
        set;
    }

    public string DeviceToken
    {
        get;
        set;
    }

    public string TrasferId
    {
        get;
        set;
    }

    public string TmpTrasferId
    {
        get;
        set;
    }

    public bool IncentiveOpenFlag
    {
        get;
        set;
    }

    public bool PopularTabOpenFlag
    {
        get;
        set;
    }

    public float TmpPolicyVersion
    {
        get;
        set;
    }

    public string Job
    {
        get;
        set;
    }

    public int Age
    {
        get;
        set;
    }
}

/*
 * Persists three values through the base class's Load and Save, each keyed by a member of the
 * private enum. When nothing has been saved, the getters return their defaults: "0" for the time,
 * 0 for the episode id, and false for the tutorial flag. The time is stored as a string, so
 * readers must parse it.
 */
using LANNEZO.Core;

public class DoubtTwoMyPagePrefs : AbstractVFPrefs
{
    private enum DoubtTwoMyPagePrefsKey
    {
        DoubtTwoEarlyClearPopupDateAndTime,
        DoubtTwoEarlyClearPopupEpisodeId,
        IsTutorialShow,
    }

    public DoubtTwoMyPagePrefs()
    {
    }

    /// <summary>
    /// Written by the early-clear popup as a Unix-time string; it reads "0" until the popup has
    /// been shown.
    /// </summary>
    public static string ShowedEarlyClearPopupDateAndTime
    {
        get
        {
            return Load(DoubtTwoMyPagePrefsKey.DoubtTwoEarlyClearPopupDateAndTime, "0");
        }
        set
        {
            Save(DoubtTwoMyPagePrefsKey.DoubtTwoEarlyClearPopupDateAndTime, value);
        }
    }

    /// <summary>
    /// Returns 0 until a value has been saved.
    /// </summary>
    public static int ShowedEarlyClearPopupEpisodeId
    {
        get
        {
            return Load(DoubtTwoMyPagePrefsKey.DoubtTwoEarlyClearPopupEpisodeId, 0);
        }
        set
        {
            Save(DoubtTwoMyPagePrefsKey.DoubtTwoEarlyClearPopupEpisodeId, value);
        }
    }

    public static bool IsTutorialShow
    {
        get
        {
            return Load(DoubtTwoMyPagePrefsKey.IsTutorialShow, false);
        }
        set
        {
            Save(DoubtTwoMyPagePrefsKey.IsTutorialShow, value);
        }
    }
}

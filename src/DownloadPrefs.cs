/*
 * Keeps download bookkeeping in prefs: last-update timestamps (global, per episode, per event
 * episode, per otoko file and for judges), a JSON list of downloaded episode IDs for the current
 * season, and a map of file versions. Timestamps are stored as strings and parsed back to long, so
 * a missing or unparsable value reads as 0. Reading or writing a positive episode timestamp also
 * adds that episode to the season's downloaded list, and the global LastUpdate is mirrored into
 * episode 1. ResetDownloadPrefs zeroes the global values, then runs a server DAO whose callback
 * re-marks episodes.
 */
using LANNEZO.Core;

public class DownloadPrefs : AbstractVFPrefs
{
    private enum PrefsKey : int
    {
        IsInitDelete,
        IsDoubtTwoDownload,
        LastUpdate,
        DownloadedEpisode,
        EventLastUpdate,
        OtokoFileLastUpdate,
        JudgeLastUpdate,
        FileVersion
    }

    public static bool IsInitDelete
    {
        get { return Load(PrefsKey.IsInitDelete, false); }
        set { Save(PrefsKey.IsInitDelete, value); }
    }

    public static bool IsDoubtTwoDownload
    {
        get { return Load(PrefsKey.IsDoubtTwoDownload, false); }
        set { Save(PrefsKey.IsDoubtTwoDownload, value); }
    }

    /// <summary>
    /// A positive value also marks episode 1 as downloaded in the current season's list, so this
    /// read can write prefs when episode 1 is not listed yet.
    /// </summary>
    public static long GetLastUpdate()
    {
        long result = 0;
        // TryParse leaves result at 0 when the stored text is not a valid long, so a corrupted
        // value reads the same as never updated.
        long.TryParse(Load(PrefsKey.LastUpdate, "0"), out result);
        if (result > 0)
        {
            SetDownloadedEpisode(1);
        }
        return result;
    }

    public static long GetEventLastUpdate()
    {
        long result = 0;
        long.TryParse(Load(PrefsKey.EventLastUpdate, "0"), out result);
        return result;
    }

    public static long GetJudgeLastUpdate()
    {
        long result = 0;
        long.TryParse(Load(PrefsKey.JudgeLastUpdate, "0"), out result);
        return result;
    }

    /// <summary>
    /// Per-episode version of the global read; e.g. a stored "1500" for episode 3 returns 1500 and
    /// adds 3 to the season's list.
    /// </summary>
    public static long GetLastUpdate(int episodeId)
    {
        long result = 0;
        long.TryParse(LoadWithNumber(PrefsKey.LastUpdate, episodeId, "0"), out result);
        if (result > 0)
        {
            SetDownloadedEpisode(episodeId);
        }
        return result;
    }

    public static long GetOtokoFileLastUpdate(int otokoFileId)
    {
        long result = 0;
        long.TryParse(LoadWithNumber(PrefsKey.OtokoFileLastUpdate, otokoFileId, "0"), out result);
        return result;
    }

    /// <summary>
    /// Per-episode counterpart of GetEventLastUpdate; unlike GetLastUpdate(int) it never marks
    /// anything as downloaded.
    /// </summary>
    public static long GetEventFileLastUpdate(int episodeId)
    {
        long result = 0;
        long.TryParse(LoadWithNumber(PrefsKey.EventLastUpdate, episodeId, "0"), out result);
        return result;
    }

    ///<summary>
    /// メインストーリーの章自動削除のために、
    /// ダウンロードしてる章が1以外、それ以外の章が存在したらtrue
    ///</summary>
    public static bool IsDeleteFileExist(int episodeId)
    {
        // Returns true at the first listed ID that is neither episodeId nor 1; e.g. list [1, 3, 5]
        // with episodeId 3 gives true because of 5, while [1, 3] gives false.
        var keepListArray = LoadWithNumber(PrefsKey.DownloadedEpisode, (int)SessionManager.Story.SeasonId, new VFJsonArray());
        if ((keepListArray != null) && (keepListArray.Count != 0))
        {
            for (int id = 0; id < keepListArray.Count; id++)
            {
                int keepEpisodeId = keepListArray.GetInt(id);
                if (keepEpisodeId != episodeId && keepEpisodeId != 1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Only the list for the current SeasonId is scanned, so an episode recorded under another
    /// season is not found.
    /// </summary>
    public static bool IsDownloadedEpisode(int episodeId)
    {
        var keepListArray = LoadWithNumber(PrefsKey.DownloadedEpisode, (int)SessionManager.Story.SeasonId, new VFJsonArray());
        if ((keepListArray != null) && (keepListArray.Count != 0))
        {
            for (int id = 0; id < keepListArray.Count; id++)
            {
                int keepEpisodeId = keepListArray.GetInt(id);
                if (keepEpisodeId == episodeId)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Appends only when the ID is absent, so each ID appears once and a repeated call writes
    /// nothing.
    /// </summary>
    public static void SetDownloadedEpisode(int episodeId)
    {
        var keepListArray = LoadWithNumber(PrefsKey.DownloadedEpisode, (int)SessionManager.Story.SeasonId, new VFJsonArray());
        for (int id = 0; id < keepListArray.Count; id++)
        {
            int keepEpisodeId = keepListArray.GetInt(id);
            if (keepEpisodeId == episodeId)
            {
                return;
            }
        }

        keepListArray.Add(episodeId);
        SaveWithNumber(PrefsKey.DownloadedEpisode, (int)SessionManager.Story.SeasonId, keepListArray);
    }

    /// <summary>
    /// Removes matching entries and saves the list back even when nothing matched.
    /// </summary>
    public static void ClearDownloadedEpisode(int episodeId)
    {
        var keepListArray = LoadWithNumber(PrefsKey.DownloadedEpisode, (int)SessionManager.Story.SeasonId, new VFJsonArray());
        for (int id = 0; id < keepListArray.Count; id++)
        {
            int keepEpisodeId = keepListArray.GetInt(id);
            if (keepEpisodeId == episodeId)
            {
                keepListArray.RemoveAt(id);
            }
        }

        SaveWithNumber(PrefsKey.DownloadedEpisode, (int)SessionManager.Story.SeasonId, keepListArray);
    }

    /// <summary>
    /// Writes the global value and the same value for episode 1; a positive value thereby marks
    /// episode 1 downloaded, while 0 clears both timestamps but leaves the list alone.
    /// </summary>
    public static void SetLastUpdate(long lastUpdate)
    {
        Save(PrefsKey.LastUpdate, lastUpdate.ToString());
        SetLastUpdate(1, lastUpdate);
    }

    public static void SetEventLastUpdate(long lastUpdate)
    {
        Save(PrefsKey.EventLastUpdate, lastUpdate.ToString());
    }

    public static void SetJudgeLastUpdate(long lastUpdate)
    {
        Save(PrefsKey.JudgeLastUpdate, lastUpdate.ToString());
    }

    /// <summary>
    /// A positive timestamp records the episode as downloaded; zero or negative only stores the
    /// value.
    /// </summary>
    public static void SetLastUpdate(int episodeId, long lastUpdate)
    {
        SaveWithNumber(PrefsKey.LastUpdate, episodeId, lastUpdate.ToString());
        if (lastUpdate > 0)
        {
            SetDownloadedEpisode(episodeId);
        }
    }

    public static void SetOtokoFileLastUpdate(int otokoFileId, long lastUpdate)
    {
        SaveWithNumber(PrefsKey.OtokoFileLastUpdate, otokoFileId, lastUpdate.ToString());
    }

    public static void SetEventLastUpdate(int episodeId, long lastUpdate)
    {
        SaveWithNumber(PrefsKey.EventLastUpdate, episodeId, lastUpdate.ToString());
    }

    /// <summary>
    /// Loads the whole file-name-to-version JSON map on every call.
    /// </summary>
    public static int GetFileVersion(string fileName)
    {
        var versionDictionary = Load(PrefsKey.FileVersion, new VFJsonDictionary());
        return versionDictionary == null ? 0 : versionDictionary.GetInt(fileName);
    }

    /// <summary>
    /// Load, change and save of the whole map; an existing file name gets its version overwritten.
    /// </summary>
    public static void SetFileVersion(string fileName, int version)
    {
        var versionDictionary = Load(PrefsKey.FileVersion, new VFJsonDictionary());
        versionDictionary[fileName] = version;
        Save(PrefsKey.FileVersion, versionDictionary);
    }

    /// <summary>
    /// Zeroes local timestamps and file versions first, then runs the DAO whose callback re-applies
    /// the server's episode IDs.
    /// </summary>
    public static void ResetDownloadPrefs()
    {
        SetLastUpdate(0);
        SetEventLastUpdate(0);
        SetJudgeLastUpdate(0);
        Save(PrefsKey.FileVersion, new VFJsonDictionary());

        /*サーバーに保存している情報*/
        var dao = new ReDownloadEpisodeListDao(dto =>
        {
            // A null result leaves the local reset as it is.
            if (dto == null)
            {
                return;
            }

            // Re-marks the main-story episode as downloaded but with timestamp 0, which
            // SetLastUpdate stores without touching the list again.
            if (dto.MainStoryEpisodeId != 0)
            {
                SetDownloadedEpisode(dto.MainStoryEpisodeId);
                SetLastUpdate(dto.MainStoryEpisodeId, 0);
            }
            // The event episode only has its per-episode timestamp zeroed; nothing is added to the
            // downloaded list.
            if (dto.EventEpisodeId != 0)
            {
                SetEventLastUpdate(dto.EventEpisodeId, 0);
            }
        });
        dao.Execute();
    }
}

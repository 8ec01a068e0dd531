/*
 * Persists evidence-bar state as static properties. Each property reads through Load with a
 * default and writes through Save under its own enum key. Acquired evidence is stored as a JSON
 * dictionary keyed by the evidence id as a string.
 */
using LANNEZO.Core;

/// <summary>
/// 証拠バーの永続データ
/// </summary>
public class EvidenceBarPrefs : AbstractVFPrefs
{
    /// <summary>
    /// 永続プリファレンスのキー
    /// </summary>
    private enum EvidenceBarPrefsKey
    {
        StoryId,
        EvidenceDic,
        GainEvidenceCount,
        InitFlag,
        CompleteFlag,
    }

    /// <summary>
    /// 物語Id
    /// </summary>
    public static int StoryId
    {
        get { return Load(EvidenceBarPrefsKey.StoryId, 0); }
        set { Save(EvidenceBarPrefsKey.StoryId, value); }
    }

    /// <summary>
    /// 証拠フラグDictionary
    /// </summary>
    /// <remarks>true:獲得、false:未獲得</remarks>
    public static VFJsonDictionary EvidenceFlagDic
    {
        get { return Load(EvidenceBarPrefsKey.EvidenceDic, new VFJsonDictionary()); }
        set { Save(EvidenceBarPrefsKey.EvidenceDic, value); }
    }

    /// <summary>
    /// 証拠を獲得する
    /// </summary>
    /// <param name="evidenceId">獲得する証拠Id</param>
    public static void Gain(int evidenceId)
    {
        // Reads the dictionary, sets the id's entry to true and assigns it back through the setter
        // so Save stores it; e.g. id 7 sets key "7". GainEvidenceCount is not changed here.
        VFJsonDictionary hash = EvidenceFlagDic;
        hash[evidenceId.ToString()] = true;
        EvidenceFlagDic = hash;
    }

    /// <summary>
    /// 指定された証拠を獲得済か？
    /// </summary>
    /// <param name="evidenceId">証拠Id</param>
    /// <returns>獲得済ならtrue</returns>
    public static bool IsGain(int evidenceId)
    {
        // Ids never gained, or missing from the stored dictionary, read as false.
        return EvidenceFlagDic.GetBool(evidenceId.ToString(), false);
    }

    /// <summary>
    /// 証拠獲得数
    /// </summary>
    public static int GainEvidenceCount
    {
        get { return Load(EvidenceBarPrefsKey.GainEvidenceCount, 0); }
        set { Save(EvidenceBarPrefsKey.GainEvidenceCount, value); }
    }

    /// <summary>
    /// 初期フラグ
    /// </summary>
    /// <remarks>true:初期データ、false:セーブデータ</remarks>
    public static bool InitFlag
    {
        get { return Load(EvidenceBarPrefsKey.InitFlag, false); }
        set { Save(EvidenceBarPrefsKey.InitFlag, value); }
    }

    /// <summary>
    /// 完了フラグ
    /// </summary>
    /// <remarks>true:完了、false:未完了</remarks>
    public static bool CompleteFlag
    {
        // With nothing saved this reads true, whereas ResetPrefs stores false.
        get { return Load(EvidenceBarPrefsKey.CompleteFlag, true); }
        set { Save(EvidenceBarPrefsKey.CompleteFlag, value); }
    }

    /// <summary>
    /// 証拠バーの永続プリファレンス情報をリセットする
    /// </summary>
    public static void ResetPrefs()
    {
        StoryId = 0;
        EvidenceFlagDic = new VFJsonDictionary();
        GainEvidenceCount = 0;
        // Reset marks the data as initial and not complete, the reverse of the unsaved defaults
        // for both flags.
        InitFlag = true;
        CompleteFlag = false;
    }
}

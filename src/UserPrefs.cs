/*
 * Stores per-user settings and flags in prefs, each property reading and writing one key of the
 * private enum with a fixed default. The string values default to empty. The init, BGM, SE and
 * vibration flags default to true, and the remaining flags default to false.
 */
using LANNEZO.Core;

public class UserPrefs : AbstractVFPrefs
{
    private enum UserPrefsKey
    {
        /// <summary>
        ///     DLAP固有のユーザーID
        /// </summary>
        DlapUid,

        /// <summary>
        ///     初期化完了フラグ
        /// </summary>
        InitFlag,

        /// <summary>
        ///     規約を見たかフラグ
        /// </summary>
        PolicyLookFlag,

        /// <summary>
        ///     規約バージョン
        /// </summary>
        PolicyVersion,

        /// <summary>
        ///     BGM
        /// </summary>
        Bgm,

        /// <summary>
        ///     SE
        /// </summary>
        Se,

        /// <summary>
        ///     Vibration
        /// </summary>
        Vibration,

        /// <summary>
        ///     ストーリー内の捜査箇所探しガイドON/OFF
        /// </summary>
        StorySeekGuideFlag,

        /// <summary>
        /// Adjust端末情報送信済フラグ
        /// </summary>
        IsAdjustInformInstall,

        /// <summary>
        /// 課金フラグ
        /// </summary>
        IsFirstPurchase,

        /// <summary>
        /// movie.sfdcデータ既存チェック
        /// </summary>
        IsTransferIdChecked,

        ErrorLog
    }

    /// <summary>
    /// Empty until an ID is saved, so string.Empty marks that no ID is stored yet.
    /// </summary>
    public static string DlapUid
    {
        get { return Load(UserPrefsKey.DlapUid, string.Empty); }
        set { Save(UserPrefsKey.DlapUid, value); }
    }

    /// <summary>
    /// Unlike the other state flags it reads true before anything is saved; only an explicitly
    /// saved false changes that.
    /// </summary>
    public static bool InitFlag
    {
        get { return Load(UserPrefsKey.InitFlag, true); }
        set { Save(UserPrefsKey.InitFlag, value); }
    }

    public static string PolicyVersion
    {
        get { return Load(UserPrefsKey.PolicyVersion, string.Empty); }
        set { Save(UserPrefsKey.PolicyVersion, value); }
    }

    /// <summary>
    /// Audio and vibration start enabled: true is returned until the user's choice has been saved.
    /// </summary>
    public static bool BgmFlag
    {
        get { return Load(UserPrefsKey.Bgm, true); }
        set { Save(UserPrefsKey.Bgm, value); }
    }

    public static bool SeFlag
    {
        get { return Load(UserPrefsKey.Se, true); }
        set { Save(UserPrefsKey.Se, value); }
    }

    public static bool VibrationFlag
    {
        get { return Load(UserPrefsKey.Vibration, true); }
        set { Save(UserPrefsKey.Vibration, value); }
    }

    /// <summary>
    /// Reads false until saved, so the guide starts switched off.
    /// </summary>
    public static bool StorySeekGuideFlag
    {
        get { return Load(UserPrefsKey.StorySeekGuideFlag, false); }
        set { Save(UserPrefsKey.StorySeekGuideFlag, value); }
    }

    /// <summary>
    /// This flag and the two below read false until they are explicitly saved as true.
    /// </summary>
    public static bool IsAdjustInformInstall
    {
        get { return Load(UserPrefsKey.IsAdjustInformInstall, false); }
        set { Save(UserPrefsKey.IsAdjustInformInstall, value); }
    }

    public static bool IsFirstPurchase
    {
        get { return Load(UserPrefsKey.IsFirstPurchase, false); }
        set { Save(UserPrefsKey.IsFirstPurchase, value); }
    }

    public static bool IsTransferIdChecked
    {
        get { return Load(UserPrefsKey.IsTransferIdChecked, false); }
        set { Save(UserPrefsKey.IsTransferIdChecked, value); }
    }
}

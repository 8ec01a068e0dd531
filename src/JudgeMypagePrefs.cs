/*
 * Stores three judge my-page markers in prefs: two date strings that read "0" until saved and a
 * judge ID that reads 0 until saved, each passed straight through the base Load and Save.
 */
using LANNEZO.Core;

public class JudgeMypagePrefs : AbstractVFPrefs
{
    private enum JudgeMyPagePrefsKey
    {
        NewsPopupDateAndTime,
        LogoEffectDisplayDate,
        InitialPopupShowedJudgeId,
    }

    /// <summary>
    /// 裁判お知らせ新着情報ポップアップ表示対象日時
    /// </summary>
    public static string NewsPopupDisplayDate
    {
        get { return Load(JudgeMyPagePrefsKey.NewsPopupDateAndTime, "0");}
        set { Save(JudgeMyPagePrefsKey.NewsPopupDateAndTime, value);}
    }

    /// <summary>
    /// 裁判エントリポップアップ表示対象日時
    /// </summary>
    public static string LogoEffectDisplayDate
    {
        get { return Load(JudgeMyPagePrefsKey.LogoEffectDisplayDate, "0"); }
        set { Save(JudgeMyPagePrefsKey.LogoEffectDisplayDate, value); }
    }

    /// <summary>
    /// 初回来訪時の初回参加裁判判定済の裁判ID
    /// 
    /// </summary>
    public static int ShowedInitialPopupJudgeId
    {
        // Returns 0 until an ID has been saved, so an unsaved value and a stored 0 look the same.
        get { return Load(JudgeMyPagePrefsKey.InitialPopupShowedJudgeId, 0); }
        set { Save(JudgeMyPagePrefsKey.InitialPopupShowedJudgeId, value); }
        
    }
    
}

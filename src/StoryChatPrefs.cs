/*
 * Stores which story talks have been read in one persisted JSON dictionary. Each talk ID,
 * converted to a string such as "12", maps to true. The dictionary also records the story ID it
 * belongs to. InitTalkReadFlag clears all read flags when the current story ID differs from the
 * stored one. Every accessor goes through TalkReadFlagDic, so each read loads from storage and
 * each write saves the whole dictionary.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// ストーリーモードのトーク画面の設定情報
/// </summary>
public class StoryChatPrefs : AbstractVFPrefs {
    /// <summary>
    /// 設定情報のキー
    /// </summary>
    private enum StoryChatPrefsKey {
        /// <summary> 読了したトークIDが格納されたJsonDictionaryのキー </summary>
        TalkReadFlagDic,
    }

    /// <summary> 読了したトークIDが格納されたJsonDictionaryのキー </summary>
    private enum TalkReadFlagKey {
        StoryId // 前回のストーリー進捗理アプリ起動時からのストーリーID
    }

    /// <summary> 読了したトークIDが格納されたJsonDictionary </summary>
    private static VFJsonDictionary TalkReadFlagDic {
        get { return Load((System.Enum)StoryChatPrefsKey.TalkReadFlagDic, new VFJsonDictionary()); }
        set { Save((System.Enum)StoryChatPrefsKey.TalkReadFlagDic, value); }
    }

    /// <summary>
    /// トーク番号読了リセット
    /// </summary>
    public static void InitTalkReadFlag() {

        // Missing data loads as an empty dictionary whose StoryId reads as 0. If the current
        // StoryId is also 0, the method returns without saving anything.
        VFJsonDictionary flagDic = TalkReadFlagDic;

        // 前回のストーリー進捗理アプリ起動時から進捗がない場合は抜ける
        if (flagDic.GetInt((System.Enum)TalkReadFlagKey.StoryId, 0) == SessionManager.Story.StoryId) {
            // Example: stored StoryId 3 and current StoryId 3 keep all read flags. If the current
            // StoryId is 4, the dictionary is replaced by one holding only StoryId 4.
            return;
        }

        // ストーリー進捗があった場合は初期化
        flagDic = new VFJsonDictionary();

        // アプリ起動時点でのストーリーIDを保存しておく
        flagDic[(Enum)TalkReadFlagKey.StoryId] = SessionManager.Story.StoryId;
        TalkReadFlagDic = flagDic;
    }

    /// <summary> トークの番号を記録 </summary>
    public static void Save(int talkId) {
        // Read-modify-write: load the full dictionary, set this talk's key, then save it back so
        // existing flags are kept. Saving an ID that is already marked leaves the result
        // unchanged.
        VFJsonDictionary flagDic = TalkReadFlagDic;
        flagDic[talkId.ToString()] = true;
        TalkReadFlagDic = flagDic;
    }

    /// <summary> 読了しているかを返す </summary>
    public static bool IsFinish(int talkId) {
        // A talk ID that was never saved reads as false.
        return TalkReadFlagDic.GetBool(talkId.ToString(), false);
    }

    /// <summary> 本番データを上書きではなくデバッグ起因でいつでもリセット </summary>
    public static void ResetPrefs() {
        // Overwrites the stored dictionary with an empty one, which drops both the read flags and
        // the stored StoryId.
        TalkReadFlagDic = new VFJsonDictionary();
    }
}

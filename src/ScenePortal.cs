/*
 * Provides the entries of a debug portal menu. Every entry is a VFScenePortal built from a label,
 * a function giving the target scene (returning null, or passed as null, where no scene applies)
 * and an action (null where there is none). Some entries clear or write PlayerPrefs and local
 * files, or test large pref values with random strings from GeneratePassword. Others put session
 * values into SessionManager and name a scene to open. The list is rebuilt on every read of
 * PortalList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.DebugWindow;

public static class ScenePortal
{
    public static IList<IVFScenePortal> PortalList
    {
        get
        {
            // A fresh list, with new closures, is created on each get; the order of the Add calls
            // is the order of the list.
            var list = new List<IVFScenePortal>();

            // 全てのPrefsを削除して、アプリを再起動する
            list.Add(new VFScenePortal(
                "ALLリセット",
                () => { return null; },
                () =>
                {
                    // Every PlayerPrefs key is cleared before the files are deleted;
                    // Directory.GetFiles without a search option lists only top-level files, so
                    // subfolders of persistentDataPath and their contents are kept.
                    PlayerPrefs.DeleteAll();

                    // ファイルも全部削除
                    var files = Directory.GetFiles(Application.persistentDataPath);

                    for (var i = 0; i < files.Length; i++)
                    {
                        File.Delete(files[i]);

                        // Logs the path of each file after it is deleted, giving a record of what
                        // was removed.
                        Debug.Log(files[i]);
                    }

                    // アプリの再起動
                    Application.Quit();
                }
            ));

            // パッケージ名：DlapPrefs.[変数名] のプリファレンスを削除
            list.Add(new VFScenePortal(
                "プリファレンス削除",
                () => { return null; },
                () =>
                {
                    // Unlike the full reset above, this clears prefs through AbstractVFPrefs only;
                    // it deletes no files and does not quit the application.
                    AbstractVFPrefs.DeleteAllPrefs();
                }
            ));

            // 調査演出履歴のリセット
            list.Add(new VFScenePortal(
                "調査演出履歴リセット",
                () => { return null; },
                () =>
                {
                    // Clears three separate prefs groups (evidence bar, story chat and story SNS),
                    // so the history for all three is reset together.
                    EvidenceBarPrefs.ResetPrefs();
                    StoryChatPrefs.ResetPrefs();
                    StorySnsPrefs.ResetPrefs();
                }
            ));

            // プリファレンスの保存
            list.Add(new VFScenePortal(
                "プリファレンスSave",
                () => { return null; },
                () =>
                {
                    // Writes a fixed key that the Load entry below reads back and logs, so the two
                    // entries together check a save and load round trip.
                    PlayerPrefs.SetString("key1", "value1");
                }
            ));

            // プリファレンスの読込
            list.Add(new VFScenePortal(
                "プリファレンスLoad",
                () => { return null; },
                () =>
                {
                    Debug.Log(PlayerPrefs.GetString("key1"));
                }
            ));

            // プリファレンスを10文字を保存
            list.Add(new VFScenePortal(
                "10文字プリファレンス",
                () => { return null; },
                () =>
                {
                    // The same random string is used as both key and value, so each press adds an
                    // entry of about 10 characters twice over.
                    var password = GeneratePassword(10);
                    while (true)
                    {
                        if (!PlayerPrefs.HasKey(password))
                        {
                            PlayerPrefs.SetString(password, password);
                            break;
                        }
                    }
                }
            ));

            // プリファレンスを10000文字を保存
            list.Add(new VFScenePortal(
                "10000文字プリファレンス",
                () => { return null; },
                () =>
                {
                    // Same pattern as the 10-character entry, but each key and value is 10000
                    // characters long, to test how prefs handle large entries.
                    var password = GeneratePassword(10000);
                    while (true)
                    {
                        if (!PlayerPrefs.HasKey(password))
                        {
                            PlayerPrefs.SetString(password, password);
                            break;
                        }
                    }
                }
            ));

            // プリファレンスを100000文字を保存
            list.Add(new VFScenePortal(
                "100000文字プリファレンス",
                () => { return null; },
                () =>
                {
                    // At 100000 characters this is the largest pref size test, and each press adds
                    // a key and value of that length.
                    var password = GeneratePassword(100000);

                    // パスワード文字列をprefに保存
                    while (true)
                    {
                        if (!PlayerPrefs.HasKey(password))
                        {
                            PlayerPrefs.SetString(password, password);
                            break;
                        }
                    }
                }
            ));

            // 終了画面で遷移が成功したというふりのボタン
            list.Add(new VFScenePortal(
                "終了画面",
                () => { return Scene.JudgeFinish; },
                null
            ));

            // エラー送信チェック
            list.Add(new VFScenePortal(
                "エラー送信",
                () => { return null; },
                () =>
                {
                    // Sends a fixed debug text through the error reporting helper, so the
                    // reporting route can be checked without a real error.
                    ErrorSendHelper.SendErrorMessage("debug of monitoring");
                }
            ));


            list.Add(new VFScenePortal(
                "ファイルバージョンリセット",
                () => { return null; },
                () =>
                {
                    // Only the stored version record for this one archive changes, and it is set
                    // to -1; other files' records are left alone.
                    DownloadPrefs.SetFileVersion("prologue2_png.zip", -1);
                }
            ));

            list.Add(new VFScenePortal(
                "ユーザー情報更新",
                () => { return null; },
                () =>
                {
                    // Opens an external browser page under the server web root, passing the
                    // current uid as the dlap_uid query parameter.
                    Application.OpenURL(ApServer.WebRoot.Path + "/test_admin_event/u_status_update.php" + "?dlap_uid=" + UserPrefs.DlapUid);
                }
            ));

            // ジャッジシーン遷移
            list.Add(new VFScenePortal(
                "ジャッジ アプローチ選択画面",
                () => { return Scene.JudgeApproachSelection; },
                () =>
                {
                    // The action puts a fixed approach selection file name into the judge session,
                    // alongside the JudgeApproachSelection scene returned by the first function.
                    SessionManager.Judge.JudgeApproachSelectionFileName = "judge_approach_select_0201.judge_approach";
                }
            ));


            // ジャッジ 投票する
            list.Add(new VFScenePortal(
                "ジャッジ 投票する画面",
                () => { return Scene.JudgeVote; },
                null
            ));

            // ジャッジ 予想投票
            list.Add(new VFScenePortal(
                "ジャッジ 予想する画面",
                () => { return Scene.JudgeForecast; },
                null
            ));

            // ダウト2入口
            list.Add(new VFScenePortal(
                "ダウト2 入口",
                () => { return Scene.DoubtTwoMovie; },
                null
            ));

            // ジャッジシーンリソースDLから各シーンリソースDLに遷移
            list.Add(new VFScenePortal(
                "ジャッジDL",
                () => { return Scene.InitDownload; },
                () =>
                {
                    // Targets the download scene and sets three session values together: the next
                    // scene name (judge my page), the Judge season and JudgeId 1.
                    SessionManager.Download.NextSceneName = Scene.Name.JudgeMypage.ToString();
                    SessionManager.Story.SeasonId = SeasonId.Judge;
                    SessionManager.Judge.JudgeId = 1;
                }
            ));



            // ジャッジStatus
            list.Add(new VFScenePortal(
                "ジャッジStatus",
                null,
                () =>
                {
                    // The scene function here is null rather than a lambda returning null; the
                    // action only builds the judge status popup.
                    JudgeStatusPopupBuildHelper.Create();
                }
            ));

            // ジャッジマイペ
            list.Add(new VFScenePortal(
                "ジャッジマイペ",
                () => { return Scene.JudgeMypage; },
                () =>
                {
                    // Sets the season and raises IsJudgeSceneDisplay before the JudgeMypage scene
                    // is returned.
                    SessionManager.Story.SeasonId = SeasonId.Judge;
                    // チュートリアルのジャッジボタンやジャッジTopから呼ばれた時にJudgeIdを設定しているので
                    // ここでは設定しない
                    SessionManager.Judge.IsJudgeSceneDisplay = true;
                }
            ));

            // マッチング
            list.Add(new VFScenePortal(
                "マッチング",
                () => { return Scene.Matching; },
                null
            ));

            // ジャッジコメント送信画面
            list.Add(new VFScenePortal(
                "ジャッジコメント送信画面",
                () => { return Scene.JudgeCommentSend; },
                null
            ));

            // ジャッジ結果
            list.Add(new VFScenePortal(
                "ジャッジ結果",
                () => { return Scene.JudgeResultMypage; },
                null
            ));

            // ジャッジ結果発表
            list.Add(new VFScenePortal(
                "ジャッジ結果発表",
                () => { return Scene.JudgeResultEffect; },
                null
            ));

            // 総投票数ランキング
            list.Add(new VFScenePortal(
                "総投票数Ranking",
                () => { return Scene.VoteRanking; },
                null
            ));



            // ダウト2アピールタイム
            list.Add(new VFScenePortal(
                "ダウト2 アピールタイム",
                () => { return Scene.DoubtTwoAppealTime; },
                null
            ));

            // ダウト2モテドミッション
            list.Add(new VFScenePortal(
                "ダウト2 モテドミッション",
                () => { return Scene.DoubtTwoMotedoMission; },
                null
            ));

            // ショップ
            list.Add(new VFScenePortal(
                "ショップ",
                () => { return Scene.Shop; },
                null
            ));

            // オトコファイルゲット
            list.Add(new VFScenePortal(
                "オトコファイルゲット",
                () => { return Scene.OtokoFileGain; },
                () =>
                {
                    // エピソードIDを3に設定
                    SessionManager.Story.EpisodeId = 3;
                }
            ));

            // マイページ
            list.Add(new VFScenePortal(
                "マイページ",
                () => { return Scene.MyPage; },
                null
            ));

            // ダウト2マイページ
            list.Add(new VFScenePortal(
                "ダウト2マイページ",
                () => { return Scene.DoubtTwoMypage; },
                null
            ));


            // Changes nothing; it only logs the game object name and render queue of every active
            // NGUI draw call.
            list.Add(new VFScenePortal(
                "DrawCall Check",
                () => { return null; },
                () =>
                {
                    foreach (UIDrawCall drawCall in UIDrawCall.activeList)
                    {
                        Debug.Log("drawCall.gameObject.name : " + drawCall.gameObject.name);
                        Debug.Log("drawCall.renderQueue : " + drawCall.renderQueue);
                    }
                }
            ));


            return list;
        }
    }

    // パスワードを作る
    public static string GeneratePassword(int length)
    {
        // The alphabet has 36 characters: ten digits followed by 26 lowercase letters.
        const string _PasswordChars = "0123456789abcdefghijklmnopqrstuvwxyz";

        // The capacity is preset to the requested length; a length of 0 gives an empty result, and
        // a negative length makes the StringBuilder constructor throw ArgumentOutOfRangeException.
        var builder = new System.Text.StringBuilder(length);
        // A new System.Random is made on each call, seeded from the clock by the parameterless
        // constructor.
        var random = new System.Random();
        for (var i = 0; i < length; i++)
        {
            // Next(36) returns 0 to 35, so any character can be picked; for example, index 10
            // gives 'a' and index 35 gives 'z'.
            var index = random.Next(_PasswordChars.Length);
            var c = _PasswordChars[index];
            builder.Append(c);
        }

        return builder.ToString();
    }
}

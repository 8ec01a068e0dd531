/*
 * Runs story playback flow between server requests, downloads and scenes. The start, continue and
 * select entry points first pause fast-forward or auto mode. They then run a DAO whose callback
 * reads SessionManager.Story flags to choose the next scene. Usually the chain goes through
 * AfterGettingStoryInfoProcess and PlayStory, which checks whether episode files must be
 * downloaded before moving to the story scene. The script engine calls back through InitAtEngine,
 * SaveScriptInfoAtHeadOfLine and CheckNoticeAtEndOfLine to show judge comments and notice effects.
 * The continue flags set while pausing let CheckAndContinueForward restore fast-forward or auto
 * mode later.
 */
using System;
using System.Collections.Generic;
using ScriptEngine;
using UnityEngine;
using System.IO;
using LANNEZO.Core;

public class StoryManager : AbstractVFPermanent {
    /// <summary>
    /// Passed to the engine as the "vid" variable in PrepareStoryInfo.
    /// </summary>
    public static readonly string valueForEngine = "0";

    /// <summary>
    /// Set by InitAtEngine. CheckFastOrAutoForwardAndStop checks it for null, but
    /// CheckAndContinueForward calls it directly, so that path relies on InitAtEngine having run
    /// whenever a continue flag is set.
    /// </summary>
    public static StoryDelegateDto StoryDelegateDto { get; set; }

    /// <summary>
    /// Each callback is built on first use and reused for later requests. The lambdas read
    /// SessionManager when they run, so reuse keeps no old state.
    /// </summary>
    private static Action<bool> OnGetStoryInfo;
    private static Action<bool> OnGetStoryEndInfo;
    private static Action<bool> onGetStorySkip;
    /// <summary>
    /// Shared by the StartStory and ContinueStory connection-error popups; both send the player
    /// back to the Start scene.
    /// </summary>
    private static Action onMassageClickedBackToStart;

    public static void StartStory() {
        // Runs before the request, so the continue flags show whether fast-forward or auto was
        // active when the story flow began.
        CheckFastOrAutoForwardAndStop();

        //エビデンスボックス再生完了画面のコメント表示
        //EvidenceBar用にストーリー時のInstance通り
        SessionManager.JudgeStory.IsJudgeStoryCommentDisplay = true;

        if (OnGetStoryInfo == null) {
            OnGetStoryInfo = result => {
                if (result == true) {
                    // False marks a fresh start; the end-info path in ContinueStory sets it to
                    // true.
                    SessionManager.Story.IsFromBetweenStory = false;
                    // With Milume info present, that scene comes first and playback is left to it.
                    // Otherwise the save panel is closed and the flow goes on.
                    if (SessionManager.Story.DoubtPartMilumeInfo != null) {
                        Scene.DoubtPartMilumeInfo.Move();
                    } else {
                        SaveSlotBuildHelper.ClosePanel(); // セーブ画面にて、メモを開きStoryからの場合、BGM変更出来てしまうバグへの対応 closeだけでは足りない
                        // False means the ticket question is shown as a popup over the current
                        // screen, not as the AskUsingTicket scene.
                        AfterGettingStoryInfoProcess(false);
                    }
                } else { // 接続エラー
                    // With a failed request, only an OK popup is shown, and pressing OK returns to
                    // the Start scene.
                    IVFMessage message = Message.ConnectErrorAndBackToTop;

                    if (onMassageClickedBackToStart == null) {
                        onMassageClickedBackToStart = () => {
                            Scene.Start.Move();
                        };
                    }

                    PopupBuildHelper.CreateCommonOKPopup(message, null, onMassageClickedBackToStart);
                }
            };
        }
        // The result arrives only through OnGetStoryInfo, so nothing after Execute depends on the
        // response.
        var dao = new StoryStartDao(OnGetStoryInfo);
        dao.Execute();
    }

    /// <summary>
    /// Resumes a story that was left. isBack makes PrepareStoryInfo pass the SheetNumber and
    /// UnitLabel saved by SaveScriptInfoAtHeadOfLine, but only when StoryTypeName is "Story".
    /// </summary>
    public static void BackToStory() {
        // ハートメーターを再表示しない
        var isBack = true;
        SessionManager.Story.LoveMeterDisplayFlag = false;
        PlayStory(isBack);
    }

    /// <summary>
    /// json is the engine's answer payload and may be null when no choice was made.
    /// </summary>
    public static void ContinueStory(string json = null) {
        CheckFastOrAutoForwardAndStop();

        if (json != null) {
            var dic = new VFJsonDictionary(json);
            if (dic.ContainsKey(JsonKey.choice_answer)) {
                // {"choice_answer":{"message_020":1}}の形式になってる時点で１つのみの選択を想定している
                var choiceAnswerDic = new VFJsonDictionary(dic.GetJsonDic(JsonKey.choice_answer));
                // Each key overwrites ChoiceNumber, so if the payload held several answers, only
                // the last one enumerated would stay.
                foreach (var key in choiceAnswerDic.Keys) {
                    SessionManager.Story.ChoiceNumber = choiceAnswerDic.GetInt(key);
                }
            }
        }

        // Runs before the branches, so the event is tracked even on the early-return paths.
        FiveRocksSettings.TrackEvent(FiveRocksSettings.Category.PlayChart, SessionManager.Story.ChapterName, SessionManager.UserStatus.RegStep);

        // The first matching branch wins. Example: EpilogueClearFlag and
        // IsEventAllRouteClearStoryRead both true leads to OtokoZukan, and EpilogueClearFlag stays
        // set because only the third branch clears it.
        if (SessionManager.Story.EpilogueClearFlag == true && SessionManager.Story.IsEventAllRouteClearStoryRead == true) {
            // 男図鑑へ遷移
            SessionManager.JudgeStory.JudgeCommentEffectScriptFileName = null; // エンディング画面でBGMが変わってしまわないように
            // Cleared so the all-route ending leads to the Zukan only once.
            SessionManager.Story.IsEventAllRouteClearStoryRead = false;
            Scene.OtokoZukan.Move();
            return;
        } else if (SessionManager.Story.IsPromotionStoryEnd && SessionManager.Story.IsPromotionStoryRead) {
            //エビデンスボックスから遷移する場合はエビデンスボックスへ戻る
            if (SessionManager.Judge.IsJudgeSceneDisplay || SessionManager.Judge.IsJudgeResultSceneDisplay) {
                // The promotion-story flags are not reset here; the caller returns to judge My
                // Page or normal My Page depending on which judge screen was showing.
                SceneMoveUtil.JudgeMyPageFromWeb();

            } else {
                SceneMoveUtil.MyPageSceneMove();
            }
            return;
        } else if (SessionManager.Story.EpilogueClearFlag == true) {
            // エピローグのクリアフラグをリセット
            SessionManager.Story.EpilogueClearFlag = false;
            // シーズンに合わせて、ストーリーへ遷移
            switch (SessionManager.Story.SeasonId) {
                // DoubtPart and LovePart epilogues both return to the DoubtPart map. Any other
                // season leaves StoryMap.SeasonId as it was.
                case SeasonId.DoubtPart:
                case SeasonId.LovePart:
                    SessionManager.StoryMap.SeasonId = SeasonId.DoubtPart;
                    break;
                case SeasonId.DoubtTwo:
                    SessionManager.StoryMap.SeasonId = SeasonId.DoubtTwo;
                    break;
            }
            SessionManager.StoryMap.EpisodeTypeId = 0; //シーン遷移前ならStoryMapScene.Startにストーリー番号は存在する
            SceneMoveUtil.StoryMapSceneMove();
            return;
        } else if (SessionManager.Story.SeasonId == SeasonId.LovePart && SessionManager.Story.EpisodeClearFlag) {
            // A cleared LovePart episode returns to the map at that episode without asking the
            // server for end info.
            SessionManager.Story.EpisodeClearFlag = false; //クリアフラグをリセット
            // ストーリーマップへ戻る
            SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
            SessionManager.StoryMap.EpisodeTypeId = SessionManager.Story.EpisodeTypeId;
            SessionManager.StoryMap.EpisodeId = SessionManager.Story.EpisodeId;
            Scene.StoryMap.Move();
            return;
        }

        // Reached only when none of the local branches matched, so the server decides what follows
        // the story.
        if (OnGetStoryEndInfo == null) {
            OnGetStoryEndInfo = result => {
                if (result == true) {
                    /*
                    ごとまり前半にて、ラストのエピソードが終わった際
                    課題異常で、ごとまりイベントが終わったのでそもそもストーリパートに戻らない。
                    以下IFは通常ありえないが安全に処理を行うように保険入れた。
                    */
                    if (SessionManager.Event.IsEventOpen == false &&
                        SessionManager.Event.IsEventSceneDisplay) {
                        // Covers the case where the event has closed while the event scene is
                        // still marked as showing.
                        Scene.EventFinish.Move();
                    } else if (SessionManager.Story.SeasonId == SeasonId.LovePart &&
                        SessionManager.Story.PlayableFlag == false) {
                        // ロック中のエピソードならストーリーマップへ戻る
                        SessionManager.Story.EpisodeClearFlag = false;
                        // A locked LovePart episode goes back to the map's summary view, with
                        // FreePlayEnd set for the map scene.
                        SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
                        SessionManager.StoryMap.EpisodeTypeId = SessionManager.Story.EpisodeTypeId;
                        SessionManager.StoryMap.EpisodeId = SessionManager.Story.EpisodeId;
                        SessionManager.StoryMap.NowPlace = StorymapNowPlace.Summary;
                        SessionManager.StoryMap.FreePlayEnd = true;
                        Scene.StoryMap.Move();
                    } else {
                        // True marks this as a between-stories transition. Motedo info is checked
                        // before Milume info, so when both are set EndInfoMotedo wins.
                        SessionManager.Story.IsFromBetweenStory = true;
                        if (SessionManager.Story.DoubtPartMotedoInfo != null) {
                            Scene.EndInfoMotedo.Move();
                        } else if (SessionManager.Story.DoubtPartMilumeInfo != null) {
                            Scene.DoubtPartMilumeInfo.Move();
                        } else {
                            // True makes the ticket question a full scene instead of a popup.
                            AfterGettingStoryInfoProcess(true);
                        }
                    }
                } else { // 接続エラー
                    IVFMessage message = Message.ConnectErrorAndBackToTop;

                    if (onMassageClickedBackToStart == null) {
                        onMassageClickedBackToStart = () => {
                            Scene.Start.Move();
                        };
                    }        
                
                    PopupBuildHelper.CreateCommonOKPopup(message, null, onMassageClickedBackToStart);
                }
            };
        }
        // The DAO's result is handled only by OnGetStoryEndInfo.
        var dao = new StoryEndDao(OnGetStoryEndInfo);
        dao.Execute();
    }

    /// <summary>
    /// Puts the chosen story id into the session before the request is sent. Two callbacks are
    /// passed: the constructor gets the hurdle/info chain and Execute gets the comment
    /// auto-setting.
    /// </summary>
    public static void SelectStoryStart(int storyId) {
        CheckFastOrAutoForwardAndStop();
        SessionManager.Story.StoryId = storyId;
        var dao = new SelectStoryStartDao(CreateReleaseHurdlePopup);
        dao.Execute(commentStoryStartAutoSetting);
    }

    /// <summary>
    /// Ignores the result, so comment display is turned on and auto-setting applied whether or not
    /// the request succeeded.
    /// </summary>
    private static Action<bool> commentStoryStartAutoSetting = result => {
        SessionManager.JudgeStory.IsJudgeStoryCommentDisplay = true;
        CommentStorySetting.CommentStoryStartAutoSetting();
    };

    /// <summary>
    /// On success this goes straight to StoryTypeName's scene with engine variables set, skipping
    /// PlayStory's download and ticket checks. On failure it does nothing, with no error popup.
    /// </summary>
    public static void SelectPrologueStoryStart(int storyId) {
        CheckFastOrAutoForwardAndStop();
        SessionManager.Story.StoryId = storyId;
        if (onGetStorySkip == null) {
            onGetStorySkip = result => {
                if (result == false) {
                    return;
                }
    
                SessionManager.Story.IsFromBetweenStory = false;
                PrepareStoryInfo();
                Scene.Move(SessionManager.Story.StoryTypeName);
            };
        }
        var dao = new SelectStoryStartDao(onGetStorySkip);
        dao.Execute();
    }

    /// <summary>
    /// Restores the modes recorded by CheckFastOrAutoForwardAndStop. If both flags are set, the
    /// fast-forward UI and auto speed are both applied.
    /// </summary>
    public static void CheckAndContinueForward() {
        if (SessionManager.Story.FastForwardContinueFlag) {
            StorySettingsFastForwardBuildHelper.Create();
            StoryDelegateDto.FastForward();
        }
        if (SessionManager.Story.AutoForwardContinueFlag) {
            StorySettingsAutoForwardBuildHelper.Create();
            StoryDelegateDto.SetTextSpeed(SessionManager.Story.AutoForwardSpeed);
        }
    }
    // ストーリー情報を取得後の処理
    private static void CreateReleaseHurdlePopup(bool result) {
        // The epilogue-hurdle info screen needs a hurdle, the first chapter and end info enabled.
        // Otherwise the flow matches StartStory's success path without closing the save panel. The
        // result is ignored.
        if (SessionManager.Story.ReleaseEpilogueHurdle != null && SessionManager.Story.IsFirstChapter && SessionManager.Story.IsEndInfoEnabled) {
            DoubtPartEndInfoBuildHelper.CreateFromStoryManager();
        } else {
            MoveToDoubtPartMilumeInfo();
        }
    }

    private static void MoveToDoubtPartMilumeInfo() {
        if (SessionManager.Story.DoubtPartMilumeInfo != null) {
            Scene.DoubtPartMilumeInfo.Move();
        }else{
            SessionManager.Story.IsFromBetweenStory = false;
            AfterGettingStoryInfoProcess(false);
        }
    }

    /// <summary>
    /// ストーリー情報取得後の処理を分離する
    /// </summary>
    /// <param name="isEnd"></param>
    public static void AfterGettingStoryInfoProcess(bool isEnd = false) {
        // The event scene flag picks which hurdle applies: the normal Motedo hurdle outside
        // events, the event hurdle inside them.
        if (SessionManager.Event.IsEventSceneDisplay == false) {
            // モテ度ミッションの場合
            if (SessionManager.Story.HurdleMotedoScore > 0) {
                if (SessionManager.Story.StoryTypeName == Scene.Name.MotedoMission.ToString()) {
                    Scene.MotedoMission.Move();
                    return;
                } else if(SessionManager.Story.StoryTypeName == Scene.Name.DoubtTwoMotedoMission.ToString()){
                    Scene.DoubtTwoMotedoMission.Move();
                    return;
                }
            }
        } else {
            // イベントモテ度ミッションの場合
            if (SessionManager.Story.HurdleEventMotedoScore > 0) {
                if (SessionManager.Story.StoryTypeName == Scene.Name.EventMotedoMission.ToString()) {
                    Scene.EventMotedoMission.Move();
                    return;
                }
            }
        }

        // 使うか聞くチケットがあるか調べる
        if (TicketHelper.CheckTicketNeeded()) {
            if (isEnd) {
                Scene.AskUsingTicket.Move();
            } else {
                StoryPopupBuildHelper.CreateAskUsingTicketPopup();
            }
        } else {
            PlayStory();
        }
    }

    /// <summary>
    /// Does nothing when StoryTypeName is empty. Otherwise it sets engine variables for the main
    /// story, starts the season's download check, and then applies the comment auto-setting whether
    /// a scene move or a download began.
    /// </summary>
    public static void PlayStory(bool isBack = false) {
        if (string.IsNullOrEmpty(SessionManager.Story.StoryTypeName)) {
            // 設定忘れしてたらなにもしない
            return;
        }
        Debug.Log("Next Scene:" + SessionManager.Story.StoryTypeName);
        /*** 遷移先シーンが本編ストーリーならパーミッションを渡す ***/
        if (SessionManager.Story.StoryTypeName == "Story") {
            // Only the main "Story" scene reads these variables from the engine's permanent
            // memory.
            PrepareStoryInfo(isBack);
        }

        /*
        次話のファイルがDLされているかここでチェックする
        未DLなら、DL画面へ遷移する。
        イベントの場合はストラクトDLが未実装なので毎回DLさせるという仕様になる。（致し方なし）
        */
        if (SessionManager.Story.SeasonId == SeasonId.Event) {
            // イベントのDL
            CheckDownloadFileEventStory();
        } else if (SessionManager.Story.SeasonId == SeasonId.Judge) {
            // Judge files have their own timestamp, checked separately from episode downloads.
            CheckDownloadFileJudgeStory();
        } else {
            // 本編（ごとまり/ごとまりⅢ）のDL
            CheckDownloadFileMainStory();
        }

        // コメントストーリー自動再生設定
        CommentStorySetting.CommentStoryStartAutoSetting();
    }

    /// <summary>
    /// NextSceneName is stored before the download so the download flow knows which scene to open
    /// when it ends.
    /// </summary>
    private static void CheckDownloadFileJudgeStory() {
        if (SessionManager.Download.JudgeLastUpdate > DownloadPrefs.GetJudgeLastUpdate()) {
            SessionManager.Download.NextSceneName = SessionManager.Story.StoryTypeName;
            // エピソードファイルのDL
            SecondDownloadBuildHelper.DownloadJudge();
        } else {
            // ファイルがDLされてるのでシーン遷移
            Scene.Move(SessionManager.Story.StoryTypeName);
        }
    }

    /// <summary>
    /// The stored timestamp is per episode. Example: stored 0 and server 100 means never
    /// downloaded, so the full EpisodeDownload scene opens. Stored 50 means a newer version, so
    /// only an update download runs.
    /// </summary>
    private static void CheckDownloadFileEventStory() {
        if (SessionManager.Download.LastUpdate > DownloadPrefs.GetEventFileLastUpdate(SessionManager.Story.EpisodeId)) {
            SessionManager.Download.NextSceneName = SessionManager.Story.StoryTypeName;

            // 初回DLでなければエピソードファイルのDL
            if (DownloadPrefs.GetEventFileLastUpdate(SessionManager.Story.EpisodeId) > 0) {
                SecondDownloadBuildHelper.DownloadEventEpisode();
            } else {
                Scene.EpisodeDownload.Move();
            }
        } else {
            // ファイルがDLされてるのでシーン遷移
            Scene.Move(SessionManager.Story.StoryTypeName);
        }
    }
    /// <summary>
    /// For the main story scene the scenario file must exist in persistent storage. For other story
    /// types only the timestamp is compared, so a missing file there does not trigger a download.
    /// </summary>
    private static void CheckDownloadFileMainStory() {
        // プロローグははじめにダウンロードしているので必要ない。
        string targetFilePath = null;
        if (SessionManager.Story.StoryTypeName == Scene.Name.Story.ToString()) {
            targetFilePath = SessionManager.Story.StoryScenarioScriptFileName + ".bytes";
        }

        bool lastUpdateCheck = false;
        if (string.IsNullOrEmpty(targetFilePath)) {
            // 一番親のディレクトリの場合はDeleteFileに引っかかることやストーリー情報から飛ぶ場合に非ハイライトになるため
            lastUpdateCheck = DownloadPrefs.GetLastUpdate(SessionManager.Story.EpisodeId) < SessionManager.Download.LastUpdate;
        } else {
            var file = new VFResource(targetFilePath, VFDownloadDirectory.Persistent);
            // Example: file present, stored 200 and server 200 gives false, so no download unless
            // the first-chapter deletion check below applies.
            lastUpdateCheck = (!file.IsExist) || DownloadPrefs.GetLastUpdate(SessionManager.Story.EpisodeId) < SessionManager.Download.LastUpdate;
        }

        /*
        一発目のストーリーでサーバの最終更新の方が大きい場合＝DLファイルの削除後の場合
        （基本的には新規のDLと同様の事象になるが、メモとか考えて一応分離する）
        */
        bool isFirstChapterFileDelete = SessionManager.Story.IsFirstChapter && DownloadPrefs.IsDeleteFileExist(SessionManager.Story.EpisodeId) && !(SessionManager.Story.SeasonId == SeasonId.Event);

        // NextSceneName is set on every download path so the story scene follows once files are in
        // place.
        if (isFirstChapterFileDelete || lastUpdateCheck) {
            SessionManager.Download.NextSceneName = SessionManager.Story.StoryTypeName;

            // 初回DLでなければエピソードファイルのDL
            if (DownloadPrefs.IsDownloadedEpisode(SessionManager.Story.EpisodeId) == true) {
                if (SessionManager.Story.SeasonId == SeasonId.Event) {
                    SecondDownloadBuildHelper.DownloadEventEpisode();
                } else if (SessionManager.Story.SeasonId == SeasonId.Judge){
                    SecondDownloadBuildHelper.DownloadJudge();
                } else {
                    SecondDownloadBuildHelper.DownloadEpisode();
                }
            } else {
                Scene.EpisodeDownload.Move();
            }
        } else {
            // ファイルがDLされてるのでシーン遷移
            Scene.Move(SessionManager.Story.StoryTypeName);
        }
    }

    /// <summary>
    /// Each continue flag is set to true only when its mode was running and is cleared otherwise,
    /// so a later CheckAndContinueForward restores exactly the modes that were active. IsDestroy
    /// marks the mode's UI for removal.
    /// </summary>
    public static void CheckFastOrAutoForwardAndStop() {
        StoryHandler shandler = StoryHandler.Singleton();

        // 早送りオン時
        if (StorySettingsFastForwardBuildHelper.IsFastForwardNow) {
            if (StoryDelegateDto != null) {
                StoryDelegateDto.StopForward();
            }
            // 24過誤障壁で早送りを落とし、早送り状態でErrorScene/Webviewに遷移させて、継続をさせていたのを無くしたい
            StorySettingsFastForwardBuildHelper.IsDestroy = true;
            SessionManager.Story.FastForwardContinueFlag = true;
        } else {
            SessionManager.Story.FastForwardContinueFlag = false;
        }
        // オート停止
        if (StorySettingsAutoForwardBuildHelper.IsAutoForwardNow) {
            if (StoryDelegateDto != null) {
                StoryDelegateDto.StopForward();
            }
            StorySettingsAutoForwardBuildHelper.IsDestroy = true;
            SessionManager.Story.AutoForwardContinueFlag = true;
        } else {
            SessionManager.Story.AutoForwardContinueFlag = false;
        }
    }

    /// <summary>
    /// Pushes the user's vibration, BGM and SE settings to the engine whenever it hands over a new
    /// delegate.
    /// </summary>
    public static void InitAtEngine(StoryDelegateDto dto) {
        StoryDelegateDto = dto;
        StoryDelegateDto.SetVibrationSetting(UserPrefs.VibrationFlag);
        StoryDelegateDto.SetBgmSetting(UserPrefs.BgmFlag);
        StoryDelegateDto.SetSeSetting(UserPrefs.SeFlag);
    }

    /// <summary>
    /// Stores the position before any lookup, so BackToStory can resume here even when no comments
    /// exist. Comments are looked up by sheet and then by the line number parsed from unitLabel,
    /// and any miss returns quietly.
    /// </summary>
    public static void SaveScriptInfoAtHeadOfLine(int sheetNumber, string unitLabel) {
        SessionManager.Story.SheetNumber = sheetNumber;
        SessionManager.Story.UnitLabel = unitLabel;

        if (SessionManager.JudgeStory.JudgeCommentList == null || SessionManager.JudgeStory.JudgeCommentList.Count == 0) {
            return;
        }
        if (!SessionManager.JudgeStory.JudgeCommentList.ContainsKey(SessionManager.Story.SheetNumber)) {
            return;
        }
        if (!SessionManager.JudgeStory.JudgeCommentList[SessionManager.Story.SheetNumber].ContainsKey(StringUtil.GetLineNumber(unitLabel))) {
            return;
        }

        // A new list is filled each time, so later changes to the current list don't touch the
        // lists in JudgeCommentList.
        SessionManager.JudgeStory.CurrentJudgeCommentList = new List<JudgeCommentDto>();
        SessionManager.JudgeStory.CurrentJudgeCommentList.AddRange(SessionManager.JudgeStory.JudgeCommentList[SessionManager.Story.SheetNumber][StringUtil.GetLineNumber(unitLabel)]);

        JudgeCommentBuildHelper.Create();
    }

    /// <summary>
    /// A null or empty action type means the line has no notice to show.
    /// </summary>
    public static void CheckNoticeAtEndOfLine(string actionType = null, string evidenceName = null) {
        if (!string.IsNullOrEmpty(actionType)) {
            CheckActionType(actionType, evidenceName);
        }
    }

    /// <summary>
    /// Pauses fast-forward or auto first, so the continue flags record the state for restoring
    /// after the movie.
    /// </summary>
    public static void StartMovie(string movieFileName, Action callback) {
        CheckFastOrAutoForwardAndStop();

        StoryScene.IsMaskCreated = true;
        MovieUtil.StartMovie(movieFileName, callback);
    }

    /// <summary>
    /// Variables are written as one JSON value under the "Story" key. Position fields are added
    /// only when resuming, so a fresh start runs from the scenario's start.
    /// </summary>
    private static void PrepareStoryInfo(bool isBack = false) {
        var pem = ScriptEngine.PermanentMemory.Singleton();
        var storyVariables = new VFJsonDictionary();
        storyVariables["domain"] = ApServer.WebRoot.Path;
        storyVariables["vid"] = valueForEngine;
        storyVariables["scenario_id"] = SessionManager.Story.StoryScenarioScriptFileName;
        storyVariables["first_name"] = SessionManager.UserStatus.UserFirstName;
        storyVariables["last_name"] = SessionManager.UserStatus.UserLastName;
        storyVariables["temp_dir"] = VFDownloadDirectory.Persistent.Path;
        if (isBack) {
            storyVariables["sheet_number"] = SessionManager.Story.SheetNumber;
            storyVariables["sheet_label"] = SessionManager.Story.UnitLabel;
        }
        pem.Set("Story", storyVariables.Json);
    }

    /// <summary>
    /// Built once and added to each new SearchEffectBuilder, so each builder holds one reference.
    /// </summary>
    private static Action refreshCallback;
    // 各アイコンを行末に届いたタイミングで出したい。
    // ストーリーがダウンロードされてないデータでのプレイ時にアイコンが表示になるのを防ぎたいため。
    /*
    エビデンスイベント　_がエビデンスファイル名
    EVIDENCE_##_aaa
    メモイベント
    MEMO
    */
    private static void CheckActionType(string actionType, string evidenceName = null) {
        // EVIDENCE pauses forwarding and resumes it on every exit: right away when no name or file
        // is found, or through the effect's callback. MEMO and LINE only show a notice, without
        // pausing or a callback. CAMERA and unknown types do nothing.
        switch (actionType) {
            case "EVIDENCE":
                CheckFastOrAutoForwardAndStop();

                if (string.IsNullOrEmpty(evidenceName)) {
                    // シナリオスクリプトでエビデンス名を指定してない場合
                    CheckAndContinueForward();
                    return;
                } else {
                    // The evidence image is expected directly under the persistent download
                    // directory. Without the file the notice is skipped instead of loading a
                    // texture that isn't there.
                    var externalEvidence = VFDownloadDirectory.Persistent.Path + "/" + evidenceName;
                    if (!File.Exists(externalEvidence)) {
                        /* 
                        メモがDLしたデータに含まれてない場合、エラーにならないように
                        画面表示せず、ストーリー進行させる。
                        */
                        CheckAndContinueForward();
                        return;
                    }
                }

                // エビデンスゲット時のSearchEffect
                var searchEffectBuilderEvid = new SearchEffectBuilder();
                var searchEffectListEvid = new List<ISearchEffect>();
                // The icon is loaded from the downloaded file with the same name checked above.
                // The evidence effect is added before the notice, so it comes first in the list.
                var getEvidenceEffect = new GetEvidenceSearchEffect();
                getEvidenceEffect.IconTexture = new DlTexture(evidenceName);
                getEvidenceEffect.IsScreenShot = false;
                var noticeEffectEvid = new NoticeSearchEffect();
                noticeEffectEvid.Text = Message.NoticeGetEvidence;
                searchEffectListEvid.Add(getEvidenceEffect);
                searchEffectListEvid.Add(noticeEffectEvid);
                searchEffectBuilderEvid.SearchEffectList = searchEffectListEvid;
                // notice動かせば、現ストーリ再度動かす
                if (refreshCallback == null) {
                    refreshCallback = () => CheckAndContinueForward();
                }
                // ストーリー再開
                searchEffectBuilderEvid.Callback += refreshCallback;
                searchEffectBuilderEvid.Create();

                break;
            case "MEMO":
                // No pause and no callback here, so the story keeps running while the memo notice
                // shows.
                var searchEffectBuilderMemo = new SearchEffectBuilder();
                var searchEffectListMemo = new List<ISearchEffect>();
                var noticeEffectMemo = new NoticeSearchEffect();
                noticeEffectMemo.Text = Message.MemoWrite;
                searchEffectListMemo.Add(noticeEffectMemo);
                searchEffectBuilderMemo.SearchEffectList = searchEffectListMemo;
                searchEffectBuilderMemo.Create();
                break;
            case "LINE":
                var searchEffectBuilderLine = new SearchEffectBuilder();
                var searchEffectListLine = new List<ISearchEffect>();
                var noticeEffectLine = new NoticeSearchEffect();
                noticeEffectLine.Text = Message.NoticeUnreadMessage;
                searchEffectListLine.Add(noticeEffectLine);
                searchEffectBuilderLine.SearchEffectList = searchEffectListLine;
                searchEffectBuilderLine.Create();
                break;
            case "CAMERA":
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Member names match the JSON keys read in ContinueStory.
    /// </summary>
    private enum JsonKey {
        choice_answer,
    }
}

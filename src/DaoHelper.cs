/*
 * Copies the fields common to server responses into the shared SessionManager state, and decides
 * whether the caller may go on with the response. CheckCommonData first maps an error code to an
 * error popup or a scene change. It then copies each present key into SessionManager.UserStatus,
 * Story, Event, AppealTime, EventAppealTime, DoubtTwoAppealTime and Judge. Some later checks cut
 * the pass short: they finish the operation with a move to another scene and return false, so
 * fields read after that point keep their earlier values. The nested ErrorCode and JsonKey enums
 * supply the codes and lookup keys.
 */
using System.Collections.Generic;
using System;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// ダオヘルパー.
/// </summary>
public static class DaoHelper
{
    //プレイしているseason情報のtype情報
    private static string PLAYING_SEASON_TYPE_DOUBT = "1";

    /// <summary>
    /// 共通情報確認.
    /// </summary>
    /// <param name="jsonDic">JsonDictionary.</param>
    public static bool CheckCommonData(VFJsonDictionary jsonDic, VFAsyncTaskOperation operation)
    {
        // Only the codes listed in the switch stop processing; any other value falls through to
        // the normal field updates below.
        if (jsonDic.ContainsKey(JsonKey.ERROR_CODE))
        {
            ErrorCode errorCode = ((ErrorCode)jsonDic.GetInt(JsonKey.ERROR_CODE, 0));
            Debug.Log("ErrorCode(" + (int)errorCode + ") : " + errorCode);
            switch (errorCode)
            {
                // These codes share one path: the error text is reported, the unexpected-error
                // popup bound to this operation is shown, and false is returned so the caller
                // drops the response.
                case ErrorCode.NO_DEVICE_UID_ERROR:
                case ErrorCode.NO_DLAP_UID_ERROR:
                case ErrorCode.DB_ERROR:
                case ErrorCode.DB_QUERY_FAILED:
                case ErrorCode.POST_DATA_ERROR:
                case ErrorCode.AVATAR_ERROR:
                case ErrorCode.INCONSISTENT_DATA_ERROR:
                case ErrorCode.SIGNATURE_ERROR:
                case ErrorCode.NO_RETURN_DATA:                      //存在しないAPIへのアクセスの場合
                    
                    ErrorSendHelper.SendErrorMessage("UnexpectedError ErrorCode:" + (int)errorCode + " " + errorCode);
                    //エラーダイアログを表示
                    ErrorPopupBuildHelper.CreateUnexpectedErrorPopup(operation);
                    return false;

                // A forced update ends the operation by moving to its own scene before any session
                // field is touched.
                case ErrorCode.FORCE_UPDATE_VERSION:
                    operation.FinishAndMove(Scene.ForceUpdate);
                    return false;
                case ErrorCode.MAINT_MODE:
                    // The maintenance end date is handed to MaintenancePopUpBuildHelper before the
                    // scene move; a missing key sets it to an empty string.
                    MaintenancePopUpBuildHelper.MaintenanceEndDate = jsonDic.GetString(JsonKey.maintenance_end_date, string.Empty);
                    operation.FinishAndMove(Scene.Maintenance);
                    return false;
            }
        }

        //機種移行確認
        if (jsonDic.ContainsKey(JsonKey.is_transfer_flag) && jsonDic.GetBool(JsonKey.is_transfer_flag, false))
        {
            // Unlike the other scene changes here, this move neither finishes the operation nor
            // returns, so the remaining fields are still copied into the session.
            Scene.NoPlay.Move();
        }

        //コインの取得
        if (jsonDic.ContainsKey(JsonKey.coin_count))
        {
            // From here on most values are written only when their key is present, so a response
            // that omits a key leaves the previous session value in place.
            SessionManager.UserStatus.CoinCount = jsonDic.GetInt(JsonKey.coin_count, 0);
        }
        //魔法のチケットの取得
        if (jsonDic.ContainsKey(JsonKey.ticket_count))
        {
            SessionManager.UserStatus.TicketCount = jsonDic.GetInt(JsonKey.ticket_count, 0);
        }
        //演出なしの代わりのコインの取得
        if (jsonDic.ContainsKey(JsonKey.daily_free_ticket_count))
        {
            SessionManager.UserStatus.DailyFreeTicket = jsonDic.GetInt(JsonKey.daily_free_ticket_count, 0);
        }
        //ミラージュ名（名）の取得
        if (jsonDic.ContainsKey(JsonKey.first_name))
        {
            SessionManager.UserStatus.UserFirstName = jsonDic.GetString(JsonKey.first_name, string.Empty);
        }
        //ミラージュ名（姓）の取得
        if (jsonDic.ContainsKey(JsonKey.last_name))
        {
            SessionManager.UserStatus.UserLastName = jsonDic.GetString(JsonKey.last_name, string.Empty);
        }

        //シーズン選択画面で開放した最新のシーズンIdが必要な為、episodenIdよりも先にとる
        if (jsonDic.ContainsKey(JsonKey.season_id) &&
            jsonDic.GetString(JsonKey.season_id, string.Empty) != null &&
            jsonDic.GetInt(JsonKey.season_id, 0) != 0)
        {
            // A season_id of 0 or a missing one leaves SeasonId unchanged. Example: with
            // PlayingSeason still NONE after a restart and season_id 4, both SeasonId and
            // PlayingSeason become 4. If the same response also carries playing_season, the next
            // block overwrites PlayingSeason, which is why this block has to run first.
            SessionManager.Story.SeasonId = (SeasonId)jsonDic.GetInt(JsonKey.season_id, 0);
            //再起動等で表示シーズン情報がない場合はplaying_seasonが返ってくるまではsidで補完する
            if (SessionManager.Story.PlayingSeason == SeasonId.NONE)
            {
                SessionManager.Story.PlayingSeason = SessionManager.Story.SeasonId;
            }
        }
        //表示するシーズン情報を更新するseasonIDを取得
        if (jsonDic.ContainsKey(JsonKey.playing_season))
        {
            VFJsonDictionary _seasonJsonDic = jsonDic.GetJsonDic(JsonKey.playing_season);
            // If the nested entry is missing, GetInt's default 0 is cast to SeasonId and stored.
            SessionManager.Story.PlayingSeason = (SeasonId)_seasonJsonDic.GetInt(PLAYING_SEASON_TYPE_DOUBT, 0);
        }

        //エピソードIDの取得
        if (jsonDic.ContainsKey(JsonKey.episode_id))
        {
            SessionManager.Story.EpisodeId = jsonDic.GetInt(JsonKey.episode_id, 0);
        }
        //現在のエピソード名を取得
        if (SessionManager.Event.IsEventSceneDisplay)
        {
            if (jsonDic.ContainsKey(JsonKey.event_episode_name))
            {
                //イベントシーンが表示されている場合はイベントエピソード名を設定
                SessionManager.Story.EpisodeName = jsonDic.GetString(JsonKey.event_episode_name, string.Empty);
            }
        }
        else if (SessionManager.Judge.IsJudgeSceneDisplay)
        {
            if (jsonDic.ContainsKey(JsonKey.judge_episode_name))
            {
                //判定シーンが表示されている場合は判定エピソード名を設定
                SessionManager.Story.EpisodeName = jsonDic.GetString(JsonKey.judge_episode_name, string.Empty);
            }
        }
        else if (jsonDic.ContainsKey(JsonKey.episode_name))
        {
            SessionManager.Story.EpisodeName = jsonDic.GetString(JsonKey.episode_name, string.Empty);
        }
        //イベントIDの取得
        if (jsonDic.ContainsKey(JsonKey.event_episode_id))
        {
            // This runs after the episode_id read, so when a response carries both keys the event
            // episode id is the one kept in SessionManager.Story.EpisodeId.
            SessionManager.Story.EpisodeId = jsonDic.GetInt(JsonKey.event_episode_id, 0);
        }
        //モテ度の取得
        if (jsonDic.ContainsKey(JsonKey.motedo_count))
        {
            SessionManager.UserStatus.MotedoScore = jsonDic.GetInt(JsonKey.motedo_count, 0);
        }
        //スタミナの取得
        if (jsonDic.ContainsKey(JsonKey.recover_stamina))
        {
            int stamina = jsonDic.GetInt(JsonKey.recover_stamina, 0);
            // The comparison uses the stored stamina, so it has to come before the assignment
            // below. It fires only on the step from a positive value to 0, when the stamina
            // recovery push is cancelled and scheduled again. Example: stored 1 and received 0
            // resets the push; stored 0 and received 0 does nothing.
            if (stamina == 0 && SessionManager.UserStatus.Stamina > 0)
            {
                // ﾃﾞｸﾘﾒﾝﾄが０になった時に1回だけこのIFを通る
                LocalPushHelper.CancelStaminaRecoverPush();
                LocalPushHelper.SetStaminaRecoverPush();
            }
            SessionManager.UserStatus.Stamina = stamina;
        }
        //０時台スタミナの取得
        if (jsonDic.ContainsKey(JsonKey.free_stamina))
        {
            SessionManager.UserStatus.FreeStamina = jsonDic.GetInt(JsonKey.free_stamina, 0);
        }

        //イベントモテ度の取得
        if (jsonDic.ContainsKey(JsonKey.event_motedo_count))
        {
            SessionManager.UserStatus.EventMotedoScore = jsonDic.GetInt(JsonKey.event_motedo_count, 0);
        }
        //イベント終了日時の取得
        if (jsonDic.ContainsKey(JsonKey.event_end_date))
        {
            SessionManager.Event.EventEndDate = jsonDic.GetString(JsonKey.event_end_date, string.Empty);
        }
        //閉じているイベントIdの取得
        if (jsonDic.ContainsKey(JsonKey.close_event_id))
        {
            SessionManager.Event.CloseEventId = jsonDic.GetInt(JsonKey.close_event_id, 0);
        }
        //現在のイベント開催状況を取得
        if (jsonDic.ContainsKey(JsonKey.event_open_flag))
        {
            SessionManager.Event.IsEventOpen = jsonDic.GetBool(JsonKey.event_open_flag, false);
            // A closed event while the event scene is shown ends the operation with a move to the
            // event-finish scene; the fever and judge fields below are then not updated for this
            // response.
            if (!SessionManager.Event.IsEventOpen && SessionManager.Event.IsEventSceneDisplay)
            {
                operation.FinishAndMove(Scene.EventFinish);
                return false;
            }
        }
        //FEVERタイムの有無をリセット
        SessionManager.AppealTime.FeverStartFlag = false;
        SessionManager.AppealTime.FeverText = null;
        SessionManager.AppealTime.FeverEndDate = null;
        SessionManager.AppealTime.FeverBackGroundFileName = null;

        //FEVERタイムの有無を取得
        if (jsonDic.ContainsKey(JsonKey.appealtime_fever_start_flag))
        {
            SessionManager.AppealTime.FeverStartFlag = jsonDic.GetBool(JsonKey.appealtime_fever_start_flag, false);
            // FEVERタイムが開催されているなら
            if (SessionManager.AppealTime.FeverStartFlag)
            {
                //FEVERタイムのテキストを取得
                SessionManager.AppealTime.FeverText = jsonDic.GetString(JsonKey.fever_text, string.Empty);
                //FEVERタイムの終了日時を取得
                SessionManager.AppealTime.FeverEndDate = jsonDic.GetString(JsonKey.fever_end_date, string.Empty);
                //FEVERタイムの時に表示する背景画像
                SessionManager.AppealTime.FeverBackGroundFileName = jsonDic.GetString(JsonKey.fever_background_file_name, string.Empty);
            }
        }

        //イベントFEVERタイムの有無をリセット
        SessionManager.EventAppealTime.EventFeverStartFlag = false;
        // Same reset-then-read pattern as the regular fever block, using the event_ keys and the
        // separate EventAppealTime state.
        SessionManager.EventAppealTime.EventFeverText = null;
        SessionManager.EventAppealTime.EventFeverEndDate = null;
        SessionManager.EventAppealTime.EventFeverBackGroundFileName = null;
        //イベントFEVERタイムの有無を取得
        if (jsonDic.ContainsKey(JsonKey.event_appealtime_fever_start_flag))
        {
            SessionManager.EventAppealTime.EventFeverStartFlag = jsonDic.GetBool(JsonKey.event_appealtime_fever_start_flag, false);
            //イベントFEVER中の場合
            if (SessionManager.EventAppealTime.EventFeverStartFlag)
            {
                //FEVERタイムのテキストを取得
                SessionManager.EventAppealTime.EventFeverText = jsonDic.GetString(JsonKey.event_fever_text, string.Empty);
                //イベントFEVERタイムの終了日時を取得
                SessionManager.EventAppealTime.EventFeverEndDate = jsonDic.GetString(JsonKey.event_fever_end_date, string.Empty);
                //イベントFEVERタイムの時に表示する背景画像
                SessionManager.EventAppealTime.EventFeverBackGroundFileName = jsonDic.GetString(JsonKey.event_fever_background_file_name, string.Empty);
            }
        }

        //FEVERタイムの有無をリセット
        SessionManager.DoubtTwoAppealTime.FeverStartFlag = false;
        // A third copy of the pattern, for DoubtTwoAppealTime, driven by the doubt2_ keys.
        SessionManager.DoubtTwoAppealTime.FeverText = null;
        SessionManager.DoubtTwoAppealTime.FeverEndDate = null;
        SessionManager.DoubtTwoAppealTime.FeverBackGroundFileName = null;

        //FEVERタイムの有無を取得
        if (jsonDic.ContainsKey(JsonKey.doubt2_appealtime_fever_start_flag))
        {
            SessionManager.DoubtTwoAppealTime.FeverStartFlag = jsonDic.GetBool(JsonKey.doubt2_appealtime_fever_start_flag, false);
            // FEVERタイムが開催されているなら
            if (SessionManager.DoubtTwoAppealTime.FeverStartFlag)
            {
                //FEVERタイムのテキストを取得
                SessionManager.DoubtTwoAppealTime.FeverText = jsonDic.GetString(JsonKey.doubt2_fever_text, string.Empty);
                //FEVERタイムの終了日時を取得
                SessionManager.DoubtTwoAppealTime.FeverEndDate = jsonDic.GetString(JsonKey.doubt2_fever_end_date, string.Empty);
                //FEVERタイムの時に表示する背景画像
                SessionManager.DoubtTwoAppealTime.FeverBackGroundFileName = jsonDic.GetString(JsonKey.doubt2_fever_background_file_name, string.Empty);
            }
        }
        //審査中フラグの取得
        if (jsonDic.ContainsKey(JsonKey.submission_flag))
        {
            SessionManager.UserStatus.SubmissionFlag = jsonDic.GetBool(JsonKey.submission_flag, false);
        }
        //特典施策の開催情報を取得
        if (jsonDic.ContainsKey(JsonKey.incentive_open_flag))
        {
            SessionManager.UserStatus.IncentiveOpenFlag = jsonDic.GetBool(JsonKey.incentive_open_flag, false);
        }
        //popular画面起動施策の開催情報を取得
        if (jsonDic.ContainsKey(JsonKey.popular_tab_open_flag))
        {
            SessionManager.UserStatus.PopularTabOpenFlag = jsonDic.GetBool(JsonKey.popular_tab_open_flag, false);
        }
        //RegStepの取得
        if (jsonDic.ContainsKey(JsonKey.reg_step))
        {
            // The integer is cast straight to UStatusRegStep; a number with no matching member is
            // kept as the raw value.
            SessionManager.UserStatus.RegStep = (UStatusRegStep)jsonDic.GetInt(JsonKey.reg_step, 0);
        }
        //判定IDを取得
        if (jsonDic.ContainsKey(JsonKey.m_judge_id))
        {
            SessionManager.Judge.JudgeId = jsonDic.GetInt(JsonKey.m_judge_id, 0);
        }

        //エントリー年齢を取得
        if (jsonDic.ContainsKey(JsonKey.age))
        {
            SessionManager.UserStatus.Age = jsonDic.GetInt(JsonKey.age, 0);
        }
        //エントリー職業を取得
        if (jsonDic.ContainsKey(JsonKey.job))
        {
            SessionManager.UserStatus.Job = jsonDic.GetString(JsonKey.job, string.Empty);
        }
        //判定用カードの激辛回数
        if (jsonDic.ContainsKey(JsonKey.judge_card_count))
        {
            SessionManager.Judge.JudgeCardCount = jsonDic.GetInt(JsonKey.judge_card_count, 0);
        }
        //未回答投票参加時の判定ID
        if (jsonDic.ContainsKey(JsonKey.result_m_judge_id))
        {
            SessionManager.Judge.ResultJudgeId = jsonDic.GetInt(JsonKey.result_m_judge_id, 0);
        }
        //コメント制限終了日時
        if (jsonDic.ContainsKey(JsonKey.comment_end_date))
        {
            // If the string does not parse, TryParse leaves dt at DateTime.MinValue, and that
            // value is stored, replacing any earlier end date.
            DateTime dt = DateTime.MinValue;
            DateTime.TryParse(jsonDic.GetString(JsonKey.comment_end_date, string.Empty), out dt);
            SessionManager.Judge.SendCommentEndDate = dt;
        }
        //コメント制限中フラグ
        if (jsonDic.ContainsKey(JsonKey.comment_term_end_flag))
        {
            // The stored value is the negation of comment_term_end_flag: a received true is saved
            // as false in IsCommentTermEnd, and a received false as true.
            SessionManager.Judge.IsCommentTermEnd = !jsonDic.GetBool(JsonKey.comment_term_end_flag, false);
        }
        //投票フィーバー中フラグ
        if (jsonDic.ContainsKey(JsonKey.judge_vote_fever_start_flag))
        {
            SessionManager.Judge.IsHappyHour = jsonDic.GetBool(JsonKey.judge_vote_fever_start_flag, false);
        }
        //投票フィーバー時の B 獲得率
        if (jsonDic.ContainsKey(JsonKey.judge_vote_fever_get_rate))
        {
            SessionManager.Judge.HappyHourGetRate = jsonDic.GetInt(JsonKey.judge_vote_fever_get_rate, 0);
        }
        //投票終了日時
        if (jsonDic.ContainsKey(JsonKey.vote_end_date))
        {
            SessionManager.Judge.VoteEndDate = jsonDic.GetString(JsonKey.vote_end_date, string.Empty);
        }
        //投票ランキングボーナス付与日
        if (jsonDic.ContainsKey(JsonKey.vote_ranking_bonus_give_date))
        {
            SessionManager.Judge.VoteRankingBonusGiveDate = jsonDic.GetString(JsonKey.vote_ranking_bonus_give_date, string.Empty);
        }
        //予想勝負終了日時
        if (jsonDic.ContainsKey(JsonKey.forecast_end_date))
        {
            SessionManager.Judge.ForecastEndDate = jsonDic.GetString(JsonKey.forecast_end_date, string.Empty);
        }
        //ランキングボーナス集計日
        if (jsonDic.ContainsKey(JsonKey.rank_bonus_ranking_aggregate_date))
        {
            SessionManager.Judge.VoteRankingLastUpdateDate = jsonDic.GetString(JsonKey.rank_bonus_ranking_aggregate_date, string.Empty);
        }
        //現在開催中審査件数リスト
        if (jsonDic.ContainsKey(JsonKey.m_judge_plan_list))
        {
            // JsonKey.m_judge_plan_list の中身
            // [judge_id] = { m_judge_id, judge_name, image_file_name }
            List<JudgeVotePlanDto> judgeVotePlanList = new List<JudgeVotePlanDto>();
            // The list is built in full before it is assigned. Any exception while reading an
            // entry sets JudgeVotePlanList to null instead of keeping a partial list or the
            // previous one.
            try
            {
                VFJsonDictionary judgeVotePlanListDic = jsonDic.GetJsonDic(JsonKey.m_judge_plan_list);

                // Entries are added in SortedKeys order, one JudgeVotePlanDto per nested
                // dictionary.
                foreach (string key in judgeVotePlanListDic.SortedKeys)
                {
                    judgeVotePlanList.Add(JudgeVotePlanDto.CreateJudgeVotePlanDto(judgeVotePlanListDic.GetJsonDic(key)));
                }

                SessionManager.Judge.JudgeVotePlanList = judgeVotePlanList;
            }
            catch
            {
                SessionManager.Judge.JudgeVotePlanList = null;
            }
        }
        //判定ゲーム変更日時
        if (jsonDic.ContainsKey(JsonKey.judge_end_date))
        {
            SessionManager.Judge.JudgeEndDate = jsonDic.GetString(JsonKey.judge_end_date, string.Empty);
        }
        //閉じている判定Id
        if (jsonDic.ContainsKey(JsonKey.close_judge_id))
        {
            SessionManager.Judge.CloseJudgeId = jsonDic.GetInt(JsonKey.close_judge_id, 0);
        }
        //判定ゲーム集計中フラグ
        if (jsonDic.ContainsKey(JsonKey.judge_calculating_flag))
        {
            SessionManager.Judge.IsJudgeCalculating = jsonDic.GetBool(JsonKey.judge_calculating_flag, false);
            // Both judge checks end the operation with a move to the judge-finish scene, but only
            // while the judge scene is shown: here when judging is being calculated, below when
            // the judge is no longer open.
            if (SessionManager.Judge.IsJudgeSceneDisplay && SessionManager.Judge.IsJudgeCalculating)
            {
                operation.FinishAndMove(Scene.JudgeFinish);
                return false;
            }
        }
        //判定シーンの開催状況を取得
        if (jsonDic.ContainsKey(JsonKey.judge_open_flag))
        {
            SessionManager.Judge.IsJudgeOpen = jsonDic.GetBool(JsonKey.judge_open_flag, false);
            if (SessionManager.Judge.IsJudgeSceneDisplay && !SessionManager.Judge.IsJudgeOpen)
            {
                operation.FinishAndMove(Scene.JudgeFinish);
                return false;
            }
        }

        // Reached only when no check above ended the operation; true tells the caller the response
        // may be processed further.
        return true;
    }
    
    /// <summary>
    /// エラーコード
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// Values compared with the integer read from the response's error-code key.
        /// CheckCommonData handles every member listed here, and its switch ignores any other
        /// number.
        /// </summary>
        NO_DEVICE_UID_ERROR = 100,
        NO_DLAP_UID_ERROR = 101,
        POST_DATA_ERROR = 200,   
        DB_ERROR = 300,          
        DB_QUERY_FAILED = 301,   
        AVATAR_ERROR = 400,      
        INCONSISTENT_DATA_ERROR = 500,
        SIGNATURE_ERROR = 600,
        FORCE_UPDATE_VERSION = 800,  
        NO_RETURN_DATA = 900,
        MAINT_MODE = 999,
    }
    /// <summary>
    /// KeyValue
    /// </summary>
    private enum JsonKey
    {
        /// <summary>
        /// Lookup keys for the response fields read by CheckCommonData.
        /// </summary>
        ERROR_CODE = 0,
        maintenance_end_date = 1, 
        coin_count = 2,
        ticket_count = 3,
        daily_free_ticket_count = 4,
        first_name = 5,
        last_name = 6,

        episode_id = 7,
        episode_name = 8,
        motedo_count = 9,
        stamina = 10, 
        recover_stamina = 11,
        free_stamina = 12,
        submission_flag = 13,
        is_transfer_flag = 14,
        appealtime_fever_start_flag = 15,
        fever_text = 16,
        fever_end_date = 17,
        fever_background_file_name = 18,
        reg_step = 19,

        event_end_date = 20,
        event_episode_id = 21,
        event_episode_name = 22,
        event_motedo_count = 23,
        event_open_flag = 24,
        event_appealtime_fever_start_flag = 25,
        event_fever_text = 26,
        event_fever_end_date = 27,
        event_fever_background_file_name = 28,

        incentive_open_flag = 29,
        popular_tab_open_flag = 30,
        season_id = 31,
        playing_season = 32,

        doubt2_appealtime_fever_start_flag = 33,
        doubt2_fever_text = 34,
        doubt2_fever_end_date = 35,
        doubt2_fever_background_file_name = 36,

        entry_fever_flag = 37,
        entry_fever_rate = 38,
        entry_fever_limit_comment = 39,
        close_event_id = 40,
        judge_open_flag = 41,
        m_judge_id = 42,
        age = 43,
        job = 44,
        judge_card_count = 45,
        result_m_judge_id = 46,
        judge_episode_name = 47,
        comment_end_date = 48,
        comment_term_end_flag = 49,
        judge_vote_fever_start_flag = 50,
        judge_vote_fever_get_rate = 51,
        vote_end_date = 52,
        vote_ranking_bonus_give_date = 53,
        forecast_end_date = 54,
        rank_bonus_ranking_aggregate_date = 55,
        judge_calculating_flag = 56,
        m_judge_plan_list = 57,
        judge_end_date = 58,
        close_judge_id = 59,
    }
}

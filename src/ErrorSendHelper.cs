/*
 * Builds a diagnostic report from the current session state and sends it to the server with the
 * caller's error. SendErrorMessage first gathers story position, user resources, device and
 * network details into a single string. It then adds one block for each appeal-time session whose
 * start info is set, and appends the caller's error object. The result is capped at a fixed length
 * and passed to ErrorSendDao, which logs success or failure through onSendError. A failure after
 * the DAO's retries also saves the text in ExternalFileDataUtil.ErrorLog, keyed by device time.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class ErrorSendHelper {

    /// <summary>
    /// The cap is applied after the error text is appended last, so an overlong report loses the
    /// end of the caller's error first, not the session context.
    /// </summary>
    private const int MaxMessageLength = 3500;

    /// <summary>
    /// Shared by every send; it only writes the result to the Unity log and triggers no further
    /// action.
    /// </summary>
    private static Action<bool> onSendError = result => {
        if (result == true) {
            Debug.Log("Send Error Success:" + result);
        } else {
            Debug.LogError("Send Error Failed:" + result);
        }
    };

    public static void SendErrorMessage(object errorMessage) {
        var message = VFStringUtil.ConcatNewLine(
            "SeasonID: ", SessionManager.Story.SeasonId,
            "ChapterID: ", SessionManager.Story.ChapterId,
            "EpisodeID: ", SessionManager.Story.EpisodeId,
            "StoryID: ", SessionManager.Story.StoryId,
            "TicketCount: ", SessionManager.UserStatus.TicketCount,
            "DailyFreeTicketCount: ", SessionManager.UserStatus.DailyFreeTicket,
            "Coin: ", SessionManager.UserStatus.CoinCount,
            "Stamina: ", SessionManager.UserStatus.Stamina,
            "IncentiveStamina: ", SessionManager.UserStatus.FreeStamina,
            "RegStep: ", SessionManager.UserStatus.RegStep,
            "CurrentEventMotedo ", SessionManager.UserStatus.EventMotedoScore,
            "Carrier: ", VFDeviceInfo.Carrier,
            "FreeSpace: ", VFDownloadDirectory.Persistent.FreeSize,
            "MemoryUsage: ", VFDeviceInfo.MemoryUsage,
            "MainMemory: ", SystemInfo.systemMemorySize,
            "DeviceDateTime: " + VFDeviceInfo.DeviceTime,
            "NetworkReachability: ", Application.internetReachability);

        // Each appeal-time block is added only while that mode's start info is set. It reports the
        // question id from the start payload next to the answered question and chosen choice, so
        // the two ids can be compared.
        if (SessionManager.AppealTime.ChoiceAInfo != null) {
            message += "AppealTimeQuestionID(Start): " +
                SessionManager.AppealTime.ChoiceAInfo.GetInt(AppealTimeHelper.JsonKey.m_appeal_time_question_id) + "\nAppealTimeQuestionID(Answer): " +
                SessionManager.AppealTime.QuestionId + "\nAppealTimeSelectedSelectionID: " +
                SessionManager.AppealTime.ChosenChoiceId + "\n";
        }

        if (SessionManager.EventAppealTime.EventChoiceAInfo != null) {
            message += "EventAppealTimeQuestionID(Start): " +
                SessionManager.EventAppealTime.EventChoiceAInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_question_id) + "\nEventAppealTimeQuestionID(Answer): " +
                SessionManager.EventAppealTime.EventQuestionId + "\nEventAppealTimeSelectedSelectionID: " +
                SessionManager.EventAppealTime.EventChosenChoiceId + "\n";
        }

        if (SessionManager.DoubtTwoAppealTime.ChoiceAInfo != null) {
            message += "DoubtTwoAppealTimeQuestionID(Start): " +
                SessionManager.DoubtTwoAppealTime.ChoiceAInfo.GetInt(DoubtTwoAppealTimeHelper.JsonKey.m_doubt2_appeal_time_question_id) + "\nDoubtTwoAppealTimeQuestionID(Answer): " +
                SessionManager.DoubtTwoAppealTime.QuestionId + "\nDoubtTwoAppealTimeSelectedSelectionID: " +
                SessionManager.DoubtTwoAppealTime.ChosenChoiceId + "\n";
        }
        // The error object is joined through string concatenation, so a null error adds nothing.
        var errorMessageString = message + errorMessage;

        // Example: a 4,000-character report keeps characters 0 to 3,499, so at most 3,500 are
        // sent.
        if (errorMessageString.Length > MaxMessageLength) {
            errorMessageString = errorMessageString.Substring(0, MaxMessageLength);
        }

        // The lambda's parameters are not used. It runs on the DAO's error path and stores the
        // capped text for later.
        var dao = new ErrorSendDao(errorMessageString, onSendError,
            (operation, retryCount, e) => {
                // The log is read, changed and assigned back, so the change goes through the
                // ErrorLog setter and is not only made on a local copy.
                var dic = ExternalFileDataUtil.ErrorLog;
                dic[VFDeviceInfo.DeviceTime] = errorMessageString;
                ExternalFileDataUtil.ErrorLog = dic;
            }
        );
        dao.Execute();
    }
}

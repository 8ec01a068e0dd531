/*
 * Drives the event appeal-time flow: quick local checks on stamina and coins, builders for the
 * fever icon badge, a per-frame shrink step for the stamina icon, and two server round trips.
 * GetEventAppealInfo clears the question fields in SessionManager.EventAppealTime and runs a DAO
 * whose callback validates the reply, copies it back into the session and builds either the top or
 * the result panel depending on IsEventTop. GetResultOfEventAppeal clears the result fields the
 * same way, and its callback validates, copies, plays the animation for the chosen answer and
 * builds the image panel. A reply that fails validation is reported with an error message and an
 * error popup.
 */
using UnityEngine;
using LANNEZO.Core;

public class EventAppealTimeHelper
{
    /// <summary>
    /// Compared against the int exchange status after a stamina recovery; any value outside these
    /// four is handled like Failed.
    /// </summary>
    private enum EventExchangeStatus
    {
        CoinShortage,
        Success,
        Unnecessary,
        Failed = 99,
    }

    /// <summary>
    /// Keys looked up in each choice dictionary; CheckNextEventAppealInfoOk requires all three on
    /// every choice.
    /// </summary>
    public enum JsonKey
    {
        event_body,
        m_event_appeal_time_question_id,
        m_event_appeal_time_choice_id,
    }

    /// <summary>
    /// Starts at 1 so that 0 can mean "not set": GetResultOfEventAppeal resets the success type to
    /// 0, and the result check rejects 0.
    /// </summary>
    public enum EventSuccessType
    {
        Good = 1,
        Excellent
    }

    /// <summary>
    /// A result fever rate shows the remaining-time label only when it equals one of these values
    /// (3 or 5).
    /// </summary>
    public enum EventFeverRate
    {
        FeverThreeTimes = 3,
        FeverFiveTimes = 5
    }

    /// <summary>
    /// A question type of 0 means cleared; GetEventAppealInfo writes 0 before the request, and
    /// validation rejects a reply with 0.
    /// </summary>
    public enum EventQuestionType
    {
        Normal = 1,
        Special
    }

    /// <summary>
    /// Values 0–3 match the int stored in SessionManager.EventAppealTime.EventChoice and pick the
    /// matching selection animation.
    /// </summary>
    public enum EventChoice
    {
        A,
        B,
        C,
        D
    }

    #region プロパティ
    /// <summary>
    /// Set by GetEventAppealInfo and read later in its callback to choose between the top panel and
    /// the result panel.
    /// </summary>
    public static bool IsEventTop { get; set; }

    /// <summary>
    /// Coin threshold used by CheckEventCoinEnough, so 100 coins pass and 99 fail.
    /// </summary>
    private static int EventNeededCoinCount { get { return 100; } }

    /// <summary>
    /// A question reply must carry exactly this many choices, one each for A to D.
    /// </summary>
    private static int EventNeededChoicesCount { get { return 4; } }
    #endregion

    /// <summary>
    /// 体力足りてるか確認
    /// </summary>
    /// <returns>true:OK false:NG</returns>
    public static bool CheckEventStaminaEnough()
    {
        // Regular and free stamina are summed, so 0 regular plus 1 free stamina still counts as
        // enough.
        if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 体力限界突破してるか確認
    /// </summary>
    /// <returns>true:OK false:NG</returns>
    public static bool CheckEventStaminaLimitBreak()
    {
        // The comparison is strict: a total equal to EventMaxStamina is not a limit break, and one
        // point above it is.
        if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina > SessionManager.EventAppealTime.EventMaxStamina)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// コイン足りてるか確認
    /// </summary>
    public static bool CheckEventCoinEnough()
    {
        if (SessionManager.UserStatus.CoinCount >= EventNeededCoinCount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 体力回復のアイコンを縮小
    /// </summary>
    public static Vector3 ShrinkEventStaminaOnIcon(Vector3 scale, System.Action afterShrinkFinished)
    {
        // Meant to be called once per frame with the current scale. At 60 fps deltaTime is about
        // 0.0167, so x drops by about 0.167 per call and a scale of 1 reaches zero in about six
        // frames.
        scale.x -= Time.deltaTime * 10.0f;//速度
        // y follows x so the icon shrinks uniformly in 2D, and z is left as passed in.
        scale.y = scale.x;
        // The callback fires on every call where x ends at or below zero, so calling again with a
        // zero scale invokes it again.
        if (scale.x <= 0)
        {
            scale = Vector3.zero;
            afterShrinkFinished();
        }
        return scale;
    }

    /// <summary>
    /// フィーバータイムアイコンのビルダを作る（Active）
    /// </summary>
    /// <returns>VFGameObjectBuilder</returns>
    public static IVFGameObjectBuilder CreateEventFeverIconBadgeOn(System.Enum nameAndDepth, VFPosition position)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = nameAndDepth;
        // The active badge uses FeverIcon1 with no animation. The inactive badge below uses
        // FeverIcon2 and adds a fade.
        builder.Sprite = EventAppealTimeAtlas.EventAppealTimeFeverIcon1;
        builder.LocalPosition = position;
        return builder;
    }

    /// <summary>
    /// フィーバータイムアイコンのビルダを作る（No Active）
    /// </summary>
    /// <returns>VFGameObjectBuilder</returns>
    public static IVFGameObjectBuilder CreateEventFeverIconBadgeOff(System.Enum nameAndDepth, VFPosition position)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = nameAndDepth;
        builder.Sprite = EventAppealTimeAtlas.EventAppealTimeFeverIcon2;
        builder.LocalPosition = position;
        // AddSetting receives the created GameObject, so the tween is attached only once the badge
        // exists.
        builder.AddSetting += (gameObject) =>
        {
            TweenAlpha tweenAlpha = gameObject.AddComponent<TweenAlpha>();
            tweenAlpha.duration = 0.8f;
            tweenAlpha.from = 1.0f;
            tweenAlpha.to = 0.0f;
            // With PingPong the alpha runs from 1 to 0 over 0.8 s and back again, so the inactive
            // badge blinks continuously.
            tweenAlpha.style = UITweener.Style.PingPong;
        };
        return builder;
    }

    /// <summary>
    /// アピールタイムの問題情報を取得(最初のみ）
    /// </summary>
    /// <param name="isEventTop"></param>
    public static void GetEventAppealInfo(bool isEventTop)
    {
        IsEventTop = isEventTop;
        // The previous question type has to be handed to the result builder before the session
        // field is reset to 0 below, or the result panel would lose it.
        EventAppealTimeResultBuildHelper.CurrentQuestionType = SessionManager.EventAppealTime.EventQuestionType;
        SessionManager.EventAppealTime.EventMissionFlag = false;
        SessionManager.EventAppealTime.EventMotedoHurdle = 0;
        SessionManager.EventAppealTime.EventQuestionType = 0;
        SessionManager.EventAppealTime.EventSwfFileName = null;
        SessionManager.EventAppealTime.EventBody = null;
        SessionManager.EventAppealTime.EventChoiceAInfo = null;
        SessionManager.EventAppealTime.EventChoiceBInfo = null;
        SessionManager.EventAppealTime.EventChoiceCInfo = null;
        SessionManager.EventAppealTime.EventChoiceDInfo = null;

        // The callback validates the reply and refills the fields cleared above; until then they
        // stay null or 0.
        var initDao = new GetEventAppealInfoDao(AfterGettingNextEventAppealInfo);
        initDao.Execute();
    }

    /// <summary>
    /// アピールタイムの解答結果を取得(最後のみ）
    /// </summary>
    public static void GetResultOfEventAppeal()
    {
        SessionManager.EventAppealTime.EventMissionFlag = false;
        SessionManager.EventAppealTime.EventSuccessType = 0;
        SessionManager.EventAppealTime.EventCharaImageFileName = null;
        SessionManager.EventAppealTime.EventCommentFileName = null;
        SessionManager.EventAppealTime.EventReceivedMotedo = 0;
        SessionManager.EventAppealTime.EventIconFileName = null;
        SessionManager.EventAppealTime.EventRandomCommentBody = null;
        SessionManager.EventAppealTime.EventHurdleClearFlag = false;
        SessionManager.EventAppealTime.EventRanking = 0;
        SessionManager.EventAppealTime.GetJudgeCardCount = 0;

        // A scheduled stamina-recover local notification is cancelled before the result is
        // requested.
        LocalPushHelper.CancelStaminaRecoverPush();
        var dao = new GetResultOfEventAppealDao(AfterGettingResultOfEventAppeal);
        dao.Execute();
    }

    /// <summary>
    /// アピールタイムの体力回復Apiのコールバック
    /// </summary>
    public static void AfterEventStaminaRecoverProcess()
    {
        HeaderBuildHelper.Update();

        // The status comes from SessionManager.AppealTime, not EventAppealTime, and is matched as
        // an int against EventExchangeStatus.
        switch (SessionManager.AppealTime.ExchangeStatus)
        {
            case (int)EventExchangeStatus.CoinShortage:
                PopupBuildHelper.CreateCommonOKPopup(Message.CoinShortage);
                break;
            case (int)EventExchangeStatus.Success:
                // Only a successful exchange cancels the pending stamina-recover notification
                // before the recovered popup is shown.
                LocalPushHelper.CancelStaminaRecoverPush();
                EventAppealTimePopupBuildHelper.CreateEventStaminaRecoveredPopup();
                break;
            case (int)EventExchangeStatus.Unnecessary:
                PopupBuildHelper.CreateCommonOKPopup(Message.StaminaRecoverUnnecessary);
                break;
            case (int)EventExchangeStatus.Failed:
            default:
                // After OK on the connection-error popup the game moves to the start scene.
                PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop, null, () =>
                {
                    Scene.Start.Move();
                });
                break;
        }
    }

    private static void AfterGettingNextEventAppealInfo(GetEventAppealInfoDto nextEventAppealInfo)
    {
        if (!CheckNextEventAppealInfoOk(nextEventAppealInfo))
        {
            // Even on failure the first choice is stored when one exists, leaving choices B–D null
            // from the earlier reset.
            if (nextEventAppealInfo != null &&
                nextEventAppealInfo.EventChoicesInfoFromWeb != null &&
                nextEventAppealInfo.EventChoicesInfoFromWeb.Count > 0)
            {
                SessionManager.EventAppealTime.EventChoiceAInfo =
                                nextEventAppealInfo.EventChoicesInfoFromWeb.GetJsonDic(0);
            }

            ErrorSendHelper.SendErrorMessage("EventAppealTimeStartInfoError");
            EventAppealTimePopupBuildHelper.CreateEventErrorPopup();
            return;
        }

        SessionManager.EventAppealTime.EventMissionFlag = nextEventAppealInfo.EventMissionFlagFromWeb;
        SessionManager.EventAppealTime.EventMotedoHurdle = nextEventAppealInfo.EventMotedoHurdleFromWeb;
        SessionManager.EventAppealTime.EventQuestionType = nextEventAppealInfo.EventQuestionTypeFromWeb;
        SessionManager.EventAppealTime.EventSwfFileName = nextEventAppealInfo.EventSwfFileNameFromWeb;
        SessionManager.EventAppealTime.EventBody = nextEventAppealInfo.EventBodyFromWeb;
        SessionManager.EventAppealTime.EventGenreFileName = nextEventAppealInfo.EventGenreFileNameFromWeb;
        SessionManager.EventAppealTime.EventItemInfo = nextEventAppealInfo.EventItemsInfoFromWeb;
        SessionManager.EventAppealTime.TutorialFlag = nextEventAppealInfo.TutorialFlagFromWeb;
        SessionManager.EventAppealTime.ItemFeverRateTop = nextEventAppealInfo.ItemFeverRate;
        SessionManager.EventAppealTime.ItemFeverLeftTopTime = nextEventAppealInfo.ItemFeverLeftTime;
        SessionManager.EventAppealTime.EventTopBackGroundFileName = nextEventAppealInfo.TopBackGroundFileName;
        SessionManager.EventAppealTime.EventEntryFeverStartFlag = nextEventAppealInfo.IsEventEntryFever;

        // Validation has already required exactly four choices, so indices 0–3 fill choices A to D
        // in order.
        for (int i = 0, iMax = nextEventAppealInfo.EventChoicesInfoFromWeb.Count; i < iMax; i++)
        {
            switch (i)
            {
                case 0:
                    SessionManager.EventAppealTime.EventChoiceAInfo =
                        nextEventAppealInfo.EventChoicesInfoFromWeb.GetJsonDic(i);
                    break;

                case 1:
                    SessionManager.EventAppealTime.EventChoiceBInfo =
                        nextEventAppealInfo.EventChoicesInfoFromWeb.GetJsonDic(i);
                    break;

                case 2:
                    SessionManager.EventAppealTime.EventChoiceCInfo =
                        nextEventAppealInfo.EventChoicesInfoFromWeb.GetJsonDic(i);
                    break;

                case 3:
                    SessionManager.EventAppealTime.EventChoiceDInfo =
                        nextEventAppealInfo.EventChoicesInfoFromWeb.GetJsonDic(i);
                    break;

                default:
                    PopupBuildHelper.CreateCommonAlertPopup(Message.ConnectErrorAndBackToTop, () =>
                                {
                                    Scene.Start.Move();
                                });
                    break;
            }
        }

        // The flag set by GetEventAppealInfo selects the panel, since the same reply serves both
        // the top screen and the next question after a result.
        if (IsEventTop)
        {//TOP
            EventAppealTimeTopBuildHelper.CreateEventAppealTimeTopPanel().Create();
        }
        else
        {//Result
            // Once the result panel exists, AfterEventResultPanelCreate chains the ticket and
            // mission-clear popups.
            EventAppealTimeResultBuildHelper.CreateEventAppealTimeResultPanel().Create(AfterEventResultPanelCreate);
        }
    }

    private static bool CheckNextEventAppealInfoOk(GetEventAppealInfoDto nextEventAppealInfo)
    {
        if (nextEventAppealInfo == null)
        {
            return false;
        }

        // A question type of 0, a null or empty body, or a missing choice list all reject the
        // reply.
        if (nextEventAppealInfo.EventQuestionTypeFromWeb == 0 ||
            string.IsNullOrEmpty(nextEventAppealInfo.EventBodyFromWeb) ||
            nextEventAppealInfo.EventChoicesInfoFromWeb == null)
        {
            return false;
        }

        // Exactly four choices are required; three or five both fail.
        if (nextEventAppealInfo.EventChoicesInfoFromWeb.Count != EventNeededChoicesCount)
        {
            return false;
        }

        for (int i = 0; i < nextEventAppealInfo.EventChoicesInfoFromWeb.Count; i++)
        {
            var choiceInfo = nextEventAppealInfo.EventChoicesInfoFromWeb.GetJsonDic(i);
            if (choiceInfo == null)
            {
                return false;
            }

            // Each choice must be a non-null dictionary that holds all three keys.
            if (!choiceInfo.ContainsKey(JsonKey.event_body) ||
                !choiceInfo.ContainsKey(JsonKey.m_event_appeal_time_question_id) ||
                !choiceInfo.ContainsKey(JsonKey.m_event_appeal_time_choice_id))
            {
                return false;
            }

            // Missing values are read with defaults of empty and 0, so an empty body or a zero
            // question or choice id rejects the reply.
            if (string.IsNullOrEmpty(choiceInfo.GetString(JsonKey.event_body, string.Empty)) ||
                choiceInfo.GetInt(JsonKey.m_event_appeal_time_question_id, 0) == 0 ||
                choiceInfo.GetInt(JsonKey.m_event_appeal_time_choice_id, 0) == 0)
            {
                return false;
            }
        }

        return true;
    }

    static void AfterEventResultPanelCreate(GameObject gameObject)
    {
        // When judge cards were earned, the vote-ticket popup comes first and opens the
        // mission-clear popup through its callback; otherwise the mission-clear popup is opened
        // directly.
        if (SessionManager.EventAppealTime.GetJudgeCardCount > 0)
        {
            VoteTicketGetPopupBuildHelper.Create(CreateMissionClearPopup);
        }
        else
        {
            CreateMissionClearPopup();
        }
    }

    private static void CreateMissionClearPopup()
    {
        // The mission-clear popup appears only when the result reply set the hurdle-clear flag;
        // otherwise nothing is shown.
        if (SessionManager.EventAppealTime.EventHurdleClearFlag)
        {
            EventMotedoMissionBuildHelper.CreateEventMotedoMissionClearPopup(true);
        }
    }

    private static void AfterGettingResultOfEventAppeal(GetResultOfEventAppealDto result)
    {
        if (CheckResultOfEventAppealOk(result))
        {
            SessionManager.EventAppealTime.EventMissionFlag = result.EventMissionFlagFromWeb;
            SessionManager.EventAppealTime.EventSuccessType = result.EventSuccessTypeFromWeb;
            SessionManager.EventAppealTime.EventCharaImageFileName = result.EventCharaImageFileNameFromWeb;
            SessionManager.EventAppealTime.EventCommentFileName = result.EventCommentFileNameFromWeb;
            SessionManager.EventAppealTime.EventReceivedMotedo = result.EventReceivedMotedoFromWeb;
            SessionManager.EventAppealTime.EventIconFileName = result.EventIconFileNameFromWeb;
            SessionManager.EventAppealTime.EventRandomCommentBody = result.EventRandomCommentBodyFromWeb;
            SessionManager.EventAppealTime.EventHurdleClearFlag = result.EventHurdleClearFlagFromWeb;
            SessionManager.EventAppealTime.EventRanking = result.EventRankingFromWeb;
            SessionManager.EventAppealTime.ItemFeverRateResult = result.ItemFeverRate;
            SessionManager.EventAppealTime.ItemFeverLeftResultTime = result.ItemFeverLeftTime;
            SessionManager.EventAppealTime.GetJudgeCardCount = result.GetJudgeCardCount;
            SessionManager.Judge.JudgeCardGetPopupBase = result.JudgeCardGetPopupBase;

            // The fever-time label is built only for a rate of 3 or 5; other values, including 0,
            // skip it.
            if (System.Enum.IsDefined(typeof(EventFeverRate), SessionManager.EventAppealTime.ItemFeverRateResult))
            {
                EventAppealTimeResultBuildHelper.CreateCurrentItemFeverLeftTimeLabelBuilder().Create();
            }

            // The result animation is loaded before the switch, which then plays the clip for the
            // player's stored choice.
            EventAppealTimeAnimationBuildHelper.LoadResultAnimation();
            switch (SessionManager.EventAppealTime.EventChoice)
            {
                case (int)EventChoice.A:
                    EventAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceA();
                    break;

                case (int)EventChoice.B:
                    EventAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceB();
                    break;

                case (int)EventChoice.C:
                    EventAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceC();
                    break;

                case (int)EventChoice.D:
                    EventAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceD();
                    break;

                default:
                    // A stored choice outside 0–3 shows an alert that returns to the start scene.
                    PopupBuildHelper.CreateCommonAlertPopup(Message.ConnectErrorAndBackToTop, () =>
                                    {
                                        Scene.Start.Move();
                                    });
                    break;
            }

            // The image panel reads the character and comment file names copied from the result
            // above.
            EventAppealTimeImageBuildHelper.Create();
        }
        else
        {
            ErrorSendHelper.SendErrorMessage("EventAppealTimeEndInfoError");
            EventAppealTimePopupBuildHelper.CreateEventErrorPopup();
        }
    }

    private static bool CheckResultOfEventAppealOk(GetResultOfEventAppealDto result)
    {
        if (result == null)
        {
            return false;
        }
        // The character image name only has to be non-null, while the comment, icon and random
        // comment must be non-empty. A success type of 0 or zero motedo also rejects the result.
        if (result.EventSuccessTypeFromWeb == 0 ||
            result.EventCharaImageFileNameFromWeb == null ||
            string.IsNullOrEmpty(result.EventCommentFileNameFromWeb) ||
            result.EventReceivedMotedoFromWeb == 0 ||
            string.IsNullOrEmpty(result.EventIconFileNameFromWeb) ||
            string.IsNullOrEmpty(result.EventRandomCommentBodyFromWeb))
        {
            return false;
        }
        return true;
    }
}

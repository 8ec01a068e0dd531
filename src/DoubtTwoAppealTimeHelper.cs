/*
 * Static helpers run the appeal-time flow: stamina and coin checks, a per-frame icon shrink, fever
 * badge builders and two server round trips. GetAppealInfo clears the next-question fields in
 * SessionManager.DoubtTwoAppealTime, stores in IsTop where the flow started, and runs a DAO. That
 * DAO's callback validates the response, copies it into the session and builds either the top
 * panel or the result panel. GetResultOfAppeal clears the result fields the same way; its callback
 * validates and stores the result, plays the animation for the stored choice and opens the result
 * image panel. A failed validation sends an error message and shows an error popup instead of
 * filling the session.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ドゥビトゥー アピールタイムのヘルパークラス q0121
/// </summary>
public class DoubtTwoAppealTimeHelper {

    /// <summary>
    /// アピールタイムが、ドゥビトゥートップから遷移したものかどうか
    /// 遷移によって結果のポップアップの扱いが異なるため
    ///  true : ドゥビトゥートップからの遷移
    ///  false : モテ道トップからの遷移
    /// </summary>
    public static bool IsTop { get; set; }

    #region enum
    /// <summary>
    /// Member names act as keys in each choice dictionary, and CheckNextAppealInfoOk requires all
    /// three in every choice.
    /// </summary>
    public enum JsonKey {
        body,
        m_doubt2_appeal_time_question_id,
        m_doubt2_appeal_time_choice_id
    }

    public enum QuestionType {
        Normal = 1,
        Special = 2
    }

    /// <summary>
    /// Each value is both the index in the server's choices list and the value compared with the
    /// stored session Choice, so A is index 0 and C is index 2.
    /// </summary>
    public enum Choice {
        A = 0,
        B = 1,
        C = 2
    }

    /// <summary>
    /// Zero is not a member, so the reset in GetResultOfAppeal writes 0 and CheckResultOfAppealOk
    /// rejects 0 as "no result".
    /// </summary>
    public enum SuccessType {
        Good = 1,
        Excellent = 2
    }

    /// <summary>
    /// Matched against the integer in SessionManager.AppealTime.ExchangeStatus; 99 and any value
    /// not listed fall into the same error branch.
    /// </summary>
    private enum ExchangeStatus {
        CoinShortage = 0,
        Success = 1,
        Unnecessary = 2,
        Failed = 99
    }
    #endregion

    #region static preparation methods
    /// <summary>
    /// アピールタイム - スタミナ回復
    /// 交換に必要なコイン枚数
    /// </summary>
    private static int NeededCoinCount {
        // CheckCoinEnough compares the user's coin count with this fixed cost.
        get { return 100; }
    }

    /// <summary>
    /// アピールタイムで表示される、選択肢取得のために必要な個数
    /// </summary>
    private static int NeededChoicesCount {
        // A response with any other number of choices fails validation, which also keeps the copy
        // loop within A to C.
        get { return 3; }
    }

    /// <summary>
    /// アピールタイム - スタミナが０以下かチェック
    /// True:０より大きい場合、False:０以下場合
    /// </summary>
    /// <returns>True : Greater than 0, False : 0 or lower</returns>
    public static bool CheckStaminaEnough() {
        // Paid and free stamina are added, so Stamina 0 with FreeStamina 1 still returns true;
        // only a total of 0 or less returns false.
        if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina > 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// アピールタイム - スタミナが最大値を超えているかをチェック
    ///  True : スタミナ > 上限
    ///  False : スタミナ <= 上限
    /// </summary>
    /// <returns>True is stamina break the limit, False stamina normal</returns>
    public static bool CheckStaminaLimitBreak() {
        // The comparison is strict: with MaxStamina 10, a total of 6 + 4 = 10 returns false and 11
        // returns true.
        if ((SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina) > SessionManager.DoubtTwoAppealTime.MaxStamina) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// アピールタイム - コインの枚数が足りているかをチェックする
    ///  True : Enough, False : Unenough
    /// </summary>
    /// <returns>True is coin is enough, False is coin unenough</returns>
    public static bool CheckCoinEnough() {
        // With the cost of 100, a count of 100 passes and 99 fails.
        if (SessionManager.UserStatus.CoinCount >= NeededCoinCount) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// アピールタイム - スタミナ回復アイコンの縮小処理
    /// スタミナ回復アイコンを徐々に縮小させる
    /// 縮小し終わったときに、コールバックを実行する
    /// </summary>
    /// <param name="scale">Scale of recover stamina icon</param>
    /// <param name="afterShrinkFinished">Do after scale become 0</param>
    /// <returns>Scale of recover stamina icon</returns>
    public static Vector3 ShrinkStaminaOnIcon(Vector3 scale, Action afterShrinkFinished) {
        // The caller passes back the returned scale every frame; x drops by 10 per second, so a
        // scale of 1 reaches zero after about 0.1 s. y copies x and z is left as given.
        scale.x -= Time.deltaTime * 10.0f;
        scale.y = scale.x;
        // On reaching or passing zero the whole vector, z included, is set to zero and the
        // callback runs. The caller must stop calling afterwards, because a zero scale passed in
        // again goes below zero and fires the callback again.
        if (scale.x <= 0.0f) {
            scale = Vector3.zero;
            afterShrinkFinished();
        }
        return scale;
    }
    #endregion

    #region static create VFGameObjectBuilder methods
    /// <summary>
    /// バッジ表示ON Twinkle.png
    /// </summary>
    /// <param name="nameAndDepth">VFGameObject Name of Twinkle icon</param>
    /// <param name="position">VFPosition of Twinkle icon</param>
    /// <returns>IVFGameObjectBuilder : Twinkle icon</returns>
    public static IVFGameObjectBuilder CreateFeverIconBadgeOn(Enum nameAndDepth, VFPosition position) {
        // The builder only describes the icon; the sprite is fixed and the caller supplies the
        // name, depth and position.
        return new VFGameObjectBuilder() {
            NameAndDepth = nameAndDepth,
            Sprite = DoubtTwoAppealTimeAtlas.AppealTimeFeverIcon1,
            LocalPosition = position
        };
    }

    /// <summary>
    /// バッジ表示ON Twinkle_2.png
    /// </summary>
    /// <param name="nameAndDepth">VFGameObject Name of Twinkle_2 icon</param>
    /// <param name="position">VFPosition of Twinkle_2 icon</param>
    /// <returns>IVFGameObjectBuilder : Twinkle_2 icon</returns>
    public static IVFGameObjectBuilder CreateFeverIconBadgeOff(Enum nameAndDepth, VFPosition position) {
        VFGameObjectBuilder builder = new VFGameObjectBuilder() {
            NameAndDepth = nameAndDepth,
            Sprite = DoubtTwoAppealTimeAtlas.AppealTimeFeverIcon2,
            LocalPosition = position
        };
        // The setting runs on the built object and adds a ping-pong alpha tween from 1 to 0 over
        // 0.8 s, so this badge keeps fading out and back in.
        builder.AddSetting += (gameObject) => {
            TweenAlpha tweenAlpha = gameObject.AddComponent<TweenAlpha>();
            tweenAlpha.duration = 0.8f;
            tweenAlpha.from = 1.0f;
            tweenAlpha.to = 0.0f;
            tweenAlpha.style = UITweener.Style.PingPong;
        };
        return builder;
    }
    #endregion

    #region static connection methods
    /// <summary>
    /// アピールタイムの、次の質問を受け取るためのDAO実行
    /// </summary>
    /// <param name="isTop">True : Start from top page of Doubt2, False : Start from Motedo top page</param>
    public static void GetAppealInfo(bool isTop) {
        // Kept in a static property because the DAO callback receives only the DTO;
        // AfterGettingNextAppealInfo reads it to pick the panel.
        IsTop = isTop;
        // Copied before the reset below, so the result panel still knows the type of the question
        // just answered.
        DoubtTwoAppealTimeResultBuildHelper.CurrentQuestionType = SessionManager.DoubtTwoAppealTime.QuestionType;
        // These fields are cleared so no earlier question can be shown; they stay cleared if the
        // callback rejects the response.
        SessionManager.DoubtTwoAppealTime.MissionFlag = false;
        SessionManager.DoubtTwoAppealTime.MotedoHurdle = 0;
        SessionManager.DoubtTwoAppealTime.QuestionType = 0;
        SessionManager.DoubtTwoAppealTime.SwfFileName = null;
        SessionManager.DoubtTwoAppealTime.Body = null;
        SessionManager.DoubtTwoAppealTime.ChoiceAInfo = null;
        SessionManager.DoubtTwoAppealTime.ChoiceBInfo = null;
        SessionManager.DoubtTwoAppealTime.ChoiceCInfo = null;
        // The DAO hands its DTO to AfterGettingNextAppealInfo, where the session fields are
        // filled.
        DoubtTwoGetAppealInfoDao dao = new DoubtTwoGetAppealInfoDao(AfterGettingNextAppealInfo);
        dao.Execute();
    }

    /// <summary>
    /// アピールタイム終了後、結果を受け取るためのダオ実行
    /// </summary>
    public static void GetResultOfAppeal() {
        // The result fields are cleared here and refilled only when AfterGettingResultOfAppeal
        // accepts the response.
        SessionManager.DoubtTwoAppealTime.MissionFlag = false;
        SessionManager.DoubtTwoAppealTime.SuccessType = 0;
        SessionManager.DoubtTwoAppealTime.CharaImageFileName = null;
        SessionManager.DoubtTwoAppealTime.CommentFileName = null;
        SessionManager.DoubtTwoAppealTime.ReceivedMotedo = 0;
        SessionManager.DoubtTwoAppealTime.IconFileName = null;
        SessionManager.DoubtTwoAppealTime.RandomCommentBody = null;
        SessionManager.DoubtTwoAppealTime.HurdleClearFlag = false;
        SessionManager.DoubtTwoAppealTime.GetJudgeCardCount = 0;
        // The scheduled stamina recovery push is cancelled before the result is requested.
        LocalPushHelper.CancelStaminaRecoverPush();
        DoubtTwoGetResultOfAppealDao dao = new DoubtTwoGetResultOfAppealDao(AfterGettingResultOfAppeal);
        dao.Execute();
    }

    /// <summary>
    /// アピールタイム -スタミナ回復
    /// 交換後処理
    /// </summary>
    public static void AfterStaminaRecoverProcess() {
        // The header is refreshed first, so coin and stamina totals are redrawn whatever the
        // exchange outcome.
        HeaderBuildHelper.Update();
        switch (SessionManager.AppealTime.ExchangeStatus) {
        case (int)ExchangeStatus.CoinShortage:
            PopupBuildHelper.CreateCommonOKPopup(Message.CoinShortage, null, null, PopUpAtlas.CommonMaskBackground);
            break;
        case (int)ExchangeStatus.Success:
            //次回のスタミナを回復をリセット
            LocalPushHelper.CancelStaminaRecoverPush();
            // The scheduled push is cancelled just before this popup is shown, on success only.
            DoubtTwoAppealTimePopupBuildHelper.CreateStaminaRecoveredPopup();
            break;
        case (int)ExchangeStatus.Unnecessary:
            PopupBuildHelper.CreateCommonOKPopup(Message.StaminaRecoverUnnecessary, null, null, PopUpAtlas.CommonMaskBackground);
            break;
        case (int)ExchangeStatus.Failed:
        // Failed and any unknown status show a connection error; pressing OK moves to the start
        // scene.
        default:
            PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop, null, () => {
                Scene.Start.Move();
            }, PopUpAtlas.CommonMaskBackground);
            break;
        }
    }
    #endregion

    #region static callback methods
    /// <summary>
    /// 通信を行い、アピールタイムの次の質問を取得のを完了した後、コールバックされる関数
    /// </summary>
    /// <param name="nextAppealInfo">Dto of receive next appeal information</param>
    private static void AfterGettingNextAppealInfo(DoubtTwoGetAppealInfoDto nextAppealInfo) {
        // On rejection nothing is copied and no panel is built, so the session keeps the values
        // cleared in GetAppealInfo.
        if (!CheckNextAppealInfoOk(nextAppealInfo)) {
            ErrorSendHelper.SendErrorMessage("DoubtTwoAppealTimeStartInfoError");
            DoubtTwoAppealTimePopupBuildHelper.CreateErrorPopup();
            return;
        }
        SessionManager.DoubtTwoAppealTime.MissionFlag = nextAppealInfo.MissionFlagFromWeb;
        SessionManager.DoubtTwoAppealTime.MotedoHurdle = nextAppealInfo.MotedoHurdleFromWeb;
        SessionManager.DoubtTwoAppealTime.QuestionType = nextAppealInfo.QuestionTypeFromWeb;
        // ".bytes" is appended unless the name already contains it anywhere: "q1" becomes
        // "q1.bytes", "q1.bytes" stays as is.
        SessionManager.DoubtTwoAppealTime.SwfFileName = nextAppealInfo.SwfFileNameFromWeb.Contains(".bytes") ? nextAppealInfo.SwfFileNameFromWeb : nextAppealInfo.SwfFileNameFromWeb + ".bytes";
        SessionManager.DoubtTwoAppealTime.Body = nextAppealInfo.BodyFromWeb;
        // Each list index is matched to a Choice value, so element 0 fills ChoiceAInfo, 1 fills B
        // and 2 fills C.
        for (int i = 0, j = nextAppealInfo.ChoicesInfoFromWeb.Count; i < j; i++) {
            switch (i) {
            case (int)Choice.A:
                SessionManager.DoubtTwoAppealTime.ChoiceAInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
                break;
            case (int)Choice.B:
                SessionManager.DoubtTwoAppealTime.ChoiceBInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
                break;
            case (int)Choice.C:
                SessionManager.DoubtTwoAppealTime.ChoiceCInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
                break;
            default:
                PopupBuildHelper.CreateCommonAlertPopup(Message.ConnectErrorAndBackToTop, () => {
                    Scene.Start.Move();
                }, PopUpAtlas.CommonMaskBackground);
                break;
            }
        }

        // IsTop = ドゥビトゥートップからアピールタイムにきた
        if (IsTop) {
            // Coming from the top, the question panel is built directly and no result popups
            // follow.
            DoubtTwoAppealTimeTopBuildHelper.CreateAppealTimeTopPanel().Create();
        }
        else{
            // Outside tutorial step TD12 the result panel gets a callback that chains the judge
            // card and mission clear popups; during that step it is built without one.
            if (SessionManager.UserStatus.RegStep != UStatusRegStep.TUTORIAL_TD12) {
                DoubtTwoAppealTimeResultBuildHelper.CreateAppealTimeResultPanel().Create(AfterResultPanelCreate);
            }
            else {
                DoubtTwoAppealTimeResultBuildHelper.CreateAppealTimeResultPanel().Create();
            }
        }
    }

    /// <summary>
    /// アピールタイムの次、質問を取得後の
    ///  NULLのチェック処理
    /// </summary>
    /// <param name="nextAppealInfo">Dto of next appeal infomation</param>
    /// <returns>True : Not Null, Count is not 0, False : Null, Count is 0</returns>
    private static bool CheckNextAppealInfoOk(DoubtTwoGetAppealInfoDto nextAppealInfo) {
        if (nextAppealInfo == null) {
            return false;
        }
        // A question type of 0, an empty body or a missing choices list each count as an invalid
        // response.
        if (nextAppealInfo.QuestionTypeFromWeb == 0 || string.IsNullOrEmpty(nextAppealInfo.BodyFromWeb) || nextAppealInfo.ChoicesInfoFromWeb == null) {
            return false;
        }
        if (nextAppealInfo.ChoicesInfoFromWeb.Count != NeededChoicesCount) {
            return false;
        }
        for (int i = 0, j = nextAppealInfo.ChoicesInfoFromWeb.Count; i < j; i++) {
            VFJsonDictionary dic = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
            if (dic == null) {
                return false;
            }
            // Keys must be present and, on the next line, also hold a non-empty body and non-zero
            // ids; a value of 0 is rejected like a missing key.
            if (!dic.ContainsKey(JsonKey.body) || !dic.ContainsKey(JsonKey.m_doubt2_appeal_time_question_id) || !dic.ContainsKey(JsonKey.m_doubt2_appeal_time_choice_id)) {
                return false;
            }
            if (string.IsNullOrEmpty(dic.GetString(JsonKey.body, string.Empty)) || dic.GetInt(JsonKey.m_doubt2_appeal_time_question_id, 0) == 0 || dic.GetInt(JsonKey.m_doubt2_appeal_time_choice_id, 0) == 0) {
                return false;
            }
        }
        return true;
    }



    /// <summary>
    /// アピールタイムの前の質問の結果パネルの表示の完了後、
    /// 取得したジャッジカードがあれば、ジャッジカード取得ポップアップを表示させる
    /// </summary>
    /// <param name="gameObject">Result panel</param>
    private static void AfterResultPanelCreate(GameObject gameObject) {
        // The mission clear check is passed as the judge card popup's callback, so it runs after
        // that popup; with no cards it runs at once.
        if (SessionManager.DoubtTwoAppealTime.GetJudgeCardCount > 0) {
            VoteTicketGetPopupBuildHelper.Create(CreateMissionClearPopup);
            return;
        }
        CreateMissionClearPopup();
    }

    /// <summary>
    /// アピールタイムの前の質問の結果パネルの表示の完了後、
    /// ハードルクリアフラグがTrueだったら、
    /// モテ道のミッションクリアポップアップを作成する
    /// </summary>
    private static void CreateMissionClearPopup() {
        // Nothing is shown unless the server reported the hurdle as cleared.
        if (SessionManager.DoubtTwoAppealTime.HurdleClearFlag) {
            DoubtTwoMotedoMissionBuildHelper.CreateDoubtTwoMotedoMissionClearPopup(true);
        }
    }

    /// <summary>
    /// アピールタイムの通信完了後コールバック
    ///  通信が成功裏に行われたか確認する
    /// </summary>
    /// <param name="result">Dto of get result of appeal</param>
    private static void AfterGettingResultOfAppeal(DoubtTwoGetResultOfAppealDto result) {
        // On rejection the result fields keep the values cleared in GetResultOfAppeal and no
        // animation or image panel starts.
        if (!CheckResultOfAppealOk(result)) {
            ErrorSendHelper.SendErrorMessage("DoubtTwoAppealTimeEndInfoError");
            DoubtTwoAppealTimePopupBuildHelper.CreateErrorPopup();
            return;
        }
        SessionManager.DoubtTwoAppealTime.MissionFlag = result.MissionFlagFromWeb;
        SessionManager.DoubtTwoAppealTime.SuccessType = result.SuccessTypeFromWeb;
        // The three image names get ".png" the same way as the swf name, so "chara01" becomes
        // "chara01.png".
        SessionManager.DoubtTwoAppealTime.CharaImageFileName = result.CharaImageFileNameFromWeb.Contains(".png") ? result.CharaImageFileNameFromWeb : result.CharaImageFileNameFromWeb + ".png";
        SessionManager.DoubtTwoAppealTime.CommentFileName = result.CommentFileNameFromWeb.Contains(".png") ? result.CommentFileNameFromWeb : result.CommentFileNameFromWeb + ".png";
        SessionManager.DoubtTwoAppealTime.ReceivedMotedo = result.ReceivedMotedoFromWeb;
        SessionManager.DoubtTwoAppealTime.IconFileName = result.IconFileNameFromWeb.Contains(".png") ? result.IconFileNameFromWeb : result.IconFileNameFromWeb + ".png";
        SessionManager.DoubtTwoAppealTime.RandomCommentBody = result.RandomCommentBodyFromWeb;
        SessionManager.DoubtTwoAppealTime.HurdleClearFlag = result.HurdleClearFlagFromWeb;
        SessionManager.DoubtTwoAppealTime.GetJudgeCardCount = result.GetJudgeCardCount;
        SessionManager.Judge.JudgeCardGetPopupBase = result.JudgeCardGetPopupBase;
        // The result animation is loaded first so the controller below can play the clip for the
        // choice the user made.
        DoubtTwoAppealTimeAnimationBuildHelper.LoadResultAnimation();
        switch (SessionManager.DoubtTwoAppealTime.Choice) {
        case (int)Choice.A:
            DoubtTwoAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceA();
            break;
        case (int)Choice.B:
            DoubtTwoAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceB();
            break;
        case (int)Choice.C:
            DoubtTwoAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceC();
            break;
        default:
            // An unknown stored choice shows an alert that returns to the start scene; the image
            // panel below is still created afterwards.
            PopupBuildHelper.CreateCommonAlertPopup(Message.ConnectErrorAndBackToTop, () => {
                Scene.Start.Move();
            }, PopUpAtlas.CommonMaskBackground);
            break;
        }
        DoubtTwoAppealTimeImageBuildHelper.Create();
    }

    /// <summary>
    /// アピールタイム終了後、帰ってくる結果のDtoのNullと、値が入っているかを確認する
    /// </summary>
    /// <param name="result">receive data</param>
    /// <returns>True : DoubtTwoGetResultOfAppealDto is not null, string value is not null or not string.empty, int value is not 0</returns>
    private static bool CheckResultOfAppealOk(DoubtTwoGetResultOfAppealDto result) {
        if (result == null) {
            return false;
        }
        // Only these fields are checked; a reward of 0 motedo, like a success type of 0, marks the
        // response invalid.
        if (result.SuccessTypeFromWeb == 0 || string.IsNullOrEmpty(result.CommentFileNameFromWeb) || result.ReceivedMotedoFromWeb == 0 || string.IsNullOrEmpty(result.IconFileNameFromWeb) || string.IsNullOrEmpty(result.RandomCommentBodyFromWeb)) {
            return false;
        }
        return true;
    }
    #endregion
}

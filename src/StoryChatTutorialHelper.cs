/*
 * Drives the TD02 chat tutorial as a state machine over the TutorialChat steps, each described by
 * a TutorialDto in a static dictionary. Create builds the dictionary and sets the current step,
 * but only while the user's registration step is TUTORIAL_TD02. Other code then moves the tutorial
 * on with SetTutorialNumber, which runs the outgoing step's StepEndAction and then builds the new
 * step's popup, arrow, effect, mask and proxy button from whichever DTO fields are set. Entering a
 * step whose NextTutorialNumber is null sets IsTutorialFinished, and after that every further step
 * change is ignored.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;
using System;
/// <summary>
/// ▼▼▼ チュートリアル手順 TD02 (証拠達成) 詳し目
/// 【1】チュートリアル開始時はTD02WaitTutorialStartから始める
///    （開始直後の TD02Popup1 は イベントネームが終了した時に表示されるため TD02WaitTutorialStart の期間は長い）
/// 【2】チュートリアル開始時は吹き出しTD02Popup1を表示
///        ↓
/// 【3】TD02Popup1の吹き出しのOKボタンがTapされたら、 TD02Arrow1矢印の表示 -> TD02WaitTriggerPicTap 待機
///        ↓
/// 【4】 NPC画像がTapされると TD02Arrow2矢印の表示 ->  TD02WaitTriggerSaveImage 待機
///        ↓
/// 【5】プレゼント画像がTapされると TD02WaitAnimationEvidenceGet 待機
/// 【6】演出アニメ終了を待って TD02Arrow3 空白矢印の表示 -> TD02WaitTriggerSaveImageへ
///        ↓
/// 【7】空白矢印がTapされたら保存画像を開く
/// 【8】保存画像を開いたところ
///        ↓
/// TD02WaitTutorialFinishで待機（このクラスではチュートリアル完了）
/// ▲▲▲
/// </summary>
public static class StoryChatTutorialHelper
{
    /// <summary>
    /// Holds one DTO per TutorialChat value; it stays unset until Create runs in the TD02
    /// registration step, so SetTutorialNumber and SetOnClickAction depend on Create having run
    /// first.
    /// </summary>
    private static IDictionary<TutorialChat, TutorialDto> TutorialDic;
    public static TutorialChat CurrentTutorialNumber;
    /// <summary>
    /// A pending click action for a proxy button; GoNextStepTutorial gives it to the first step
    /// that has a proxy button position and then clears it, so it is used at most once.
    /// </summary>
    private static Action ProxyOnClickAction;
    /// <summary>
    /// Set by GoNextStepTutorial on entering a step with no next step; once true, SetTutorialNumber
    /// returns at once.
    /// </summary>
    public static bool IsTutorialFinished = false;

    public enum TutorialChat
    {
        /// <summary>
        /// チュートリアル開始待機中
        /// </summary>
        TD02WaitTutorialStart,

        /// <summary>
        /// チュートリアル開始吹き出し
        /// </summary>
        TD02Popup1,

        /// <summary>
        /// プレゼント画像を指す矢印の表示
        /// </summary>
        TD02Arrow1,

        /// <summary>
        /// プレゼント画像をTapするのを待つ
        /// </summary>
        TD02WaitTriggerPicTap,

        /// <summary>
        /// 保存ボタンを指す矢印の表示
        /// </summary>
        TD02Arrow2,

        /// <summary>
        /// 保存ボタンのTapを待つ
        /// </summary>
        TD02WaitTriggerSaveImage,

        /// <summary>
        /// 演出再生待ち
        /// </summary>
        TD02WaitAnimationEvidenceGet,

        /// <summary>
        /// アルバム指示
        /// </summary>
        TD02Arrow3,

        /// <summary>
        /// チュートリアル完了
        /// </summary>
        TD02WaitTutorialFinish,
    }

    /// <summary>
    /// チュートリアルを作成
    /// </summary>
    public static void Create()
    {
        // Outside the TD02 registration step the dictionary and current step are left untouched.
        if (SessionManager.UserStatus.RegStep != UStatusRegStep.TUTORIAL_TD02) return;
        // Create does not call GoNextStepTutorial, so the start step is only recorded, and nothing
        // is shown until the first SetTutorialNumber call.
        TutorialDic = CreateTutorialDicTD02();
        // 現在の状態に初期化
        CurrentTutorialNumber = (TutorialChat)TutorialDic[TutorialChat.TD02WaitTutorialStart].TutorialNumber;
    }

    /// <summary>
    /// チュートリアルナンバーを設定
    /// </summary>
    public static void SetTutorialNumber(TutorialChat newNumber)
    {
        if (IsTutorialFinished) return; // 完了していたらリターンする

        // 使っていた値の片付け処理
        if (TutorialDic[CurrentTutorialNumber].StepEndAction != null)
        {
            // The outgoing step's cleanup runs before the switch, so, for example, leaving
            // TD02Arrow2 removes its arrow and mask before the next step builds its own UI.
            TutorialDic[CurrentTutorialNumber].StepEndAction();
        }
        // 次の値を代入
        CurrentTutorialNumber = newNumber;
        // GetHashCode on an int-based enum gives its index, so TD02Arrow1 logs as TD02Arrow1 with
        // 2.
        Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber.ToString() + "  " + CurrentTutorialNumber.GetHashCode());

        GoNextStepTutorial();
    }

    /// <summary>
    /// TutorialChat を使っているのでこのクラスで定義
    /// </summary>
    public static void SetOnClickAction(TutorialChat tutorialNumber, Action onClickAction)
    {
        // Overwrites any action already stored for that step; GoNextStepTutorial can replace it
        // again when a proxy action is pending.
        TutorialDic[tutorialNumber].OnClickAction = onClickAction;
    }

    /// <summary>
    /// 次のチュートリアルを開始する
    /// </summary>
    private static void GoNextStepTutorial()
    {
        var dto = TutorialDic[CurrentTutorialNumber];
        // Set before any UI is built, marking that this step's DTO has been used.
        dto.IsExecStarted = true;

        // メッセージがあれば吹き出し表示
        if (dto.Message != null) {
            // Of the TD02 DTOs, only TD02Popup1 has a Message, and it passes an extra argument of
            // 210 that the other branch leaves out.
            if (CurrentTutorialNumber == TutorialChat.TD02Popup1)
                TutorialPopupBuildHelper.CreateTutorialOKPopup(dto.DialogPosition, dto.DialogHeight, dto.Message, 20, dto.OkButtonCallback, 210);
            else
                TutorialPopupBuildHelper.CreateTutorialOKPopup(dto.DialogPosition, dto.DialogHeight, dto.Message, 20, dto.OkButtonCallback);
        }
        // 指矢印表示
        if (dto.FingerAnimeDto != null)
        {
            // Each UI piece is built only when its DTO field is non-null, so the wait steps, which
            // set none of these fields, show nothing new.
            TutorialArrowBuildHelper.Create(dto.FingerAnimeDto);
        }
        // エフェクト表示
        if (dto.EffectPic != null)
        {
            TutorialEffectBuildHelper.Create(dto);
        }
        
        // マスク表示
        if (dto.MaskDtoList != null)
        {
            TutorialMaskBuildHelper.Create(dto.MaskDtoList);
        }
        // 代理ボタンがnullでなければ
        if (dto.ProxyButtonPosition != null)
        {
            // A proxy button is built only when a pending action exists; without one, only a log
            // line is written and no button appears.
            if (ProxyOnClickAction != null)
            {
                dto.OnClickAction = ProxyOnClickAction;
                // Clearing the action after handing it over stops a later proxy step from reusing
                // the same callback.
                ProxyOnClickAction = null;
                TutorialProxyButtonBuildHelper.Create(dto);
            }
            else
            {
                Debug.Log("Tutorial Error : 代理ボタンのActionが指定されていません");
            }
        }

        // 次のチュートリアル番号がなければ終了フラグを立てる
        if (dto.NextTutorialNumber == null)
        {
            // In the TD02 dictionary only TD02WaitTutorialFinish has a null NextTutorialNumber, so
            // reaching it ends the tutorial and locks out further step changes.
            IsTutorialFinished = true;
        }
    }

    /// <summary>
    /// TD02 チュートリアルの辞書生成
    /// </summary>
    /// <returns></returns>
    private static IDictionary<TutorialChat, TutorialDto> CreateTutorialDicTD02()
    {
        // Every TutorialChat value gets exactly one entry, so indexing the dictionary with any
        // value of the enum succeeds; Add would throw if a key were added twice.
        var dic = new Dictionary<TutorialChat, TutorialDto>();
        dic.Add(TutorialChat.TD02WaitTutorialStart, CreateTD02WaitTutorialStart());
        dic.Add(TutorialChat.TD02Popup1, CreateTD02Popup1());
        dic.Add(TutorialChat.TD02Arrow1, CreateTD02Arrow1());
        dic.Add(TutorialChat.TD02WaitTriggerPicTap, CreateTD02WaitTriggerPicTap());
        dic.Add(TutorialChat.TD02Arrow2, CreateTD02Arrow2());
        dic.Add(TutorialChat.TD02WaitTriggerSaveImage, CreateTD02WaitTriggerSaveImage());
        dic.Add(TutorialChat.TD02WaitAnimationEvidenceGet, CreateTD02WaitAnimationEvidenceGet());
        dic.Add(TutorialChat.TD02Arrow3, CreateTD02Arrow3());
        dic.Add(TutorialChat.TD02WaitTutorialFinish, CreateTD02WaitTutorialFinish());

        return dic;
    }

    /// <summary>
    /// 開始待機中
    /// </summary>
    /// <returns></returns>
    private static TutorialDto CreateTD02WaitTutorialStart()
    {
        // A wait step with only its number and successor, so entering it builds no UI.
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialChat.TD02WaitTutorialStart;
        dto.NextTutorialNumber = TutorialChat.TD02Popup1;
        return dto;
    }

    /// <summary>
    /// チュートリアル開始ポップアップ
    /// </summary>
    /// <returns></returns>
    private static TutorialDto CreateTD02Popup1()
    {
        var resultDto = new TutorialDto();
        resultDto.TutorialNumber = TutorialChat.TD02Popup1;
        resultDto.NextTutorialNumber = TutorialChat.TD02Arrow1;
        resultDto.Message = TutorialMessage.TD02Popup1;
        // The lambda reads NextTutorialNumber when the OK button is tapped, so the tap moves the
        // tutorial to TD02Arrow1 through SetTutorialNumber.
        resultDto.OkButtonCallback = () =>
        {
            SetTutorialNumber((TutorialChat)resultDto.NextTutorialNumber);
        };

        return resultDto;
    }

    /// <summary>
    /// プレゼント画像を指す矢印の表示
    /// </summary>
    /// <returns></returns>
    private static TutorialDto CreateTD02Arrow1()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialChat.TD02Arrow1;
        dto.NextTutorialNumber = TutorialChat.TD02WaitTriggerPicTap;
        // Points the finger up and to the left from a local position of (104, -307).
        dto.FingerAnimeDto = new FingerDto() { Direction = FingerDirection.TopLeft, LocalPosition = new VFPosition(104f, -307f, 0f) };
        // Removes the arrow when the step is left, which SetTutorialNumber does before entering
        // the next step.
        dto.StepEndAction = () =>
        {
            TutorialArrowBuildHelper.Destroy();
        };

        return dto;
    }

    /// <summary>
    /// プレゼント画像をTapするのを待つ
    /// </summary>
    /// <returns></returns>
    private static TutorialDto CreateTD02WaitTriggerPicTap()
    {
        // Has no UI fields, so the tutorial stays on this step until a caller passes the next
        // step.
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialChat.TD02WaitTriggerPicTap;
        dto.NextTutorialNumber = TutorialChat.TD02Arrow2;

        return dto;
    }

    /// <summary>
    /// 保存ボタンを指す矢印の表示
    /// </summary>
    /// <returns></returns>
    private static TutorialDto CreateTD02Arrow2()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialChat.TD02Arrow2;
        dto.NextTutorialNumber = TutorialChat.TD02WaitTriggerSaveImage;
        // Points the finger down and to the right from (121, -251).
        dto.FingerAnimeDto = new FingerDto() { Direction = FingerDirection.BottomRight, LocalPosition = new VFPosition(121f, -251f, 0f) };
        // Removes both the arrow and any mask when the step is left.
        dto.StepEndAction = () =>
        {
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
        };

        return dto;
    }

    /// <summary>
    /// 保存ボタンのTapを待つ
    /// </summary>
    /// <returns></returns>
    private static TutorialDto CreateTD02WaitTriggerSaveImage()
    {
        // The step waiting for the save tap; it shows nothing of its own.
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialChat.TD02WaitTriggerSaveImage;
        dto.NextTutorialNumber = TutorialChat.TD02WaitAnimationEvidenceGet;

        return dto;
    }

    /// <summary>
    /// 演出再生待ち
    /// </summary>
    /// <returns></returns>
    private static TutorialDto CreateTD02WaitAnimationEvidenceGet()
    {
        // The step for the evidence animation; it adds no UI, and a caller moves on from it once
        // the animation ends.
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialChat.TD02WaitAnimationEvidenceGet;
        dto.NextTutorialNumber = TutorialChat.TD02Arrow3;

        return dto;
    }

    /// <summary>
    /// アルバム指示
    /// </summary>
    /// <returns></returns>
    private static TutorialDto CreateTD02Arrow3()
    {
        var resultDto = new TutorialDto();
        resultDto.TutorialNumber = TutorialChat.TD02Arrow3;
        // This points back to TD02WaitTriggerSaveImage.
        // NextTutorialNumber is only followed by the Popup1 OK callback; the other moves come from
        // callers passing the step.
        resultDto.NextTutorialNumber = TutorialChat.TD02WaitTriggerSaveImage;
        // Besides its position at (-178, 271), this arrow sets IsHideAttention, which none of the
        // other steps do.
        resultDto.FingerAnimeDto = new FingerDto() { Direction = FingerDirection.TopLeft, IsHideAttention = true, LocalPosition = new VFPosition(-178f, 271f, 0f) };
        // Removes the arrow when the tutorial leaves this step.
        resultDto.StepEndAction = () =>
        {
            TutorialArrowBuildHelper.Destroy();
        };

        return resultDto;
    }


    /// <summary>
    /// チュートリアル完了
    /// </summary>
    /// <returns></returns>
    private static TutorialDto CreateTD02WaitTutorialFinish()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialChat.TD02WaitTutorialFinish;
        // The null successor is what makes GoNextStepTutorial set IsTutorialFinished on entering
        // this step.
        dto.NextTutorialNumber = null;

        return dto;
    }
}

/*
 * Runs a fixed, linear tutorial as a small state machine keyed by the Achievement enum. Create
 * builds the step table only when the user's registration step is TUTORIAL_TD14, and points
 * CurrentTutorialNumber at the first waiting step without showing anything. After that, callers
 * and the OK callbacks stored inside the steps call SetTutorialNumber. SetTutorialNumber runs the
 * leaving step's StepEndAction, switches the number, and has GoNextStepTutorial build whatever
 * popup, arrow, effect, mask or proxy button the new step's TutorialDto asks for. TutorialDic and
 * CurrentTutorialNumber are shared static state, so Create must have built the table before any
 * other call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class AchievementTutorialHelper
{
    /// <summary>
    /// Step keys of TutorialDic, linked through each step's NextTutorialNumber in declaration
    /// order, from TD14WaitTutorialStart to TD14WaitTutorialFinish.
    /// </summary>
    public enum Achievement : int
    {
        TD14WaitTutorialStart,           // 12弾ara10_2チュートリアル待ち
        TD14Popup1_1,                    // 12弾ara10_2チュートリアル1_1
        TD14Popup1_2,                    // 12弾ara10_2チュートリアル1_2
        TD14Arrow1,                      // 12弾ara10_2チュートリアル矢印1
        TD14WaitTriggerEndSelectButton,  // 12弾ara10_2チュートリアル終了選択待ち
        TD14WaitTutorialFinish,          // 12弾ara10_2チュートリアル終了待ち
    }

    /// <summary>
    /// Stays null until Create sees TUTORIAL_TD14, so every lookup below throws until then.
    /// </summary>
    private static IDictionary<Achievement, TutorialDto> TutorialDic;
    public static Achievement CurrentTutorialNumber;

    private static Action ProxyOnClickAction;

    /// <summary>
    /// 初期化
    /// </summary>
    public static void Create()
    {
        UStatusRegStep regSte = SessionManager.UserStatus.RegStep;
        switch (regSte)
        {
            case UStatusRegStep.TUTORIAL_TD14:
                TutorialDic = CreateTutorialDicTD14();
                // Resolves to TD14WaitTutorialStart through the start step's own TutorialNumber.
                // No UI is built here, so IsExecStarted stays false until GoNextStepTutorial
                // reaches a step.
                CurrentTutorialNumber = (Achievement)TutorialDic[Achievement.TD14WaitTutorialStart].TutorialNumber;
                break;
            // Any other registration step returns without touching TutorialDic or
            // CurrentTutorialNumber, so whatever table was there before, or null, stays in place.
            default:
                return;
        }
    }

    /// <summary>
    /// 現在のステップ番号を指定の値に更新する処理を呼ぶ。
    /// </summary>
    /// <param name="newNumber"></param>
    public static void SetTutorialNumber(Achievement newNumber)
    {
        // 現在のステップ終了処理
        var directionList = TutorialDic[CurrentTutorialNumber].StepEndAction;
        // This uses the step being left, because the number has not changed yet. Among the TD14
        // steps only TD14Arrow1 sets an end action, and it removes its arrow and mask before the
        // next step builds anything.
        if (directionList != null)
        {
            directionList();
        }
        
        // ステップ番号の更新
        CurrentTutorialNumber = newNumber;
        Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber + "  " + CurrentTutorialNumber.GetHashCode());
        // ステップ番号を元に演出処理呼び出し
        GoNextStepTutorial();
    }
    
    /// <summary>
    /// The key must be in the current table, or the indexer throws KeyNotFoundException.
    /// </summary>
    public static void SetOnClickAction(Achievement tutorialNumber, Action onClickAction)
    {
        TutorialDic[tutorialNumber].OnClickAction = onClickAction;
    }

    /// <summary>
    /// インスペクタの数値から次のステップへ進める処理
    /// </summary>
    private static void GoNextStepTutorial()
    {
        // A started step is never rebuilt; the loop walks NextTutorialNumber forward to the first
        // step not yet started. Example: with TD14Popup1_1 and TD14Popup1_2 both started,
        // requesting TD14Popup1_1 moves to TD14Popup1_2 (logged as skipped) and stops at
        // TD14Arrow1. If the walk reaches a step whose link is null, it stays on that step even if
        // it was already started.
        if (TutorialDic[CurrentTutorialNumber].IsExecStarted)
        {
            Debug.Log("TutorialHelper Warning：すでに実行済みのチュートリアル番号が再度指定されました。再生ポイントを最終再生箇所に修正します。");
            while (TutorialDic[CurrentTutorialNumber].NextTutorialNumber != null)
            {
                CurrentTutorialNumber = (Achievement)TutorialDic[CurrentTutorialNumber].NextTutorialNumber;
                if (TutorialDic[CurrentTutorialNumber].IsExecStarted == false)
                {
                    break;
                }
                Debug.Log("▪強制スキップ中：CurrentTutorialNumber.GetHashCode() : " + CurrentTutorialNumber.GetHashCode());
            }
        }

        // Marking the step here is what lets the check above catch a repeated request later.
        TutorialDto dto = TutorialDic[CurrentTutorialNumber];
        dto.IsExecStarted = true;
        // メッセージダイアログ
        if (dto.Message != null)
        {
            // Each part is built only when its field is set; on the two popup steps, the OK
            // callback passed here is what advances the tutorial.
            TutorialPopupBuildHelper.CreateTutorialOKPopup(dto.DialogPosition, dto.DialogHeight, dto.Message, 20, dto.OkButtonCallback);
        }
        // 矢印
        if (dto.FingerAnimeDto != null)
        {
            TutorialArrowBuildHelper.Create(dto.FingerAnimeDto);
        }

        // 効果音
        if (dto.EffectPic != null)
        {
            TutorialEffectBuildHelper.Create(dto);
        }
        
        // マスク
        if (dto.MaskDtoList != null)
        {
            TutorialMaskBuildHelper.Create(dto.MaskDtoList);
        }
        
        // プロキシボタン
        if (dto.ProxyButtonPosition != null)
        {
            TutorialProxyButtonBuildHelper.Create(dto);
        }
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException on a repeated key, so each Achievement may appear
    /// only once.
    /// </summary>
    private static IDictionary<Achievement, TutorialDto> CreateTutorialDicTD14()
    {
        Dictionary<Achievement, TutorialDto> dto = new Dictionary<Achievement, TutorialDto>();
        dto.Add(Achievement.TD14WaitTutorialStart, CreateTD14WaitTutorialStart());
        dto.Add(Achievement.TD14Popup1_1, CreateTD14Popup1_1());
        dto.Add(Achievement.TD14Popup1_2, CreateTD14Popup1_2());
        dto.Add(Achievement.TD14Arrow1, CreateTD14Arrow1());
        dto.Add(Achievement.TD14WaitTriggerEndSelectButton, CreateTD14WaitTriggerEndSelectButton());
        dto.Add(Achievement.TD14WaitTutorialFinish, CreateTD14WaitTutorialFinish());
        return dto;
    }

    /// <summary>
    /// A waiting step carries only its number and link, so GoNextStepTutorial builds nothing for it
    /// and the tutorial idles until SetTutorialNumber is called.
    /// </summary>
    private static TutorialDto CreateTD14WaitTutorialStart()
    {
        // 12弾 TD14 03 チュートリアル待ち
        var dto = new TutorialDto();

        dto.TutorialNumber = Achievement.TD14WaitTutorialStart;
        dto.NextTutorialNumber = Achievement.TD14Popup1_1;

        return dto;
    }

    private static TutorialDto CreateTD14Popup1_1()
    {
        // 12弾 TD14 04 チュートリアル
        var dto = new TutorialDto();

        dto.TutorialNumber = Achievement.TD14Popup1_1;
        dto.NextTutorialNumber = Achievement.TD14Popup1_2;

        dto.Message = TutorialMessage.TD14Popup1_1;

        // The anonymous method captures dto and reads NextTutorialNumber when clicked, so it moves
        // to TD14Popup1_2.
        dto.OkButtonCallback = delegate { SetTutorialNumber((Achievement)dto.NextTutorialNumber); };

        return dto;
    }

    private static TutorialDto CreateTD14Popup1_2()
    {
        // 12弾 TD14 05 チュートリアル
        var dto = new TutorialDto();

        dto.TutorialNumber = Achievement.TD14Popup1_2;
        dto.NextTutorialNumber = Achievement.TD14Arrow1;

        dto.Message = TutorialMessage.TD14Popup1_2;

        dto.OkButtonCallback = delegate { SetTutorialNumber((Achievement)dto.NextTutorialNumber); };

        return dto;
    }

    private static TutorialDto CreateTD14Arrow1()
    {
        // 12弾 TD14 06 チュートリアル
        var dto = new TutorialDto();

        dto.TutorialNumber = Achievement.TD14Arrow1;
        dto.NextTutorialNumber = Achievement.TD14WaitTriggerEndSelectButton;

        // A top-left arrow at local (120, -369) and one 480x712 mask at (0, 72); both stay until
        // StepEndAction destroys them.
        var fingerDto = new FingerDto();
        fingerDto.Direction = FingerDirection.TopLeft;
        fingerDto.LocalPosition = new VFPosition(120, -369, 0);
        dto.FingerAnimeDto = fingerDto;

        var maskDtoList = new List<TutorialMaskDto>();
        var maskDto = new TutorialMaskDto();
        maskDto.MaskPosition = new VFPosition(0f, 72f, 0);
        maskDto.MaskWidth = 480;
        maskDto.MaskHeight = 712;
        maskDtoList.Add(maskDto);
        dto.MaskDtoList = maskDtoList;

        dto.OkButtonCallback = delegate { SetTutorialNumber((Achievement)dto.NextTutorialNumber); };

        // SetTutorialNumber runs this when leaving the step, so the arrow and mask are gone before
        // the next step's UI appears.
        dto.StepEndAction = delegate
                            {
                                TutorialArrowBuildHelper.Destroy();
                                TutorialMaskBuildHelper.Destroy();
                            };

        return dto;
    }

    private static TutorialDto CreateTD14WaitTriggerEndSelectButton()
    {
        // 12弾 TD14 07 チュートリアル
        var dto = new TutorialDto();

        dto.TutorialNumber = Achievement.TD14WaitTriggerEndSelectButton;
        dto.NextTutorialNumber = Achievement.TD14WaitTutorialFinish;

        return dto;
    }
    
    private static TutorialDto CreateTD14WaitTutorialFinish()
    {
        // 12弾 TD14 08 チュートリアル完了待ち
        var dto = new TutorialDto();

        dto.TutorialNumber = Achievement.TD14WaitTutorialFinish;
        // A null link ends the chain, and the skip loop in GoNextStepTutorial stops at this step.
        dto.NextTutorialNumber = null;

        return dto;
    }
}

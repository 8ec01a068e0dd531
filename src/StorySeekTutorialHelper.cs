/*
 * Drives a fixed five-step tutorial sequence, stored as a chain of step records in a static
 * dictionary. Create must run first: it builds the chain and points the current step at its start.
 * Each SetTutorialNumber call runs the end action of the step being left, moves to the requested
 * step and shows it through the popup, arrow, effect, mask and proxy-button helpers, depending on
 * which fields of that step are set. All state is static and shared, so a step that was already
 * shown is skipped forward rather than replayed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// チュートリアル用Helperクラス
/// </summary>
public static class StorySeekTutorialHelper
{
	/// <summary>
	/// Declared in chain order; each step's record names the one after it, and the last names none.
	/// </summary>
	public enum TutorialSeek
	{
		TD03WaitTutorialStart, // TD03チュートリアル開始待ち開始
		TD03Popup1, // TD03チュートリアル用のポップアップ出力
		TD03WaitTriggerBagTap, // TD03チュートリアル用の開始待ち
		TD03Popup2, // TD03チュートリアル用のポップアップ出力
		TD03WaitTutorialFinish, // TD03チュートリアル終了待ち              
		
	}
  
    /// <summary>
    /// Null until Create runs, so every lookup made before that throws.
    /// </summary>
    private static IDictionary<TutorialSeek, TutorialDto> TutorialDic;

    /// <summary>
    /// 現在のチュートリアル順番
    /// </summary>
    public static TutorialSeek CurrentTutorialNumber;

    /// <summary>
    /// シーン本体内で作成したタップアクションを退避しておく
    /// Popup側で再作成しないという方針のため
    /// ※処理の中で、TutorialStepに対してタップアクションがセットされます
    /// </summary>
    static Action ProxyOnClickAction;

    static StorySeekTutorialHelper()
    {

    }

    /// <summary>
    /// チュートリアル用辞書の作成
    /// </summary>
    public static void Create()
    {
        // Rebuilding replaces every record, which also resets each step's started flag.
        TutorialDic = CreateStorySnsTutorialDic();
        // Reads the start record's own number, so the current step becomes TD03WaitTutorialStart.
        CurrentTutorialNumber = (TutorialSeek)TutorialDic[TutorialSeek.TD03WaitTutorialStart].TutorialNumber;
    }

    public static void SetTutorialNumber(TutorialSeek newNumber)
    {
        // The end action belongs to the step being left, so it must run before the current number
        // changes.
        if (TutorialDic[CurrentTutorialNumber].StepEndAction != null)
        {
            TutorialDic[CurrentTutorialNumber].StepEndAction();
        }

        //  新しく指定されたチュートリアルNoをセットする
        CurrentTutorialNumber = newNumber;
        Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber + "  " + CurrentTutorialNumber.GetHashCode());
        //  次のステップを実行する
        GoNextStepTutorial();
    }

    /// <summary>
    /// チュートリアルの0-2以外の一度しか呼ばれないActionを指定します
    /// </summary>
    /// <param name="tutorialNumber"></param>
    /// <param name="onClickAction"></param>
    public static void SetOnClickAction(TutorialSeek tutorialNumber,Action onClickAction)
    {
        // Overwrites any earlier action on that step. A proxy-button step replaces it with the
        // stored proxy action when that step is shown.
        TutorialDic[tutorialNumber].OnClickAction = onClickAction;
    }

    /// <summary>
    /// 次のチュートリアルを実行する
    /// </summary>
    static private void GoNextStepTutorial()
    {
        //  もし、すでに実行済みのチュートリアル固有番号が指定されていた場合は、
        //  それ以降の実行されていないチュートリアル番号を指定する
        if(TutorialDic[CurrentTutorialNumber].IsExecStarted)
        {
            Debug.Log("TutorialHelper Warning：すでに実行済みのチュートリアル番号が再度指定されました。再生ポイントを最終再生箇所に修正します。");
            // Walks forward along the chain to the first step not yet started. Example: asking for
            // TD03Popup1 after it and TD03WaitTriggerBagTap have both run lands on TD03Popup2. If
            // every step through TD03WaitTutorialFinish has run, the loop stops at that last step
            // and shows it again.
            while(true)
            {
                if(TutorialDic[CurrentTutorialNumber].NextTutorialNumber == null)
                {
                    break;
                }

                CurrentTutorialNumber = (TutorialSeek)TutorialDic[CurrentTutorialNumber].NextTutorialNumber;

                if(TutorialDic[CurrentTutorialNumber].IsExecStarted == false)
                {
                    break;
                }

                //  強制スキップを吐き続けているのは、重複実行された場合のチュートリアルの挙動を確認するため
                Debug.Log("▪強制スキップ中：CurrentTutorialNumber.GetHashCode() : " + CurrentTutorialNumber.GetHashCode());
            }
        }

        //  現在のステップを参照する
        var currentTutrialDto = TutorialDic[CurrentTutorialNumber];
        // Marked before anything is built, so requesting this step again later triggers the skip
        // above.
        currentTutrialDto.IsExecStarted = true;

        //  チュートリアルを再生する
        if (currentTutrialDto.Message != null)
            TutorialPopupBuildHelper.CreateTutorialOKPopup(currentTutrialDto.DialogPosition, currentTutrialDto.DialogHeight, currentTutrialDto.Message, 20, currentTutrialDto.OkButtonCallback);

        if (currentTutrialDto.FingerAnimeDto != null)
            //  矢印アニメーションを作成する
            TutorialArrowBuildHelper.Create(currentTutrialDto.FingerAnimeDto);

        if (currentTutrialDto.EffectPic != null)
            //  エフェクトアニメーションを作成する
            TutorialEffectBuildHelper.Create(currentTutrialDto);

        if (currentTutrialDto.MaskDtoList != null)
            //  マスクオーダーの作成を行う
            TutorialMaskBuildHelper.Create(currentTutrialDto.MaskDtoList);

        //  代理のボタンに対して、Actionを登録する
        if (currentTutrialDto.ProxyButtonPosition != null)
        {
            // The stored action is used once and then cleared, so each proxy-button step needs a
            // new one. Without it, no proxy button is built.
            if (ProxyOnClickAction != null)
            {
                currentTutrialDto.OnClickAction = ProxyOnClickAction;
                ProxyOnClickAction = null;
                TutorialProxyButtonBuildHelper.Create(currentTutrialDto);
            }
            else
            {
                Debug.Log("Tutorial StorySeekTutorialHelper Error : 代理ボタンのActionが指定されていません");
            }
        }
    }

    /// <summary>
    /// Links the records from start to first popup, bag-tap wait, second popup and finish through
    /// NextTutorialNumber.
    /// </summary>
    private static IDictionary<TutorialSeek, TutorialDto> CreateStorySnsTutorialDic()
    {
        var dic = new Dictionary<TutorialSeek, TutorialDto>();

		dic.Add(TutorialSeek.TD03WaitTutorialStart, CreateTD03WaitTutorialStart());
		dic.Add(TutorialSeek.TD03Popup1, CreateTD03Popup1());
		dic.Add(TutorialSeek.TD03WaitTriggerBagTap, CreateTD00WaitTriggerBagTap());
		dic.Add(TutorialSeek.TD03Popup2, CreateTD03Popup2());
		dic.Add(TutorialSeek.TD03WaitTutorialFinish, CreateTD00WaitTutorialFinish());
        
        return dic;
    }


	/// <summary>
	/// The wait steps carry only their numbers, so showing them builds nothing. They only hold the
	/// position until the next SetTutorialNumber call.
	/// </summary>
	private static TutorialDto CreateTD03WaitTutorialStart()
	{
		var tDto = new TutorialDto();

		tDto.TutorialNumber = TutorialSeek.TD03WaitTutorialStart;
		tDto.NextTutorialNumber = TutorialSeek.TD03Popup1;

		return tDto;
	}
	private static TutorialDto CreateTD03Popup1()
	{
		var tDto = new TutorialDto();

		tDto.TutorialNumber = TutorialSeek.TD03Popup1;
		tDto.Message = TutorialMessage.TD03Popup1;
		tDto.NextTutorialNumber = TutorialSeek.TD03WaitTriggerBagTap;

		return tDto;
	}
	private static TutorialDto CreateTD00WaitTriggerBagTap()
	{
		var tDto = new TutorialDto();

		tDto.TutorialNumber = TutorialSeek.TD03WaitTriggerBagTap;
		tDto.NextTutorialNumber = TutorialSeek.TD03Popup2;

		return tDto;
	}
	private static TutorialDto CreateTD03Popup2()
	{
		var tDto = new TutorialDto();

		tDto.TutorialNumber = TutorialSeek.TD03Popup2;
		tDto.Message = TutorialMessage.TD03Popup2;
		tDto.NextTutorialNumber = TutorialSeek.TD03WaitTutorialFinish;

		return tDto;
	}
	private static TutorialDto CreateTD00WaitTutorialFinish()
	{
		var tDto = new TutorialDto();

		tDto.TutorialNumber = TutorialSeek.TD03WaitTutorialFinish;
		// Null marks the end of the chain and stops the skip loop here.
		tDto.NextTutorialNumber = null;

		return tDto;
	}
	
}

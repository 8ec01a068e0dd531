/*
 * Runs the SNS tutorial as a chain of steps chosen by the user's registration step. Create builds
 * a dictionary of TutorialDto steps, each naming its successor, and sets the current step to the
 * chain's start. SetTutorialNumber closes the current step through its StepEndAction. It then
 * starts GoNextStepTutorial as a coroutine, which shows the new step's masks, popup, arrow, effect
 * and proxy button. OK-button callbacks inside the steps call SetTutorialNumber to advance. Steps
 * without such a callback move on only when SetTutorialNumber is called for them.
 */
using LANNEZO.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class StorySnsTutorialHelper
{
	public enum TutorialSns
	{
		TD00WaitTutorialStart,
		TD00Popup1_1,
		TD00Popup3,
		TD00Arrow2,
		TD00WaitTriggerFeeling,
		TD00SaveImage,
		TD00WaitAnimationEvidenceGet,
		TD00Popup4,
		TD00Arrow3,
		TD00WaitTutorialFinish,
		TD11WaitTutorialStart,
		TD11Popup1,
		TD11Arrow1,
		TD11WaitAnimationEvidenceGet,
		TD11WaitTutorialFinish,
	}
	
	/// <summary>
	/// Null until Create runs, and still null after Create when RegStep is neither TUTORIAL_TD00
	/// nor TUTORIAL_TD11. Every other method indexes it, so all of them throw in that state.
	/// </summary>
	private static IDictionary<TutorialSns, TutorialDto> TutorialDic;
	
	/// <summary>
	/// Key of the step being shown; both SetTutorialNumber and the coroutine's skip loop move it.
	/// </summary>
	public static TutorialSns CurrentTutorialNumber;
	
	static StorySnsTutorialHelper()
	{
	}
	
	///ブート完了時に一回だけ呼び出す
	public static void Create()
	{
		// Clearing first means a RegStep with no tutorial does not keep steps from an earlier
		// call.
		TutorialDic = null;
		switch(SessionManager.UserStatus.RegStep)
		{
			case UStatusRegStep.TUTORIAL_TD00:
				TutorialDic = CreateTutorialDicTD00();
				// Both chains begin at their WaitTutorialStart entry, which has no visuals and no
				// StepEndAction. The first SetTutorialNumber call moves off it.
				CurrentTutorialNumber = (TutorialSns)TutorialDic[TutorialSns.TD00WaitTutorialStart].TutorialNumber;
				break;
			case UStatusRegStep.TUTORIAL_TD11:
				TutorialDic = CreateTutorialDicTD11();
				CurrentTutorialNumber = (TutorialSns)TutorialDic[TutorialSns.TD11WaitTutorialStart].TutorialNumber;
				break;
		}
	}
	
	public static void SetTutorialNumber(TutorialSns newNumber)
	{
		// This must run before the number changes, because it belongs to the step being left. For
		// example, leaving TD00Arrow2 removes its arrow, mask and proxy button.
		if (TutorialDic[CurrentTutorialNumber].StepEndAction != null)
		{
			TutorialDic[CurrentTutorialNumber].StepEndAction();
		}
		CurrentTutorialNumber = newNumber;
		Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber + "  " + CurrentTutorialNumber.GetHashCode());
		
		// StartCoroutine runs GoNextStepTutorial at once up to its first yield. Any masks for the
		// new step therefore exist before this returns, and the rest appears after WaitSec.
		VFSceneManager.SceneController.StartCoroutine(GoNextStepTutorial());
	}
	
	///アクションを設定する
	public static void SetOnClickAction(TutorialSns tutorialNumber, Action onClickAction)
	{
		// Throws KeyNotFoundException if the step is not in the chain loaded by Create, such as a
		// TD11 key while TD00 is active.
		TutorialDic[tutorialNumber].OnClickAction = onClickAction;
	}
	
	///アクションを設定する
	public static void SetExecuteAction(TutorialSns tutorialNumber, Action executeAction)
	{
		TutorialDic[tutorialNumber].ExecuteAction = executeAction;
	}
	
	private static IEnumerator GoNextStepTutorial()
	{
		// Handles a step being requested twice by following NextTutorialNumber to the first step
		// not yet started. Example: with TD00Popup3 and TD00Arrow2 already started, asking for
		// TD00Popup3 moves to Arrow2, logs, then stops at TD00WaitTriggerFeeling. If every later
		// step has started, the loop ends at the final step and that step runs again.
		if (TutorialDic[CurrentTutorialNumber].IsExecStarted == true)
		{
			Debug.Log("TutorialHelper Warning：すでに実行済みのチュートリアル番号が再度指定されました。再生ポイントを最終再生箇所に修正します。");
			while(TutorialDic[CurrentTutorialNumber].NextTutorialNumber != null)
			{
				CurrentTutorialNumber = (TutorialSns)TutorialDic[CurrentTutorialNumber].NextTutorialNumber;
				
				if (TutorialDic[CurrentTutorialNumber].IsExecStarted == false)
				{
					break;
				}
				Debug.Log("▪強制スキップ中：CurrentTutorialNumber.GetHashCode() : " + CurrentTutorialNumber.GetHashCode());
			}
		}
		
		var dto = TutorialDic[CurrentTutorialNumber];
		// The step is marked before the wait, so a repeat request that arrives during WaitSec is
		// caught by the check above.
		dto.IsExecStarted = true;
		
		//マスク生成
		if (dto.MaskDtoList != null)
		{
			// Masks appear immediately; the popup, arrow, effect and proxy button appear only
			// after WaitSec seconds.
			TutorialMaskBuildHelper.Create(dto.MaskDtoList);
		}
		
		//待ち
		yield return new WaitForSeconds(dto.WaitSec);
		
		//メッセージやOKボタン生成
		if (dto.Message != null)
		{
			// The popup's OK button gets the step's OkButtonCallback, which in this file's popup
			// steps advances the chain.
			TutorialPopupBuildHelper.CreateTutorialOKPopup(
				dto.DialogPosition,
				dto.DialogHeight,
				dto.Message,
				20,
				dto.OkButtonCallback);
		}
		//矢印生成
		if (dto.FingerAnimeDto != null)
		{
			TutorialArrowBuildHelper.Create(dto.FingerAnimeDto);
		}
		//エフェクト生成
		if (dto.EffectPic != null)
		{
			TutorialEffectBuildHelper.Create(dto);
		}
		
		//プロキシボタン生成
		if (dto.ProxyButtonPosition != null)
		{
			TutorialProxyButtonBuildHelper.Create(dto);
		}
	}
	
	///TD00チュートリアル構成物を事前に作成
	private static IDictionary<TutorialSns, TutorialDto> CreateTutorialDicTD00()
	{
		// Each key is added once, since Dictionary.Add throws on a duplicate. The step objects are
		// built here, so the full-screen mask sizes use the display size at Create time.
		var dic = new Dictionary<TutorialSns, TutorialDto>();
		dic.Add(TutorialSns.TD00WaitTutorialStart, CreateTD00WaitTutorialStart());
		dic.Add(TutorialSns.TD00Popup1_1, CreateTD00Popup1_1());
		dic.Add(TutorialSns.TD00Popup3, CreateTD00Popup3());
		dic.Add(TutorialSns.TD00Arrow2, CreateTD00Arrow2());
		dic.Add(TutorialSns.TD00WaitTriggerFeeling, CreateTD00WaitTriggerFeeling());
		dic.Add(TutorialSns.TD00SaveImage, CreateTD00SaveImage());
		dic.Add(TutorialSns.TD00WaitAnimationEvidenceGet, CreateTD00WaitAnimationEvidenceGet());
		dic.Add(TutorialSns.TD00Popup4, CreateTD00Popup4());
		dic.Add(TutorialSns.TD00Arrow3, CreateTD00Arrow3());
		dic.Add(TutorialSns.TD00WaitTutorialFinish, CreateTD00WaitTutorialFinish());
		return dic;
	}
	
	///TD11チュートリアル構成物を事前に作成
	private static IDictionary<TutorialSns, TutorialDto> CreateTutorialDicTD11()
	{
		// A shorter chain: start, popup, arrow, wait for the evidence animation, finish.
		var dic = new Dictionary<TutorialSns, TutorialDto>();
		dic.Add(TutorialSns.TD11WaitTutorialStart, CreateTD11WaitTutorialStart());
		dic.Add(TutorialSns.TD11Popup1, CreateTD11Popup1());
		dic.Add(TutorialSns.TD11Arrow1, CreateTD11Arrow1());
		dic.Add(TutorialSns.TD11WaitAnimationEvidenceGet, CreateTD11WaitAnimationEvidenceGet());
		dic.Add(TutorialSns.TD11WaitTutorialFinish, CreateTD11WaitTutorialFinish());
		return dic;
	}
	
	private static TutorialDto CreateTD00WaitTutorialStart()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD00WaitTutorialStart;
		dto.NextTutorialNumber = TutorialSns.TD00Popup1_1;
		return dto;
	}
	
	private static TutorialDto CreateTD00Popup1_1()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD00Popup1_1;
		dto.NextTutorialNumber = TutorialSns.TD00Popup3;
		dto.Message = TutorialMessage.TD00Popup1_1;
		// A one-second delay before the first popup appears; no other step here sets WaitSec.
		dto.WaitSec = 1f;
		
		//マスク
		var maskDtoList = new List<TutorialMaskDto>();
		var maskDto = new TutorialMaskDto();
		maskDto.MaskPosition = new VFPosition(0f, 0f, 0f);
		// The cast to int truncates any fractional display size; this mask covers the whole
		// display.
		maskDto.MaskWidth = (int)ScreenUtil.DisplayWidth;
		maskDto.MaskHeight = (int)ScreenUtil.DisplayHeight;
		maskDtoList.Add(maskDto);
		dto.MaskDtoList = maskDtoList;
		
		dto.OkButtonCallback = delegate() 
		{
			// The delegate captures dto, so NextTutorialNumber is read when the button is pressed,
			// not when the step is built.
			SetTutorialNumber((TutorialSns)dto.NextTutorialNumber);
			//すべてのマスクを非表示にする。
			TutorialMaskBuildHelper.Destroy();
		};
		
		return dto;
	}
	
	private static TutorialDto CreateTD00Popup3()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD00Popup3;
		dto.NextTutorialNumber = TutorialSns.TD00Arrow2;
		dto.Message = TutorialMessage.TD00Popup3;
		
		dto.OkButtonCallback = delegate() 
		{
			SetTutorialNumber((TutorialSns)dto.NextTutorialNumber);
		};
		
		return dto;
	}
	
	private static TutorialDto CreateTD00Arrow2()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD00Arrow2;
		dto.NextTutorialNumber = TutorialSns.TD00WaitTriggerFeeling;
		
		//矢印
		var arrowDto = new FingerDto();
		arrowDto.Direction = FingerDirection.TopLeft;
		arrowDto.LocalPosition = new VFPosition(70, -78, 0);
		dto.FingerAnimeDto = arrowDto;
		
		//マスク
		var maskDtoList = new List<TutorialMaskDto>();
		var maskDto = new TutorialMaskDto();
		maskDto.MaskPosition = new VFPosition(0f, 0f, 0f);
		maskDto.MaskWidth = (int)ScreenUtil.DisplayWidth;
		maskDto.MaskHeight = (int)ScreenUtil.DisplayHeight;
		maskDtoList.Add(maskDto);
		dto.MaskDtoList = maskDtoList;
		
		//プロキシ
		dto.ProxyButtonPosition = new VFPosition(0f, 0f, 0f);
		dto.ProxyButtonWidth = 300;
		dto.ProxyButtonHeight = 300;
		
		dto.StepEndAction = delegate() {
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
			TutorialProxyButtonBuildHelper.Destroy();
		};
		return dto;
	}
	
	private static TutorialDto CreateTD00WaitTriggerFeeling()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD00WaitTriggerFeeling;
		// This step has no visuals and no callback, so the chain stays here until
		// SetTutorialNumber is called for the next step.
		dto.NextTutorialNumber = TutorialSns.TD00SaveImage;
		return dto;
	}
	
	private static TutorialDto CreateTD00SaveImage()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD00SaveImage;
		dto.NextTutorialNumber = TutorialSns.TD00WaitAnimationEvidenceGet;
		
		//矢印
		var arrowDto = new FingerDto();
		arrowDto.Direction = FingerDirection.BottomRight;
		arrowDto.LocalPosition = new VFPosition(126, -272, 0);
		dto.FingerAnimeDto = arrowDto;
		
		//マスク
		var maskDtoList = new List<TutorialMaskDto>();
		var titleMaskDto = new TutorialMaskDto();
		titleMaskDto.MaskPosition = new VFPosition(0f, 362f, 0f);
		// The width of 480 matches BaseWidth in the site configuration. Two separate bands are
		// masked, at y 362 and y -380.
		titleMaskDto.MaskWidth = 480;
		titleMaskDto.MaskHeight = 130;
		maskDtoList.Add(titleMaskDto);
		var arrowMaskDto = new TutorialMaskDto();
		arrowMaskDto.MaskPosition = new VFPosition(0f, -380f, 0f);
		arrowMaskDto.MaskWidth = 480;
		arrowMaskDto.MaskHeight = 94;
		maskDtoList.Add(arrowMaskDto);
		dto.MaskDtoList = maskDtoList;
		
		// Only the arrow is removed on leaving. These masks stay until TD00Popup4's OK callback
		// destroys all masks.
		dto.StepEndAction = delegate() {TutorialArrowBuildHelper.Destroy();};
		return dto;
	}
	
	private static TutorialDto CreateTD00WaitAnimationEvidenceGet()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD00WaitAnimationEvidenceGet;
		dto.NextTutorialNumber = TutorialSns.TD00Popup4;
		return dto;
	}
	
	private static TutorialDto CreateTD00Popup4()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD00Popup4;
		dto.NextTutorialNumber = TutorialSns.TD00Arrow3;
		dto.Message = TutorialMessage.TD00Popup4;
		// The dialog is placed at y -200 with height 200; the other popup steps leave position and
		// height unset.
		dto.DialogPosition = new VFPosition(0, -200, 0);
		dto.DialogHeight = 200;
		dto.OkButtonCallback = delegate() 
		{
			SetTutorialNumber((TutorialSns)dto.NextTutorialNumber);
			//すべてのマスクを非表示にする。
			TutorialMaskBuildHelper.Destroy();
		};
		
		return dto;
	}
	
	private static TutorialDto CreateTD00Arrow3()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD00Arrow3;
		dto.NextTutorialNumber = TutorialSns.TD00WaitTutorialFinish;
		
		//矢印
		var arrowDto = new FingerDto();
		arrowDto.Direction = FingerDirection.TopLeft;
		arrowDto.LocalPosition = new VFPosition(-172, 289, 0);
		arrowDto.IsHideAttention = true;
		dto.FingerAnimeDto = arrowDto;
		
		//マスク
		var maskDtoList = new List<TutorialMaskDto>();
		var titleMaskDto = new TutorialMaskDto();
		titleMaskDto.MaskPosition = new VFPosition(0f, 392f, 0f);
		titleMaskDto.MaskWidth = 480;
		titleMaskDto.MaskHeight = 70;
		maskDtoList.Add(titleMaskDto);
		var arrowMaskDto = new TutorialMaskDto();
		arrowMaskDto.MaskPosition = new VFPosition(0f, -380f, 0f);
		arrowMaskDto.MaskWidth = 480;
		arrowMaskDto.MaskHeight = 94;
		maskDtoList.Add(arrowMaskDto);
		dto.MaskDtoList = maskDtoList;
		
		dto.StepEndAction = delegate() {
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
		};
		return dto;
	}
	
	private static TutorialDto CreateTD00WaitTutorialFinish()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD00WaitTutorialFinish;
		// A null next number ends the chain, and the skip loop in GoNextStepTutorial stops here.
		dto.NextTutorialNumber = null;
		
		//メニューボタンのマスク
		var maskDtoList = new List<TutorialMaskDto>();
		var titleMaskDto = new TutorialMaskDto();
		titleMaskDto.MaskPosition = new VFPosition(0f, 392f, 0f);
		titleMaskDto.MaskWidth = 480;
		titleMaskDto.MaskHeight = 70;
		maskDtoList.Add(titleMaskDto);
		dto.MaskDtoList = maskDtoList;
		// There is no StepEndAction, so this mask remains until TutorialMaskBuildHelper.Destroy is
		// called.
		return dto;
	}
	
	private static TutorialDto CreateTD11WaitTutorialStart()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD11WaitTutorialStart;
		dto.NextTutorialNumber = TutorialSns.TD11Popup1;
		return dto;
	}
	
	private static TutorialDto CreateTD11Popup1()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD11Popup1;
		dto.NextTutorialNumber = TutorialSns.TD11Arrow1;
		dto.Message = TutorialMessage.TD11Popup1;
		
		dto.OkButtonCallback = delegate() 
		{
			SetTutorialNumber((TutorialSns)dto.NextTutorialNumber);
		};
		
		return dto;
	}
	
	private static TutorialDto CreateTD11Arrow1()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD11Arrow1;
		dto.NextTutorialNumber = TutorialSns.TD11WaitAnimationEvidenceGet;
		
		//矢印
		var arrowDto = new FingerDto();
		arrowDto.Direction = FingerDirection.BottomRight;
		arrowDto.LocalPosition = new VFPosition(116, -239, 0);
		dto.FingerAnimeDto = arrowDto;
		
		//マスク
		var maskDtoList = new List<TutorialMaskDto>();
		var titleMaskDto = new TutorialMaskDto();
		titleMaskDto.MaskPosition = new VFPosition(0f, 94f, 0f);
		titleMaskDto.MaskWidth = 480;
		// One mask, 480 wide and 668 high; leaving the step removes it along with the arrow.
		titleMaskDto.MaskHeight = 668;
		maskDtoList.Add(titleMaskDto);
		dto.MaskDtoList = maskDtoList;
		
		dto.StepEndAction = delegate() {
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
		};
		return dto;
	}
	
	private static TutorialDto CreateTD11WaitAnimationEvidenceGet()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD11WaitAnimationEvidenceGet;
		dto.NextTutorialNumber = TutorialSns.TD11WaitTutorialFinish;
		return dto;
	}
	
	private static TutorialDto CreateTD11WaitTutorialFinish()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = TutorialSns.TD11WaitTutorialFinish;
		// The last TD11 step has no successor, no visuals and no StepEndAction.
		dto.NextTutorialNumber = null;
		return dto;
	}
}

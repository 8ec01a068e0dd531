/*
 * Drives a short, fixed sequence of tutorial steps on the story selection screen, choosing the
 * TD07 or TD13 sequence from the user's registration step. Create builds a dictionary of step
 * records keyed by the step enum and sets the current step to the start entry, without showing
 * anything. Each later SetTutorialNumber call runs the current step's StepEndAction, switches to
 * the requested step and hands it to GoNextStepTutorial. GoNextStepTutorial marks that step
 * started and builds the popup, finger animation, picture, effect, mask or proxy button its record
 * defines. Popup OK callbacks call SetTutorialNumber with the record's next step, so steps advance
 * one by one, and all of this state is static and shared by every caller.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StorySelectionTutorialHelper {

	public enum TutorialSelection {
		TD07WaitTutorialStart,
		TD07Popup1_1,
		TD07Popup1_2,
		TD07WaitTutorialFinish,
		TD13WaitTutorialStart,
		TD13Popup1,
		TD13WaitTutorialFinish,
	}

	/// <summary>
	/// Holds step records for the active sequence only, so looking up a step of the other sequence
	/// throws KeyNotFoundException. Every member but Create throws NullReferenceException if Create
	/// has never filled it.
	/// </summary>
	private static IDictionary<TutorialSelection,TutorialDto> TutorialDic;
	public  static TutorialSelection CurrentTutorialNumber;
	/// <summary>
	/// GoNextStepTutorial gives this action to the proxy-button step it reaches while the action is
	/// non-null, then clears it.
	/// </summary>
	private static System.Action ProxyOnClickAction;

	public static void Create() {
		// Any other registration step leaves TutorialDic and CurrentTutorialNumber as they were.
		switch (SessionManager.UserStatus.RegStep) {
			case UStatusRegStep.TUTORIAL_TD07:
				TutorialDic = CreateTutorialDicTD07();
				// Start steps carry no visuals, so nothing appears until the first
				// SetTutorialNumber call, and that call runs no end action because start records
				// have none.
				CurrentTutorialNumber = (TutorialSelection)TutorialDic[TutorialSelection.TD07WaitTutorialStart].TutorialNumber;
				break;
			case UStatusRegStep.TUTORIAL_TD13:
				TutorialDic = CreateTutorialDicTD13();
				CurrentTutorialNumber = (TutorialSelection)TutorialDic[TutorialSelection.TD13WaitTutorialStart].TutorialNumber;
				break;
		}
	}

	public static void SetTutorialNumber(TutorialSelection newNumber) {
		// The end action belongs to the step being left. For example, leaving TD07Popup1_2
		// destroys its popup, picture, effect and mask before TD07WaitTutorialFinish draws its own
		// mask.
		if (TutorialDic[CurrentTutorialNumber].StepEndAction != null) {
			//現在のチュートリアルの終了処理を実行
			TutorialDic[CurrentTutorialNumber].StepEndAction();
		}
		CurrentTutorialNumber = newNumber;
		// GetHashCode on this int-backed enum yields its numeric value, so the log shows, for
		// example, 2 for TD07Popup1_2.
		Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber+"  "+CurrentTutorialNumber.GetHashCode());
		GoNextStepTutorial();
	}

	// custom actions are set at the right time
	public static void SetOnClickAction(TutorialSelection tutorialNumber, System.Action onClickAction) {
		// GoNextStepTutorial overwrites this when the step has a proxy button position and a
		// pending ProxyOnClickAction.
		TutorialDic[tutorialNumber].OnClickAction = onClickAction;
	}

	// custom actions are set at the right time
	public static void SetExecuteAction(TutorialSelection tutorialNumber, System.Action executeAction) {
		TutorialDic[tutorialNumber].ExecuteAction = executeAction;
	}

	private static void GoNextStepTutorial() {
		// Revisiting a started step jumps forward along NextTutorialNumber to the first step not
		// yet started, or to the last step if every step has started. For example, after
		// TD07Popup1_1 and TD07Popup1_2 ran, requesting TD07Popup1_1 lands on
		// TD07WaitTutorialFinish, which is shown again even if it had already run.
		if (TutorialDic[CurrentTutorialNumber].IsExecStarted) {
			Debug.Log("TutorialHelper Warning：すでに実行済みのチュートリアル番号が再度指定されました。再生ポイントを最終再生箇所に修正します。");
			while (true) {
				if (TutorialDic[CurrentTutorialNumber].NextTutorialNumber == null) {
					break;
				}
				CurrentTutorialNumber = (TutorialSelection)TutorialDic[CurrentTutorialNumber].NextTutorialNumber;
				if (!TutorialDic[CurrentTutorialNumber].IsExecStarted) {
					break;
				}
				Debug.Log("▪強制スキップ中：CurrentTutorialNumber.GetHashCode() : " + CurrentTutorialNumber.GetHashCode());
			}
		}
		TutorialDto enabledTutorialDto = TutorialDic[CurrentTutorialNumber];
		// The flag is set before any visuals are built, so a later request for this step takes the
		// forward skip above.
		enabledTutorialDto.IsExecStarted = true;

		// create Message
		if (enabledTutorialDto.Message != null) {
			switch (SessionManager.UserStatus.RegStep) {
				case UStatusRegStep.TUTORIAL_TD07:
					// Within TD07 only Popup1_1 gets the OK popup whose button advances the
					// sequence; any other TD07 message would get a popup with no callback.
					if (CurrentTutorialNumber == TutorialSelection.TD07Popup1_1) {
						TutorialPopupBuildHelper.CreateTutorialOKPopup(enabledTutorialDto.DialogPosition, enabledTutorialDto.DialogHeight, enabledTutorialDto.Message, 20, enabledTutorialDto.OkButtonCallback);
					}
					else {
						TutorialPopupBuildHelper.CreateTutorialTD07Popup(enabledTutorialDto.DialogPosition, enabledTutorialDto.DialogHeight, enabledTutorialDto.Message, null);
					}
					break;
				case UStatusRegStep.TUTORIAL_TD13:
					TutorialPopupBuildHelper.CreateTutorialOKPopup(enabledTutorialDto.DialogPosition, enabledTutorialDto.DialogHeight, enabledTutorialDto.Message, 20, enabledTutorialDto.OkButtonCallback);
					break;
			}
		}

		// create fingerAnime
		if (enabledTutorialDto.FingerAnimeDto != null) {
			TutorialArrowBuildHelper.Create(enabledTutorialDto.FingerAnimeDto);
		}

		// create picture
		if (enabledTutorialDto.NormalPic != null) {
			TutorialPictureBuildHelper.Create(enabledTutorialDto);
		}

		// create effect 
		if (enabledTutorialDto.EffectPic != null) {
			TutorialEffectBuildHelper.Create(enabledTutorialDto);
		}

		// create mask
		if (enabledTutorialDto.MaskDtoList != null) {
			TutorialMaskBuildHelper.Create(enabledTutorialDto.MaskDtoList);
		}

		// proxy
		if (enabledTutorialDto.ProxyButtonPosition != null) {
			// Without a pending proxy action, no proxy button is built and the step's
			// OnClickAction is left untouched.
			if (ProxyOnClickAction != null) {
				enabledTutorialDto.OnClickAction = ProxyOnClickAction;
				ProxyOnClickAction = null;
				TutorialProxyButtonBuildHelper.Create(enabledTutorialDto);
			}
			else {
				Debug.Log("Tutorial Error : 代理ボタンのActionが指定されていません");
			}

		}
	}

	// status && action
	private static IDictionary<TutorialSelection,TutorialDto> CreateTutorialDicTD07() {
		// Insertion order does not matter, because steps are linked only through each record's
		// NextTutorialNumber.
		Dictionary<TutorialSelection,TutorialDto> tutorialDic = new Dictionary<TutorialSelection,TutorialDto>();

		tutorialDic.Add(TutorialSelection.TD07WaitTutorialStart, CreateTD07WaitTutorialStart());
		tutorialDic.Add(TutorialSelection.TD07Popup1_1,  CreateTD07Popup1_1());
		tutorialDic.Add(TutorialSelection.TD07Popup1_2,  CreateTD07Popup1_2());
		tutorialDic.Add(TutorialSelection.TD07WaitTutorialFinish, CreateTD07WaitTutorialFinish());

		return tutorialDic;
	}

	private static IDictionary<TutorialSelection,TutorialDto> CreateTutorialDicTD13() {
		Dictionary<TutorialSelection,TutorialDto> tutorialDic = new Dictionary<TutorialSelection,TutorialDto>();

		tutorialDic.Add(TutorialSelection.TD13WaitTutorialStart, CreateTD13WaitTutorialStart());
		tutorialDic.Add(TutorialSelection.TD13Popup1,  CreateTD13Popup1());
		tutorialDic.Add(TutorialSelection.TD13WaitTutorialFinish, CreateTD13WaitTutorialFinish());

		return tutorialDic;
	}



	// TutorialDto create
	private static TutorialDto CreateTD07WaitTutorialStart() {
		TutorialDto dto = new TutorialDto();
		// The number is stored boxed as System.Enum and unboxed back to TutorialSelection by
		// readers. It must equal the dictionary key, because Create reads it back as the current
		// step.
		dto.TutorialNumber = (System.Enum)TutorialSelection.TD07WaitTutorialStart;
		dto.NextTutorialNumber = (System.Enum)TutorialSelection.TD07Popup1_1;
		return dto;
	}
	private static TutorialDto CreateTD07Popup1_1() {
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = (System.Enum)TutorialSelection.TD07Popup1_1;
		dto.NextTutorialNumber = (System.Enum)TutorialSelection.TD07Popup1_2;
		dto.Message = TutorialMessage.TD07Popup1_1;
		// The lambda captures dto itself, so pressing OK advances to whatever NextTutorialNumber
		// holds at click time, here TD07Popup1_2.
		dto.OkButtonCallback = () => {
			SetTutorialNumber((TutorialSelection)dto.NextTutorialNumber);
		};
		return dto;
	}
	private static TutorialDto CreateTD07Popup1_2() {
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber   = (System.Enum)TutorialSelection.TD07Popup1_2;
		dto.NextTutorialNumber = (System.Enum)TutorialSelection.TD07WaitTutorialFinish;
		dto.NormalPic    = TutorialTexture.StorySelectionMiniPopup;
		dto.NormalPicPosition = new VFPosition(13,14);
		dto.NormalPicHasCollider = false;
		dto.EffectPic   = TutorialTexture.StorySelectionCheckHilite;
		dto.EffectPosition = new VFPosition(-167,28);
		List<TutorialMaskDto> maskDtoList = new List<TutorialMaskDto>();
		TutorialMaskDto maskDto = new TutorialMaskDto();
		maskDto.MaskPosition = new VFPosition(0, -385);
		maskDto.MaskWidth = 480;
		maskDto.MaskHeight = 96;
		maskDtoList.Add(maskDto);
		dto.MaskDtoList = maskDtoList;
		// Tearing down popup, picture, effect and mask together clears everything this step built,
		// and it happens when SetTutorialNumber leaves the step.
		dto.StepEndAction = () => {
			TutorialPopupBuildHelper.Destroy();
			TutorialPictureBuildHelper.Destroy();
			TutorialEffectBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
		};
		return dto;
	}
	private static TutorialDto CreateTD07WaitTutorialFinish() {
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber   = (System.Enum)TutorialSelection.TD07WaitTutorialFinish;
		// Null ends the chain, which also stops the forward walk in GoNextStepTutorial. This last
		// step keeps its mask, since it has no StepEndAction.
		dto.NextTutorialNumber = null;
		List<TutorialMaskDto> maskDtoList = new List<TutorialMaskDto>();
		TutorialMaskDto maskDto = new TutorialMaskDto();
		maskDto.MaskPosition = new VFPosition(0, 392);
		maskDto.MaskWidth = 480;
		maskDto.MaskHeight = 70;
		maskDtoList.Add(maskDto);
		dto.MaskDtoList = maskDtoList;
		return dto;
	}



	// TD13
	private static TutorialDto CreateTD13WaitTutorialStart() {
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = (System.Enum)TutorialSelection.TD13WaitTutorialStart;
		dto.NextTutorialNumber = (System.Enum)TutorialSelection.TD13Popup1;
		return dto;
	}
	private static TutorialDto CreateTD13Popup1() {
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = (System.Enum)TutorialSelection.TD13Popup1;
		dto.NextTutorialNumber = (System.Enum)TutorialSelection.TD13WaitTutorialFinish;
		dto.Message = TutorialMessage.TD13Popup1;
		dto.OkButtonCallback = () => {
			SetTutorialNumber((TutorialSelection)dto.NextTutorialNumber);
		};
		return dto;
	}
	private static TutorialDto CreateTD13WaitTutorialFinish() {
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber   = (System.Enum)TutorialSelection.TD13WaitTutorialFinish;
		// The final TD13 step builds nothing, so after OK the sequence rests here.
		dto.NextTutorialNumber = null;
		return dto;
	}
}

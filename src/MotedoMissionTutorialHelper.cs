/*
 * Runs a fixed eight-step tutorial for users whose registration step is TUTORIAL_TD12. Each step
 * is a TutorialDto held in a static table keyed by the step enum. Create must run first: it builds
 * the table and points CurrentTutorialNumber at the first step. SetTutorialNumber moves between
 * steps. It runs the outgoing step's StepEndAction, then starts a coroutine that builds the
 * incoming step's mask, waits, shows its popup, finger arrow, effect and proxy button, and finally
 * runs its ExecuteAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class MotedoMissionTutorialHelper {
	#region tutorial number
	/// <summary>
	/// Steps in the order they run, with implicit values 0 through 7. The first member,
	/// TD12WaitTutorialStart, is also what CurrentTutorialNumber holds by default before Create
	/// sets it.
	/// </summary>
	public enum TutorialMotedoMission {
		TD12WaitTutorialStart,
		TD12Popup1,
		TD12Arrow1,
		TD12WaitTriggerMoveScene,
		TD12Arrow2,
		TD12WaitTriggerAppealStart,
		TD12MotedoMissionClear,
		TD12WaitTutorialFinish,
	}
	#endregion
	
	/// <summary>
	/// Null until Create runs during the TD12 registration step. SetTutorialNumber,
	/// SetOnClickAction and GoNextStepTutorial all index this table, so Create has to come first.
	/// </summary>
	private static IDictionary<TutorialMotedoMission, TutorialDto> TutorialDic;

	/// <summary>
	/// SetTutorialNumber reads this to pick the outgoing step's cleanup, and GoNextStepTutorial
	/// reads it to pick the step to build.
	/// </summary>
	public static TutorialMotedoMission CurrentTutorialNumber;

	private static Action ProxyOnClickAction;

	public static void Create() {
		UStatusRegStep RegStep = SessionManager.UserStatus.RegStep;

		// For any other registration step nothing is built, and both fields keep whatever values
		// they already had.
		if(RegStep == UStatusRegStep.TUTORIAL_TD12) {
			TutorialDic = CreateTutorialDicTD12();
			// Reads back the start step's own TutorialNumber and casts it to the enum, which gives
			// TD12WaitTutorialStart.
			CurrentTutorialNumber = (TutorialMotedoMission)TutorialDic[TutorialMotedoMission.TD12WaitTutorialStart].TutorialNumber;

			return;
		}
	}
	
	/// <summary>
	/// The order matters here. The outgoing step's StepEndAction runs while CurrentTutorialNumber
	/// still names it, so an arrow step tears down its arrow, mask and proxy button before the next
	/// step builds its own.
	/// </summary>
	public static void SetTutorialNumber(TutorialMotedoMission newNumber) {
		if(TutorialDic[CurrentTutorialNumber].StepEndAction != null) {
			TutorialDic[CurrentTutorialNumber].StepEndAction();
		}

		CurrentTutorialNumber = newNumber;
		// GetHashCode on an enum gives its underlying int, so moving to TD12Arrow1 logs 2.
		Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber + "  " + CurrentTutorialNumber.GetHashCode());

		// A static class cannot be a MonoBehaviour, so the coroutine is hosted on the scene
		// controller. In Unity, the coroutine's code up to its first yield, including building the
		// mask, runs during this call.
		VFSceneManager.SceneController.StartCoroutine(GoNextStepTutorial());
	}
	
	/// <summary>
	/// Overwrites the click action on that step's descriptor. Once Create has run, all eight steps
	/// exist as keys.
	/// </summary>
	public static void SetOnClickAction(TutorialMotedoMission tutorialNumber, Action onClickAction) {
		TutorialDic[tutorialNumber].OnClickAction = onClickAction;
	}
	
	/// <summary>
	/// Builds only the parts the current step's descriptor sets. The mask appears before the
	/// WaitSec delay, everything else after it, and ExecuteAction runs last. For example,
	/// TD12Popup1 shows its full-screen mask immediately and its OK popup 0.5 seconds later.
	/// </summary>
	private static IEnumerator GoNextStepTutorial() {
		TutorialDto dto = TutorialDic[CurrentTutorialNumber];

		dto.IsExecStarted = true;
		
		if(dto.MaskDtoList != null) {
			TutorialMaskBuildHelper.Create(dto.MaskDtoList);
		}

		yield return new WaitForSeconds(dto.WaitSec);

		if(dto.Message != null) {
			// The popup's OK button invokes the step's OkButtonCallback. For TD12Popup1, that
			// callback advances to TD12Arrow1.
			TutorialPopupBuildHelper.CreateTutorialOKPopup(dto.DialogPosition, dto.DialogHeight, dto.Message, 20, dto.OkButtonCallback);
		}
		
		if(dto.FingerAnimeDto != null) {
			TutorialArrowBuildHelper.Create(dto.FingerAnimeDto);
		}
		
		if(dto.EffectPic != null) {
			TutorialEffectBuildHelper.Create(dto);
		}
		
		if(dto.ProxyButtonPosition != null) {
			TutorialProxyButtonBuildHelper.Create(dto);
		}

		if(dto.ExecuteAction != null) {
			dto.ExecuteAction();
		}
	}
	
	/// <summary>
	/// Every enum member gets exactly one entry, so lookups for any step succeed. Adding the same
	/// key twice would throw.
	/// </summary>
	private static IDictionary<TutorialMotedoMission, TutorialDto> CreateTutorialDicTD12() {
		IDictionary<TutorialMotedoMission, TutorialDto> tutorialDic = new Dictionary<TutorialMotedoMission, TutorialDto>();

		tutorialDic.Add(TutorialMotedoMission.TD12WaitTutorialStart, CreateTD12WaitTutorialStart());
		tutorialDic.Add(TutorialMotedoMission.TD12Popup1, CreateTD12Popup1());
		tutorialDic.Add(TutorialMotedoMission.TD12Arrow1, CreateTD12Arrow1());
		tutorialDic.Add(TutorialMotedoMission.TD12WaitTriggerMoveScene, CreateTD12WaitTriggerMoveScene());
		tutorialDic.Add(TutorialMotedoMission.TD12Arrow2, CreateTD12Arrow2());
		tutorialDic.Add(TutorialMotedoMission.TD12WaitTriggerAppealStart, CreateTD12WaitTriggerAppealStart());
		tutorialDic.Add(TutorialMotedoMission.TD12MotedoMissionClear, CreateTD12MotedoMissionClear());
		tutorialDic.Add(TutorialMotedoMission.TD12WaitTutorialFinish, CreateTD12WaitTutorialFinish());

		return tutorialDic;
	}
	
	/// <summary>
	/// Holds only its own number and its next number, so GoNextStepTutorial would show nothing for
	/// this step.
	/// </summary>
	private static TutorialDto CreateTD12WaitTutorialStart() {
		TutorialDto waitDialogToHomeSceneDto = new TutorialDto();
		
		waitDialogToHomeSceneDto.TutorialNumber = TutorialMotedoMission.TD12WaitTutorialStart;
		waitDialogToHomeSceneDto.NextTutorialNumber = TutorialMotedoMission.TD12Popup1;

		return waitDialogToHomeSceneDto;
	}
	
	private static TutorialDto CreateTD12Popup1() {
		TutorialDto td12Popup1Dto = new TutorialDto();

		td12Popup1Dto.TutorialNumber = TutorialMotedoMission.TD12Popup1;
		td12Popup1Dto.NextTutorialNumber = TutorialMotedoMission.TD12Arrow1;
		td12Popup1Dto.Message = TutorialMessage.TD12Popup1;

		List<TutorialMaskDto> maskList = new List<TutorialMaskDto>();
		
		TutorialMaskDto dto = new TutorialMaskDto();

		// The mask is centred and covers the whole display; the display size is truncated to int.
		dto.MaskPosition = new VFPosition(VFPositionType.Center);
		dto.MaskWidth = (int)ScreenUtil.DisplayWidth;
		dto.MaskHeight = (int)ScreenUtil.DisplayHeight;
		
		maskList.Add(dto);
		
		td12Popup1Dto.MaskDtoList = maskList;
		
		td12Popup1Dto.WaitSec = 0.5f;
		
		// TD12Popup1 has no StepEndAction, so its mask is removed here, after the switch to
		// TD12Arrow1 has been started.
		td12Popup1Dto.OkButtonCallback = delegate() {
			SetTutorialNumber((TutorialMotedoMission)td12Popup1Dto.NextTutorialNumber);

			TutorialMaskBuildHelper.Destroy();
		};
		
		return td12Popup1Dto;
	}
	
	private static TutorialDto CreateTD12Arrow1() {
		TutorialDto td12Arrow1 = new TutorialDto();
		
		td12Arrow1.TutorialNumber = TutorialMotedoMission.TD12Arrow1;
		td12Arrow1.NextTutorialNumber = TutorialMotedoMission.TD12WaitTriggerMoveScene;
		
		FingerDto anime = new FingerDto();
		
		anime.Direction = FingerDirection.TopLeft;
		
		anime.LocalPosition = new VFPosition(-70, -120, 0);
		
		anime.IsHideAttention = true;
		
		td12Arrow1.FingerAnimeDto = anime;
		
		List<TutorialMaskDto> maskList = new List<TutorialMaskDto>();
		
		TutorialMaskDto dto = new TutorialMaskDto();
		
		dto.MaskPosition = new VFPosition(VFPositionType.Center);
		dto.MaskWidth = (int)ScreenUtil.DisplayWidth;
		dto.MaskHeight = (int)ScreenUtil.DisplayHeight;
		
		maskList.Add(dto);
		
		td12Arrow1.MaskDtoList = maskList;
		
		td12Arrow1.ProxyButtonPosition = new VFPosition(-121, -79);
		
		td12Arrow1.ProxyButtonWidth = 148;
		td12Arrow1.ProxyButtonHeight = 164;
		
		// Runs when SetTutorialNumber leaves this step, removing the arrow, mask and proxy button
		// that were built on entry.
		td12Arrow1.StepEndAction = delegate() {
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
			TutorialProxyButtonBuildHelper.Destroy();
		};

		return td12Arrow1;
	}
	
	private static TutorialDto CreateTD12WaitTriggerMoveScene() {
		TutorialDto waitTriggerMoveScene = new TutorialDto();
		
		waitTriggerMoveScene.TutorialNumber = TutorialMotedoMission.TD12WaitTriggerMoveScene;
		// No next step is set, and nothing in the table advances out of this step. It is left only
		// through a SetTutorialNumber call made from outside.
		waitTriggerMoveScene.NextTutorialNumber = null;
		
		return waitTriggerMoveScene;
	}
	
	private static TutorialDto CreateTD12Arrow2() {
		TutorialDto td12Arrow2 = new TutorialDto();
		
		td12Arrow2.TutorialNumber = TutorialMotedoMission.TD12Arrow2;
		td12Arrow2.NextTutorialNumber = TutorialMotedoMission.TD12WaitTriggerAppealStart;
		
		FingerDto anime = new FingerDto();
		
		anime.Direction = FingerDirection.TopLeft;
		
		anime.LocalPosition = new VFPosition(150, -58, 0);
		
		td12Arrow2.FingerAnimeDto = anime;
		
		List<TutorialMaskDto> maskList = new List<TutorialMaskDto>();
		
		TutorialMaskDto dto = new TutorialMaskDto();
		
		dto.MaskPosition = new VFPosition(VFPositionType.Center);
		dto.MaskWidth = (int)ScreenUtil.DisplayWidth;
		dto.MaskHeight = (int)ScreenUtil.DisplayHeight;
		
		maskList.Add(dto);
		
		td12Arrow2.MaskDtoList = maskList;
		
		td12Arrow2.ProxyButtonPosition = new VFPosition(0, -17);
		
		td12Arrow2.ProxyButtonWidth = 348;
		td12Arrow2.ProxyButtonHeight = 74;
		
		// Same cleanup as TD12Arrow1 when leaving this step.
		td12Arrow2.StepEndAction = delegate() {
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
			TutorialProxyButtonBuildHelper.Destroy();
		};

		return td12Arrow2;
	}
	
	private static TutorialDto CreateTD12WaitTriggerAppealStart() {
		TutorialDto waitTriggerAppealStart = new TutorialDto();
		
		waitTriggerAppealStart.TutorialNumber = TutorialMotedoMission.TD12WaitTriggerAppealStart;
		// Like TD12WaitTriggerMoveScene, this step has no UI and no next step.
		waitTriggerAppealStart.NextTutorialNumber = null;
		
		return waitTriggerAppealStart;
	}

	private static TutorialDto CreateTD12MotedoMissionClear() {
		TutorialDto td12Popup1Dto = new TutorialDto();

		td12Popup1Dto.TutorialNumber = TutorialMotedoMission.TD12MotedoMissionClear;
		td12Popup1Dto.NextTutorialNumber = TutorialMotedoMission.TD12WaitTutorialFinish;

		List<TutorialMaskDto> maskList = new List<TutorialMaskDto>();
		
		TutorialMaskDto dto = new TutorialMaskDto();

		dto.MaskPosition = new VFPosition(VFPositionType.Center);
		dto.MaskWidth = (int)ScreenUtil.DisplayWidth;
		dto.MaskHeight = (int)ScreenUtil.DisplayHeight;
		
		maskList.Add(dto);
		
		td12Popup1Dto.MaskDtoList = maskList;
		
		td12Popup1Dto.WaitSec = 1f;
		
		// After a one-second wait under the full-screen mask, this action switches to
		// TD12WaitTutorialFinish and removes the mask. It then sets the appeal hurdle-clear flag
		// and opens the mission clear popup. This step has no StepEndAction, so the switch itself
		// tears nothing down.
		td12Popup1Dto.ExecuteAction = delegate() {
			SetTutorialNumber((TutorialMotedoMission)td12Popup1Dto.NextTutorialNumber);

			TutorialMaskBuildHelper.Destroy();

			SessionManager.AppealTime.HurdleClearFlag = true;
			MotedoMissionBuildHelper.CreateMotedoMissionClearPopup(false);
		};
		
		return td12Popup1Dto;
	}
	
	private static TutorialDto CreateTD12WaitTutorialFinish() {
		TutorialDto waitTutorialFinish = new TutorialDto();
		
		waitTutorialFinish.TutorialNumber = TutorialMotedoMission.TD12WaitTutorialFinish;
		// Final step: it has no UI and nothing here advances past it.
		waitTutorialFinish.NextTutorialNumber = null;
		
		return waitTutorialFinish;
	}
}

/*
 * Runs a fixed, step-by-step tutorial overlay, only when the user's registration step is
 * TUTORIAL_TA00. Create builds one TutorialDto per step, chained by NextTutorialNumber in enum
 * order, and sets the current step to the first without showing anything. Each SetTutorialNumber
 * call runs the outgoing step's StepEndAction, switches the current step and builds whatever the
 * new step's DTO holds: OK popup, finger arrow, effect, masks or proxy button. Popup steps advance
 * themselves from their OK button; the other steps wait for another SetTutorialNumber call. Create
 * must have built the dictionary before either public setter is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class MyPageTutorialHelper
{
	public enum TutorialMyPage
	{
		TA00WaitTutorialStart,
		TA00Popup1,
		TA00Arrow1,
		TA00Popup2_1,
		TA00Popup2_2,
		TA00Arrow2,
		TA00WaitReceiveButton,
		TA00Arrow3,
		TA00WaitTutorialFinish
	}

	/// <summary>
	/// Set only when Create finds the TUTORIAL_TA00 step; otherwise left as it was, null by
	/// default.
	/// </summary>
	public static UStatusRegStep? StartRegStep;

	private static IDictionary<MyPageTutorialHelper.TutorialMyPage, TutorialDto> TutorialDic;

	public static MyPageTutorialHelper.TutorialMyPage CurrentTutorialNumber;

	private static Action ProxyOnClickAction;

	public static void Create()
	{
		UStatusRegStep regStep = SessionManager.UserStatus.RegStep;
		// Any other registration step leaves all tutorial state untouched.
		if (regStep != UStatusRegStep.TUTORIAL_TA00)
		{
			return;
		}
		MyPageTutorialHelper.StartRegStep = new UStatusRegStep?(UStatusRegStep.TUTORIAL_TA00);
		MyPageTutorialHelper.TutorialDic = MyPageTutorialHelper.CreateTutorialDicTA00();
		// Reads the first step's number back from its DTO, giving TA00WaitTutorialStart;
		// GoNextStepTutorial is not called here, so this step builds no UI.
		MyPageTutorialHelper.CurrentTutorialNumber = (MyPageTutorialHelper.TutorialMyPage)MyPageTutorialHelper.TutorialDic[MyPageTutorialHelper.TutorialMyPage.TA00WaitTutorialStart].TutorialNumber;
	}

	public static void SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage newNumber)
	{
		// Teardown of the step being left runs before the switch, so its arrow and masks are gone
		// before the next step builds its own.
		if (MyPageTutorialHelper.TutorialDic[MyPageTutorialHelper.CurrentTutorialNumber].StepEndAction != null)
		{
			MyPageTutorialHelper.TutorialDic[MyPageTutorialHelper.CurrentTutorialNumber].StepEndAction();
		}
		MyPageTutorialHelper.CurrentTutorialNumber = newNumber;
		Debug.Log("▪ SetCurrentTutorialNumber : " + MyPageTutorialHelper.CurrentTutorialNumber + "  " + MyPageTutorialHelper.CurrentTutorialNumber.GetHashCode());
		MyPageTutorialHelper.GoNextStepTutorial();
	}

	public static void SetOnClickAction(MyPageTutorialHelper.TutorialMyPage tutorialNumber, Action onClickAction)
	{
		// Stores the callback on the step's DTO; all nine steps are keys, so any enum value is
		// found once Create has run.
		MyPageTutorialHelper.TutorialDic[tutorialNumber].OnClickAction = onClickAction;
	}

	private static void GoNextStepTutorial()
	{
		TutorialDto tutorialDto = MyPageTutorialHelper.TutorialDic[MyPageTutorialHelper.CurrentTutorialNumber];
		// Marks the step started before its UI is built; each part below is built only when its
		// DTO field is set.
		tutorialDto.IsExecStarted = true;
		if (tutorialDto.Message != null)
		{
			TutorialPopupBuildHelper.CreateTutorialOKPopup(tutorialDto.DialogPosition, tutorialDto.DialogHeight, tutorialDto.Message, 20, tutorialDto.OkButtonCallback, 0, null);
		}
		if (tutorialDto.FingerAnimeDto != null)
		{
			TutorialArrowBuildHelper.Create(tutorialDto.FingerAnimeDto);
		}
		if (tutorialDto.EffectPic != null)
		{
			TutorialEffectBuildHelper.Create(tutorialDto);
		}
		if (tutorialDto.MaskDtoList != null)
		{
			TutorialMaskBuildHelper.Create(tutorialDto.MaskDtoList);
		}
		if (tutorialDto.ProxyButtonPosition != null)
		{
			TutorialProxyButtonBuildHelper.Create(tutorialDto);
		}
	}

	/// <summary>
	/// Keys cover every TutorialMyPage value; each DTO's NextTutorialNumber names the following
	/// value, and the last one has none.
	/// </summary>
	private static IDictionary<MyPageTutorialHelper.TutorialMyPage, TutorialDto> CreateTutorialDicTA00()
	{
		return new Dictionary<MyPageTutorialHelper.TutorialMyPage, TutorialDto>
		{
			{
				MyPageTutorialHelper.TutorialMyPage.TA00WaitTutorialStart,
				MyPageTutorialHelper.CreateTA00WaitTutorialStart()
			},
			{
				MyPageTutorialHelper.TutorialMyPage.TA00Popup1,
				MyPageTutorialHelper.CreateTA00Popup1()
			},
			{
				MyPageTutorialHelper.TutorialMyPage.TA00Arrow1,
				MyPageTutorialHelper.CreateTA00Arrow1()
			},
			{
				MyPageTutorialHelper.TutorialMyPage.TA00Popup2_1,
				MyPageTutorialHelper.CreateTA00Popup2_1()
			},
			{
				MyPageTutorialHelper.TutorialMyPage.TA00Popup2_2,
				MyPageTutorialHelper.CreateTA00Popup2_2()
			},
			{
				MyPageTutorialHelper.TutorialMyPage.TA00Arrow2,
				MyPageTutorialHelper.CreateTA00Arrow2()
			},
			{
				MyPageTutorialHelper.TutorialMyPage.TA00WaitReceiveButton,
				MyPageTutorialHelper.CreateTA00WaitReceiveButton()
			},
			{
				MyPageTutorialHelper.TutorialMyPage.TA00Arrow3,
				MyPageTutorialHelper.CreateTA00Arrow3()
			},
			{
				MyPageTutorialHelper.TutorialMyPage.TA00WaitTutorialFinish,
				MyPageTutorialHelper.CreateTA00WaitTutorialFinish()
			}
		};
	}

	private static TutorialDto CreateTA00WaitTutorialStart()
	{
		return new TutorialDto
		{
			TutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00WaitTutorialStart,
			NextTutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00Popup1
		};
	}

	private static TutorialDto CreateTA00Popup1()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00Popup1;
		dto.NextTutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00Arrow1;
		dto.Message = TutorialMessage.TA00Popup1;
		// The callback closes over dto and advances to its NextTutorialNumber, so pressing OK
		// moves the tutorial on to TA00Arrow1.
		dto.OkButtonCallback = delegate
		{
			MyPageTutorialHelper.SetTutorialNumber((MyPageTutorialHelper.TutorialMyPage)dto.NextTutorialNumber);
		};
		return dto;
	}

	private static TutorialDto CreateTA00Arrow1()
	{
		return new TutorialDto
		{
			TutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00Arrow1,
			NextTutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00Popup2_1,
			FingerAnimeDto = new FingerDto
			{
				Direction = FingerDirection.TopLeft,
				LocalPosition = new VFPosition(-136f, -158f, 0f),
				IsHideAttention = true
			},
			MaskDtoList = new List<TutorialMaskDto>
			{
				new TutorialMaskDto
				{
					// The first two masks meet at y = -53: 186 - 478 / 2 and -98 + 90 / 2.
					MaskPosition = new VFPosition(0f, 186f, 0f),
					MaskWidth = (int)ScreenUtil.DisplayWidth,
					MaskHeight = 478
				},
				new TutorialMaskDto
				{
					MaskPosition = new VFPosition(49f, -98f, 0f),
					MaskWidth = 386,
					MaskHeight = 90
				},
				new TutorialMaskDto
				{
					MaskPosition = new VFPosition(0f, -285f, 0f),
					MaskWidth = (int)ScreenUtil.DisplayWidth,
					MaskHeight = 292
				}
			},
			StepEndAction = delegate
			{
				// Leaving this step removes both its arrow and its masks.
				TutorialArrowBuildHelper.Destroy();
				TutorialMaskBuildHelper.Destroy();
			}
		};
	}

	private static TutorialDto CreateTA00Popup2_1()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00Popup2_1;
		dto.NextTutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00Popup2_2;
		// Popup2_1 and Popup2_2 use the same dialog position and height, so both dialogs appear in
		// the same place.
		dto.DialogPosition = new VFPosition(14f, 55f, 0f);
		dto.DialogHeight = 186;
		dto.Message = TutorialMessage.TA00Popup2_1;
		dto.OkButtonCallback = delegate
		{
			MyPageTutorialHelper.SetTutorialNumber((MyPageTutorialHelper.TutorialMyPage)dto.NextTutorialNumber);
		};
		return dto;
	}

	private static TutorialDto CreateTA00Popup2_2()
	{
		TutorialDto dto = new TutorialDto();
		dto.TutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00Popup2_2;
		dto.NextTutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00Arrow2;
		dto.DialogPosition = new VFPosition(14f, 55f, 0f);
		dto.DialogHeight = 186;
		dto.Message = TutorialMessage.TA00Popup2_2;
		dto.OkButtonCallback = delegate
		{
			MyPageTutorialHelper.SetTutorialNumber((MyPageTutorialHelper.TutorialMyPage)dto.NextTutorialNumber);
		};
		return dto;
	}

	private static TutorialDto CreateTA00Arrow2()
	{
		return new TutorialDto
		{
			TutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00Arrow2,
			NextTutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00WaitReceiveButton,
			FingerAnimeDto = new FingerDto
			{
				Direction = FingerDirection.TopLeft,
				LocalPosition = new VFPosition(106f, -266f, 0f)
			},
			MaskDtoList = new List<TutorialMaskDto>
			{
				new TutorialMaskDto
				{
					// The top mask ends at y = -209 (108 - 634 / 2), where the side masks at -239
					// ± 30 begin; their x spans, -240 to -112 and 113 to 413, leave the band
					// between them without a mask.
					MaskPosition = new VFPosition(0f, 108f, 0f),
					MaskWidth = (int)ScreenUtil.DisplayWidth,
					MaskHeight = 634
				},
				new TutorialMaskDto
				{
					MaskPosition = new VFPosition(-176f, -239f, 0f),
					MaskWidth = 128,
					MaskHeight = 60
				},
				new TutorialMaskDto
				{
					MaskPosition = new VFPosition(263f, -239f, 0f),
					MaskWidth = 300,
					MaskHeight = 60
				},
				new TutorialMaskDto
				{
					MaskPosition = new VFPosition(0f, -340f, 0f),
					MaskWidth = (int)ScreenUtil.DisplayWidth,
					MaskHeight = 174
				}
			},
			StepEndAction = delegate
			{
				TutorialArrowBuildHelper.Destroy();
				TutorialMaskBuildHelper.Destroy();
			}
		};
	}

	private static TutorialDto CreateTA00WaitReceiveButton()
	{
		// No UI fields are set, so this step shows nothing and moves on only when
		// SetTutorialNumber is called.
		return new TutorialDto
		{
			TutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00WaitReceiveButton,
			NextTutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00Arrow3
		};
	}

	private static TutorialDto CreateTA00Arrow3()
	{
		return new TutorialDto
		{
			TutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00Arrow3,
			NextTutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00WaitTutorialFinish,
			FingerAnimeDto = new FingerDto
			{
				Direction = FingerDirection.Right,
				LocalPosition = new VFPosition(-102f, -324f, 0f)
			},
			StepEndAction = delegate
			{
				// This step has no masks, so only the arrow is removed.
				TutorialArrowBuildHelper.Destroy();
			}
		};
	}

	private static TutorialDto CreateTA00WaitTutorialFinish()
	{
		// Last step: NextTutorialNumber is null and there is no StepEndAction.
		return new TutorialDto
		{
			TutorialNumber = MyPageTutorialHelper.TutorialMyPage.TA00WaitTutorialFinish,
			NextTutorialNumber = null
		};
	}
}

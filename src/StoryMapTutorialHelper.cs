/*
 * Runs the story-map tutorials as a step machine kept in static state. Create picks one sequence
 * of steps from the user's registration step, or the free-play-end sequence, which overrides it,
 * and sets the current step to that sequence's start entry. Each sequence is a dictionary from
 * TutorialMap to a TutorialDto built by the factory methods below; a dto holds the on-screen
 * pieces of a step and callbacks that usually call SetTutorialNumber with its NextTutorialNumber.
 * SetTutorialNumber runs the leaving step's StepEndAction, switches the current number and starts
 * GoNextStepTutorial, which builds the new step's mask, popup, arrow, picture, effect and proxy
 * button after short waits. Create must run first, since each other public method indexes
 * TutorialDic, and any step number passed in must belong to the sequence Create chose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StoryMapTutorialHelper
{
    /// <summary>
    /// One numbering shared by all five sequences; each sequence opens with a WaitTutorialStart
    /// entry and closes with a WaitTutorialFinish entry. No callback in this class moves off a Wait
    /// entry, so leaving one is up to a caller of SetTutorialNumber.
    /// </summary>
    public enum TutorialMap
    {
        TD15WaitTutorialStart = 0,
        TD15Popup1Arrow1 = 1,
        TD15Arrow2 = 2,
        TD15WaitTriggerNext = 3,
        TD15WaitTutorialFinish = 4,
        TD16WaitTutorialStart = 5,
        TD16Popup1_1 = 6,
        TD16Popup1_2 = 7,
        TD16WaitTriggerNext = 8,
        TD16Popup2_1 = 9,
        TD16Popup2_2 = 10,
        TD16Popup2_3 = 11,
        TD16WaitTutorialFinish = 12,
        TA02WaitTutorialStart = 13,
        TA02Guide = 14,
        TA02WaitTutorialFinish = 15,
        TL00WaitTutorialStart = 16,
        TL00WaitWhatsLovePopup = 17,
        TL00Arrow1 = 18,
        TL00MiniPopup1 = 19,
        TL00WaitTutorialFinish = 20,
        TL01WaitTutorialStart = 21,
        TL01MiniPopup = 22,
        TL01WaitTutorialFinish = 23
    }

    /// <summary>
    /// Starts at the enum's zero value, TD15WaitTutorialStart, until Create assigns it.
    /// </summary>
    public static TutorialMap CurrentTutorialNumber = default(TutorialMap);
    /// <summary>
    /// Set true only by the OK button of TD16Popup2_3; nothing in this class sets it back to false,
    /// so it stays true across later Create calls.
    /// </summary>
    public static bool IsTutorialFinished = false;
    /// <summary>
    /// Null until Create matches a case; in each table, every entry's TutorialNumber equals its
    /// key.
    /// </summary>
    private static IDictionary<TutorialMap, TutorialDto> TutorialDic = default(IDictionary<TutorialMap, TutorialDto>);
    private static Action ProxyOnClickAction;

    /// <summary>
    /// A registration step with no case here, TL01 among them, combined with FreePlayEnd false
    /// leaves TutorialDic and CurrentTutorialNumber as they were. The current number is read back
    /// from the start entry's TutorialNumber and cast, which yields the key itself because each
    /// factory stores its own key.
    /// </summary>
    public static void Create()
    {
        switch (SessionManager.UserStatus.RegStep)
        {
            case UStatusRegStep.TUTORIAL_TD15:
                TutorialDic = CreateTutorialDicTD15();
                CurrentTutorialNumber = (TutorialMap)TutorialDic[TutorialMap.TD15WaitTutorialStart].TutorialNumber;
                break;
            case UStatusRegStep.TUTORIAL_TD16:
                TutorialDic = CreateTutorialDicTD16();
                CurrentTutorialNumber = (TutorialMap)TutorialDic[TutorialMap.TD16WaitTutorialStart].TutorialNumber;
                break;
            case UStatusRegStep.TUTORIAL_TA02:
                // The TA02 registration step is served by CreateTutorialDicTA01, whose entries are
                // the TA02 steps.
                TutorialDic = CreateTutorialDicTA01();
                CurrentTutorialNumber = (TutorialMap)TutorialDic[TutorialMap.TA02WaitTutorialStart].TutorialNumber;
                break;
            case UStatusRegStep.TUTORIAL_TL00:
                TutorialDic = CreateTutorialDicTL00();
                CurrentTutorialNumber = (TutorialMap)TutorialDic[TutorialMap.TL00WaitTutorialStart].TutorialNumber;
                break;
        }

        // Checked after the switch, so free-play end wins over any tutorial registration step and
        // replaces the table just built.
        if (SessionManager.StoryMap.FreePlayEnd)
        {
            TutorialDic = CreateTutorialDicTL01();
            CurrentTutorialNumber = (TutorialMap)TutorialDic[TutorialMap.TL01WaitTutorialStart].TutorialNumber;
        }
    }

    /// <summary>
    /// StepEndAction runs while CurrentTutorialNumber still points at the step being left, so that
    /// step's masks, arrows and buttons are torn down before the new step is built. The new number
    /// must be a key of TutorialDic, or the lookup in GoNextStepTutorial throws
    /// KeyNotFoundException. Passing the current number tears that step down and builds it again.
    /// </summary>
    public static void SetTutorialNumber(TutorialMap newNumber)
    {
        if (TutorialDic[CurrentTutorialNumber].StepEndAction != null)
            TutorialDic[CurrentTutorialNumber].StepEndAction();

        CurrentTutorialNumber = newNumber;

        Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber + "  " + CurrentTutorialNumber.GetHashCode());

        // A static class has no coroutine host, so the scene controller runs the step's timed
        // setup. Unity runs a coroutine up to its first yield inside StartCoroutine, so the new
        // step is fetched and marked IsExecStarted before this call returns.
        VFSceneManager.SceneController.StartCoroutine(GoNextStepTutorial());
    }

    /// <summary>
    /// Assigns rather than adds, so for TA02Guide, TL00MiniPopup1 and TL01MiniPopup it overwrites
    /// the advance set by their factories. TD15Arrow2 and TL00Arrow1 build a proxy button but leave
    /// OnClickAction unset, so this is where one can be attached.
    /// </summary>
    public static void SetOnClickAction(TutorialMap tutorialNumber, Action onClickAction)
    {
        TutorialDic[tutorialNumber].OnClickAction = onClickAction;
    }

    /// <summary>
    /// Assigns rather than adds. GoNextStepTutorial calls ExecuteAction once, 0.1 seconds into the
    /// step, right after the step's masks are built and before its WaitSec delay. No factory in
    /// this class sets one.
    /// </summary>
    public static void SetExecuteAction(TutorialMap tutorialNumber, Action executeAction)
    {
        TutorialDic[tutorialNumber].ExecuteAction = executeAction;
    }

    /// <summary>
    /// The dto is fetched once at the start. If SetTutorialNumber is called again during the waits,
    /// this run still finishes building the step it fetched.
    /// </summary>
    private static IEnumerator GoNextStepTutorial()
    {
        TutorialDto tutorialDto = TutorialDic[CurrentTutorialNumber];
        tutorialDto.IsExecStarted = true;

        // Masks and ExecuteAction come 0.1 seconds into the step, and the later pieces come 0.1 +
        // WaitSec seconds in: 0.6 seconds for TD15Arrow2, and 2.1 seconds for the popup of
        // TD16Popup1_1.
        yield return new WaitForSeconds(0.1f);   

        if (tutorialDto.MaskDtoList != null)
            TutorialMaskBuildHelper.Create(tutorialDto.MaskDtoList);

        if (tutorialDto.ExecuteAction != null)
        {
            tutorialDto.ExecuteAction();
        }

        yield return new WaitForSeconds(tutorialDto.WaitSec);

        // A popup is built only when the step has a Message. Its form depends on RegStep as read
        // now, after both waits. TL00, and any step with no case such as TA02, show no popup. TL01
        // passes 0 and no texture mask, while TD15 and TD16 pass the step's MessageTextureMask
        // with 100 and -25 respectively.
        if (tutorialDto.Message != null)
        {
            switch (SessionManager.UserStatus.RegStep)
            {
                case UStatusRegStep.TUTORIAL_TL00:
                    break;
                case UStatusRegStep.TUTORIAL_TL01:
                    TutorialPopupBuildHelper.CreateTutorialOKPopup(tutorialDto.DialogPosition, tutorialDto.DialogHeight, tutorialDto.Message, 20, tutorialDto.OkButtonCallback, 0, null);
                    break;
                default:
                    // This re-reads the same RegStep, so it only ever sees registration steps
                    // other than TL00 and TL01.
                    switch (SessionManager.UserStatus.RegStep)
                    {
                        case UStatusRegStep.TUTORIAL_TD15:
                            TutorialPopupBuildHelper.CreateTutorialOKPopup(tutorialDto.DialogPosition, tutorialDto.DialogHeight, tutorialDto.Message, 20, tutorialDto.OkButtonCallback, 100, tutorialDto.MessageTextureMask);
                            break;
                        case UStatusRegStep.TUTORIAL_TD16:
                            TutorialPopupBuildHelper.CreateTutorialOKPopup(tutorialDto.DialogPosition, tutorialDto.DialogHeight, tutorialDto.Message, 20, tutorialDto.OkButtonCallback, -25, tutorialDto.MessageTextureMask);
                            break;
                    }
                    break;
            }
        }

        // Arrow, picture, effect and proxy button follow the popup in this order, each only when
        // its field is set. The picture, effect and proxy helpers get the whole dto and read their
        // positions and sizes from it.
        if (tutorialDto.FingerAnimeDto != null)
            TutorialArrowBuildHelper.Create(tutorialDto.FingerAnimeDto);

        if (tutorialDto.NormalPic != null)
            TutorialPictureBuildHelper.Create(tutorialDto);

        if (tutorialDto.EffectPic != null)
            TutorialEffectBuildHelper.Create(tutorialDto);

        if (tutorialDto.ProxyButtonPosition != null)
            TutorialProxyButtonBuildHelper.Create(tutorialDto);
    }

    #region 튜토리얼 생성

    /// <summary>
    /// TD15 runs Start, then Popup1Arrow1, whose OK advances, then Arrow2, which has no advance of
    /// its own, then WaitTriggerNext, then Finish. Dictionary.Add throws on a repeated key, so each
    /// step appears once.
    /// </summary>
    private static IDictionary<TutorialMap, TutorialDto> CreateTutorialDicTD15()
    {
        Dictionary<TutorialMap, TutorialDto> dic = new Dictionary<TutorialMap, TutorialDto>();

        dic.Add(TutorialMap.TD15WaitTutorialStart, CreateTD15WaitTutorialStart());
        dic.Add(TutorialMap.TD15Popup1Arrow1, CreateTD15Popup1Arrow1());
        dic.Add(TutorialMap.TD15Arrow2, CreateTD15Arrow2());
        dic.Add(TutorialMap.TD15WaitTriggerNext, CreateTD15WaitTriggerNext());
        dic.Add(TutorialMap.TD15WaitTutorialFinish, CreateTD15WaitTutorialFinish());

        return dic;
    }

    /// <summary>
    /// TD16 runs Start, then two popups whose OKs advance, then WaitTriggerNext, then three more
    /// popups that chain by OK, then Finish.
    /// </summary>
    private static IDictionary<TutorialMap, TutorialDto> CreateTutorialDicTD16()
    {
        Dictionary<TutorialMap, TutorialDto> dic = new Dictionary<TutorialMap, TutorialDto>();

        dic.Add(TutorialMap.TD16WaitTutorialStart, CreateTD16WaitTutorialStart());
        dic.Add(TutorialMap.TD16Popup1_1, CreateTD16Popup1_1());
        dic.Add(TutorialMap.TD16Popup1_2, CreateTD16Popup1_2());
        dic.Add(TutorialMap.TD16WaitTriggerNext, CreateTD16WaitTriggerNext());
        dic.Add(TutorialMap.TD16Popup2_1, CreateTD16Popup2_1());
        dic.Add(TutorialMap.TD16Popup2_2, CreateTD16Popup2_2());
        dic.Add(TutorialMap.TD16Popup2_3, CreateTD16Popup2_3());
        dic.Add(TutorialMap.TD16WaitTutorialFinish, CreateTD16WaitTutorialFinish());

        return dic;
    }

    /// <summary>
    /// TA02 runs Start, then a full-screen guide that a click on the proxy button ends, then
    /// Finish.
    /// </summary>
    private static IDictionary<TutorialMap, TutorialDto> CreateTutorialDicTA01()
    {
        Dictionary<TutorialMap, TutorialDto> dic = new Dictionary<TutorialMap, TutorialDto>();

        dic.Add(TutorialMap.TA02WaitTutorialStart, CreateTA02WaitTutorialStart());
        dic.Add(TutorialMap.TA02Guide, CreateTA02Guide());
        dic.Add(TutorialMap.TA02WaitTutorialFinish, CreateTA02WaitTutorialFinish());

        return dic;
    }

    /// <summary>
    /// TL00 runs Start, then WaitWhatsLovePopup, then Arrow1, then MiniPopup1, whose click also
    /// moves RegStep to TL01, then Finish.
    /// </summary>
    private static IDictionary<TutorialMap, TutorialDto> CreateTutorialDicTL00()
    {
        Dictionary<TutorialMap, TutorialDto> dic = new Dictionary<TutorialMap, TutorialDto>();

        dic.Add(TutorialMap.TL00WaitTutorialStart, CreateTL00WaitTutorialStart());
        dic.Add(TutorialMap.TL00WaitWhatsLovePopup, CreateTL00WaitWhatsLovePopup());
        dic.Add(TutorialMap.TL00Arrow1, CreateTL00Arrow1());
        dic.Add(TutorialMap.TL00MiniPopup1, CreateTL00MiniPopup1());
        dic.Add(TutorialMap.TL00WaitTutorialFinish, CreateTL00WaitTutorialFinish());

        return dic;
    }

    /// <summary>
    /// The table used whenever FreePlayEnd is set: Start, then MiniPopup, then Finish.
    /// </summary>
    private static IDictionary<TutorialMap, TutorialDto> CreateTutorialDicTL01()
    {
        Dictionary<TutorialMap, TutorialDto> dic = new Dictionary<TutorialMap, TutorialDto>();

        dic.Add(TutorialMap.TL01WaitTutorialStart, CreateTL01WaitTutorialStart());
        dic.Add(TutorialMap.TL01MiniPopup, CreateTL01MiniPopup());
        dic.Add(TutorialMap.TL01WaitTutorialFinish, CreateTL01WaitTutorialFinish());

        return dic;
    }

    #endregion

    /// <summary>
    /// Start entries hold only their number and successor, so GoNextStepTutorial shows nothing for
    /// them.
    /// </summary>
    private static TutorialDto CreateTD15WaitTutorialStart()
    {
        return new TutorialDto()
        {
            TutorialNumber = TutorialMap.TD15WaitTutorialStart,
            NextTutorialNumber = TutorialMap.TD15Popup1Arrow1
        };
    }

    /// <summary>
    /// First visible TD15 step: a popup and a highlight effect with no mask. The OK button removes
    /// the effect itself because this step has no StepEndAction to do it.
    /// </summary>
    private static TutorialDto CreateTD15Popup1Arrow1()
    {
        TutorialDto returnValue = new TutorialDto();
        returnValue.TutorialNumber = TutorialMap.TD15Popup1Arrow1;
        returnValue.NextTutorialNumber = TutorialMap.TD15Arrow2;

        returnValue.Message = TutorialMessage.TD15Popup1;
        returnValue.MessageTextureMask = TutorialTexture.StoryMapDoubtEndReadButtonMask;

        returnValue.EffectPic = TutorialTexture.StoryMapLoveButtonHilire;
        returnValue.EffectPosition = new VFPosition(-108f, -291f, 0);

        // NextTutorialNumber is read when OK is pressed, not when the dto is built, so changing
        // that field later changes where OK leads.
        returnValue.OkButtonCallback = () =>
        {
            TutorialEffectBuildHelper.Destroy();
            SetTutorialNumber((TutorialMap)returnValue.NextTutorialNumber);
        };

        return returnValue;
    }

    /// <summary>
    /// A finger arrow and a 198 by 66 proxy button, placed at the same y (-291) as the previous
    /// step's effect, appear 0.6 seconds in over a full-screen mask. No OnClickAction is set here.
    /// </summary>
    private static TutorialDto CreateTD15Arrow2()
    {
        TutorialDto returnValue = new TutorialDto();
        returnValue.TutorialNumber = TutorialMap.TD15Arrow2;
        returnValue.NextTutorialNumber = TutorialMap.TD15WaitTriggerNext;
        returnValue.WaitSec = 0.5f;

        returnValue.FingerAnimeDto = new FingerDto()
        {
            Direction = FingerDirection.TopLeft,
            LocalPosition = new VFPosition(195f, -332f, 0),
            IsHideAttention = true
        };

        // One mask over the whole display; the ScreenUtil sizes are cast to int, which truncates,
        // so 1080.6 becomes 1080.
        List<TutorialMaskDto> maskList = new List<TutorialMaskDto>();
        maskList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(0, 0),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = (int)ScreenUtil.DisplayHeight
        });
        returnValue.MaskDtoList = maskList;

        returnValue.ProxyButtonPosition = new VFPosition(104f, -291f, 0f);
        returnValue.ProxyButtonWidth = 198;
        returnValue.ProxyButtonHeight = 66;

        // SetTutorialNumber calls this when leaving the step, so the arrow, mask and proxy button
        // built here do not stay under the next step.
        returnValue.StepEndAction += () =>
        {
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
            TutorialProxyButtonBuildHelper.Destroy();
        };

        return returnValue;
    }

    /// <summary>
    /// Idle step after the arrow; nothing in this class moves past it.
    /// </summary>
    private static TutorialDto CreateTD15WaitTriggerNext()
    {
        return new TutorialDto()
        {
            TutorialNumber = TutorialMap.TD15WaitTriggerNext,
            NextTutorialNumber = TutorialMap.TD15WaitTutorialFinish,
        };
    }

    /// <summary>
    /// A null successor ends the sequence; no callback leads past a finish entry.
    /// </summary>
    private static TutorialDto CreateTD15WaitTutorialFinish()
    {
        return new TutorialDto()
        {
            TutorialNumber = TutorialMap.TD15WaitTutorialFinish,
            NextTutorialNumber = null,
        };
    }

    private static TutorialDto CreateTD16WaitTutorialStart()
    {
        return new TutorialDto()
        {
            TutorialNumber = TutorialMap.TD16WaitTutorialStart,
            NextTutorialNumber = TutorialMap.TD16Popup1_1,
        };
    }

    /// <summary>
    /// The full-screen mask and a centred highlight go up 0.1 seconds in, and the popup comes two
    /// seconds later. With no StepEndAction set, the mask and effect stay on through TD16Popup1_2.
    /// </summary>
    private static TutorialDto CreateTD16Popup1_1()
    {
        TutorialDto returnValue = new TutorialDto();
        returnValue.TutorialNumber = TutorialMap.TD16Popup1_1;
        returnValue.NextTutorialNumber = TutorialMap.TD16Popup1_2;
        returnValue.Message = TutorialMessage.TD16Popup1_1;
        returnValue.WaitSec = 2f;

        List<TutorialMaskDto> maskList = new List<TutorialMaskDto>();
        maskList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(0, 0),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = (int)ScreenUtil.DisplayHeight
        });
        returnValue.MaskDtoList = maskList;
        returnValue.MessageTextureMask = TutorialTexture.EndExplainMask;

        returnValue.EffectPic = TutorialTexture.EndExplainHilite;
        returnValue.EffectPosition = new VFPosition(0, 0);

        returnValue.OkButtonCallback = () => { SetTutorialNumber((TutorialMap)returnValue.NextTutorialNumber); };

        return returnValue;
    }

    /// <summary>
    /// Builds no mask or effect of its own; its popup sits over those left by TD16Popup1_1.
    /// </summary>
    private static TutorialDto CreateTD16Popup1_2()
    {
        TutorialDto returnValue = new TutorialDto();
        returnValue.TutorialNumber = TutorialMap.TD16Popup1_2;
        returnValue.NextTutorialNumber = TutorialMap.TD16WaitTriggerNext;

        returnValue.MessageTextureMask = TutorialTexture.EndExplainMask;
        returnValue.Message = TutorialMessage.TD16Popup1_2;

        // The destroys run after SetTutorialNumber has started TD16WaitTriggerNext. That step
        // builds no mask or effect, and masks are only built after a 0.1 second wait, so only the
        // pieces from TD16Popup1_1 are removed.
        returnValue.OkButtonCallback = () =>
        {
            SetTutorialNumber((TutorialMap)returnValue.NextTutorialNumber);
            TutorialEffectBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
        };

        return returnValue;
    }

    private static TutorialDto CreateTD16WaitTriggerNext()
    {
        return new TutorialDto()
        {
            TutorialNumber = TutorialMap.TD16WaitTriggerNext,
            NextTutorialNumber = TutorialMap.TD16Popup2_1,
        };
    }

    /// <summary>
    /// Popup2_1 to Popup2_3 show messages only, with no mask or effect, and each OK follows
    /// NextTutorialNumber.
    /// </summary>
    private static TutorialDto CreateTD16Popup2_1()
    {
        TutorialDto returnValue = new TutorialDto();
        returnValue.TutorialNumber = TutorialMap.TD16Popup2_1;
        returnValue.NextTutorialNumber = TutorialMap.TD16Popup2_2;
        returnValue.Message = TutorialMessage.TD16Popup2_1;

        returnValue.OkButtonCallback = () => { SetTutorialNumber((TutorialMap)returnValue.NextTutorialNumber); };

        return returnValue;
    }

    private static TutorialDto CreateTD16Popup2_2()
    {
        TutorialDto returnValue = new TutorialDto();
        returnValue.TutorialNumber = TutorialMap.TD16Popup2_2;
        returnValue.NextTutorialNumber = TutorialMap.TD16Popup2_3;
        returnValue.Message = TutorialMessage.TD16Popup2_2;

        returnValue.OkButtonCallback = () => { SetTutorialNumber((TutorialMap)returnValue.NextTutorialNumber); };
        return returnValue;
    }

    private static TutorialDto CreateTD16Popup2_3()
    {
        TutorialDto returnValue = new TutorialDto();
        returnValue.TutorialNumber = TutorialMap.TD16Popup2_3;
        returnValue.NextTutorialNumber = TutorialMap.TD16WaitTutorialFinish;
        returnValue.Message = TutorialMessage.TD16Popup2_3;

        // The flag is set before SetTutorialNumber, so it is already true when the finish step
        // starts.
        returnValue.OkButtonCallback = () =>
        {
            IsTutorialFinished = true;
            SetTutorialNumber((TutorialMap)returnValue.NextTutorialNumber);
        };

        return returnValue;
    }

    private static TutorialDto CreateTD16WaitTutorialFinish()
    {
        return new TutorialDto()
        {
            TutorialNumber = TutorialMap.TD16WaitTutorialFinish,
            NextTutorialNumber = null,
        };
    }

    private static TutorialDto CreateTA02WaitTutorialStart()
    {
        TutorialDto returnValue = new TutorialDto();
        returnValue.TutorialNumber = TutorialMap.TA02WaitTutorialStart;
        returnValue.NextTutorialNumber = TutorialMap.TA02Guide;

        return returnValue;
    }

    /// <summary>
    /// A full-screen mask, a guide picture without a collider and a proxy button covering the whole
    /// display appear 0.2 seconds in.
    /// </summary>
    private static TutorialDto CreateTA02Guide()
    {
        TutorialDto returnValue = new TutorialDto();
        returnValue.TutorialNumber = TutorialMap.TA02Guide;
        returnValue.NextTutorialNumber = TutorialMap.TA02WaitTutorialFinish;
        returnValue.WaitSec = 0.1f;

        List<TutorialMaskDto> maskList = new List<TutorialMaskDto>();
        maskList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(0, 0),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = (int)ScreenUtil.DisplayHeight
        });
        returnValue.MaskDtoList = maskList;

        returnValue.NormalPic = TutorialTexture.StoryMapDoubtGuide;
        returnValue.NormalPicPosition = new VFPosition(0, 0);
        returnValue.NormalPicHasCollider = false;

        returnValue.ProxyButtonPosition = new VFPosition(0, 0);
        returnValue.ProxyButtonWidth = (int)ScreenUtil.DisplayWidth;
        returnValue.ProxyButtonHeight = (int)ScreenUtil.DisplayHeight;
        // Names the finish step directly; this is the same value as NextTutorialNumber.
        returnValue.OnClickAction = () => { SetTutorialNumber(TutorialMap.TA02WaitTutorialFinish); };

        // Removes all three pieces built here: the mask, the proxy button and the picture.
        returnValue.StepEndAction = () =>
        {
            TutorialMaskBuildHelper.Destroy();
            TutorialProxyButtonBuildHelper.Destroy();
            TutorialPictureBuildHelper.Destroy();
        };

        return returnValue;
    }

    private static TutorialDto CreateTA02WaitTutorialFinish()
    {
        return new TutorialDto()
        {
            TutorialNumber = TutorialMap.TA02WaitTutorialFinish,
            NextTutorialNumber = null,
        };
    }

    private static TutorialDto CreateTL00WaitTutorialStart()
    {
        return new TutorialDto()
        {
            TutorialNumber = TutorialMap.TL00WaitTutorialStart,
            NextTutorialNumber = TutorialMap.TL00WaitWhatsLovePopup,
        };
    }

    /// <summary>
    /// Idle like the start entry; the arrow step follows only when a caller moves on.
    /// </summary>
    private static TutorialDto CreateTL00WaitWhatsLovePopup()
    {
        return new TutorialDto()
        {
            TutorialNumber = TutorialMap.TL00WaitWhatsLovePopup,
            NextTutorialNumber = TutorialMap.TL00Arrow1,
        };
    }

    /// <summary>
    /// A finger arrow, a full-screen mask and a 134 by 202 proxy button appear 0.2 seconds in. No
    /// OnClickAction is set, so the move to TL00MiniPopup1 comes from a caller.
    /// </summary>
    private static TutorialDto CreateTL00Arrow1()
    {
        TutorialDto returnValue = new TutorialDto();
        returnValue.TutorialNumber = TutorialMap.TL00Arrow1;
        returnValue.NextTutorialNumber = TutorialMap.TL00MiniPopup1;
        returnValue.WaitSec = 0.1f;

        returnValue.FingerAnimeDto = new FingerDto()
        {
            Direction = FingerDirection.TopLeft,
            LocalPosition = new VFPosition(-87f, -17f, 0)
        };

        List<TutorialMaskDto> maskList = new List<TutorialMaskDto>();
        maskList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(0, 0),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = (int)ScreenUtil.DisplayHeight
        });
        returnValue.MaskDtoList = maskList;

        returnValue.ProxyButtonPosition = new VFPosition(-145f, 99f, 0f);
        returnValue.ProxyButtonWidth = 134;
        returnValue.ProxyButtonHeight = 202;

        returnValue.StepEndAction = () =>
        {
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
            TutorialProxyButtonBuildHelper.Destroy();
        };

        return returnValue;
    }

    private static TutorialDto CreateTL00MiniPopup1()
    {
        TutorialDto returnValue = new TutorialDto();
        returnValue.TutorialNumber = TutorialMap.TL00MiniPopup1;
        returnValue.NextTutorialNumber = TutorialMap.TL00WaitTutorialFinish;
        returnValue.WaitSec = 0.1f;

        // Taking each position as a rectangle centre, the four black masks tile the screen
        // vertically. The top band covers y -209 to 425, the row covers -269 to -209, and the
        // bottom band covers -427 to -269. Within the row, the masks cover x -240 to -228 and -49
        // to 251, which leaves a gap from -228 to -49 around the effect at x -142.
        List<TutorialMaskDto> maskList = new List<TutorialMaskDto>();
        maskList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(0, 108f),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = 634,
            MaskTexture = TutorialTexture.MaskBlack
        });
        maskList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(-234f, -239f),
            MaskWidth = 12,
            MaskHeight = 60,
            MaskTexture = TutorialTexture.MaskBlack
        });
        maskList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(101f, -239f),
            MaskWidth = 300,
            MaskHeight = 60,
            MaskTexture = TutorialTexture.MaskBlack
        });
        maskList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(0, -348f),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = 158,
            MaskTexture = TutorialTexture.MaskBlack
        });
        returnValue.MaskDtoList = maskList;

        returnValue.NormalPic = TutorialTexture.StoryMapLoveMiniPopup1;
        returnValue.NormalPicPosition = new VFPosition(-88f, -131f, 0);
        returnValue.NormalPicHasCollider = false;

        returnValue.EffectPic = TutorialTexture.StoryMapLoveButtonHilire;
        returnValue.EffectPosition = new VFPosition(-142f, -239f, 0);

        returnValue.ProxyButtonPosition = new VFPosition(0, 0f);
        returnValue.ProxyButtonWidth = (int)ScreenUtil.DisplayWidth;
        returnValue.ProxyButtonHeight = (int)ScreenUtil.DisplayHeight;
        // RegStep becomes TUTORIAL_TL01 only after SetTutorialNumber has started
        // TL00WaitTutorialFinish, which has no Message, so its popup choice is unaffected. A later
        // Create with FreePlayEnd false matches no case for TL01.
        returnValue.OnClickAction = () =>
        {
            SetTutorialNumber(TutorialMap.TL00WaitTutorialFinish);

            SessionManager.UserStatus.RegStep = UStatusRegStep.TUTORIAL_TL01;
        };

        // Removes all four kinds of piece built here: the proxy button, the effect, the picture
        // and the masks.
        returnValue.StepEndAction = () =>
        {
            TutorialProxyButtonBuildHelper.Destroy();
            TutorialEffectBuildHelper.Destroy();
            TutorialPictureBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
        };

        return returnValue;
    }

    private static TutorialDto CreateTL00WaitTutorialFinish()
    {
        return new TutorialDto()
        {
            TutorialNumber = TutorialMap.TL00WaitTutorialFinish,
            NextTutorialNumber = null,
        };
    }

    private static TutorialDto CreateTL01WaitTutorialStart()
    {
        return new TutorialDto()
        {
            TutorialNumber = TutorialMap.TL01WaitTutorialStart,
            NextTutorialNumber = TutorialMap.TL01MiniPopup,
        };
    }

    /// <summary>
    /// Same layout as TL00MiniPopup1, with the gap in the row moved right. The row masks cover x
    /// -240.5 to -37.5 and 141 to 251, which leaves -37.5 to 141 open around the effect at x 48.
    /// The picture moves to x 91.
    /// </summary>
    private static TutorialDto CreateTL01MiniPopup()
    {
        TutorialDto returnValue = new TutorialDto();
        returnValue.TutorialNumber = TutorialMap.TL01MiniPopup;
        returnValue.NextTutorialNumber = TutorialMap.TL01WaitTutorialFinish;
        returnValue.WaitSec = 0.1f;

        List<TutorialMaskDto> maskList = new List<TutorialMaskDto>();
        maskList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(0, 108f),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = 634,
            MaskTexture = TutorialTexture.MaskBlack
        });
        maskList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(-139f, -239f),
            MaskWidth = 203,
            MaskHeight = 60,
            MaskTexture = TutorialTexture.MaskBlack
        });
        maskList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(196f, -239f),
            MaskWidth = 110,
            MaskHeight = 60,
            MaskTexture = TutorialTexture.MaskBlack
        });
        maskList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(0, -348f),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = 158,
            MaskTexture = TutorialTexture.MaskBlack
        });
        returnValue.MaskDtoList = maskList;

        returnValue.NormalPic = TutorialTexture.StoryMapLoveMiniPopup2;
        returnValue.NormalPicPosition = new VFPosition(91f, -131f, 0);
        returnValue.NormalPicHasCollider = false;

        returnValue.EffectPic = TutorialTexture.StoryMapLoveButtonHilire;
        returnValue.EffectPosition = new VFPosition(48f, -239f, 0);

        returnValue.ProxyButtonPosition = new VFPosition(0, 0f);
        returnValue.ProxyButtonWidth = (int)ScreenUtil.DisplayWidth;
        returnValue.ProxyButtonHeight = (int)ScreenUtil.DisplayHeight;
        // Only advances; RegStep is left unchanged.
        returnValue.OnClickAction = () =>
        {
            SetTutorialNumber(TutorialMap.TL01WaitTutorialFinish);
        };

        // Same four removals as TL00MiniPopup1, in a different order.
        returnValue.StepEndAction = () =>
        {
            TutorialMaskBuildHelper.Destroy();
            TutorialProxyButtonBuildHelper.Destroy();
            TutorialEffectBuildHelper.Destroy();
            TutorialPictureBuildHelper.Destroy();
        };

        return returnValue;
    }

    /// <summary>
    /// End of the free-play-end sequence; its successor is null.
    /// </summary>
    private static TutorialDto CreateTL01WaitTutorialFinish()
    {
        return new TutorialDto()
        {
            TutorialNumber = TutorialMap.TL01WaitTutorialFinish,
            NextTutorialNumber = null,
        };
    }
}

/*
 * Runs a fixed, step-by-step tutorial on a static dictionary of TutorialDto objects, one per step.
 * Create builds the dictionary and points CurrentTutorialNumber at InitTutorial, and
 * SetTutorialNumber moves between steps. Each move first runs the leaving step's StepEndAction,
 * then starts the GoNextStepTutorial coroutine, which shows the entered step's masks, waits its
 * delay, then builds its popup, finger, effect and proxy button and runs its ExecuteAction. Steps
 * advance through OK callbacks built here or through outside SetTutorialNumber calls, following
 * the NextTutorialNumber chain from InitTutorial to TutorialFinish. Create must run before any
 * other member, since the dictionary is null until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class EventAppealTimeTutorialHelper
{
    /// <summary>
    /// チュートリアル番号
    /// ※ここで指定した番号にしかリアクションできない
    /// </summary>
    public enum TutorialEventAppealTime
    {
        /// <summary>
        /// チュートリアル開始の準備フラグ
        /// </summary>
        InitTutorial,

        /// <summary>
        /// チュートリアル1_1 のポップアップ1～
        /// </summary>
        Popup1_1,


        /// <summary>
        /// Shows a finger, a full-screen mask and a proxy button, and has no OK popup; its
        /// StepEndAction removes all three when the next step is set.
        /// </summary>
        Arrow1,

        /// <summary>
        /// チュートリアルの1～2の間で操作が要求されないフェーズへ移った時に使用
        /// </summary>
        WaitNext1,

        /// <summary>
        /// Popup2_1 to Popup2_3 come one after another; Popup2_2 has no Message and uses its own
        /// item window instead of the shared OK popup.
        /// </summary>
        Popup2_1,
        Popup2_2,
        Popup2_3,

        /// <summary>
        /// Shows a finger and a partial-height mask; its StepEndAction removes both when WaitNext2
        /// or another step is set.
        /// </summary>
        Arrow2,

        /// <summary>
        /// チュートリアルの2～3の間で操作が要求されないフェーズへ移った時に使用
        /// </summary>
        WaitNext2,

        /// <summary>
        /// The last step with visible content; its OK callback moves to TutorialFinish.
        /// </summary>
        Popup3,

        /// <summary>
        /// チュートリアル終了時に使うフラグ
        /// </summary>
        TutorialFinish,

        /// <summary>
        /// These four members get no dictionary entry and serve only as NameAndDepth values of
        /// built objects, so the dictionary lookups in this class throw KeyNotFoundException for
        /// them.
        /// </summary>
        ItemExplanationWindow,
        ItemExplanationLabel,
        OkButton,
        ClockMask,
    }

    /// <summary>
    /// Built by Create. The DTOs are changed in place (IsExecStarted, added callbacks), so calling
    /// Create again replaces them and resets all progress.
    /// </summary>
    private static IDictionary<TutorialEventAppealTime, TutorialDto> TutorialDic;

    /// <summary>
    /// After SetTutorialNumber this can differ from the value passed, because GoNextStepTutorial
    /// moves it forward past steps that have already started.
    /// </summary>
    public static TutorialEventAppealTime CurrentTutorialNumber;

    /// <summary>
    /// TutorialHelper初期化処理
    /// </summary>
    public static void Create()
    {
        // Popup2_1 reads SessionManager.EventAppealTime.EventQuestionType while the dictionary is
        // built, so the session must hold that value before this call.
        TutorialDic = CreateTutorialDic();
        // Only sets the starting step; no coroutine runs, so nothing is shown until
        // SetTutorialNumber is first called.
        CurrentTutorialNumber = (TutorialEventAppealTime)TutorialDic[TutorialEventAppealTime.InitTutorial].TutorialNumber;
    }

    /// <summary>
    /// チュートリアル番号の設定
    /// </summary>
    /// <param name="newNumber"></param>
    public static void SetTutorialNumber(TutorialEventAppealTime newNumber)
    {
        // The leaving step's clean-up runs before the switch. For example, leaving Arrow1 destroys
        // its finger, mask and proxy button.
        if (TutorialDic[CurrentTutorialNumber].StepEndAction != null)
        {
            TutorialDic[CurrentTutorialNumber].StepEndAction();
        }

        CurrentTutorialNumber = newNumber;
        Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber.ToString() + "  " + CurrentTutorialNumber.GetHashCode());
        // Unity runs the coroutine at once up to its first yield, so the new step's IsExecStarted
        // flag and masks are set before this method returns; the rest follows after WaitSec.
        VFSceneManager.SceneController.StartCoroutine(GoNextStepTutorial());
    }

    /// <summary>
    /// ボタンのクリック時のアクションを追加で設定
    /// </summary>
    /// <param name="tutorialNumber"></param>
    /// <param name="onClickAction"></param>
    public static void SetOnClickAction(TutorialEventAppealTime tutorialNumber, Action onClickAction)
    {
        var dto = TutorialDic[tutorialNumber];
        // Handlers are added with +=, so each call appends one more, and the same delegate added
        // twice runs twice.
        dto.OnClickAction += onClickAction;
    }

    /// <summary>
    /// ボタンのクリック時のアクションを追加で設定
    /// </summary>
    /// <param name="tutorialNumber"></param>
    /// <param name="onClickAction"></param>
    public static void SetOkButtonCallback(TutorialEventAppealTime tutorialNumber, Action onClickAction)
    {
        TutorialDto dto = TutorialDic[tutorialNumber];
        // Delegates are immutable, and += stores a new combined instance. A popup already built
        // for this step keeps the delegate it was given, so only calls made before the step starts
        // reach its OK button.
        dto.OkButtonCallback += onClickAction;
    }

    /// <summary>
    /// 次のチュートリアルへ
    /// </summary>
    private static IEnumerator GoNextStepTutorial()
    {
        // For a step that has already started, this walks NextTutorialNumber to the first step not
        // yet started. With Popup2_1 and Popup2_2 started, a request for Popup2_1 steps to
        // Popup2_2 and stops at Popup2_3. If it reaches TutorialFinish (next null), the loop ends
        // there and that empty step runs again.
        if (TutorialDic[CurrentTutorialNumber].IsExecStarted)
        {
            Debug.Log("TutorialHelper Warning：すでに実行済みのチュートリアル番号が再度指定されました。再生ポイントを最終再生箇所に修正します。");
            while (TutorialDic[CurrentTutorialNumber].NextTutorialNumber != null)
            {
                CurrentTutorialNumber = (TutorialEventAppealTime)TutorialDic[CurrentTutorialNumber].NextTutorialNumber;
                if (!TutorialDic[CurrentTutorialNumber].IsExecStarted)
                {
                    break;
                }
                Debug.Log("▪強制スキップ中：CurrentTutorialNumber.GetHashCode() : " + CurrentTutorialNumber.GetHashCode());
            }
        }

        var tutorialDto = TutorialDic[CurrentTutorialNumber];
        // The flag is set before the delay, so a second request for this step during WaitSec
        // counts as a repeat and is skipped forward.
        tutorialDto.IsExecStarted = true;

        // Masks go up before the wait. Everything else appears only after WaitSec, for example 0.2
        // s for Popup1_1 and 0.5 s for Popup2_1.
        if (tutorialDto.MaskDtoList != null)
        {
            TutorialMaskBuildHelper.Create(tutorialDto.MaskDtoList);
        }

        yield return new WaitForSeconds(tutorialDto.WaitSec);

        //チュートリアルダイアログ生成
        if (tutorialDto.Message != null)
        {
            // A dialog is built only for steps with a Message, and it receives the step's
            // OkButtonCallback. Pressing OK is what advances Popup1_1, Popup2_1, Popup2_3 and
            // Popup3.
            TutorialPopupBuildHelper.CreateTutorialOKPopup(tutorialDto.DialogPosition, tutorialDto.DialogHeight, tutorialDto.Message, 20, tutorialDto.OkButtonCallback, 0, tutorialDto.MessageTextureMask);
        }

        //フィンガー生成
        if (tutorialDto.FingerAnimeDto != null)
        {
            TutorialArrowBuildHelper.Create(tutorialDto.FingerAnimeDto);
        }

        //エフェクトの生成
        if (tutorialDto.EffectPic != null)
        {
            TutorialEffectBuildHelper.Create(tutorialDto);
        }

        //プロキシボタンの生成
        if (tutorialDto.ProxyButtonPosition != null)
        {
            TutorialProxyButtonBuildHelper.Create(tutorialDto);
        }

        if (tutorialDto.ExecuteAction != null)
        {
            // Runs last, after the generic elements exist. Popup2_1 and Popup2_2 use it to build
            // their own clock mask and item window.
            tutorialDto.ExecuteAction();
        }
    }

    /// <summary>
    /// チュートリアルのブループリント生成
    /// </summary>
    private static IDictionary<TutorialEventAppealTime, TutorialDto> CreateTutorialDic()
    {
        var tutorialDic = new Dictionary<TutorialEventAppealTime, TutorialDto>();

        // Add throws on a duplicate key, so each of the eleven step members can appear only once.
        tutorialDic.Add(TutorialEventAppealTime.InitTutorial, CreateTD00WaitTutorialStart());
        tutorialDic.Add(TutorialEventAppealTime.Popup1_1, CreatePopup1_1());
        tutorialDic.Add(TutorialEventAppealTime.Arrow1, CreateArrow1());
        tutorialDic.Add(TutorialEventAppealTime.WaitNext1, CreateWaitNext1());
        tutorialDic.Add(TutorialEventAppealTime.Popup2_1, CreatePopup2_1());
        tutorialDic.Add(TutorialEventAppealTime.Popup2_2, CreatePopup2_2());
        tutorialDic.Add(TutorialEventAppealTime.Popup2_3, CreatePopup2_3());
        tutorialDic.Add(TutorialEventAppealTime.Arrow2, CreateArrow2());
        tutorialDic.Add(TutorialEventAppealTime.WaitNext2, CreateWaitNext2());
        tutorialDic.Add(TutorialEventAppealTime.Popup3, CreatePopup3());
        tutorialDic.Add(TutorialEventAppealTime.TutorialFinish, CreateTutorialFinish());

        return tutorialDic;
    }

    /// <summary>
    /// チュートリアル開始
    /// </summary>
    private static TutorialDto CreateTD00WaitTutorialStart()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialEventAppealTime.InitTutorial;
        // Shows nothing itself. Its NextTutorialNumber lets a repeated request skip ahead to
        // Popup1_1.
        dto.NextTutorialNumber = TutorialEventAppealTime.Popup1_1;
        return dto;
    }

    private static TutorialDto CreatePopup1_1()
    {
        TutorialDto dto = new TutorialDto();
        dto.TutorialNumber = TutorialEventAppealTime.Popup1_1;
        dto.NextTutorialNumber = TutorialEventAppealTime.Arrow1;
        dto.Message = TutorialMessage.EVAP_Popup1_1;
        dto.WaitSec = 0.2f;

        var masks = new List<TutorialMaskDto>();

        //マスクの設定
        var mask = new TutorialMaskDto();
        mask.MaskPosition = new VFPosition(0f, 0f, 0f);
        // The size comes from the display as it is when the dictionary is built, not when the step
        // runs.
        mask.MaskWidth = (int)ScreenUtil.DisplayWidth;
        mask.MaskHeight = (int)ScreenUtil.DisplayHeight;
        masks.Add(mask);
        dto.MaskDtoList = masks;

        // The lambda captures dto and reads NextTutorialNumber at the moment OK is pressed; it
        // advances to Arrow1, then removes the mask.
        dto.OkButtonCallback = (()=>
        {
            SetTutorialNumber((TutorialEventAppealTime)dto.NextTutorialNumber);
            TutorialMaskBuildHelper.Destroy();
        });

        return dto;
    }

    private static TutorialDto CreateArrow1()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialEventAppealTime.Arrow1;
        dto.NextTutorialNumber = TutorialEventAppealTime.Popup2_1;

        var fingerDto = new FingerDto();
        fingerDto.Direction = FingerDirection.TopLeft;
        fingerDto.LocalPosition = new VFPosition(150, -58, 0);
        dto.FingerAnimeDto = fingerDto;

        var masks = new List<TutorialMaskDto>();
        var mask = new TutorialMaskDto();
        mask.MaskPosition = new VFPosition(0, 0, 0);
        mask.MaskWidth = (int)ScreenUtil.DisplayWidth;
        mask.MaskHeight = (int)ScreenUtil.DisplayHeight;
        masks.Add(mask);
        dto.MaskDtoList = masks;

        // Arrow1 is the only step that sets ProxyButtonPosition, so it is the only one that gets a
        // proxy button.
        dto.ProxyButtonPosition = new VFPosition(0f, -35f, 0f);
        dto.ProxyButtonWidth = 348;
        dto.ProxyButtonHeight = 74;

        // With no OK popup, whichever SetTutorialNumber call comes next triggers this clean-up.
        dto.StepEndAction = (() =>
        {
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
            TutorialProxyButtonBuildHelper.Destroy();
        });
        return dto;
    }

    private static TutorialDto CreateWaitNext1()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialEventAppealTime.WaitNext1;
        // Leads to Popup2_1, the same step Arrow1 leads to, so either can come before Popup2_1.
        dto.NextTutorialNumber = TutorialEventAppealTime.Popup2_1;
        return dto;
    }

    private static TutorialDto CreatePopup2_1()
    {
        TutorialDto dto = new TutorialDto();
        dto.TutorialNumber = TutorialEventAppealTime.Popup2_1;
        dto.NextTutorialNumber = TutorialEventAppealTime.Popup2_2;
        dto.Message = TutorialMessage.EVAP_Popup2_1;
        dto.MessageTextureMask = new VFTexture("TransparencyBG.png", null, null);
        dto.WaitSec = 0.5f;

        var masks = new List<TutorialMaskDto>();

        //マスクの設定
        var mask = new TutorialMaskDto();
        mask.MaskPosition = new VFPosition(0f, 0f, 0f);
        mask.MaskWidth = (int)ScreenUtil.DisplayWidth;
        mask.MaskHeight = (int)ScreenUtil.DisplayHeight;
        masks.Add(mask);
        dto.MaskDtoList = masks;

        VFPosition maskPosition = null;
        VFPosition clockPosition = null;
        // The question type picks the clock mask and effect positions: 1 uses the first pair, and
        // every other value uses the second. The choice is fixed when Create builds the
        // dictionary.
        if (1 == SessionManager.EventAppealTime.EventQuestionType)
        {
            maskPosition = new VFPosition(-52.5f, -45f, 0);
            clockPosition = new VFPosition(175.6f, 296.5f, 0);
        }
        else
        {
            maskPosition = new VFPosition(-66f, -99, 0);
            clockPosition = new VFPosition(161f, 243f, 0);
        }
        dto.EffectPic = EventAppealTimeTexture.TutorialClockAttention;
        dto.EffectPosition = clockPosition;

        // Both lambdas below capture this flag: the clock mask panel's IsDestroy check returns it,
        // and the OK callback sets it. It is never reset, so it stays true for this DTO until
        // Create rebuilds the dictionary.
        bool maskDeleteFlag = false;
        dto.ExecuteAction += () =>
        {
            CreateClockMaskPanel(maskPosition, () => { return maskDeleteFlag; })
                .Create();
        };

        dto.OkButtonCallback = (() =>
        {
            // The flag is set before advancing, so the clock mask is already marked for removal
            // when Popup2_2 starts.
            maskDeleteFlag = true;
            SetTutorialNumber((TutorialEventAppealTime)dto.NextTutorialNumber);
            TutorialMaskBuildHelper.Destroy();
            TutorialEffectBuildHelper.Destroy();
        });

        return dto;
    }

    private static TutorialDto CreatePopup2_2()
    {
        TutorialDto dto = new TutorialDto();
        dto.TutorialNumber = TutorialEventAppealTime.Popup2_2;
        dto.NextTutorialNumber = TutorialEventAppealTime.Popup2_3;

        var masks = new List<TutorialMaskDto>();

        //マスクの設定
        var itemMask = new TutorialMaskDto();
        itemMask.MaskPosition = new VFPosition(0f, 57f, 0f);
        itemMask.MaskTexture = EventAppealTimeTexture.TutorialItemMask;
        masks.Add(itemMask);

        var allMask = new TutorialMaskDto();
        allMask.MaskPosition = new VFPosition(0f, 0f, 0f);
        allMask.MaskWidth = (int)ScreenUtil.DisplayWidth;
        allMask.MaskHeight = (int)ScreenUtil.DisplayHeight;
        masks.Add(allMask);

        dto.MaskDtoList = masks;

        // Popup2_2 has no Message, so no OK popup is built; the item window's own OK button
        // advances to Popup2_3.
        dto.ExecuteAction += () =>
        {
            CreateItemExplanationWindowBaseBuilder((TutorialEventAppealTime)dto.NextTutorialNumber)
                .Create();
        };

        // This step has no StepEndAction, and Popup2_3 builds no mask or effect. The Destroy calls
        // in Popup2_3's OK callback are therefore the next ones made for these.
        dto.EffectPic = EventAppealTimeTexture.TutorialItemAttention;
        dto.EffectPosition = new VFPosition(0f, -353f, 0f);
        return dto;
    }

    private static TutorialDto CreatePopup2_3()
    {
        TutorialDto dto = new TutorialDto();
        dto.TutorialNumber = TutorialEventAppealTime.Popup2_3;
        dto.NextTutorialNumber = TutorialEventAppealTime.Arrow2;
        dto.Message = TutorialMessage.EVAP_Popup2_3;
        dto.MessageTextureMask = new VFTexture("TransparencyBG.png", null, null);

        dto.OkButtonCallback = (()=>
        {
            SetTutorialNumber((TutorialEventAppealTime)dto.NextTutorialNumber);
            TutorialMaskBuildHelper.Destroy();
            TutorialEffectBuildHelper.Destroy();
        });

        return dto;
    }

    private static TutorialDto CreateArrow2()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialEventAppealTime.Arrow2;
        dto.NextTutorialNumber = TutorialEventAppealTime.WaitNext2;

        var fingerDto = new FingerDto();
        fingerDto.Direction = FingerDirection.BottomLeft;
        fingerDto.LocalPosition = new VFPosition(54, -295, 0);
        dto.FingerAnimeDto = fingerDto;

        var masks = new List<TutorialMaskDto>();
        var mask = new TutorialMaskDto();
        mask.MaskPosition = new VFPosition(0, 0, 0);
        mask.MaskWidth = (int)ScreenUtil.DisplayWidth;
        // The height is a fixed 635, not the display height that the other full-screen masks use.
        mask.MaskHeight = 635;
        masks.Add(mask);
        dto.MaskDtoList = masks;

        dto.StepEndAction = (() =>
        {
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
        });
        return dto;
    }

    private static TutorialDto CreateWaitNext2()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialEventAppealTime.WaitNext2;
        dto.NextTutorialNumber = TutorialEventAppealTime.Popup3;
        return dto;
    }

    private static TutorialDto CreatePopup3()
    {
        TutorialDto dto = new TutorialDto();
        dto.TutorialNumber = TutorialEventAppealTime.Popup3;
        dto.NextTutorialNumber = TutorialEventAppealTime.TutorialFinish;
        dto.Message = TutorialMessage.EVAP_Popup3;
        // The only step that places its dialog explicitly; the others pass the DTO's default
        // position and height.
        dto.DialogPosition = new VFPosition(0, -200, 0);
        dto.DialogHeight = 200;

        dto.OkButtonCallback = (()=>
        {
            SetTutorialNumber((TutorialEventAppealTime)dto.NextTutorialNumber);
            TutorialMaskBuildHelper.Destroy();
        });

        return dto;
    }

    /// <summary>
    /// チュートリアル終了
    /// </summary>
    private static TutorialDto CreateTutorialFinish()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialEventAppealTime.TutorialFinish;
        // A null next ends the chain that GoNextStepTutorial's skip loop follows.
        dto.NextTutorialNumber = null;
        return dto;
    }


    /// <summary>
    /// アイテム説明ウインドウのベースの生成
    /// </summary>
    /// <returns>生成したウインドウ</returns>
    private static VFPanelBuilder CreateItemExplanationWindowBaseBuilder(TutorialEventAppealTime nextTutorial)
    {
        // The OK button's callback sets this flag and the panel's IsDestroy returns it, so one
        // press advances the step and marks the window for removal.
        bool destroyFlag = false;
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.TutorialPopup;
        builder.Animation = new PopupAnimation();
        builder.Children.Add(
            CreateItemExplanationWindowBuilder(nextTutorial, ()=> destroyFlag = true)
        );
        builder.IsDestroy += () => destroyFlag;

        return builder;
    }

    /// <summary>
    /// アイテム説明ウインドウの生成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateItemExplanationWindowBuilder(TutorialEventAppealTime nextTutorial, Action okCallback)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = TutorialEventAppealTime.ItemExplanationWindow;
        builder.Texture = EventAppealTimeTexture.TutorialItemExplanation;
        builder.LocalPosition = new VFPosition(0, 20, 0);
        builder.Children.Add(
            CreateItemExplanationWindowOkButtonBuilder(nextTutorial, okCallback)
        );
        builder.Children.Add(
            CreateItemExplanationLabelBuilder()
        );
        return builder;
    }

    /// <summary>
    /// ウィンドウ右下okボタン
    /// </summary>
    /// <returns>ボタン</returns>
    private static IVFGameObjectBuilder CreateItemExplanationWindowOkButtonBuilder(TutorialEventAppealTime nextTutorial, Action okCallback)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = TutorialEventAppealTime.OkButton;
        builder.Texture = EventAppealTimeTexture.TutorialOkButton;
        builder.LocalPosition = new VFPosition(0f, -267.5f, 0f);
        builder.OnClick += () =>
        {
            // Advances before okCallback runs, so the next step's coroutine has started (up to its
            // first yield) before the window's destroy flag is set.
            SetTutorialNumber(nextTutorial);
            okCallback.Invoke();
        };
        return builder;
    }

    /// <summary>
    /// アイテム説明ウインドウのラベル
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateItemExplanationLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = TutorialEventAppealTime.ItemExplanationLabel;
        builder.LocalPosition = new VFPosition(0, 242, 0);
        // [b] is NGUI bold markup, so the Popup2_2 text is shown bold.
        builder.Message = new VFMessage("[b]" + TutorialMessage.EVAP_Popup2_2.Message);
        builder.Height = 380;
        builder.Width = 380;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 20;
        builder.SpacingY = 7;
        return builder;
    }

    /// <summary>
    /// 時計マーク用のマスクの生成
    /// </summary>
    /// <returns>生成したパネル</returns>
    private static IVFPanelBuilder CreateClockMaskPanel(VFPosition maskPosition, Func<bool> maskDeleteCallback)
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.TutorialMask;
        builder.Children.Add(CreateClockMaskBuilder(maskPosition));
        // The caller's Func<bool> decides when the panel goes away; for Popup2_1 it returns
        // maskDeleteFlag.
        builder.IsDestroy += maskDeleteCallback;

        return builder;
    }

    /// <summary>
    /// 時計マーク用のマスクの生成
    /// </summary>
    /// <returns>生成したgameobject</returns>
    private static IVFGameObjectBuilder CreateClockMaskBuilder(VFPosition maskPosition)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = TutorialEventAppealTime.ClockMask;
        builder.LocalPosition = maskPosition;
        // The mask is 200 larger than the display in each dimension, leaving room for the offsets
        // of up to 66 and 99 applied through maskPosition.
        builder.Width = (int)ScreenUtil.DisplayWidth + 200;
        builder.Height = (int)ScreenUtil.DisplayHeight + 200;
        builder.Texture = EventAppealTimeTexture.TutorialClockMask;
        // AddSetting gets the created GameObject. Sliced mode with these borders keeps the border
        // bands at texture size and stretches only the centre to the enlarged size.
        builder.AddSetting += (gameobject) =>
        {
            var ChangeTexture = gameobject.GetComponent<UITexture>();
            ChangeTexture.type = UIBasicSprite.Type.Sliced;
            ChangeTexture.border = new Vector4(8f, 6f, 185f, 266f);
        };

        return builder;
    }
}

/*
 * Runs the story-mode tutorial as a chain of steps held in TutorialDto objects, keyed by
 * TutorialStory. Create picks the TD01 or TD04 chain from the user's RegStep and sets the current
 * step to that chain's start marker. SetTutorialNumber runs the outgoing step's StepEndAction,
 * switches to the new step and starts the GoNextStepTutorial coroutine. That coroutine skips steps
 * already started, waits WaitSec, then builds the step's popup, pointer, effect, mask, proxy
 * button and picture in a fixed order. Popup OK callbacks advance to NextTutorialNumber, and a
 * null NextTutorialNumber ends the chain. TutorialDic, CurrentTutorialNumber and
 * ProxyOnClickAction are static state shared by all of these methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;


/// <summary>ストーリーモードで使用するチュートリアルHelperクラス。
/// ストーリーモードのチュートリアルのフローを管理
/// </summary>
public static class StoryTutorialHelper {

    /// <summary> チュートリアル番号を以下に集約 : DB管理にはしない </summary>
    public enum TutorialStory {

        /// <summary>チュートリアルTD01開始前</summary>
        TD01WaitTutorialStart = 0,
        /// <summary>チュートリアルTD01 おまけポップアップ</summary>
        TD01Popup1 = 1,
        /// <summary>チュートリアルTD01 おまけポップアップ</summary>
        TD01Arrow1 = 2,
        /// <summary>チュートリアルTD01を終了するチュートリアル番号</summary>
        TD01WaitTutorialFinish = 3,
        /// <summary>チュートリアルTD04開始前</summary>
        TD04WaitTutorialStart = 4,
        /// <summary>チュートリアルTD04 </summary>
        TD04Popup1_1 = 5,
        /// <summary>チュートリアルTD04 </summary>
        TD04Popup1_2 = 6,
        /// <summary>チュートリアルTD04 </summary>
        TD04Arrow1 = 7,
        /// <summary>チュートリアルTD04 </summary>
        TD04WaitTriggerArrow2 = 8,
        /// <summary>チュートリアルTD04 </summary>
        TD04Arrow2 = 9,
        /// <summary>チュートリアルTD04 </summary>
        TD04Popup2_1 = 10,
        /// <summary>チュートリアルTD04 </summary>
        TD04Popup2_2 = 11,
        /// <summary>チュートリアルTD04を終了するチュートリアル番号</summary>
        TD04WaitTutorialFinish = 12,
    }

    /// <summary>チュートリアルのDicionary</summary>
    private static IDictionary<TutorialStory, TutorialDto> TutorialDic;

    /// <summary>現在のチュートリアル番号(初回は0)が格納されています。</summary>
    public static TutorialStory CurrentTutorialNumber;

    /// <summary>一時的に退避するコールバック</summary>
    private static Action ProxyOnClickAction;

    /// <summary>
    /// クラス生成処理
    /// </summary>
    public static void Create() {

        // 開始済みのチュートリアルを検知し、再生ポイントを修正する
        switch (SessionManager.UserStatus.RegStep) {

            // Only the TD01 and TD04 registration steps build a dictionary. For any other RegStep
            // the switch does nothing, leaving TutorialDic and CurrentTutorialNumber as they were.
            // Create must run on a tutorial RegStep before the other methods index TutorialDic.
            case UStatusRegStep.TUTORIAL_TD01:
                // Start at the wait marker, TD01WaitTutorialStart (0). It has no UI, so nothing
                // appears until SetTutorialNumber is called.
                TutorialDic = CreateTutorialDicTD01();
                // チュートリアルの初期開始時点を指定
                CurrentTutorialNumber = (TutorialStory)TutorialDic[TutorialStory.TD01WaitTutorialStart].TutorialNumber;
                break;

            case UStatusRegStep.TUTORIAL_TD04:
                // Start at TD04WaitTutorialStart (4), which likewise shows nothing until
                // SetTutorialNumber moves on.
                TutorialDic = CreateTutorialDicTD04();
                // チュートリアルの初期開始時点を指定
                CurrentTutorialNumber = (TutorialStory)TutorialDic[TutorialStory.TD04WaitTutorialStart].TutorialNumber;
                break;
        }
    }

    /// <summary>
    /// チュートリアル番号セッター
    /// </summary>
    /// <param name="newNumber">新しいチュートリアル番号</param>
    public static void SetTutorialNumber(TutorialStory newNumber) {

        // ステップ終了処理があれば実行
        if (TutorialDic[CurrentTutorialNumber].StepEndAction != null) {
            // The outgoing step's cleanup runs before CurrentTutorialNumber changes, so it removes
            // that step's arrow or mask rather than the next step's.
            TutorialDic[CurrentTutorialNumber].StepEndAction();
        }

        // チュートリアル番号を新たに指定
        CurrentTutorialNumber = newNumber;
        // For this int-based enum the hash code is its number, so the log shows both the name and
        // the value, e.g. TD04Arrow2 and 9.
        Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber + "  " + CurrentTutorialNumber.GetHashCode());

        // チュートリアル番号に応じたUIを表示
        VFSceneManager.SceneController.StartCoroutine(GoNextStepTutorial());
    }

    /// <summary> チュートリアル用ボタンのOnClickActionをセットする </summary>
    /// <param name="tutorialNumber">番号</param>
    /// <param name="onClickAction">アクション</param>
    public static void SetOnClickAction(TutorialStory tutorialNumber, Action onClickAction) {
        // Indexes the active dictionary, so a number from the other chain, or a call before
        // Create, throws KeyNotFoundException.
        TutorialDic[tutorialNumber].OnClickAction = onClickAction;
    }

    /// <summary>チュートリアルを次のステップへ進めるコルーチン。</summary>
    static IEnumerator GoNextStepTutorial() {

        // チュートリアルの強制スキップに対する安全装置
        if (TutorialDic[CurrentTutorialNumber].IsExecStarted) {

            // The log fires when the requested step was already started, for example when an OK
            // callback runs twice. The loop then moves CurrentTutorialNumber forward to the first
            // step not yet started.
            Debug.Log("TutorialHelper Warning：すでに実行済みのチュートリアル番号が再度指定されました。再生ポイントを最終再生箇所に修正します。");

            // Example for TD04: if steps 5 and 6 are started and 5 is requested again, the loop
            // goes 5 to 6 to 7 and stops at 7 (TD04Arrow1) because it is not started yet.
            while (true) {

                // Reaching a step with no successor stops the loop there, so the final marker is
                // run again instead of stepping past the end.
                if (TutorialDic[CurrentTutorialNumber].NextTutorialNumber == null) break;

                // 次のチュートリアルステップ data (Dto) へ
                CurrentTutorialNumber = (TutorialStory)TutorialDic[CurrentTutorialNumber].NextTutorialNumber;

                if (!TutorialDic[CurrentTutorialNumber].IsExecStarted) break;

                Debug.Log("▪強制スキップ中：CurrentTutorialNumber.GetHashCode() : " + CurrentTutorialNumber.GetHashCode());
            }
        }

        // 以下、通常実行のロジック

        TutorialDto dto = TutorialDic[CurrentTutorialNumber];
        // Marking the step as started before the wait means a repeat request during the WaitSec
        // delay is already redirected by the skip loop.
        dto.IsExecStarted = true;
        // 待機
        yield return new UnityEngine.WaitForSeconds(dto.WaitSec);

        // Warning 作成順序は絶対に変えないこと （解決案：VFGameObjectBuilderのDepth修正？）
        {
            // ポップアップ作成
            if (dto.Message != null) {

                // Popups use font size 20. The OK callback set in each step's factory is what
                // advances the chain.
                TutorialPopupBuildHelper.CreateTutorialOKPopup(
                    dto.DialogPosition,
                    dto.DialogHeight,
                    dto.Message,
                    20,
                    dto.OkButtonCallback
                );
            }

            // 指差し作成
            if (dto.FingerAnimeDto != null) {
                // The pointer is created after the popup. The existing warning about build order
                // covers these creations, which depend on it for their depth.
                TutorialArrowBuildHelper.Create(dto.FingerAnimeDto);
            }

            // エフェクト作成
            if (dto.EffectPic != null) {
                TutorialEffectBuildHelper.Create(dto);
            }

            // マスク作成
            if (dto.MaskDtoList != null) {
                // The mask is created after the pointer and effect but before the proxy button and
                // picture, so those two are built after the mask.
                TutorialMaskBuildHelper.Create(dto.MaskDtoList);
            }

            // 代理ボタンのAction以外の情報が入っていれば代理ボタンを作成
            if (dto.ProxyButtonPosition != null) {

                // The stored action is used once and then cleared, so each proxy-button step needs
                // a fresh action stored before it runs. Without one, only a log entry is written
                // and no button is created.
                if (ProxyOnClickAction != null) {
                    // 退避しておいたActionを取り出してボタンにセットし終わる
                    dto.OnClickAction = ProxyOnClickAction;
                    ProxyOnClickAction = null;

                    // 代理ボタン作成
                    TutorialProxyButtonBuildHelper.Create(dto);
                } else {
                    Debug.Log("Tutorial Error : 代理ボタンのActionが指定されていません");
                }
            }

            // ピクチャー作成
            if (dto.NormalPicTapCallback != null) {
                // A picture is built only for steps that have a tap callback. None of the steps in
                // either chain set one.
                TutorialPictureBuildHelper.Create(dto);
            }
        }
    }

    /// <summary> チュートリアルの情報をハードコードして作る </summary>
    static IDictionary<TutorialStory, TutorialDto> CreateTutorialDicTD01() {

        // DBが肥大化しているので、今後もどんどん肥大化することを考慮に入れ、ハードコーディグでDictionaryを作る事に
        IDictionary<TutorialStory, TutorialDto> returnValue = new Dictionary<TutorialStory, TutorialDto>();

        // Insertion order mirrors the chain, but the order of play comes from each dto's
        // NextTutorialNumber, not from the dictionary.
        returnValue.Add(TutorialStory.TD01WaitTutorialStart, CreateTD01WaitTutorialStart());

        returnValue.Add(TutorialStory.TD01Popup1, CreateTD01Popup1());
        returnValue.Add(TutorialStory.TD01Arrow1, CreateTD01Arrow1());

        returnValue.Add(TutorialStory.TD01WaitTutorialFinish, CreateTD01WaitTutorialFinish());

        return returnValue;
    }

    /// <summary> チュートリアルの情報をハードコードして作る </summary>
    static IDictionary<TutorialStory, TutorialDto> CreateTutorialDicTD04() {

        // DBが肥大化しているので、今後もどんどん肥大化することを考慮に入れ、ハードコーディグでDictionaryを作る事に
        IDictionary<TutorialStory, TutorialDto> returnValue = new Dictionary<TutorialStory, TutorialDto>();

        // TD04 chain: 4 → 5 → 6 → 7 → 8 → 9 → 10 → 11 → 12, the last having no successor.
        returnValue.Add(TutorialStory.TD04WaitTutorialStart, CreateTD04WaitTutorialStart());

        returnValue.Add(TutorialStory.TD04Popup1_1, CreateTD04Popup1_1());
        returnValue.Add(TutorialStory.TD04Popup1_2, CreateTD04Popup1_2());
        returnValue.Add(TutorialStory.TD04Arrow1, CreateTD04Arrow1());

        returnValue.Add(TutorialStory.TD04WaitTriggerArrow2, CreateTD04WaitTriggerArrow2());
        returnValue.Add(TutorialStory.TD04Arrow2, CreateTD04Arrow2());
        returnValue.Add(TutorialStory.TD04Popup2_1, CreateTD04Popup2_1());
        returnValue.Add(TutorialStory.TD04Popup2_2, CreateTD04Popup2_2());

        returnValue.Add(TutorialStory.TD04WaitTutorialFinish, CreateTD04WaitTutorialFinish());

        return returnValue;
    }

    /// <summary>チュートリアルTD01開始前</summary>
    static TutorialDto CreateTD01WaitTutorialStart() {

        // A marker step with no message, pointer or mask, so running it builds nothing. It only
        // names the successor used by the skip loop.
        TutorialDto tutorialDto = new TutorialDto {
            TutorialNumber = TutorialStory.TD01WaitTutorialStart,
            NextTutorialNumber = TutorialStory.TD01Popup1
        };

        return tutorialDto;
    }

    /// <summary> チュートリアルTD01ポップアップ </summary>
    static TutorialDto CreateTD01Popup1() {

        TutorialDto dto = null;
        // dto is declared as null first so the OK lambda can refer to the dto it belongs to. The
        // lambda reads dto when pressed, after the assignment, and moves to its NextTutorialNumber
        // (TD01Arrow1).
        dto = new TutorialDto {
            TutorialNumber = TutorialStory.TD01Popup1,
            NextTutorialNumber = TutorialStory.TD01Arrow1,
            Message = TutorialMessage.TD01Popup1,
            OkButtonCallback = () => {
                SetTutorialNumber((TutorialStory)dto.NextTutorialNumber);
            }
        };

        return dto;
    }

    ///<summary> チュートリアルTD01 指差し </summary>
    static TutorialDto CreateTD01Arrow1() {

        // All of this runs while the dictionary is being built in Create, not when the step is
        // shown. That includes the footer state change below, which takes effect as soon as Create
        // handles TD01.
        var tutorialDto = new TutorialDto {
            TutorialNumber = TutorialStory.TD01Arrow1,
            NextTutorialNumber = TutorialStory.TD01WaitTutorialFinish,
            FingerAnimeDto = new FingerDto {
                Direction = FingerDirection.Bottom,
                LocalPosition = new VFPosition(-12f, -298f),
            }
        };

        // マスク
        {

            // バックボタンの重なりを確認して、適切なサイズのマスクを作成する
            var maskDtoList = new List<TutorialMaskDto>();
            // One 480 by 756 mask centred at y 50.
            var maskDto = new TutorialMaskDto {
                MaskPosition = new VFPosition(0f, 50f),
                MaskWidth = 480,
                MaskHeight = 756
            };
            maskDtoList.Add(maskDto);

            // 専用装置によりマスクを読み込む
            tutorialDto.MaskDtoList = maskDtoList;
            tutorialDto.MaskDtoList = maskDtoList;

            // 証拠ボックスを開く
            FooterBuildHelper.ChangeFooterButtonsState(FooterBuildHelper.EvidenceBoxDisplayState);
        }

        // 実際に汎用チュートリアルの処理として利用するものはここまでに作られるオブジェクトのみ
        // 以下はストーリー個別に存在するロジック。

        // ステップの一番最後のActionを指定する
        tutorialDto.StepEndAction = () => {
            // Runs when SetTutorialNumber leaves this step and removes both the pointer and the
            // mask built for it.
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
        };

        return tutorialDto;
    }

    /// <summary>チュートリアルTD01を完了するマーカーの役割を果たすチュートリアル番号</summary>
    static TutorialDto CreateTD01WaitTutorialFinish() {

        // End marker: a null NextTutorialNumber stops the skip loop and gives no further step.
        TutorialDto tutorialDto = new TutorialDto {
            TutorialNumber = TutorialStory.TD01WaitTutorialFinish,
            NextTutorialNumber = null,
        };

        return tutorialDto;
    }

    /// <summary>チュートリアルTD04開始前</summary>
    static TutorialDto CreateTD04WaitTutorialStart() {

        TutorialDto tutorialDto = new TutorialDto {
            TutorialNumber = TutorialStory.TD04WaitTutorialStart,
            NextTutorialNumber = TutorialStory.TD04Popup1_1
        };

        return tutorialDto;
    }

    /// <summary> チュートリアルTD04 </summary>
    static TutorialDto CreateTD04Popup1_1() {

        TutorialDto dto = null;
        dto = new TutorialDto {
            TutorialNumber = TutorialStory.TD04Popup1_1,
            NextTutorialNumber = TutorialStory.TD04Popup1_2,
            Message = TutorialMessage.TD04Popup1_1,
            OkButtonCallback = () => {
                SetTutorialNumber((TutorialStory)dto.NextTutorialNumber);
            }
        };

        return dto;
    }

    /// <summary> チュートリアルTD04 </summary>
    static TutorialDto CreateTD04Popup1_2() {

        TutorialDto dto = null;
        dto = new TutorialDto {
            TutorialNumber = TutorialStory.TD04Popup1_2,
            NextTutorialNumber = TutorialStory.TD04Arrow1,
            Message = TutorialMessage.TD04Popup1_2,
            OkButtonCallback = () => {
                SetTutorialNumber((TutorialStory)dto.NextTutorialNumber);
            }
        };

        return dto;
    }

    ///<summary> チュートリアルTD04 指差し </summary>
    static TutorialDto CreateTD04Arrow1() {

        // As in TD01, the footer is switched to the mobile menu state during Create, when this dto
        // is built, not when the step plays. The pointer here sits at x -106 rather than -12.
        var tutorialDto = new TutorialDto {
            TutorialNumber = TutorialStory.TD04Arrow1,
            NextTutorialNumber = TutorialStory.TD04WaitTriggerArrow2,
            FingerAnimeDto = new FingerDto {
                Direction = FingerDirection.Bottom,
                LocalPosition = new VFPosition(-106f, -298f),
            }
        };

        // マスク
        {
            // バックボタンの重なりを確認して、適切なサイズのマスクを作成する
            var maskDtoList = new List<TutorialMaskDto>();
            var maskDto = new TutorialMaskDto {
                MaskPosition = new VFPosition(0f, 50f),
                MaskWidth = 480,
                MaskHeight = 756
            };
            maskDtoList.Add(maskDto);

            // 専用装置によりマスクを読み込む
            tutorialDto.MaskDtoList = maskDtoList;
            tutorialDto.MaskDtoList = maskDtoList;

            // フッターのボタン状態を切り替える
            FooterBuildHelper.ChangeFooterButtonsState(FooterBuildHelper.MobileMenuDisplayState);
        }

        // 実際に汎用チュートリアルの処理として利用するものはここまでに作られるオブジェクトのみ
        // 以下はストーリー個別に存在するロジック。

        // ステップの一番最後のActionを指定する
        tutorialDto.StepEndAction = () => {
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
        };

        return tutorialDto;
    }

    /// <summary>チュートリアルTD04 時間が経過してから明示的に次のチュートリアルへ指定するために使う </summary>
    static TutorialDto CreateTD04WaitTriggerArrow2() {

        // Another marker with no UI. Some other code must call SetTutorialNumber(TD04Arrow2) to
        // continue, and leaving this step runs no cleanup.
        TutorialDto tutorialDto = new TutorialDto {
            TutorialNumber = TutorialStory.TD04WaitTriggerArrow2,
            NextTutorialNumber = TutorialStory.TD04Arrow2,
        };

        return tutorialDto;
    }

    ///<summary> チュートリアルTD04 指差し </summary>
    static TutorialDto CreateTD04Arrow2() {

        // Three masks: a 318 by 370 mask at (-81, -242), a 480 by 464 mask at (0, 153), and a
        // footer mask at (0, -372) as wide as the display (truncated to int) and 328 high.
        var tutorialDto = new TutorialDto {
            TutorialNumber = TutorialStory.TD04Arrow2,
            NextTutorialNumber = TutorialStory.TD04Popup2_1,
            FingerAnimeDto = new FingerDto {
                Direction = FingerDirection.TopLeft,
                LocalPosition = new VFPosition(181f, -207f),
                IsHideAttention = true
            }
        };

        // 微調整だけ行う
        var maskDtoList = new List<TutorialMaskDto>();
        {
            // バックボタン
            var maskDto = new TutorialMaskDto {
                MaskPosition = new VFPosition(-1 * 81, -242),
                MaskWidth = 318,
                MaskHeight = 370
            };
            maskDtoList.Add(maskDto);
        }
        {
            // リストとペット部分
            var maskDto = new TutorialMaskDto {
                MaskPosition = new VFPosition(0, 153),
                MaskWidth = 480,
                MaskHeight = 464
            };
            maskDtoList.Add(maskDto);
        }
        {
            // フッター部分
            var maskDto = new TutorialMaskDto {
                MaskPosition = new VFPosition(0, -372f),
                MaskWidth = (int)ScreenUtil.DisplayWidth,
                MaskHeight = 328,
            };
            maskDtoList.Add(maskDto);
        }

        // 専用装置によりマスクを読み込む
        tutorialDto.MaskDtoList = maskDtoList;

        // ステップの一番最後のActionを指定する
        tutorialDto.StepEndAction = () => {
            // Only the pointer is removed here. The masks stay on screen through TD04Popup2_1,
            // whose StepEndAction removes them.
            TutorialArrowBuildHelper.Destroy();
        };

        return tutorialDto;
    }

    static TutorialDto CreateTD04Popup2_1() {

        TutorialDto dto = null;
        // WaitSec 1.5 delays this popup by one and a half seconds after the step starts, while the
        // masks from TD04Arrow2 are still shown. Leaving this step removes those masks.
        dto = new TutorialDto {
            TutorialNumber = TutorialStory.TD04Popup2_1,
            NextTutorialNumber = TutorialStory.TD04Popup2_2,
            Message = TutorialMessage.TD04Popup2_1,
            WaitSec = 1.5f,
            OkButtonCallback = () => {
                SetTutorialNumber((TutorialStory)dto.NextTutorialNumber);
            },
            StepEndAction = () => {
                TutorialMaskBuildHelper.Destroy();
            }
        };

        return dto;
    }

    static TutorialDto CreateTD04Popup2_2() {

        TutorialDto dto = null;
        // The last popup: its OK callback moves to TD04WaitTutorialFinish, which ends the TD04
        // chain.
        dto = new TutorialDto {
            TutorialNumber = TutorialStory.TD04Popup2_2,
            NextTutorialNumber = TutorialStory.TD04WaitTutorialFinish,
            Message = TutorialMessage.TD04Popup2_2,
            OkButtonCallback = () => {
                SetTutorialNumber((TutorialStory)dto.NextTutorialNumber);
            }
        };

        return dto;
    }

    /// <summary>チュートリアルTD04を終了するチュートリアル番号</summary>
    static TutorialDto CreateTD04WaitTutorialFinish() {

        // End marker for TD04. Its null NextTutorialNumber ends the skip loop, and the step builds
        // nothing when it runs.
        TutorialDto tutorialDto = new TutorialDto {
            TutorialNumber = TutorialStory.TD04WaitTutorialFinish,
            NextTutorialNumber = null,
        };

        return tutorialDto;
    }
}

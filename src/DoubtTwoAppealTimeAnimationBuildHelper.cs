/*
 * Runs the appeal-time animation sequence using static controllers and flags that every builder
 * here shares. LoadAndStartInitialAnimation clears the session's Balloon, Character and Choice
 * slots. It builds the selection animation root offscreen, then the selection panels, then the
 * start animation panel. After 2.5 s it flags the top and result helpers for destruction. When the
 * start animation ends, the session values go into SelectionAnimationController and the choice
 * start plays. When the selection animation ends, ResultAnimationController plays Good or
 * Excellent, so LoadResultAnimation must have built it by then; 1 s later the selection root is
 * torn down. Each root's IsDestroy polls a flag, and its AfterDestroy resets that flag and nulls
 * the controller.
 */
using UnityEngine;
using LANNEZO.Core;
using System.Collections;

public class DoubtTwoAppealTimeAnimationBuildHelper
{
    /// <summary>
    /// Assigned in the selection prefab callback and nulled by LoadSelectionAnimation and the
    /// root's AfterDestroy. It is null outside that window, yet the start animation end handler
    /// dereferences it.
    /// </summary>
    public static DoubtTwoAppealTimeSelectAnimationController SelectionAnimationController;
    public static DoubtTwoAppealTimeResultAnimationController ResultAnimationController;

    private enum Depth
    {
        Background,
        ResultAnimation,
        SelectionAnimation,
        StartAnimation,
        Button,
    }

    /// <summary>
    /// Each flag is polled by the matching builder's IsDestroy lambda. Setting it true tears the
    /// object down, and AfterDestroy sets it back to false for the next load.
    /// </summary>
    private static bool IsInitialAnimationDestroy
    {
        get;
        set;
    }
    private static bool IsSelectionAnimationDestroy
    {
        get;
        set;
    }
    /// <summary>
    /// Public so code outside this class can trigger teardown of the result root.
    /// </summary>
    public static bool IsResultAnimationDestroy
    {
        get;
        set;
    }

    public static void LoadAndStartInitialAnimation()
    {
        // Reset before building so that a leftover true is not picked up by the new panel's
        // IsDestroy check.
        IsInitialAnimationDestroy = false;

        // These slots are copied into the selection controller when the start animation ends.
        // Anything still unset by then reaches the controller as null.
        SessionManager.DoubtTwoAppealTime.Balloon = null;
        SessionManager.DoubtTwoAppealTime.Character = null;
        SessionManager.DoubtTwoAppealTime.ChoiceA = null;
        SessionManager.DoubtTwoAppealTime.ChoiceB = null;
        SessionManager.DoubtTwoAppealTime.ChoiceC = null;

        var SelectionBuildHelper = new DoubtTwoAppealTimeSelectionBuildHelper();

        // Built before the start animation panel, because the start animation's end handler needs
        // SelectionAnimationController to be assigned.
        LoadSelectionAnimation(SelectionBuildHelper);

        SelectionBuildHelper.CreateAppealTimeSelectionPanel().Create();

        // Only QuestionType 2 adds the target swf panel.
        if (SessionManager.DoubtTwoAppealTime.QuestionType == 2)
        {
            SelectionBuildHelper.CreateAppealTargetSwfPanelBuilder().Create();
        }

        CreateInitialAnimationPanel().Create();

        // This creates a second selection helper instance after the delay; it is separate from the
        // local one above.
        VFSceneManager.SceneController.StartCoroutine(SwitchBackBuildHelper());
    }

    public static void LoadSelectionAnimation(DoubtTwoAppealTimeSelectionBuildHelper selectionBuildHelper)
    {
        IsSelectionAnimationDestroy = false;

        SelectionAnimationController = null;

        CreateSelectionAnimationRoot(selectionBuildHelper).Create();
    }

    public static void LoadResultAnimation()
    {
        IsResultAnimationDestroy = false;

        ResultAnimationController = null;

        CreateResultAnimationRoot().Create();
    }

    private static IVFPanelBuilder CreateInitialAnimationPanel()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.AppealTimeStartAnimationPanel,
            Children = {
                CreateStartAnimationPrefabBuilder(),
            },
            IsDestroy = () =>
            {
                return IsInitialAnimationDestroy;
            },
            AfterDestroy = () =>
            {
                IsInitialAnimationDestroy = false;
            },
        };
    }

    private static IVFGameObjectBuilder CreateStartAnimationPrefabBuilder()
    {
        // The callback receives the instantiated prefab and wires its end event before the delayed
        // Animation playback starts.
        var builder = new VFPrefabBuilder((gameObject) =>
        {
            var controller = gameObject.GetComponentInChildren<VFAnimationController>();
            controller.OnAnimationEnd += () =>
            {
                IsInitialAnimationDestroy = true;

                SelectionAnimationController.Balloon = SessionManager.DoubtTwoAppealTime.Balloon;
                SelectionAnimationController.Chara = SessionManager.DoubtTwoAppealTime.Character;
                SelectionAnimationController.SelectA = SessionManager.DoubtTwoAppealTime.ChoiceA;
                SelectionAnimationController.SelectB = SessionManager.DoubtTwoAppealTime.ChoiceB;
                SelectionAnimationController.SelectC = SessionManager.DoubtTwoAppealTime.ChoiceC;

                SelectionAnimationController.PlayChoiceStart();
            };

            var animation = gameObject.GetComponentInChildren<Animation>();

            VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
        });

        // QuestionType 1 uses the normal start prefab, and any other value uses the special one.
        if (SessionManager.DoubtTwoAppealTime.QuestionType == 1)
        {
            builder.Prefab = new DoubtTwoAppealTimeStartNormalPrefab();
        }
        else
        {
            builder.Prefab = new DoubtTwoAppealTimeStartSpecialPrefab();
        }


        builder.NameAndDepth = Depth.StartAnimation;

        return builder;
    }

    private static IEnumerator AnimationCoroutine(Animation animation)
    {
        // Waits half a second, then plays the Animation's default clip by name.
        yield return new WaitForSeconds(0.5f);
        animation.Play(animation.clip.name);
    }


    private static IEnumerator SwitchBackBuildHelper()
    {
        // Runs 2.5 s after the start sequence begins, while the 0.5 s start animation delay has
        // already passed.
        yield return new WaitForSeconds(2.5f);

        DoubtTwoAppealTimeTopBuildHelper.IsDestroy = true;
        DoubtTwoAppealTimeResultBuildHelper.IsDestroy = true;

        var SelectionBuildHelper = new DoubtTwoAppealTimeSelectionBuildHelper();
        SelectionBuildHelper.Create();
    }

    private static IVFGameObjectBuilder CreateSelectionAnimationRoot(DoubtTwoAppealTimeSelectionBuildHelper selectionBuildHelper)
    {
        return new VFGameObjectBuilder()
        {
            Name = "SelectAnimationRoot",
            Children = {
                CreateSelectionAnimationPrefabBuilder(selectionBuildHelper),
            },
            IsDestroy = () =>
            {
                return IsSelectionAnimationDestroy;
            },
            AfterDestroy = () =>
            {
                IsSelectionAnimationDestroy = false;

                SelectionAnimationController = null;

            },
        };
    }

    private static IVFGameObjectBuilder CreateSelectionAnimationPrefabBuilder(DoubtTwoAppealTimeSelectionBuildHelper selectionBuildHelper)
    {
        var builder = new VFPrefabBuilder((gameObject) =>
        {
            // Selection depths are 56 for the base, 58 for the select buttons and 59 for the
            // footer. They sit above the result base at 54 and below the result mask at 60.
            SelectionAnimationController = gameObject.GetComponent<DoubtTwoAppealTimeSelectAnimationController>();
            SelectionAnimationController.BasePanelDepth = 56;
            SelectionAnimationController.SelectButtonPanelDepth = 58;
            SelectionAnimationController.FooterPanelDepth = 59;

            var controller = gameObject.GetComponentInChildren<VFAnimationController>();
            // Assigned with =, which replaces any existing handler, unlike the += used for the
            // start animation.
            controller.OnAnimationEnd = () =>
            {
                // QuestionType 1 with SuccessType 1 plays Good; QuestionType 1 with any other
                // SuccessType plays Excellent, and any other QuestionType plays Excellent. This
                // matches the prefab chosen in CreateResultAnimationPrefabBuilder.
                if (SessionManager.DoubtTwoAppealTime.QuestionType == 1)
                {
                    if (SessionManager.DoubtTwoAppealTime.SuccessType == 1)
                    {
                        ResultAnimationController.PlayResultGood(DoubtTwoAppealTimeImageBuildHelper.Character, DoubtTwoAppealTimeImageBuildHelper.Letter);
                    }
                    else
                    {
                        ResultAnimationController.PlayResultExcellent(DoubtTwoAppealTimeImageBuildHelper.Character, DoubtTwoAppealTimeImageBuildHelper.Letter);
                    }
                }
                else
                {
                    ResultAnimationController.PlayResultExcellent(DoubtTwoAppealTimeImageBuildHelper.Character, DoubtTwoAppealTimeImageBuildHelper.Letter);
                }

                // Teardown is delayed so the result animation can start before the selection root
                // is removed.
                VFSceneManager.SceneController.StartCoroutine(DestroySelectionBuildHelper());
            };
        });

        if (SessionManager.DoubtTwoAppealTime.QuestionType == 1)
        {
            builder.Prefab = new DoubtTwoAppealTimeSelectNormalPrefab();
        }
        else
        {
            builder.Prefab = new DoubtTwoAppealTimeSelectSpecialPrefab();
        }


        builder.NameAndDepth = Depth.SelectionAnimation;
        // The selection prefab is built at the offscreen position rather than on screen.
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        return builder;
    }

    private static IEnumerator DestroySelectionBuildHelper()
    {
        // Sets both the local flag, which the root's IsDestroy polls, and the session flag one
        // second after the result animation is triggered.
        yield return new WaitForSeconds(1.0f);

        IsSelectionAnimationDestroy = true;
        SessionManager.DoubtTwoAppealTime.IsSelectionDestroy = true;

        // タッチ制御用マスクを無効化
        SessionManager.DoubtTwoAppealTime.MaskValidFlag = false;
    }

    private static IVFGameObjectBuilder CreateResultAnimationRoot()
    {
        return new VFGameObjectBuilder()
        {
            Name = "ResultAnimationRoot",
            Children = {
                CreateResultAnimationPrefabBuilder(),
            },
            IsDestroy = () =>
            {
                return IsResultAnimationDestroy;
            },
            AfterDestroy = () =>
            {
                IsResultAnimationDestroy = false;

                ResultAnimationController = null;
            },
        };
    }

    private static IVFGameObjectBuilder CreateResultAnimationPrefabBuilder()
    {
        var builder = new VFPrefabBuilder((gameObject) =>
        {
            // The base depth of 54 places the result under the selection panels (56 to 59), and
            // the mask at 60 sits above all of them.
            ResultAnimationController = gameObject.GetComponent<DoubtTwoAppealTimeResultAnimationController>();
            ResultAnimationController.BasePanelDepth = 54;
            ResultAnimationController.MaskPanelDepth = 60;
        });

        // QuestionType 1 with SuccessType 1 loads the Good prefab; any other case loads Excellent.
        if (SessionManager.DoubtTwoAppealTime.QuestionType == 1 && SessionManager.DoubtTwoAppealTime.SuccessType == 1)
        {
            builder.Prefab = new DoubtTwoAppealTimeResultGoodPrefab();
        }
        else
        {
            builder.Prefab = new DoubtTwoAppealTimeResultExcellentPrefab();
        }

        builder.NameAndDepth = Depth.ResultAnimation;

        return builder;
    }
}

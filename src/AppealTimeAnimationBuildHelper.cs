/*
 * Runs the appeal-time animation sequence of start, selection and result. The prefab for each
 * depends on SessionManager.AppealTime. Each Load method clears a static destroy flag, then builds
 * and creates a root. The prefab setup callbacks store the spawned controllers in the static
 * fields so later stages can reach them. When the start animation ends, it fills
 * SelectionAnimationController from the session and starts it. When the selection animation ends,
 * it plays the result on ResultAnimationController and marks the selection for removal one second
 * later.
 */
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

public class AppealTimeAnimationBuildHelper
{
    /// <summary>
    /// Set only by the selection prefab's setup callback, and cleared by LoadSelectionAnimation and
    /// by the root's AfterDestroy. The start animation's end handler reads it, so the selection
    /// prefab must have spawned before the start animation finishes.
    /// </summary>
    public static AppealTimeSelectAnimationController SelectionAnimationController;
    /// <summary>
    /// Set by the result prefab's setup callback. The selection animation's end handler calls
    /// PlayResult on it, so the result animation must be loaded before the selection animation
    /// ends.
    /// </summary>
    public static AppealTimeResultAnimationController ResultAnimationController;

    /// <summary>
    /// Declaration order gives these the values 0 to 4, which the prefab builders receive as
    /// NameAndDepth.
    /// </summary>
    private enum Depth
    {
        Background,
        ResultAnimation,
        SelectionAnimation,
        StartAnimation,
        Button
    }

    /// <summary>
    /// Read by the start panel's IsDestroy condition. The start animation's end handler sets it
    /// true, and AfterDestroy sets it back to false.
    /// </summary>
    private static bool IsInitialAnimationDestroy { get; set; }

    private static bool IsSelectionAnimationDestroy { get; set; }

    /// <summary>
    /// Public, unlike the other two flags, so code outside this class can set it. Nothing in this
    /// class sets it true.
    /// </summary>
    public static bool IsResultAnimationDestroy { get; set; }

    public static void LoadAndStartInitialAnimation()
    {
        IsInitialAnimationDestroy = false;
        CreateInitialAnimationPanel().Create();
        // The selection screen is built 2.5 s after this call, whenever the start animation
        // happens to end.
        VFSceneManager.SceneController.StartCoroutine(SwitchBackBuildHelper());
    }

    public static void LoadSelectionAnimation()
    {
        IsSelectionAnimationDestroy = false;
        SelectionAnimationController = null;
        CreateSelectionAnimationRoot().Create();
    }

    public static void LoadResultAnimation()
    {
        IsResultAnimationDestroy = false;
        ResultAnimationController = null;
        CreateResultAnimationRoot().Create();
    }

    // パネルを取得
    private static IVFPanelBuilder CreateInitialAnimationPanel()
    {
        var builder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.AppealTimeStartAnimationPanel
        };

        builder.Children.Add(CreateStartAnimationPrefabBuilder());

        // The lambda reads the flag each time it is called, so setting the flag later takes effect
        // without touching the builder.
        builder.IsDestroy += () => IsInitialAnimationDestroy;
        builder.AfterDestroy += () =>
        {
            IsInitialAnimationDestroy = false;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateStartAnimationPrefabBuilder()
    {
        var builder = new VFPrefabBuilder(
            gameObject =>
            {
                var animationController = gameObject.GetComponentInChildren<VFAnimationController>();
                var animation = gameObject.GetComponentInChildren<Animation>();

                // Needs SelectionAnimationController to be non-null here, and it is only set when
                // the selection prefab spawns.
                animationController.OnAnimationEnd += () =>
                {
                    IsInitialAnimationDestroy = true;
                    SelectionAnimationController.Balloon = SessionManager.AppealTime.Balloon;
                    SelectionAnimationController.Chara = SessionManager.AppealTime.Character;
                    SelectionAnimationController.SelectA = SessionManager.AppealTime.ChoiceA;
                    SelectionAnimationController.SelectB = SessionManager.AppealTime.ChoiceB;
                    SelectionAnimationController.SelectC = SessionManager.AppealTime.ChoiceC;
                    SelectionAnimationController.PlayChoiceStart();
                };

                // Play is delayed by 0.5 s and uses the Animation component's own clip, looked up
                // by name.
                VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
            }
        );

        // 演出(通常)
        if (SessionManager.AppealTime.QuestionType == 1)
        {
            var prefab = new AppealTimeStartNormalPrefab();
            builder.Prefab = prefab;
        }
        else // 演出(特殊)
        {
            var prefab = new AppealTimeStartSpecialPrefab();
            builder.Prefab = prefab;
        }

        builder.NameAndDepth = Depth.StartAnimation;

        return builder;
    }

    private static IEnumerator AnimationCoroutine(Animation animation)
    {
        yield return new WaitForSeconds(0.5f);
        animation.Play(animation.clip.name);
    }

    private static IEnumerator SwitchBackBuildHelper()
    {
        // After 2.5 s, the top and result helpers get IsDestroy set and a new
        // AppealTimeSelectionBuildHelper is created.
        yield return new WaitForSeconds(2.5f);

        AppealTimeTopBuildHelper.IsDestroy = true;
        AppealTimeResultBuildHelper.IsDestroy = true;

        var selectionBuildHelper = new AppealTimeSelectionBuildHelper();
        selectionBuildHelper.Create();
    }

    private static IVFGameObjectBuilder CreateSelectionAnimationRoot()
    {
        var builder = new VFGameObjectBuilder()
        {
            Name = "SelectAnimationRoot"
        };

        builder.Children.Add(CreateSelectionAnimationPrefabBuilder());

        builder.IsDestroy += () => IsSelectionAnimationDestroy;
        builder.AfterDestroy += () =>
        {
            IsSelectionAnimationDestroy = false;
            SelectionAnimationController = null;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateSelectionAnimationPrefabBuilder()
    {
        var builder = new VFPrefabBuilder(
            gameObject =>
            {
                SelectionAnimationController = gameObject.GetComponent<AppealTimeSelectAnimationController>();
                // The result controller uses depths 54 and 60, so its base sits below 56 and its
                // mask above 59.
                SelectionAnimationController.BasePanelDepth = 56;
                SelectionAnimationController.SelectButtonPanelDepth = 58;
                SelectionAnimationController.FooterPanelDepth = 59;
                var animationController = gameObject.GetComponentInChildren<VFAnimationController>();

                // Plain assignment replaces any handler already on the controller instead of
                // adding one.
                animationController.OnAnimationEnd = () =>
                {
                    ResultAnimationController.PlayResult(AppealTimeImageBuildHelper.Character, AppealTimeImageBuildHelper.Letter);
                    // The result plays at once, while the selection root stays one more second.
                    VFSceneManager.SceneController.StartCoroutine(DestroySelectionBuildHelper());
                };
            }
        );

        // 演出(通常)
        if (SessionManager.AppealTime.QuestionType == 1)
        {
            var prefab = new AppealTimeSelectNormalPrefab();
            builder.Prefab = prefab;
        }
        else // 演出(特殊)
        {
            var prefab = new AppealTimeSelectSpecialPrefab();
            builder.Prefab = prefab;
        }

        builder.NameAndDepth = Depth.SelectionAnimation;

        return builder;
    }

    private static IEnumerator DestroySelectionBuildHelper()
    {
        yield return new WaitForSeconds(1f);

        IsSelectionAnimationDestroy = true;
        // Clearing MaskValidFlag collapses AppealTimeBaseScene's full-display mask to zero scale.
        SessionManager.AppealTime.IsSelectionDestroy = true;

        SessionManager.AppealTime.MaskValidFlag = false;
    }

    private static IVFGameObjectBuilder CreateResultAnimationRoot()
    {
        var builder = new VFGameObjectBuilder()
        {
            Name = "ResultAnimationRoot"
        };

        builder.Children.Add(CreateResultAnimationPrefabBuilder());

        builder.IsDestroy += () => IsResultAnimationDestroy;
        builder.AfterDestroy += () =>
        {
            IsResultAnimationDestroy = false;
            ResultAnimationController = null;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateResultAnimationPrefabBuilder()
    {
        var builder = new VFPrefabBuilder(
            gameObject =>
            {
                ResultAnimationController = gameObject.GetComponent<AppealTimeResultAnimationController>();
                ResultAnimationController.BasePanelDepth = 54;
                ResultAnimationController.MaskPanelDepth = 60;
            }
        );

        // SuccessType 1 picks the Good prefab; any other value picks Excellent.
        if (SessionManager.AppealTime.SuccessType == 1)
        {
            var prefab = new AppealTimeResultGoodPrefab();
            builder.Prefab = prefab;
        }
        else
        {
            var prefab = new AppealTimeResultExcellentPrefab();
            builder.Prefab = prefab;
        }

        builder.NameAndDepth = Depth.ResultAnimation;

        return builder;
    }
}

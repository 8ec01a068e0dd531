/*
 * Shows a fast-forward indicator over the story body: a tappable full-width area with two icons
 * that blink in turn. Create sets the static state, builds the panel and starts a coroutine on the
 * scene controller. The coroutine cycles Status every BlinkingSpeed seconds, and each icon's
 * IsVisible delegate reads it. Tapping the area stops forwarding and raises IsDestroy. The panel's
 * AfterDestroy clears all three static values, which ends the coroutine loop.
 */
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

public class StorySettingsFastForwardBuildHelper
{
    /// <summary>
    /// 早送り（２倍速表現）用のスピード
    /// </summary>
    public static readonly float BlinkingSpeed = 0.4f;

    /// <summary>
    /// 早送り（２倍速表現）用のレイヤー
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Numbered 0 to 2 in declaration order and passed on through NameAndDepth.
        /// </summary>
        Background = 0, // 背景
        LeftIcon, // 左のFastFordwardアイコン
        RightIcon, // 右のFastFordwardアイコン
    }

    /// <summary>
    /// FastForwordのアイコン（2 → 1 → 0）を定義
    /// </summary>
    private enum IconVisibleStatus
    {
        /// <summary>
        /// アイコンの状態（表示無し）
        /// </summary>
        None = 0,

        /// <summary>
        /// アイコンの状態（左右一つのアイコンを表示）
        /// </summary>
        Single = 1,

        /// <summary>
        /// アイコンの状態（左右両方のアイコンを表示）
        /// </summary>
        Double = 2
    }

    /// <summary>
    /// 早送り（２倍速表現）使用中.
    /// </summary>
    public static bool IsFastForwardNow { get; set; }

    /// <summary>
    /// Public and static, so code outside this class can also raise it. The panel reads it through
    /// its IsDestroy delegate.
    /// </summary>
    public static bool IsDestroy { get; set; }

    /// <summary>
    /// 早送り（２倍速表現）アイコンの状態
    /// </summary>
    private static IconVisibleStatus Status { get; set; }

    /// <summary>
    /// 早送り（２倍速表現）を作成.
    /// </summary>
    public static void Create()
    {
        // IsFastForwardNow must be true before the coroutine starts; otherwise its while check
        // fails at once and the icons never blink.
        IsFastForwardNow    = true;
        IsDestroy           = false;
        Status              = IconVisibleStatus.None;
        CreateFastForwardPanel().Create();
        VFSceneManager.SceneController.StartCoroutine(AnimateFastForwardIcons());
    }

    /// <summary>
    /// 早送り（２倍速表現）PANEL(small)を作成.
    /// </summary>
    private static IVFPanelBuilder CreateFastForwardPanel()
    {
        var vfPanelBuilder = new VFPanelBuilder(null)
                             {
                                 NameAndDepth = PanelDepth.StorySettingsItem,
                                 Children     = { CreateFastForwardBackgroundBuilder() },
            IsDestroy = () => IsDestroy,
            AfterDestroy = () =>
                           {
                               // Clearing IsFastForwardNow makes the coroutine leave its loop at
                               // its next check. Resetting Status here hides both icons.
                               IsFastForwardNow = false;
                               IsDestroy        = false;
                               Status           = IconVisibleStatus.None;
                           }
                             };
        return vfPanelBuilder;
    }

    /// <summary>
    /// 早送り（２倍速表現）の背景. タップで早送りを止める.
    /// </summary>
    private static IVFGameObjectBuilder CreateFastForwardBackgroundBuilder()
    {
        var vfButtonBuilder = new VFButtonBuilder(null)
        {
            NameAndDepth   = Depth.Background, 
            LocalPosition  = ScreenUtil.BodyAreaPosition,   //ポップアップを表示するとBodyがマスクされないように高さを指定する
            Height         = (int) ScreenUtil.BodyAreaHeight,
            Width          = (int) ScreenUtil.DisplayWidth,
            Children = { CreateFastForwardLeftIconBuilder(), CreateFastForwardRightIconBuilder() },
            OnClick =() =>
            {
                // Tells the story to stop forwarding before raising the flag that ends the panel.
                StoryManager.StoryDelegateDto.StopForward();
                IsDestroy = true;
            }
        };
        return vfButtonBuilder;
    }

    /// <summary>
    /// 左の早送りアイコン.
    /// </summary>
    private static IVFGameObjectBuilder CreateFastForwardLeftIconBuilder()
    {
        // Visible in Single and Double states.
        var vfGameObjectBuilder = new VFGameObjectBuilder(null)
        {
            NameAndDepth  = Depth.LeftIcon,
            Sprite        = StorySettingsAtlas.FastForwardIcon,
            LocalPosition = new VFPosition(-25.0f, 0.0f, 0.0f),
            IsVisible     = () => Status != IconVisibleStatus.None
        };
        return vfGameObjectBuilder;
    }

    /// <summary>
    /// 右の早送りアイコン.
    /// </summary>
    private static IVFGameObjectBuilder CreateFastForwardRightIconBuilder()
    {
        // Visible only in Double, so the sequence shows no icon, then left only, then both.
        var vfGameObjectBuilder = new VFGameObjectBuilder(null)
        {
            NameAndDepth  = Depth.RightIcon,
            Sprite        = StorySettingsAtlas.FastForwardIcon,
            LocalPosition = new VFPosition(25.0f, 0.0f, 0.0f),
            IsVisible     = () => Status == IconVisibleStatus.Double
        };
        return vfGameObjectBuilder;
    }

    /// <summary>
    /// アイコンのアニメーション.
    /// </summary>
    private static IEnumerator AnimateFastForwardIcons()
    {
        // Each pass waits BlinkingSpeed (0.4 s) and then advances None → Single → Double → None,
        // so a full cycle takes 1.2 s.
        while (IsFastForwardNow)
        {
            switch(Status)
            {
            case IconVisibleStatus.Double:
                yield return new WaitForSeconds(BlinkingSpeed);
                Status  = IconVisibleStatus.None;
                break;
            case IconVisibleStatus.Single:
                yield return new WaitForSeconds(BlinkingSpeed);
                Status  = IconVisibleStatus.Double;
                break;
            case IconVisibleStatus.None:
                yield return new WaitForSeconds(BlinkingSpeed);
                Status  = IconVisibleStatus.Single;
                break;
            }
        }
    }
}

/*
 * Builds and shows a back-key popup that asks whether to quit, made of a full-screen mask and an
 * animated background carrying a character sprite, a message label, an OK button and a NO button.
 * CreatePanel ties a local flag into the panel's destroy condition. It hands the background a
 * close action that raises that flag before running the caller's callback, so only NO tears the
 * popup down. OK leaves the popup in place and calls Application.Quit.
 */
using UnityEngine;
using LANNEZO.Core;

public static class BackKeyPopupBuildHelper
{
    /// <summary>
    /// 戻るボタン用のパネルを生成する
    /// </summary>
    /// <param name="closeEvent">閉じるボタンが押された時のイベント</param>
    public static void Create(System.Action closeEvent)
    {
        // CreatePanel only assembles the builder tree; nothing appears in the scene until Create
        // is called on it.
        CreatePanel(closeEvent).Create();
    }

    /// <summary>
    /// 戻るボタン用のパネルを生成する
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(System.Action closeEvent)
    {
        // Captured by both lambdas below; each call gets its own flag, so popups built by separate
        // calls close independently.
        bool isDestroy = false;
        System.Action close = () =>
        {
            isDestroy = true;
        };
        // Combining puts the flag setter first in the invocation list, so the flag is already true
        // when closeEvent runs; a null closeEvent adds nothing and only the flag is set.
        close += closeEvent;

        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.BackKeyPopup;
        builder.Children.Add(CreateMaskBuilder());
        builder.Children.Add(CreateBackgroundBuilder(close));
        // Adds a check to the panel's destroy condition that reports the flag raised by close.
        builder.IsDestroy = builder.IsDestroy + (() => isDestroy);
        return builder;
    }

    /// <summary>
    /// マスクを生成する
    /// </summary>
    private static VFGameObjectBuilder CreateMaskBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        // 100 units larger than the base screen size in each dimension and centered at the origin,
        // so the mask reaches 50 past every edge.
        builder.Height = VFSettingManager.Config.BaseHeight + 100;
        builder.Width = VFSettingManager.Config.BaseWidth + 100;
        return builder;
    }

    /// <summary>
    /// 背景を生成する
    /// </summary>
    /// <param name="close">閉じた時の処理</param>
    private static VFGameObjectBuilder CreateBackgroundBuilder(System.Action close)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Sprite = PopUpAtlas.BgPopupSmall;
        builder.LocalPosition = new VFPosition(0, 50, 0);
        builder.Height = 272;
        builder.Width = 400;
        builder.Animation = new PopupAnimation();

        builder.Children.Add(CreateCharmKnigtLeftBuilder());
        builder.Children.Add(CreateOKButtonBuilder());
        builder.Children.Add(CreateNGButtonBuilder(close));
        builder.Children.Add(CreateLabelBuilder());
        return builder;
    }

    /// <summary>
    /// OKボタンを生成する
    /// </summary>
    private static VFButtonBuilder CreateOKButtonBuilder()
    {
        System.Action ok = () =>
        {
            // Application.Quit ends the player and does nothing in the Unity editor; the popup is
            // not closed before it.
            Application.Quit();
        };

        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.OKButton;
        builder.Sprite = PopUpAtlas.ButtonPopupYes;
        builder.LocalPosition = new VFPosition(-69, -50, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += ok;
        return builder;
    }

    /// <summary>
    /// NOボタンを生成する
    /// </summary>
    /// <param name="close">閉じる時のイベント</param>
    private static VFButtonBuilder CreateNGButtonBuilder(System.Action close)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.NGButton;
        builder.Sprite = PopUpAtlas.ButtonPopupNO;
        builder.LocalPosition = new VFPosition(74, -50, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // Pressing NO runs close, which raises the destroy flag and then calls the caller's
        // closeEvent.
        builder.OnClick += close;
        return builder;
    }

    /// <summary>
    /// 着せ替えの左ナイトを生成する
    /// </summary>
    private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder()
    {
        // The callback sets the NGUI widget pivot to Top on the created object, so the given
        // position places the sprite's top edge rather than its center.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(gameObject =>
        {
            var uw = gameObject.GetComponent<UIWidget>();
            uw.pivot = UIWidget.Pivot.Top;
        });
        builder.NameAndDepth = Depth.Charm;
        builder.Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft;
        builder.Position = new VFPosition(-146.5f, 140, 0);
        builder.Animation = new CharmLeftAnimation();
        return builder;
    }

    /// <summary>
    /// ラベルを取得する
    /// </summary>
    private static VFLabelBuilder CreateLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(0, 30, 0);
        builder.Message = Message.ApplicationFinish;
        builder.Height = 172;
        builder.Width = 296;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 20;
        return builder;
    }

    /// <summary>
    /// 深度
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Charm,
        Label,
        OKButton,
        NGButton,
    }
}

/*
 * Builds a popup that shows an early-clear deadline, a hurdle score and an icon over a full-screen
 * mask. Create saves the current Unix time to prefs and then builds a panel with two children: a
 * mask, and an animated background that holds two labels, the icon and a close button. The close
 * button runs a closure that clears a flag shared with the panel's IsDestroy check. Once that
 * check reports true, AfterDestroy calls the caller's callback. The three public properties must
 * be set before Create, because the label and icon builders read them while the panel is being
 * built.
 */
using UnityEngine;
using LANNEZO.Core;

public class DoubtTwoEarlyClearPopup: IMyPagePopup
{
    /// <summary>
    /// Values passed as NameAndDepth to each child builder; both text labels use Label.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Icon,
        Label,
        CloseButton,
    }

    //呼び出し時で設定
    public string EarlyClearDeadline { get; set; }
    public int EarlyClearHurdleMilume { get; set; }
    public IVFTexture EarlyClearDoubtIcon { get; set; }

    /// <summary>
    /// The time is saved as a string before anything is built, so it is what
    /// ShowedEarlyClearPopupDateAndTime returns afterwards instead of its default "0". The built
    /// panel is created with a null argument.
    /// </summary>
    public void Create(System.Action afterClosePopup)
    {
        //前回表示したタイミングを保存
        DoubtTwoMyPagePrefs.ShowedEarlyClearPopupDateAndTime = TimeUtil.GetUnixTime().ToString();

        CreatePanel(afterClosePopup).Create(null);
    }

    /// <summary>
    /// isExist is captured by both the close closure and IsDestroy. Clicking close only flips it to
    /// false, so the panel's destroy check then returns true and AfterDestroy runs. afterClosePopup
    /// is invoked without a null check, so callers must pass a delegate.
    /// </summary>
    private IVFGameObjectBuilder CreatePanel(System.Action afterClosePopup)
    {
        var isExist = true;
        System.Action close = delegate
        {
            isExist = false;
        };

        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MyPagePopup;
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground(close));
        builder.IsDestroy += delegate
        {
            return !isExist;
        };
        builder.AfterDestroy += delegate
        {
            afterClosePopup();
        };
        return builder;
    }

    private VFGameObjectBuilder CreateMask()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        // The mask is centred and sized from ScreenUtil, so it covers the area behind the popup
        // whatever the screen size.
        builder.LocalPosition = new VFPosition(VFPositionType.Center, (UISpriteData)null, 0);
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        return builder;
    }

    /// <summary>
    /// The labels, icon and close button are added as children of the animated background rather
    /// than of the panel itself.
    /// </summary>
    private VFGameObjectBuilder CreateBackground(System.Action close)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = DoubtTwoMyPageTexture.EarlyClearPopup;
        builder.Position = new VFPosition(0f, 11f, 0f);
        builder.Animation = new PopupAnimation();
        builder.Children.Add(CreateDeadlineLabel());
        builder.Children.Add(CreateCloseButton(close));
        builder.Children.Add(CreateDoubtIconBuilder());
        builder.Children.Add(CreateHurdleMilumeLabel());

        return builder;
    }

    private VFLabelBuilder CreateDeadlineLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Position = new VFPosition(-76f, 134f, 0f);
        // The prefix is NGUI colour and bold markup applied to the deadline text, which is shown
        // on one centred line.
        builder.Message = new VFMessage("[e3007e][b]" + EarlyClearDeadline);
        builder.Height = 100;
        builder.Width = 200;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 22;
        builder.MaxLine = 1;
        builder.Alignment = NGUIText.Alignment.Center;
        return builder;
    }

    private IVFGameObjectBuilder CreateDoubtIconBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Icon;
        builder.Texture = EarlyClearDoubtIcon;
        builder.Position = new VFPosition(-151f, 271f, 0f);
        return builder;
    }

    private VFLabelBuilder CreateHurdleMilumeLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Position = new VFPosition(-117f, -5f, 0f);
        // The hurdle value is converted with plain ToString, so 12000 is shown as "12000" with no
        // digit grouping.
        builder.Message = new VFMessage("[e3007e][b]" + EarlyClearHurdleMilume.ToString());
        builder.Height = 100;
        builder.Width = 150;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 30;
        builder.MaxLine = 1;
        builder.Alignment = NGUIText.Alignment.Center;

        return builder;
    }

    private VFButtonBuilder CreateCloseButton(System.Action closeEvent)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(5f, -352f, 0f);
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        // closeEvent does not destroy anything itself; it only changes the flag that the panel's
        // IsDestroy delegate reads.
        builder.OnClick += closeEvent;
        return builder;
    }
}

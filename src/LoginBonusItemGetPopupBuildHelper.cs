/*
 * Builds a self-contained reward popup panel over a full-screen mask, made of a background
 * texture, an icon texture, a one-line bold caption and an OK button. Create stores the image
 * names and caption in fields, then builds and creates the panel, so the child builders read those
 * fields at build time. Pressing OK sets the status to CloseAnime. The panel's per-frame Update
 * turns that into IsPanelDestroy, and IsDestroy then reports true. After teardown, AfterDestroy
 * runs the caller's close action.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class LoginBonusItemGetPopupBuildHelper
{
    //使用画像
    private string GotBonusBackgroundFileName;
    private string GotCoinIconFileName;
    /// <summary>
    /// Set to OpenAnime when the panel is built; only CloseAnime changes behaviour, set by the OK
    /// button and consumed by the panel Update.
    /// </summary>
    private Status AnimeStatus;
    private enum Status
    {
        Idle,
        OpenAnime,
        CloseAnime,
    }

    private enum Depth
    {
        Mask,
        Background,
        Label,
        OKButton,
    };

    /// <summary>
    /// 変数
    /// </summary>
    private bool IsPanelDestroy = false;

    //テロップ内文章
    private string CommentBody;

    /// <summary>
    /// 入力を受け取ったら単独で動くパネルを作る
    /// </summary>
    public void Create(string popupFileName, string iconFileName, string commentBody, Action itemGetPopupCloseAction)
    {
        //使用画像
        GotBonusBackgroundFileName = popupFileName;
        GotCoinIconFileName = iconFileName;

        CommentBody = commentBody;

        // The fields must be assigned before this call, because CreatePanel and its child builders
        // read them while building.
        CreatePanel(itemGetPopupCloseAction).Create();
    }

    private IVFPanelBuilder CreatePanel(Action itemGetPopupCloseAction)
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.LoginBonusPopup;

        // Returns the flag rather than a fixed value, so destruction waits until the Update
        // handler below sets it.
        builder.IsDestroy = () =>
        {
            return IsPanelDestroy;
        };

        builder.AfterDestroy = () =>
        {
            // Runs only after the panel has been destroyed, so the caller's action sees the popup
            // already gone.
            itemGetPopupCloseAction();
        };

        builder.Children.Add(CreateMaskBuilder());

        builder.Children.Add(CreateItemGetPopupBuilder());

        float alpha = 1f;
        UIPanel panel = null;
        // Once the UIPanel exists, its alpha is set to 1.
        builder.AddSetting += (x) =>
        {
            panel = x.GetComponent<UIPanel>();
            panel.alpha = alpha;
        };

        AnimeStatus = Status.OpenAnime;

        // Checked every frame: the OK button only records the request, and this handler turns
        // CloseAnime into the destroy flag on the next update.
        builder.Update += () =>
        {
            switch ( AnimeStatus )
            {
                case Status.CloseAnime:

                    IsPanelDestroy = true;

                    break;
                default:
                    break;
            }
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateItemGetPopupBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.Texture = new DlTexture(GotBonusBackgroundFileName);
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        builder.NameAndDepth = Depth.Background;

        // The icon, caption and OK button are added as children of the background, so they move
        // with its PopupRotateAnimation.
        builder.Animation = new PopupRotateAnimation();

        builder.Children.Add(CreateGetCoinNumberBuilder());
        builder.Children.Add(CreateGetItemNameLabel());
        builder.Children.Add(CreateOKButtonBuilder());

        return builder;
    }

    private IVFGameObjectBuilder CreateGetCoinNumberBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.Texture = new DlTexture(GotCoinIconFileName);
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        builder.NameAndDepth = Depth.Background;

        return builder;
    }

    private IVFGameObjectBuilder CreateOKButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.Sprite = PopUpAtlas.ButtonPopupOK;
        // Placed 115 units below the background's centre.
        builder.LocalPosition = new VFPosition(0, -115, 0);
        builder.NameAndDepth = Depth.OKButton;

        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += () =>
        {
            // Only records the close request; the panel's Update performs the close.
            AnimeStatus = Status.CloseAnime;
        };

        return builder;
    }

    private VFLabelBuilder CreateGetItemNameLabel()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(0, 76f, 0);
        // The [b] prefix is NGUI bold markup, so the caption renders bold; with MaxLine 1 it stays
        // on a single line inside the 400 by 60 box.
        builder.Message = new VFMessage("[b]" +CommentBody);
        builder.Height = 60;
        builder.Width = 400;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 26;
        builder.MaxLine = 1;
        builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = StringUtil.HexToColor("#B3B3B3");
        builder.FontColor = Color.white;

        // The gradient colours and the shadow offset are applied directly to the UILabel component
        // once it has been created.
        builder.AddSetting += (x) =>
        {
            UILabel label = x.GetComponent<UILabel>();

            label.applyGradient = true;
            label.gradientTop = StringUtil.HexToColor("#FF54B3");
            label.gradientBottom = StringUtil.HexToColor("#E3007E");
            label.effectDistance = new Vector2(2f, 3.2f);
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        // The mask is sized from the configured base resolution.
        builder.Height = VFSettingManager.Config.BaseHeight;
        builder.Width = VFSettingManager.Config.BaseWidth;

        return builder;
    }
}

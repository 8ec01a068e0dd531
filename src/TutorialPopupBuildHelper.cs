/*
 * Builds tutorial popups from builder objects. Each panel holds an optional full-screen mask
 * beside a root object, and the root's background carries the message label, an optional title, an
 * OK button and an icon. CreateTutorialOKPopup sizes the background from the message's line count
 * and stacks it above the display bottom. CreateTutorialTD07Popup places a fixed-size popup with
 * no mask and no button. Every panel built here polls the one static IsExist flag through
 * IsDestroy, so an OK click or a Destroy call closes the current panel, and AfterDestroy sets the
 * flag back to true for the next popup.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using LANNEZO.Core;
public static class TutorialPopupBuildHelper
{
    // Widgetの深度
    private enum Depth
    {
        Mask = 0,
        Background = 1,
        Title = 2,
        Label = 3,
        OKButton = 4,
        NGButton = 5,
        OtherButton = 6,
        ButtonLabel = 7,
        CloseButton = 8,
        CautionIcon = 9,
        CharmKnigtLeft = 10,
    }

    /// <summary>
    /// Shared by every panel from CreatePanel. False asks the current panel to destroy itself, and
    /// it is set true on creation and after each destroy.
    /// </summary>
    private static bool IsExist = true;

    /// <summary>
    /// チュートリアルポップアップ生成
    /// </summary>
    /// <param name="position">チュートリアルの表示位置</param>
    /// <param name="height">チュートリアルの縦幅</param>
    /// <param name="message">チュートリアルメッセージ</param>
    /// <param name="callback">OKボタン</param>
    public static void CreateTutorialOKPopup(VFPosition position, int height, IVFMessage message,int fontSize = 20, Action callback = null,int adjustHeight=0,IVFTexture popupMaskTexture = null)
    {
        // Set before building so that a Destroy call made while no popup was open does not close
        // this new one at once.
        IsExist = true;

        var buttonHeith = 124;
        // Each line takes fontSize plus the label's SpacingY of 7, plus 124 for the button area.
        // For example, a message with two '\n' at fontSize 20 gives 3 * 27 + 124 = 205.
        var popupHeith = CountLineLength(message.Message) * (fontSize + 7) + buttonHeith;

        var popupPosY = 120;
        // Adds half the height, so the background's lower edge sits about 120 above the display
        // bottom. With 205, the half is 102 by integer division.
        var popupY = ScreenUtil.DisplayBottom + popupPosY + popupHeith / 2;

        // Equals popupY + 30, so the label's centre sits 30 above the background's centre.
        var labelY = ScreenUtil.DisplayBottom + popupPosY + (popupHeith/2+30);

        // Puts the OK button 35 above the background's lower edge, which is DisplayBottom + 155
        // for height 205. adjustHeight is added to all three Y values below, so they move
        // together.
        var okButtonY = popupY - popupHeith/2+35;

        // A null texture selects the atlas sprite mask sized by ScreenUtil. Otherwise the given
        // texture becomes the mask at the configured base size.
        if (popupMaskTexture == null)
        {
            CreatePanel(CreateMask(PopUpAtlas.BgTutorialMask),
            CreateBackground(new VFPosition(0f, popupY + adjustHeight, 0f), popupHeith, 400),
            null,
           CreateLabel(new VFPosition(0f, labelY + adjustHeight, 0f), popupHeith, message, fontSize),
           CreateOKButton(new VFPosition(0f, okButtonY + adjustHeight, 0f), null, callback, 130, 52)).Create();
        }
        else
        {
            CreatePanel(CreateTextureMask(popupMaskTexture),
            CreateBackground(new VFPosition(0f, popupY + adjustHeight, 0f), popupHeith, 400),
            null,
           CreateLabel(new VFPosition(0f, labelY + adjustHeight, 0f), popupHeith, message, fontSize),
           CreateOKButton(new VFPosition(0f, okButtonY + adjustHeight, 0f), null, callback, 130, 52)).Create();
        }
      
    }

    /// <summary>
    /// Returns the count of '\n' characters plus one. An empty string counts as 1, "a\n\nb" counts
    /// as 3, and a null string throws NullReferenceException.
    /// </summary>
    public static int CountLineLength(string s)
    {
        return s.Length - s.Replace("\n", string.Empty).Length+1;
    }


    /// <summary>
    /// チュートリアルポップアップ生成
    /// </summary>
    /// <param name="position">チュートリアルの表示位置</param>
    /// <param name="height">チュートリアルの縦幅</param>
    /// <param name="message">チュートリアルメッセージ</param>
    /// <param name="callback">OKボタン</param>
    public static void CreateTutorialTD07Popup(VFPosition position, int height, IVFMessage message, Action callback = null)
    {
        // Background and label share the caller's position and height. With no OK button this
        // panel closes only through Destroy, and callback runs after the background is destroyed.
        CreatePanel(null,
            CreateBackground(position, height, 400),
            null,
           CreateLabel(position, height, message,20), null, callback).Create();
    }

    /// <summary>
    /// チュートリアルウィンドウをゲーム途中で消去したい場合に実行する。
    /// </summary>
    public static void Destroy()
    {
        IsExist = false;
    }


    /// <summary>
    /// background must be given whenever title, label, okButton, callback or Icon is given, because
    /// each of them is attached to it. The mask is added straight under the panel, as a sibling of
    /// the root object.
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background, VFLabelBuilder title = null, VFLabelBuilder label = null, VFButtonBuilder okButton = null, Action callback = null, VFGameObjectBuilder Icon = null)
    {
        var onClickAction = new Action(() =>
        {
            IsExist = false;
        });

        var panelBuilder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.TutorialPopup
        };

        var rootBuilder = new VFGameObjectBuilder();
        panelBuilder.Children.Add(rootBuilder);

        // Mask Layer
        if (mask != null)
        {
            panelBuilder.Children.Add(mask);
        }

        // Background Layer
        if (background != null)
        {
            rootBuilder.Children.Add(background);
        }

        if (title != null)
        {
            background.Children.Add(title);
        }

        if (label != null)
        {
            background.Children.Add(label);
        }

        if (okButton != null)
        {
            // Subscribed after any action passed to CreateOKButton, so the caller's click action
            // comes first and the close request second.
            okButton.OnClick += onClickAction;
            background.Children.Add(okButton);
        }

        if (callback != null)
        {
            // The callback runs after the background is destroyed, not on the click itself.
            background.AfterDestroy += callback;
        }

        if (Icon != null)
        {
            background.Children.Add(Icon);
        }

        panelBuilder.IsDestroy += () =>
        {
            return !IsExist;
        };

        panelBuilder.AfterDestroy += () =>
        {
            // Restores the flag so the next popup is not destroyed as soon as it is built.
            IsExist = true;
        };

        return panelBuilder;
    }

    private static VFGameObjectBuilder CreateMask(IVFSprite sprite = null)
    {

        var buider = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            };

        if (sprite != null)
        {
            buider.Sprite = sprite;
        }

        buider.LocalPosition = new VFPosition(0f, 0f, 0f);
        buider.Height = ScreenUtil.MaskHeight;
        buider.Width = ScreenUtil.MaskWidth;
        buider.SpriteType = UIBasicSprite.Type.Sliced;

        return buider;
    }

    private static VFGameObjectBuilder CreateTextureMask(IVFTexture texture = null)
    {

        var buider = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
        };

        if (texture != null)
        {
            buider.Texture = texture;
        }

        buider.LocalPosition = new VFPosition(0f, 0f, 0f);
        // Sized from the configured base resolution instead of ScreenUtil's mask size. No sprite
        // type is set because a texture is used.
        buider.Height = VFSettingManager.Config.BaseHeight;
        buider.Width = VFSettingManager.Config.BaseWidth;
        

        return buider;
    }

    private static VFGameObjectBuilder CreateBackground(VFPosition position, int height, int width)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
                Sprite = PopUpAtlas.BgTutorial,
                Position = position,
                Height = height,
                Width = width,
                SpriteType = UIBasicSprite.Type.Sliced,
                Animation = new PopupAnimation
                {
                }
            
        };
    }

    /// <summary>
    /// cl is optional, and when omitted it is default(Color) with all components zero. The text
    /// gets a [b] prefix and is limited to three lines in a 400 by 200 box.
    /// </summary>
    private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, [Optional]Color cl, int fontSize = 28)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Title,
                Position = position,
                Message = new VFMessage("[b]" + message.Message),
                Height = 200,
                Width = 400,
                Font = ResourceFont.MainFont,
                FontSize = fontSize,
                MaxLine = 3,
                FontColor = cl,
        };
    }

    private static VFLabelBuilder CreateLabel(VFPosition position, int height, IVFMessage message,int fontSize = 20)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
                Position = position,
                Message = new VFMessage("[b]"+message.Message),
                Height = height,
                Width = 380,
                Font = ResourceFont.MainFont,
                FontSize = fontSize,
                SpacingY = 7,
        };
    }

    private static VFButtonBuilder CreateOKButton(VFPosition position, IVFMessage message, Action action = null, int width = 150, int height = 50)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.OKButton,
                Sprite = PopUpAtlas.ButtonPopupOK,
                Position = position,
        };
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);


        // A width or height of zero or less leaves the builder's own default in place.
        if (width > 0)
        {
            builder.Width = width;
        }

        if (height > 0)
        {
            builder.Height = height;
        }

        builder.SE = ResourceSE.SE_01;

        // A null message gives a button with no child label.
        if (message != null)
        {
            builder.Children.Add(CreateButtonLabel(message));
        }

        if (action != null)
        {
            builder.OnClick += action;
        }
        
        return builder;
    }

    private static VFLabelBuilder CreateButtonLabel(IVFMessage message)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.ButtonLabel,
            Height = 50,
            Width = 300,
            Message = message,
            Font = ResourceFont.MainFont,
                FontSize = 20,
                MaxLine = 2,
                LocalPosition = new VFPosition(0f, 0f, 0f),
        };
    }
}

/*
 * Waits until every texture in TextureList is on the device, then shows a time sale popup. The
 * popup displays a limit date, a term time shown twice, and a downloaded background image. Create
 * counts completions in a closure. Textures already present count at once, and the others count
 * when their download callback fires, whatever its result. When the count reaches the list size,
 * the current Unix time is stored in MyPagePrefs and the panel is built. The panel holds a mask
 * and a nested background with the labels and close button. A close flag is cleared by the button
 * and read by IsDestroy, and AfterDestroy calls the caller's callback.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

public class FileHuntTimeSalePopupBuildHelper : IMyPagePopup
{
    public string TimeSaleLimitDate { get; set; }
    public string TimeSaleTermTime { get; set; }
    public string TimeSaleBackgroundFileName { get; set; }
    public List<IVFTexture> TextureList { get; set; }

    public void Create(Action afterClosePopup)
    {
        // Shared by every callback invocation, so the panel is built once, on the call that brings
        // count equal to TextureList.Count. With an empty list no callback runs, so no panel is
        // built and afterClosePopup is never called.
        int count = 0;
        Action callback = delegate ()
        {
            count++;
            if (count == this.TextureList.Count)
            {
                // The timestamp is written only when the panel is actually built, not when Create
                // starts.
                MyPagePrefs.ShowedFileHuntTimeSalePopupDateAndTime = TimeUtil.GetUnixTime().ToString();
                this.CreatePanel(afterClosePopup).Create(null);
            }
        };

        foreach (IVFTexture texture in this.TextureList)
        {
            if (!texture.IsExist)
            {
                // The download's result flag is ignored: a failed download still counts toward the
                // total, so the popup opens after every texture has been attempted.
                VFDownloadDao dao = new VFDownloadDao(texture, delegate (IVFResource resorce, bool result)
                {
                    callback();
                }, null, false, false);
                dao.Execute(null);
            }
            else
            {
                // Textures already present count synchronously, so if all exist the panel is built
                // before Create returns.
                callback();
            }
        }
    }

    private IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
    {
        bool isExist = true;
        Action close = (() => { isExist = false; });
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.MyPagePopup;
        panel.Children.Add(this.CreateMask());
        panel.Children.Add(this.CreateBackground(close));
        panel.IsDestroy += (() => !isExist);
        panel.AfterDestroy += (() => afterClosePopup());
        return panel;
    }

    private VFGameObjectBuilder CreateMask()
    {
        VFGameObjectBuilder mask = new VFGameObjectBuilder();
        mask.NameAndDepth = Depth.Mask;
        mask.Sprite = PopUpAtlas.CommonMaskBackground;
        mask.SpriteType = UIBasicSprite.Type.Sliced;
        mask.LocalPosition = new VFPosition(VFPositionType.Center, null, 0f);
        mask.Height = ScreenUtil.MaskHeight;
        mask.Width = ScreenUtil.MaskWidth;
        return mask;
    }

    private VFGameObjectBuilder CreateBackground(Action close)
    {
        VFGameObjectBuilder background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.LocalPosition = new VFPosition(0f, 16f, 0f);
        background.Sprite = PopUpAtlas.BgPopupLarge;
        // The outer layer provides the large popup sprite and the animation; the downloaded
        // background and all labels sit on the inner layer as its children.
        background.Children.Add(this.CreateFileHuntBackground(close));
        background.Animation = new PopupAnimation();
        return background;
    }

    //背景
    private VFGameObjectBuilder CreateFileHuntBackground(Action close)
    {
        VFGameObjectBuilder background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.Texture = new DlTexture(this.TimeSaleBackgroundFileName);
        background.LocalPosition = new VFPosition(0f, 0f, 0f);
        background.Children.Add(this.CreateTimeSaleLimitDateLabel());
        background.Children.Add(this.CreateCloseButton(close));
        // The same term time text is shown twice, in different places at font sizes 36 and 24; the
        // colour tag is added here by the caller rather than inside the label method.
        background.Children.Add(this.CreateTimeSaleTermTimeLabel(new VFPosition(-159f, 266f, 0f), "[e3007e]" + this.TimeSaleTermTime, 36));
        background.Children.Add(this.CreateTimeSaleTermTimeLabel(new VFPosition(-8f, -183f, 0), "[e3007e]" + this.TimeSaleTermTime, 24));
        return background;
    }

    private VFLabelBuilder CreateTimeSaleLimitDateLabel()
    {
        VFLabelBuilder label = new VFLabelBuilder();
        label.NameAndDepth = Depth.Label;
        label.LocalPosition = new VFPosition(90f, 259f, 0);
        // Colour and bold tags are prepended in NGUI markup to the caller's date string.
        label.Message = new VFMessage("[ffffff][b]" + this.TimeSaleLimitDate);
        label.Height = 100;
        label.Width = 200;
        label.Font = ResourceFont.MainFont;
        label.FontSize = 20;
        label.MaxLine = 1;
        label.Alignment = NGUIText.Alignment.Center;
        return label;
    }

    /// <summary>
    /// Position, text and font size are passed in so one method builds both term time labels; size,
    /// line limit and alignment stay the same for both.
    /// </summary>
    private VFLabelBuilder CreateTimeSaleTermTimeLabel(VFPosition position, string timeSaleTermTime, int fontSize)
    {
        VFLabelBuilder label = new VFLabelBuilder();
        label.NameAndDepth = Depth.Label;
        label.LocalPosition = position;
        label.Message = new VFMessage(timeSaleTermTime);
        label.Height = 100;
        label.Width = 150;
        label.Font = ResourceFont.MainFont;
        label.FontSize = fontSize;
        label.MaxLine = 1;
        label.Alignment = NGUIText.Alignment.Center;
        return label;
    }

    private VFButtonBuilder CreateCloseButton(Action closeEvent)
    {
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = Depth.CloseButton;
        button.Sprite = PopUpAtlas.ButtonPopupClose;
        button.LocalPosition = new VFPosition(5f, -365f, 0f);
        button.SE = ResourceSE.SE_02;
        button.AddSetting += delegate (GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        button.OnClick += closeEvent;
        return button;
    }

    private enum Depth
    {
        Mask = 0,
        Background = 1,
        Icon = 2,
        Label = 3,
        CloseButton = 4,
    }
}

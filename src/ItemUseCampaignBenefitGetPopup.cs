/*
 * Shows a campaign reward popup once its downloadable textures are ready. Create waits until every
 * entry in TextureList is already present or has finished a download attempt. It then builds a
 * fading, rotating panel holding a screen mask, an effect prefab, and a background image that
 * carries a close button, a size-limited icon and a caption. Pressing close clears a flag that the
 * panel's IsDestroy check polls, and afterClosePopup runs after the panel is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANNEZO.Core;
using UnityEngine;

public class ItemUseCampaignBenefitGetPopup : IBenefitGetPopup
{
    public int ItemUseCampaignId { get; set; }

    public string GetPopupFileName { get; set; }
    public string GetPopupIconFileName { get; set; }
    public string GetPopupCaption { get; set; }

    /// <summary>
    /// Textures that Create waits for before building the panel; one callback is expected per
    /// entry.
    /// </summary>
    public List<IVFTexture> TextureList { get; set; }

    /// <summary>
    /// Each widget builder passes one of these values to NameAndDepth; members run from the
    /// backdrop mask up to the close button.
    /// </summary>
    enum Depth
    {
        Mask,
        Background,
        Icon,
        Label,
        CloseButton,

    }

    public void Create(Action afterClosePopup)
    {
        // Counts finished textures, and only the call that brings count to TextureList.Count
        // builds the panel. With an empty list no callback ever runs, so no popup is created. A
        // download's result is not inspected, so a finished attempt counts the same as a file that
        // already exists.
        var count = 0;
        Action callback = () =>
        {
            count++;
            if (count == TextureList.Count)
            {

                NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);
                var builder = CreatePanelBuilder(afterClosePopup);
                builder.Create(null);
            }
        };

        foreach (var texture in TextureList)
        {
            if (!texture.IsExist)
            {
                var download = new VFDownloadDao(texture, (resorce, result) =>
                {
                    callback();
                });
                download.Execute();
            }
            else
            {
                callback();
            }

        }
    }

    private VFPanelBuilder CreatePanelBuilder(Action afterClosePopup)
    {
        // Shared by the close button (through close) and IsDestroy: once close sets this to false,
        // IsDestroy reports true and the panel is destroyed.
        bool isExist = true;
        Action close = () =>
        {
            isExist = false;
        };

        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.MyPagePopup;
        panelBuilder.Children.Add(CreateMask());
        panelBuilder.Children.Add(CreateCampaignBackground(close));
        panelBuilder.Children.Add(CreatePrefabBuilder());

        panelBuilder.IsDestroy += () => { return !isExist; };
        panelBuilder.AfterDestroy += afterClosePopup;
        panelBuilder.Animation = new PopupRotateAnimation();

        // Fade-in: alpha starts at 0 and grows by 0.02 per Update, reaching 1 after about 50
        // updates. Update writes to uiPanel, so it relies on AddSetting having captured the
        // panel's UIPanel first.
        float alpha = 0.0f;
        UIPanel uiPanel = null;
        panelBuilder.AddSetting += (gameObject) =>
        {
            uiPanel = gameObject.GetComponent<UIPanel>();
            uiPanel.alpha = alpha;
        };

        panelBuilder.Update += (() =>
        {
            if (alpha < 1.0f)
            {
                alpha += 0.02f;
                uiPanel.alpha = alpha;
            }
        });
        return panelBuilder;
    }

    private VFGameObjectBuilder CreateMask()
    {
        // Sliced sprite stretched to the full display size, dimming everything behind the popup.
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.LocalPosition = new VFPosition(VFPositionType.Center);
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        return builder;
    }

    private VFGameObjectBuilder CreateCampaignBackground(Action close)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Position = new VFPosition(0.0f, 36.0f);
        // The close button, icon and caption are children of the background, so their positions
        // are relative to it.
        builder.Children.Add(CreateCloseButton(close));
        builder.Children.Add(CreateBenefitIcon());
        builder.Children.Add(CreateDeadlineLabelBuilder());
        builder.Texture = new DlTexture(GetPopupFileName);
        builder.HasBoxCollider = false;
        return builder;
    }

    private VFGameObjectBuilder CreateBenefitIcon()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Icon;
        builder.Position = new VFPosition(-96.0f, 24.0f);
        builder.Texture = new DlTexture(GetPopupIconFileName);

        // Fits the icon into 138x128. A width over 138 scales both sides to width 138: 276x200
        // gives rate 0.5 and 138x100. Otherwise a height over 128 scales it to height 128. Only
        // one branch runs, so the height is not checked again after width scaling, and an icon
        // within both limits keeps the builder's default size.
        var maxSizeWidth = 138;
        var maxSizeHeight = 128;
        // The texture is read while the builder is assembled, which happens after Create's
        // download wait.
        var texture = builder.Texture.GetTexture();
        if (texture.width > maxSizeWidth)
        {
            var rate = (float)maxSizeWidth / texture.width;
            builder.Width = maxSizeWidth;
            builder.Height = (int)(texture.height * rate);
        }
        else if (texture.height > maxSizeHeight)
        {
            var rate = (float)maxSizeHeight / texture.height;
            builder.Width = (int)(texture.width * rate);
            builder.Height = maxSizeHeight;
        }

        builder.HasBoxCollider = false;
        return builder;
    }

    private VFLabelBuilder CreateDeadlineLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;

        builder.Message = new VFMessage(GetPopupCaption);
        builder.Width = 200;
        builder.FontSize = 24;
        builder.FontColor = Color.black;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.LocalPosition = new VFPosition(81.00f, -9.0f);
        return builder;
    }

    private static VFButtonBuilder CreateCloseButton(Action close)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(5, -134);
        builder.SE = ResourceSE.SE_02;

        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // Clicking only runs close, which makes IsDestroy report true on a later poll.
        builder.OnClick += close;

        return builder;
    }

    /// <summary>
    /// Coroutine that yields until the WWW request for imageUrl completes, then assigns the result
    /// to the UITexture and sizes the widget to the image's pixel size. The using block disposes
    /// the request afterwards.
    /// </summary>
    System.Collections.IEnumerator DrawWWWImage(string imageUrl, UITexture texture)
    {
        using (var www = new WWW(imageUrl))
        {
            while (!www.isDone) yield return www;
            texture.mainTexture = www.texture;
            texture.width = www.texture.width;
            texture.height = www.texture.height;
        }
    }

    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        // Sets the effect prefab's UIPanel depth to 92 once its object exists.
        var builder = new VFPrefabBuilder((gameobject) =>
        {
            var panel = gameobject.GetComponent<UIPanel>();
            panel.depth = 92;
        });

        var prefab = new LoginBonusEffectPrefab();

        builder.Name = "LoginBonusEffect";
        builder.Prefab = prefab;
        builder.LocalPosition = new VFPosition(
            0f
            , 62.0f);
        return builder;
    }


}

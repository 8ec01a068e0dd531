/*
 * Shows a modal popup for a character file, built from Dto: its thumbnail, its number, its rarity
 * shown as stars, and the title and caption of its get condition. Create builds an outer panel
 * holding a full-screen mask and an inner panel that fades in, which carries an effect prefab and
 * the background with its labels and close button. Closing works through shared state: the close
 * button sets IsPopupMaskPanelDestroy, the outer panel's IsDestroy check reads it, and
 * AfterDestroy clears it and runs the caller's close action. Dto must be set before Create, since
 * every label reads it while being built.
 */
using System.Text;
using UnityEngine;
using LANNEZO.Core;

public class CharaFileGainPopup : IMyPagePopup
{
    public OtokoFileDto Dto;

    private enum Depth
    {
        Mask,
        PopupBackground,
        CloseButton,
        RankIcon,
        UngainOtokoFileIcon,
        StoryIcon,
        comment
    }

    /// <summary>
    /// True from a close-button click until the outer panel has been destroyed.
    /// </summary>
    private bool IsPopupMaskPanelDestroy = false;
    private UITexture Thumnail;//ゲット時には使用しないが閲覧メニュー用に残しておく

    /// <summary>
    /// popupCloseAction may be null and is then skipped after closing.
    /// </summary>
    public void Create(System.Action popupCloseAction)
    {
        CreateMaskPanelBuilder(popupCloseAction).Create();
    }

    private IVFPanelBuilder CreateMaskPanelBuilder(System.Action popupCloseAction)
    {
        // The mask is listed first, so it sits behind the content panel.
        var panelBuilder = new VFPanelBuilder() { Children = {
                                                    CreateCommonMask(),
                                                    CreatePanelBuilder(popupCloseAction)
                                                 } };

        panelBuilder.NameAndDepth = PanelDepth.EventStorymapDetailPopupScrollView;

        // Polled by the panel; it only turns true after the close button is clicked.
        panelBuilder.IsDestroy += () =>
        {
            return IsPopupMaskPanelDestroy;
        };

        panelBuilder.AfterDestroy += () =>
        {
            // Cleared so the same instance can be shown again without closing at once.
            IsPopupMaskPanelDestroy = false;
            if (popupCloseAction != null) { popupCloseAction(); }
        };

        return panelBuilder;
    }

    private IVFPanelBuilder CreatePanelBuilder(System.Action popupCloseAction)
    {
        var panelBuilder = new VFPanelBuilder();

        panelBuilder.Children.Add(CreatePrefabBuilder());
        panelBuilder.NameAndDepth = PanelDepth.EventStorymapUnGainOtokoFilePopup;
        panelBuilder.Children.Add(CreatePopupBackgroundBuilder());
        panelBuilder.Animation = new PopupRotateAnimation();

        // alpha is local to each CreatePanelBuilder call, so every popup starts its own fade at 0.
        var alpha = 0f;
        UIPanel uiPanel = null;
        panelBuilder.AddSetting += (GameObject gameObject) =>
        {
            // Update dereferences uiPanel, so this setting must run before the first Update.
            uiPanel = gameObject.GetComponent<UIPanel>();
            uiPanel.alpha = alpha;
        };

        panelBuilder.Update += () =>
        {
            if (alpha < 1f)
            {
                // Adds 0.02 per update, so the panel reaches full opacity after about 50 updates;
                // once alpha is 1 or more it is left as it is.
                alpha = alpha + 0.02f;
                uiPanel.alpha = alpha;
            }
        };

        return panelBuilder;
    }

    private IVFGameObjectBuilder CreatePopupBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.Position = new VFPosition(0, 0);
        builder.Texture = CharaFileGainCommonTexture.CharaFileGainPopupBackground;
        builder.NameAndDepth = Depth.PopupBackground;

        builder.Children.Add(CreateUnGainOtokoFileIcon());
        builder.Children.Add(CreateUnGainOtokoFileNoLabel());
        builder.Children.Add(CreateUnGainOtokoFileRarityLabel());
        builder.Children.Add(CreateUnGainOtokoFileGetConditionTitle());
        builder.Children.Add(CreateUnGainOtokoFileGetConditionCaption());
        builder.Children.Add(CreateCloseButton());

        builder.Animation = new PopupAnimation();
        
        return builder;
    }
    
    private IVFGameObjectBuilder CreateUnGainOtokoFileNoLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.comment;
        // Pads to at least three digits: 7 shows "007" and 1234 shows "1234".
        builder.Message = new VFMessage(Dto.FileNumber.ToString("000"));
        builder.FontSize = 28;
        builder.Width = 100;
        builder.FontColor = Color.black;
        builder.LocalPosition = new VFPosition(86,37,0);
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ClampContent;
        return builder;
    }

    private IVFGameObjectBuilder CreateUnGainOtokoFileRarityLabel()
    {
        StringBuilder rarity = new StringBuilder();
        // One star per rarity point: a Rarity of 3 gives "★★★", and 0 or a negative value gives an
        // empty label.
        for (int i = 0; i < Dto.Rarity; i++)
        {
            rarity.Append("★");
        }

        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.comment;
        builder.Message = new VFMessage(rarity.ToString());
        builder.FontSize = 22;
        builder.Width = 200;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.LocalPosition = new VFPosition(160, -3, 0);
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ClampContent;
        return builder;
    }

    private IVFGameObjectBuilder CreateUnGainOtokoFileGetConditionTitle()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.comment;
        builder.Message = Dto.GetConditionTitle;
        builder.FontSize = 16;
        builder.Width = 265;
        builder.LocalPosition = new VFPosition(39f, -95f, 0f);
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ClampContent;
        builder.FontColor = SiteSettings.SiteColorMain;
        return builder;
    }

    private IVFGameObjectBuilder CreateUnGainOtokoFileGetConditionCaption()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.comment;
        builder.Message = Dto.GetConditionCaption;
        builder.FontSize = 16;
        builder.Width = 265;
        builder.FontColor = Color.black;
        builder.LocalPosition = new VFPosition(39f, -122f, 0f);
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ClampContent;
        return builder;
    }

    private VFGameObjectBuilder CreateCommonMask()
    {
        var builder = new VFGameObjectBuilder();
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.NameAndDepth = Depth.Mask;
        builder.Position = new VFPosition(0, 0);
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        builder.SpriteType = UIBasicSprite.Type.Sliced;

        return builder;
    }

    private VFButtonBuilder CreateCloseButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.LocalPosition = new VFPosition(0, -205);
        builder.SE = ResourceSE.SE_02;
        builder.OnClick += () =>
        {
            // Only sets the flag; the outer panel closes when it next checks IsDestroy.
            IsPopupMaskPanelDestroy = true;
        };

        return builder;
    }

    private VFButtonBuilder CreateUnGainOtokoFileIcon()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.UngainOtokoFileIcon;
        builder.LocalPosition = new VFPosition(-101, 13, 0); ;
        // The thumbnail is put on a button builder with no click handler.
        builder.Texture = Dto.OtokoFileThumbnail;

        return builder;
    }

    private IVFGameObjectBuilder CreatePrefabBuilder()
    {
		var prefabBuilder = new VFPrefabBuilder();
		var prefab = new OtokoFileGainPopupEffectPrefab();
		// Name given to the created effect object.
		prefabBuilder.Name = "OtokoFileGainPopupEffect";
		//生成するprefabを指定
		prefabBuilder.Prefab = prefab;
		return prefabBuilder;
	}
}

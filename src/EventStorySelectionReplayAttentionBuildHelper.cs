/*
 * Builds and shows a replay confirmation popup made of a full-screen mask and a background that
 * holds a charm, an OK button and a reselect button. Create assembles the builder tree and then
 * calls Create on the root panel. Both buttons run one closing action that clears a captured flag,
 * and the panel's IsDestroy check becomes true once that flag is cleared. Only OK also runs the
 * caller's callback.
 */
using UnityEngine;
using LANNEZO.Core;

public static class EventStorySelectionReplayAttentionBuildHelper
{
    /// <summary>
    /// Values rise in declared order, from Mask at 0 to Label at 6, and each child passes one of
    /// them as NameAndDepth.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Charm,
        EpisodeName,
        NGButton,
        OKButton,
        Label
    }

    public static void Create(System.Action callback)
    {
        var background = CreateReplayStartPanel(callback);
        background.Create();
    }

    private static IVFGameObjectBuilder CreateReplayStartPanel(System.Action callback)
    {
        var isExist = true;
        // Both buttons run this closure, and the flag it clears is read by IsDestroy below; this
        // is the panel's only link to the buttons.
        System.Action popup = () => { isExist = false; };
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
            Children =
            {
                CreateMask(), 
                CreateReplayStartBackground(callback, popup),
            },
            IsDestroy = () => !isExist
        };
    }

    /// <summary>
    /// Sized 100 larger than the configured base width and height, so it reaches past the base
    /// screen area.
    /// </summary>
    private static VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            LocalPosition = new VFPosition(0, 0),
            Height = VFSettingManager.Config.BaseHeight + 100,
            Width = VFSettingManager.Config.BaseWidth + 100
        };
    }

    /// <summary>
    /// OK gets callback + close, a combined delegate that invokes callback first and then close; if
    /// callback is null, the sum is just close. Reselect gets close alone, so it dismisses without
    /// running the callback.
    /// </summary>
    private static VFGameObjectBuilder CreateReplayStartBackground(System.Action callback, System.Action close)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth     = Depth.Background,
            Texture          = new DlTexture("bg_event_chara_root_selection_replay_confirm.png"),
            LocalPosition    = new VFPosition(0,26),
            Animation        = new PopupAnimation(),
            Children =
            {
                CreateCharm(),
                CreateOKButton(callback + close),
                CreateReselectButton(close),
            }
        };
    }

    /// <summary>
    /// Width is fixed at 400, and line spacing is a fifth of the font size using integer division,
    /// so size 24 gives 4 and size 30 gives 6.
    /// </summary>
    private static VFLabelBuilder CreateMessage(IVFMessage message, VFPosition position, int fontSize, int height = 100)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            LocalPosition = position,
            Message = message,
            Width = 400,
            Height = height,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            Alignment = NGUIText.Alignment.Center,
            SpacingY = fontSize / 5,
        };
    }
    
    
    private static VFGameObjectBuilder CreateCharm()
    {
        return new VFGameObjectBuilder(gameObject =>
        {
            // Setting the pivot to Top makes the position below anchor the charm's top edge.
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth  = Depth.Charm,
            Sprite        = EventStorySelectionAttentionAtlas.Charm,
            Position      = new VFPosition(146.5f, 238),
            Animation     = new CharmRightAnimation(),
        };
    }
    
    private static VFButtonBuilder CreateOKButton(System.Action action)
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.OKButton,
            Sprite = EventStorySelectionAttentionAtlas.ButtonOK,
            Position = new VFPosition(-69, -151),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_01,
            OnClick = action,
        };
    }
    
    private static VFButtonBuilder CreateReselectButton(System.Action action)
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.NGButton,
            Sprite = EventStorySelectionAttentionAtlas.ButtonNG,
            Position = new VFPosition(74, -151),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_01,
            OnClick = action
        };
    }
}

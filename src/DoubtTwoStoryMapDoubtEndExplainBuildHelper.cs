/*
 * Shows a one-screen popup that explains endings, made of a full-screen mask and a textured
 * background that carries the popup animation and, as its child, the close button. Clicking close
 * clears the captured isExist flag, after which the panel's IsDestroy check reports true. No
 * callback runs and the popup is not rebuilt.
 */
using System;
using LANNEZO.Core;

public static class DoubtTwoStoryMapDoubtEndExplainBuildHelper
{
    public static void Create()
    {
        CreatePanel().Create();
    }

    private static IVFGameObjectBuilder CreatePanel()
    {
        // This flag belongs to one panel, and only the close button changes it.
        var isExist = true;
        Action action = () =>
        {
            isExist = false;
        };

        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.CommonPopup;
        panel.Children.Add(CreateMask());
        panel.Children.Add(CreateBackground(action));
        panel.IsDestroy += () => !isExist;
        return panel;
    }

    private static VFGameObjectBuilder CreateMask()
    {
        var mask = new VFGameObjectBuilder();
        mask.NameAndDepth = Depth.Mask;
        mask.Sprite = StoryMapDoubtEndExplainAtlas.Mask;
        mask.LocalPosition = new VFPosition(0, 0, 0);
        // The mask is 100 units larger than the base size so it covers past the screen edges.
        mask.Height = VFSettingManager.Config.BaseHeight + 100;
        mask.Width = VFSettingManager.Config.BaseWidth + 100;
        return mask;
    }

    private static VFGameObjectBuilder CreateBackground(Action close)
    {
        var background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.Texture = DoubtTwoStoryMapDoubtPartTexture.ExplainEnd;
        background.LocalPosition = new VFPosition(0, 11, 0);
        // The animation sits on the background rather than the panel, so the close button moves
        // with it as its child.
        background.Animation = new PopupAnimation();
        background.Children.Add(CreateCloseButton(close));
        return background;
    }

    private static VFButtonBuilder CreateCloseButton(Action action)
    {
        var closeButton = new VFButtonBuilder();
        closeButton.NameAndDepth = Depth.CloseButton;
        closeButton.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
        closeButton.LocalPosition = new VFPosition(5, -352, 0);
        closeButton.AddSetting += ButtonUtility.PressedScaleUpEffect;
        closeButton.SE = ResourceSE.SE_02;
        closeButton.OnClick = action;
        return closeButton;
    }

    private enum Depth
    {
        Mask = 0,
        Background = 1,
        CloseButton = 2,
    }
}

/*
 * Shows a balloon made of a background texture carrying a bold text label, plus an effect prefab.
 * After creation, the prefab's MypageEventNoticeAnimationController is fetched and handed the
 * balloon GameObject. Create first stores the text and texture in static fields that the builder
 * methods read, then builds and creates the panel. Every call therefore overwrites the state left
 * by the previous one, Controller included.
 */
using UnityEngine;
using LANNEZO.Core;

public static class MyPageEventButtonBalloonBuildHelper
{
    private static IVFTexture BalloonTexture;
    private static VFMessage BalloonText;
    private static GameObject Balloon;
    /// <summary>
    /// Holds the controller found in the most recently created prefab, so callers see only the
    /// latest balloon's controller.
    /// </summary>
    public static MypageEventNoticeAnimationController Controller;

    public static void Create(string text,IVFTexture texture)
    {
        BalloonTexture = texture;
        // The [b] prefix renders the whole text in bold.
        BalloonText = new VFMessage("[b]"+ text);
        CreatePanel().Create();
    }

    private static IVFGameObjectBuilder CreatePanel()
    {
        bool isExist = true;
        // The panel's IsDestroy reports true only once this action has set isExist to false.
        System.Action close = () => { isExist = false; };
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MypageEventButtonBalloon;
        builder.Children.Add(CreateBackground(close));
        builder.Children.Add(CreateMyPageEventNoticePrefabBuilder());
        builder.IsDestroy += () => !isExist;
        return builder;
    }

    private static VFGameObjectBuilder CreateBackground(System.Action close)
    {
        // This callback stores the created background as Balloon, which the prefab callback then
        // hands to the controller. The background is added as the earlier child of the panel.
        VFGameObjectBuilder background = new VFGameObjectBuilder(gameObject => { Balloon = gameObject; });
        background.NameAndDepth = Depth.Background;
        background.Texture = BalloonTexture;
        background.LocalPosition = new VFPosition(-500.0f, -288, 0);
        background.HasBoxCollider = false;
        background.Children.Add(CreateDateLabel());
        return background;
    }
    private static VFLabelBuilder CreateDateLabel()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.DateText;
        builder.Height = 60;
        builder.Width = 120;
        builder.FontSize = 18;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Message = BalloonText;
        
        builder.LocalPosition = new VFPosition(-2.0f, -12.6f, 0);

        return builder;
    }
    private static IVFGameObjectBuilder CreateMyPageEventNoticePrefabBuilder()
    {
        VFPrefabBuilder builder =
            new VFPrefabBuilder(gameObject =>
            {
                // GetComponentInChildren searches the prefab's whole hierarchy, so the controller
                // may sit on a child object rather than the root.
                Controller = gameObject.GetComponentInChildren<MypageEventNoticeAnimationController>();
                Controller.Balloon = Balloon;
            });
        builder.Prefab = new MypageEventNoticeEffectPrefab();
        builder.Name = "MypageEventNoticeEffectPrefab";
        return builder;
    }

    private enum Depth
    {
        Background,
        DateText
    }
}

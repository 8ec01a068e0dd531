/*
 * Shows a balloon with a bold text label on a background texture, plus an effect prefab. After
 * creation, the prefab's MypageJudgeNoticeAnimationController is looked up and given the balloon
 * GameObject. Create stores the text and texture in static fields, which the builder methods read
 * while the panel is built and created. Each call therefore replaces the previous state and the
 * exposed Controller.
 */
using UnityEngine;
using LANNEZO.Core;

public static class MyPageJudgeButtonBalloonBuildHelper
{
    private static IVFTexture BalloonTexture;
    private static VFMessage BalloonText;
    private static GameObject Balloon;
    public static MypageJudgeNoticeAnimationController Controller;

    public static void Create(string text, IVFTexture texture)
    {
        BalloonTexture = texture;
        BalloonText = new VFMessage("[b]" + text);
        CreatePanel().Create();
    }

    private static IVFGameObjectBuilder CreatePanel()
    {
        bool isExist = true;
        // IsDestroy turns true only after this action clears isExist.
        System.Action close = () => { isExist = false; };
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MypageJudgeButtonBalloon;
        builder.Children.Add(CreateBackground(close));
        builder.Children.Add(CreateMyPageJudgeNoticePrefabBuilder());
        builder.IsDestroy += () => !isExist;
        return builder;
    }

    private static VFGameObjectBuilder CreateBackground(System.Action close)
    {
        // Captures the created background as Balloon for the prefab callback. That callback
        // belongs to a child added after this one.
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
        builder.FontSize = 19;
        // The text keeps the label's default colour, since no FontColor is set here.
        builder.Message = BalloonText;

        builder.LocalPosition = new VFPosition(-2.0f, -20, 0);

        return builder;
    }
    private static IVFGameObjectBuilder CreateMyPageJudgeNoticePrefabBuilder()
    {
        VFPrefabBuilder builder =
            new VFPrefabBuilder(gameObject =>
            {
                Controller = gameObject.GetComponentInChildren<MypageJudgeNoticeAnimationController>();
                // If the prefab holds no such controller, GetComponentInChildren returns null and
                // this assignment throws.
                Controller.Balloon = Balloon;
            });
        builder.Prefab = new MypageJudgeNoticeEffectPrefab();
        builder.Name = "MypageEventNoticeEffectPrefab";
        return builder;
    }

    private enum Depth
    {
        Background,
        DateText
    }
}

/*
 * Builds the OutsideMask panel from two tiled side strips, each 100 wide and as tall as the
 * display, placed at x -290 and 290. While IsMock is true, the panel also gets a full-screen
 * texture that fades from opaque to clear. That fading mask drives itself through the builder's
 * Update and IsDestroy callbacks. These callbacks share the timer and progress locals captured by
 * their lambdas, so each Create call gets a fresh fade.
 */
using UnityEngine;
using LANNEZO.Core;

public static class MaskBuildHelper
{
    private static readonly IVFTexture Mask = new MaskTexture();
    private const float AlphaRate = 1f;
    private const float FadeTime = 0.3f;
    private class MaskTexture : AbstractVFTexture
    {
        protected override string Name { get { return "OutsideMask"; } }
    }
    private static bool IsMock = true;

    public enum Depth
    {
        CenterMask,
        LeftMask,
        RightMask
    }

    private enum Status
    {
        Create,
        Destroy
    }

    public static void Create()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.OutsideMask;
        panelBuilder.Children.Add(CreateLeftMask());
        panelBuilder.Children.Add(CreateRightMask());
        if (IsMock)
        {
            panelBuilder.Children.Add(CreateFadeInMask());
        }
        panelBuilder.Create();
    }

    private static IVFGameObjectBuilder CreateLeftMask()
    {
        VFGameObjectBuilder mask = new VFGameObjectBuilder();
        mask = new VFGameObjectBuilder();
        mask.NameAndDepth = Depth.LeftMask;
        mask.Sprite = SideMaskAtlas.Mask;
        mask.SpriteType = UIBasicSprite.Type.Tiled;
        mask.Height = (int) ScreenUtil.DisplayHeight;
        mask.Width = 100;
        mask.LocalPosition = new VFPosition(-290, 0, -1);
        // Rotating the left strip 180 degrees about z turns the shared tiled sprite to face the
        // opposite way from the right strip.
        mask.LocalEulerAngles = new Vector3(0, 0, 180);
        return mask;
    }

    private static IVFGameObjectBuilder CreateRightMask()
    {
        VFGameObjectBuilder mask = new VFGameObjectBuilder();
        mask.NameAndDepth = Depth.RightMask;
        mask.Sprite = SideMaskAtlas.Mask;
        mask.SpriteType = UIBasicSprite.Type.Tiled;
        mask.Height = (int) ScreenUtil.DisplayHeight;
        mask.Width = 100;
        mask.LocalPosition = new VFPosition(290, 0, -1);
        return mask;
    }

    private static IVFGameObjectBuilder CreateFadeInMask()
    {
        UITexture texture = null;
        float timer = 0;
        float progressRate = 0;
        // texture is filled in by this creation callback, and Update dereferences it, so Update
        // must not run before the GameObject is created.
        VFGameObjectBuilder mask = new VFGameObjectBuilder(gameObject => { texture = gameObject.GetComponent<UITexture>(); });
        mask.NameAndDepth = Depth.CenterMask;
        mask.Texture = Mask;
        mask.Height = (int) ScreenUtil.DisplayHeight;
        mask.Width = (int) ScreenUtil.DisplayWidth;
        mask.LocalPosition = new VFPosition(0, 0, 0);
        mask.Update = () =>
        {
            timer += Time.deltaTime;
            // With FadeTime 0.3 and AlphaRate 1, a timer of 0.15 gives progressRate 0.5 and alpha
            // 0.5. At 0.3, alpha reaches 0 and IsDestroy turns true.
            progressRate = timer/FadeTime;
            texture.alpha = 1 - (progressRate * AlphaRate);
        };
        // Destruction is checked against progressRate, so a frame that overshoots 0.3 seconds
        // still removes the mask even though alpha has gone below zero.
        mask.IsDestroy = () => progressRate >= 1;
        return mask;
    }
}

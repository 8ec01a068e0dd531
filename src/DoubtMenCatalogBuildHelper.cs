/*
 * Shows a popup holding a downloaded catalog image for the current episode over a mask, closed
 * with a button. A static flag drives the panel's destroy condition. Create clears it, the close
 * button sets it and restores the footer buttons, and AfterDestroy clears it again, so every
 * catalog panel built shares this one flag.
 */
using UnityEngine;
using LANNEZO.Core;

public class DoubtMenCatalogBuildHelper
{
    /// <summary>
    /// The placeholder takes EpisodeId minus one, e.g. episode 3 loads bg_whoisdoubt_2.png.
    /// </summary>
    public static readonly string CatalogFileName = "bg_whoisdoubt_{0}.png";

    private static bool IsDestroy { get; set; }

    public static void Create()
    {
        // Clears a flag a previous close may have left true, which would otherwise make the new
        // panel meet its destroy condition at once.
        IsDestroy = false;
        CreateDoubtMenCatalogPanel().Create();
    }

    private static IVFPanelBuilder CreateDoubtMenCatalogPanel()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.DoubtMenCatalog;
        builder.Children.Add(CreateMaskBuilder());
        builder.Children.Add(CreateBaseBuilder());
        builder.IsDestroy = builder.IsDestroy + (() => IsDestroy);
        // Resets the flag after teardown so the next Create starts from false.
        builder.AfterDestroy = builder.AfterDestroy + (() => IsDestroy = false);
        return builder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        builder.LocalPosition = new VFPosition(VFPositionType.Center);
        return builder;
    }

    private static IVFGameObjectBuilder CreateBaseBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Base;
        builder.Sprite = PopUpAtlas.BgPopupLarge;
        builder.Position = new VFPosition(0, 0, 0);
        builder.Animation = new PopupAnimation();
        builder.Children.Add(CreateCatalogBuilder());
        builder.Children.Add(CreateCloseButtonBuilder());
        return builder;
    }

    private static IVFGameObjectBuilder CreateCatalogBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Catalog;
        builder.Texture = new DlTexture(string.Format(CatalogFileName, SessionManager.Story.EpisodeId - 1));
        builder.Position = new VFPosition(0, 0, 0);
        return builder;
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(5, -352, 0);
        builder.SE = ResourceSE.SE_02;

        builder.OnClick += () =>
        {
            // Raising the flag is what closes the panel; the footer revert runs in the same click.
            IsDestroy = true;
            FooterBuildHelper.RevertFooterButtonsState();
        };
        return builder;
    }

    private enum Depth
    {
        Mask,
        Base,
        Catalog,
        CloseButton,
    }
}

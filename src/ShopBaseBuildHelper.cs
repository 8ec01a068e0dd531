/*
 * Builds the shop's base panel (mask, background and close button) once and tears it down through
 * a shared static flag. Create resets the flag and builds only when no base object is cached. The
 * panel's IsDestroy predicate reports the flag, and AfterDestroy clears it. The close button sets
 * the flag once the shop request calls back.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class ShopBaseBuildHelper
{
    /// <summary>
    /// Only the close button's request callback sets this true. The panel's IsDestroy reads it, and
    /// it is cleared again after destroy and on each Create.
    /// </summary>
    public static bool IsBaseDestroy;

    /// <summary>
    /// Filled by the panel's AddSetting when the base is built, and used by Create to avoid
    /// building a second base.
    /// </summary>
    public static GameObject ShopBaseGameObject;

    public static void Create()
    {
        IsBaseDestroy = false;
        // Unity's overloaded equality makes a destroyed GameObject compare equal to null. After
        // the base is destroyed, this check lets a new one be built even though the field is never
        // cleared here.
        if (ShopBaseBuildHelper.ShopBaseGameObject == null)
        {
            CreateBasePanelBuilder().Create();
        }
    }

    private static IVFPanelBuilder CreateBasePanelBuilder()
    {
        VFPanelBuilder builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.ShopBase,
            Children = 
            {
                CreateMaskBuilder(),
                CreateShopBackgroundBuilder(),
                CreateCloseButton()
            }
        };
        builder.IsDestroy += delegate
        {
            return ShopBaseBuildHelper.IsBaseDestroy;
        };
        builder.AfterDestroy += delegate
        {
            ShopBaseBuildHelper.IsBaseDestroy = false;
        };
        builder.AddSetting += delegate(GameObject gameObject)
        {
            ShopBaseBuildHelper.ShopBaseGameObject = gameObject;
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateShopBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = ShopDepth.ShopBackGround,
            Texture = ShopTexture.ShopBackground,
            LocalPosition = new VFPosition(0f, -13f, 0f),
            HasBoxCollider = false
        };
    }

    private static IVFGameObjectBuilder CreateCloseButton()
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = ShopDepth.ShopFooter,
            Position = new VFPosition(0f, -378f, 0f),
            Sprite = PopUpAtlas.ButtonPopupClose,
            SE = ResourceSE.SE_02
        };
        builder.AddSetting += delegate(GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += delegate
        {
            new ShopDao(delegate(bool result)
            {
                // The flag is set whatever result reports, so the base closes even when the
                // request fails. The ticket popup then opens only when the shop was entered from
                // between stories.
                ShopBaseBuildHelper.IsBaseDestroy = true;
                if (SessionManager.Story.IsFromBetweenStory)
                {
                    StoryPopupBuildHelper.CreateAskUsingTicketPopup();
                }
            }).Execute();
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = ShopDepth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            Height = (int)ScreenUtil.MaskHeight,
            Width = (int)ScreenUtil.MaskWidth
        };
    }
}

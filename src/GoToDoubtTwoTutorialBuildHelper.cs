/*
 * Builds the tutorial overlay that points the player toward the second doubt part. It is one panel
 * at the tutorial-mask depth holding a mask texture, two plain mask strips and a finger pointer.
 * Each call to Create assembles a fresh builder tree and creates it, and nothing is kept between
 * calls.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 疑惑編②へ遷移チュートリアルBuildHelper
/// </summary>
public static class GoToDoubtTwoTutorialBuildHelper
{
    /// <summary>
    /// 生成
    /// </summary>
    public static void Create()
    {
        CreatePanelBuilder()
        .Create();
    }

    /// <summary>
    /// パネルBuilderを生成
    /// </summary>
    /// <returns>パネルBuilder</returns>
    private static IVFGameObjectBuilder CreatePanelBuilder()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.TutorialMask,
            Children =
            {
                CreateMaskImageBuilder(),
                CreateUpperMaskBuilder(),
                CreateLowerMaskBuilder(),
                CreateArrowBuilder()
            }
        };
    }

    /// <summary>
    /// 指Builder生成
    /// </summary>
    /// <returns>指</returns>
    private static IVFGameObjectBuilder CreateArrowBuilder()
    {
        // The pointer settings go into a FingerDto, and FingerBuildHelper turns them into a
        // builder; the position is local to the panel.
        var dto = new FingerDto
        {
            Direction = FingerDirection.TopLeft,
            LocalPosition = new VFPosition(145, -350),
            NameAndDepth = Depth.Arrow,
            IsHideAttention = true
        };

        return FingerBuildHelper.CreateBuilder(dto);
    }

    /// <summary>
    /// マスク画像Builder生成
    /// </summary>
    /// <returns>マスク画像Builder</returns>
    private static IVFGameObjectBuilder CreateMaskImageBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.MaskImage,
            Texture = StoryMapDoubtPartTexture.TutorialMask,
            HasBoxCollider = false,
        };
    }

    /// <summary>
    /// マスク画像Builder生成(上)
    /// </summary>
    /// <returns>マスク画像Builder</returns>
    private static IVFGameObjectBuilder CreateUpperMaskBuilder()
    {
        // Both strips share Depth.Mask and the mask width, and differ only in height (670 here, 95
        // below) and Y position (95 here, -383 below).
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Width = ScreenUtil.MaskWidth,
            Height = 670,
            Position = new VFPosition(0, 95),
        };
    }

    /// <summary>
    /// マスク画像Builder生成(下)
    /// </summary>
    /// <returns>マスク画像Builder</returns>
    private static IVFGameObjectBuilder CreateLowerMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Width = ScreenUtil.MaskWidth,
            Height = 95,
            Position = new VFPosition(0, -383),
        };
    }

    /// <summary>
    /// 階層定義
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Members take the values 0, 1 and 2 in declaration order; both strips use Mask, the
        /// texture uses MaskImage and the finger uses Arrow.
        /// </summary>
        Mask,
        MaskImage,
        Arrow,
    }
}

/*
 * Screen-fit settings: a manual height, four edge values (Top, Bottom, Left, Right), and the
 * vertical and horizontal drawable extents as floats.
 */
namespace LANNEZO.Core
{
    public interface IVFDisplayFitType
    {
        int ManualHeight { get; }

        float Top { get; }

        float Bottom { get; }

        float Left { get; }

        float Right { get; }

        /// <summary>上下の広さ</summary>
        float DrawHeight { get; }

        /// <summary>左右の広さ</summary>
        float DrawWidth { get; }
    }
}

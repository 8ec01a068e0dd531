/*
 * Nine anchor positions listed row by row over a three-by-three grid, with Center in the middle.
 */
namespace LANNEZO.Core
{
    public enum VFPositionType
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }
}

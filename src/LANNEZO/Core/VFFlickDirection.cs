/*
 * Nine flick directions listed row by row over a three-by-three grid, with Center in the middle.
 */
namespace LANNEZO.Core
{
    public enum VFFlickDirection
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

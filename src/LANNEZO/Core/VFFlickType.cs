/*
 * Classifies a swipe from its start and end positions into a VFFlickDirection, using one of four
 * shared strategy instances. The public GetDirection takes the x and y displacement, ignores z,
 * and passes it to the strategy's override. LeftRight and TopBottom each judge a single axis;
 * FourWay judges whichever axis moved further; EightWay uses the straight-line distance and the
 * angle to pick one of eight 45-degree sectors. Every strategy returns Center when the judged
 * movement does not exceed the threshold.
 */
using UnityEngine;


namespace LANNEZO.Core
{


public abstract class VFFlickType : IVFFlickType {
    public static readonly IVFFlickType LeftRight = new LeftRightType();
    public static readonly IVFFlickType TopBottom = new TopBottomType();
    public static readonly IVFFlickType FourWay = new FourWayType();
    public static readonly IVFFlickType EightWay = new EightWayType();

    public VFFlickDirection GetDirection(Vector3 startPosition, Vector3 endPosition, float threshold) {
        float directionX = endPosition.x - startPosition.x;
        float directionY = endPosition.y - startPosition.y;
        return GetDirection(directionX, directionY, threshold);
    }

    protected abstract VFFlickDirection GetDirection(float directionX, float directionY, float threshold);

    /// <summary>
    /// The check is inclusive: a move of exactly threshold is still Center. Any larger positive x
    /// is Right, and any larger negative x is Left.
    /// </summary>
    protected VFFlickDirection JudgeLeftRight(float directionX, float threshold) {
        float absX = Mathf.Abs(directionX);
        if (absX <= threshold) {
            return VFFlickDirection.Center;
        }
        if (0.0F < directionX) {
            return VFFlickDirection.Right;
        }
        return VFFlickDirection.Left;
    }

    /// <summary>
    /// The same rule applies on the y axis: positive y maps to Top and negative y to Bottom, beyond
    /// an inclusive threshold.
    /// </summary>
    protected VFFlickDirection JudgeTopBottom(float directionY, float threshold) {
        float absY = Mathf.Abs(directionY);
        if (absY <= threshold) {
            return VFFlickDirection.Center;
        }
        if (0.0F < directionY) {
            return VFFlickDirection.Top;
        }
        return VFFlickDirection.Bottom;
    }

    private class LeftRightType : VFFlickType {
        protected override VFFlickDirection GetDirection(float directionX, float directionY, float threshold) {
            return JudgeLeftRight(directionX, threshold);
        }
    }

    private class TopBottomType : VFFlickType {
        protected override VFFlickDirection GetDirection(float directionX, float directionY, float threshold) {
            return JudgeTopBottom(directionY, threshold);
        }
    }

    private class FourWayType : VFFlickType {
        protected override VFFlickDirection GetDirection(float directionX, float directionY, float threshold) {
            // Ties go to the horizontal axis. Only the dominant axis is checked against the
            // threshold, so dx=4, dy=3 with threshold 5 gives Center.
            if (Mathf.Abs(directionX) >= Mathf.Abs(directionY)) {
                return JudgeLeftRight(directionX, threshold);
            }
            return JudgeTopBottom(directionY, threshold);
        }
    }

    private class EightWayType : VFFlickType {
        protected override VFFlickDirection GetDirection(float directionX, float directionY, float threshold) {
            // The threshold applies to the straight-line distance. For example, dx=dy=10 gives
            // 14.14, which passes a threshold of 5.
            float dist = Mathf.Sqrt(Mathf.Pow(directionX, 2.0F) + Mathf.Pow(directionY, 2.0F));
            if (dist <= threshold) {
                return VFFlickDirection.Center;
            }

            // Atan2 gives -180 to 180 degrees, which is shifted into 0 to 360. For example, dx=-3,
            // dy=-10 gives -106.7, which becomes 253.3 and falls in the Bottom sector.
            float deg = Mathf.Atan2(directionY, directionX) * Mathf.Rad2Deg;
            if (deg < 0.0F) {
                deg = deg + 360.0F;
            }

            // Right covers the sector from 337.5 through 22.5 degrees. Each sector's upper
            // boundary belongs to that sector, so exactly 22.5 is Right.
            if ((deg <= 22.5F) || (337.5F < deg)) {
                return VFFlickDirection.Right;
            }
            else if ((22.5F < deg) && (deg <= 67.5F)) {
                return VFFlickDirection.TopRight;
            }
            else if ((67.5F < deg) && (deg <= 112.5F)) {
                return VFFlickDirection.Top;
            }
            else if ((112.5F < deg) && (deg <= 157.5F)) {
                return VFFlickDirection.TopLeft;
            }
            else if ((157.5F < deg) && (deg <= 202.5F)) {
                return VFFlickDirection.Left;
            }
            else if ((202.5F < deg) && (deg <= 247.5F)) {
                return VFFlickDirection.BottomLeft;
            }
            else if ((247.5F < deg) && (deg <= 292.5F)) {
                return VFFlickDirection.Bottom;
            }
            // Only angles above 292.5 and up to 337.5 reach this line.
            return VFFlickDirection.BottomRight;
        }
    }
}

}

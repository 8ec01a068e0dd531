/*
 * Computes the logical drawing area for the current screen from a configured base resolution, and
 * offers it as three shared strategy instances. Each strategy reports edges centered on the origin
 * (Top, Bottom, Left, Right), the draw size, and an integer ManualHeight. FitHeight keeps the base
 * height and stretches the width to the screen's aspect ratio; FitWidth keeps the base width and
 * stretches the height; FitAspectRatio compares aspect ratios and delegates to one of the two.
 * Screen and base sizes are read on every property access, so results follow the current screen
 * and config without any caching.
 */
using UnityEngine;


namespace LANNEZO.Core
{


public abstract class VFDisplayFitType : IVFDisplayFitType {
    /// <summary>
    /// These are the only instances, since the nested strategy classes are private. FitAspectRatio
    /// calls into FitWidth and FitHeight at runtime.
    /// </summary>
    public static readonly IVFDisplayFitType FitHeight = new FitHeightScale();
    public static readonly IVFDisplayFitType FitWidth = new FitWidthScale();
    public static readonly IVFDisplayFitType FitAspectRatio = new FitAspectRatioScale();

    private float ScreenHeight {
        get {
            return Screen.height;
        }
    }

    private float ScreenWidth {
        get {
            return Screen.width;
        }
    }

    /// <summary>
    /// The base sizes are widened to float, so the ratio formulas below use floating-point division
    /// instead of integer division.
    /// </summary>
    private float BaseHeight {
        get {
            return VFSettingManager.Config.BaseHeight;
        }
    }

    private float BaseWidth {
        get {
            return VFSettingManager.Config.BaseWidth;
        }
    }

    public abstract int ManualHeight { get; }
    public abstract float Top { get; }
    public abstract float Bottom { get; }
    public abstract float Left { get; }
    public abstract float Right { get; }
    public abstract float DrawHeight { get; }
    public abstract float DrawWidth { get; }

    private class FitHeightScale : VFDisplayFitType {
        public override int ManualHeight {
            get {
                return VFSettingManager.Config.BaseHeight;
            }
        }

        public override float Top {
            get {
                return BaseHeight / 2.0F;
            }
        }

        public override float Bottom {
            get {
                return -BaseHeight / 2.0F;
            }
        }

        public override float Left {
            get {
                return -ScaleWidth / 2.0F;
            }
        }

        public override float Right {
            get {
                return ScaleWidth / 2.0F;
            }
        }

        public override float DrawHeight {
            get {
                return BaseHeight;
            }
        }

        public override float DrawWidth {
            get {
                return ScaleWidth;
            }
        }

        /// <summary>
        /// The screen aspect ratio is applied to the base height. For example, a base height of
        /// 1136 on a 1080x1920 screen gives 1136*1080/1920 = 639.
        /// </summary>
        private float ScaleWidth {
            get {
                return BaseHeight * ScreenWidth / ScreenHeight;
            }
        }
    }

    private class FitWidthScale : VFDisplayFitType {
        /// <summary>
        /// The height is truncated toward zero. For example, a scaled height of 1386.67 gives 1386.
        /// </summary>
        public override int ManualHeight {
            get {
                return (int)ScaleHeight;
            }
        }

        public override float Top {
            get {
                return ScaleHeight / 2.0F;
            }
        }

        public override float Bottom {
            get {
                return -ScaleHeight / 2.0F;
            }
        }

        public override float Left {
            get {
                return -BaseWidth / 2.0F;
            }
        }

        public override float Right {
            get {
                return BaseWidth / 2.0F;
            }
        }

        public override float DrawHeight {
            get {
                return ScaleHeight;
            }
        }

        public override float DrawWidth {
            get {
                return BaseWidth;
            }
        }

        /// <summary>
        /// For example, a base width of 640 on a 1080x2340 screen gives 640*2340/1080 ≈ 1386.67.
        /// </summary>
        private float ScaleHeight {
            get {
                return BaseWidth * ScreenHeight / ScreenWidth;
            }
        }
    }

    /// <summary>
    /// The edges stay at the base bounds whichever axis is fitted; only ManualHeight and the draw
    /// size change with the chosen fit.
    /// </summary>
    private class FitAspectRatioScale : VFDisplayFitType {
        public override int ManualHeight {
            get {
                if (IsFitWidth) {
                    return FitWidth.ManualHeight;
                }
                return FitHeight.ManualHeight;
            }
        }

        public override float Top {
            get {
                return BaseHeight / 2.0F;
            }
        }

        public override float Bottom {
            get {
                return -BaseHeight / 2.0F;
            }
        }

        public override float Left {
            get {
                return -BaseWidth / 2.0F;
            }
        }

        public override float Right {
            get {
                return BaseWidth / 2.0F;
            }
        }

        public override float DrawHeight {
            get {
                if (IsFitWidth) {
                    return FitWidth.DrawHeight;
                }
                return FitHeight.DrawHeight;
            }
        }

        public override float DrawWidth {
            get {
                if (IsFitWidth) {
                    return FitWidth.DrawWidth;
                }
                return FitHeight.DrawWidth;
            }
        }

        private bool IsFitWidth {
            get {
                // Width is fitted when the screen is relatively taller than the base. For example,
                // with a 640x1136 base (ratio 1.775), a 1080x2340 screen (2.17) fits width. A
                // 1536x2048 screen (1.33) fits height, with a draw width of 1136*1536/2048 = 852.
                return ScreenHeight / ScreenWidth > BaseHeight / BaseWidth;
            }
        }
    }
}

}

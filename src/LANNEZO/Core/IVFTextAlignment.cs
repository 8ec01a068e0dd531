using System.Collections.Generic;

namespace LANNEZO.Core
{
    /// <summary>
    /// Returns one nullable X per entry in textWidth, in the same order.
    /// </summary>
    public interface IVFTextAlignment
    {
        /// <summary>各テキストラベルのX座標を算出して返却する</summary>
        /// <param name="maxWidth">最も長いテキストラベルが必要とする width </param>
        /// <param name="textWidth">各テキストラベルの width </param>
        /// <returns>Nullable のリスト</returns>
        IList<float?> CalcPositionX(float maxWidth, IList<float> textWidth);
    }
}

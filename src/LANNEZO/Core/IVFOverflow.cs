/*
 * Overflow strategy turning text labels, a draw area, an alignment and a line limit into a list of
 * VFPosition.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
    public interface IVFOverflow
    {
        IList<VFPosition> GetPositionList(IList<VFTextLabelDto> textLabel, Vector2 drawArea, IVFTextAlignment textAlignment, int maxLine);
    }
}

/*
 * Debug window contract: a Name plus Create, which returns the GameObject builders for its
 * display.
 */
using System.Collections.Generic;
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
    public interface IVFDebugDisplayBuildHelper
    {
        string Name { get; }
        IList<IVFGameObjectBuilder> Create();
    }
}

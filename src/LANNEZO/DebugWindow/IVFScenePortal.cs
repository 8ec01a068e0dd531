using System;
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
    /// <summary>Sceneに移動を行います</summary>
    public interface IVFScenePortal
    {
        /// <summary>Scene名</summary>
        string Name { get; }

        /// <summary>Scene本体</summary>
        IVFScene Scene { get; }

        /// <summary>Sceneの移動準備用の Action </summary>
        Action Prepare { get; }
    }
}

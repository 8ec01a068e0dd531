/*
 * Scene contract: a name, camera name, an initial Dao and extra Daos, background music and panel
 * builders, a settable back-key flag, and Move, Init and Destroy calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
    public interface IVFScene
    {
        string Name { get; }
        string CameraName { get; }
        IVFDao InitialDao { get; }
        IList<IVFDao> AdditionalDaoList { get; }
        IVFResourceBGM BGM { get; }
        IList<IVFPanelBuilder> PanelList { get; }
        bool IsBackKeyEnabled { get; set; }

        void Move();
        void Init();
        void Destroy();
    }
}

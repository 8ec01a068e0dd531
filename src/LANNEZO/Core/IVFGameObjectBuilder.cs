/*
 * Builder contract that creates a Unity GameObject, optionally under a parent, passing a
 * GameObject to an optional callback.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
    public interface IVFGameObjectBuilder
    {
        void Create(Action<GameObject> callback = null);
        void Create(GameObject parent, Action<GameObject> callback = null);
    }
}

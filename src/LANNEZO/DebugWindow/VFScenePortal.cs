/*
 * Pairs a display name with a scene factory and an optional preparation action; the factory runs
 * on every read of Scene, so each read may produce a new scene, and a null factory gives null.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
    /// <summary>
    /// シーンポータル
    /// </summary>
    public class VFScenePortal : IVFScenePortal
    {
        private string _Name;
        private Func<IVFScene> _Scene;
        private Action _Prepare;

        public VFScenePortal(string name, Func<IVFScene> scene, Action prepare = null)
        {
            _Name = name;
            _Scene = scene;
            _Prepare = prepare;
        }
        public string Name
        {
            get { return _Name; }
        }

        public IVFScene Scene
        {
            get { return _Scene == null ? null : _Scene(); }
        }

        public Action Prepare
        {
            get {  return _Prepare; }
        }
    }
}

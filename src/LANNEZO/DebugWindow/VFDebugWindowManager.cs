/*
 * Keeps one debug window under the main camera while debug mode is on. On each Update it checks
 * for a child named after NameAndDepth and rebuilds the window when that child is missing. Static
 * properties set from outside hold the window's contents, colours and button position. They feed a
 * single VFDebugWindowBuilder that is reused, so its open, mode and collider flags carry over when
 * the window is rebuilt.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
    public class VFDebugWindowManager : AbstractVFPermanent
    {
        /// <summary>
        /// Null until first read; the getter then fills in a default, and dragging changes this
        /// object directly.
        /// </summary>
        private static VFPosition _CurrentPosition;

        private static VFDebugWindowBuilder WindowBuilder;

        public VFDebugWindowManager()
        {
        }

        public static Enum NameAndDepth { get; set; }

        public static VFFieldBuildHelper DisplayDataInScene { get; set; }

        public static VFFieldBuildHelper DisplayDataInSite { get; set; }

        public static VFScenePortalBuildHelper ScenePortal { get; set; }

        public static VFDebugWindowTone WindowTone { get; set; }

        public static VFPosition CurrentPosition
        {
            get
            {
                if (_CurrentPosition == null)
                {
                    // Puts the button's centre half a button inside the top-left corner of the
                    // configured scale, so the whole button is on screen.
                    var x = VFSettingManager.Config.Scale.Left + VFDebugWindowBuilder.DebugButtonWidth/2;
                    var y = VFSettingManager.Config.Scale.Top - VFDebugWindowBuilder.DebugButtonHeight/2;

                    _CurrentPosition = new VFPosition(x, y);
                }

                return _CurrentPosition;
            }
            set { _CurrentPosition = value; }
        }

        private List<IVFDebugDisplayBuildHelper> DebugDisplayList
        {
            // A fresh list on each read; it names the scene and site helpers, always adds
            // preference and hierarchy helpers, and adds the scene portal last if one is set.
            get
            {
                var list = new List<IVFDebugDisplayBuildHelper>();
                if (DisplayDataInScene != null)
                {
                    DisplayDataInScene.Name = "シーン内フィールド";
                    list.Add(DisplayDataInScene);
                }
                if (DisplayDataInSite != null)
                {
                    DisplayDataInSite.Name = "サイト内フィールド";
                    list.Add(DisplayDataInSite);
                }
                list.Add(new VFPreferenceBuildHelper());
                list.Add(new VFHierarchyBuildHelper());

                if(ScenePortal != null)
                list.Add(ScenePortal);

                return list;
            }
        }


        private void Update()
        {
            try
            {
                OnUpdate();
            }
            catch (Exception e)
            {
                // Errors from a rebuild go to the configured handler instead of leaving Update.
                VFSettingManager.Delegate.HandleError(e);
            }
        }

        public static void Create()
        {
            // Outside debug mode no instance is created, so the window never appears.
            if (!VFSettingManager.Config.IsDebug) return;
            GetInstance<VFDebugWindowManager>();
        }

        private void OnUpdate()
        {
            if (VFSceneManager.MainCamera == null)
            {
                // With no camera the scene helper is dropped, so scene data from a previous scene
                // is not listed later.
                DisplayDataInScene = null;
                return;
            }

            if (VFSceneManager.MainCamera.transform.FindChild(NameAndDepth.ToString()) != null) return;

            // Reused across rebuilds so the window keeps its state; with no tone set, the Pastel
            // tone is used.
            WindowBuilder = WindowBuilder ?? new VFDebugWindowBuilder();
            WindowBuilder.NameAndDepth = NameAndDepth;
            WindowBuilder.DebugDisplayList = DebugDisplayList;
            WindowBuilder.WindowTone = WindowTone ?? VFDebugWindowTone.Pastel;
            WindowBuilder.Create();
        }
    }
}

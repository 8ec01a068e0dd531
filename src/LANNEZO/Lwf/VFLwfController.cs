/*
 * Extends LWFObject to play an animation that can end itself, and keeps its materials' render
 * queue in step with the dummy UI sprite. Start collects the materials whose names contain Path.
 * Each Update runs the base LWF update first. It then copies the sprite's draw-call render queue
 * onto those materials. For non-repeating playback, it destroys the object and calls Callback once
 * the root movie has executed all its frames. Both Unity entry points pass any exception to the
 * configured error handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Lwf
{
    public class VFLwfController: LWFObject
    {
        public String   Path              { get; set; }
        public UISprite DummySprite       { get; set; }
        public Boolean  IsRepeat          { get; set; }
        public Action   Callback          { get; set; }

        /// <summary>
        /// Last queue applied to the materials. Starting at 0 means a sprite queue of 0 is never
        /// pushed.
        /// </summary>
        private Int32                                    RenderQueue  = 0;
        private List<Material> MaterialList = new List<Material>();
        private Boolean IsFinish
        {
            get
            {
                if ( lwf.rootMovie                   == null ) { return false; }
                else                   { return lwf.execCount >= lwf.rootMovie.totalFrames; }
            }
        }

        void Start()
        {
            try
            {
                this.OnStart();
            }
            catch ( Exception e )
            {
                VFSettingManager.Delegate.HandleError( e );
            }
        }

        public override void Update()
        {
            try
            {
                base.Update();
                this.OnUpdate();
            }
            catch ( Exception e )
            {
                VFSettingManager.Delegate.HandleError( e );
            }
        }

        private void OnStart()
        {
            Material[] materialArray = GameObject.FindObjectsOfType( typeof( Material ) ) as Material[];
            foreach ( Material material in materialArray )
            {
                // Matching is by substring, so every material whose name includes Path follows
                // this controller's render queue.
                if ( material.name.Contains( this.Path ) == true )
                {
                    this.MaterialList.Add( material );
                }
            }
        }
        private void OnUpdate()
        {
            UpdateRenderQueue();
            if ( this.IsRepeat == false && this.IsFinish == true )
            {
                // Unity defers Destroy to the end of the frame, so Callback still runs here.
                Destroy( gameObject );
                if ( this.Callback != null )
                {
                    this.Callback();
                }
            }
        }
        private void UpdateRenderQueue()
        {
            if ( DummySprite == null || DummySprite.drawCall == null )
            {
                return;
            }
            Int32 renderQueue = DummySprite.drawCall.renderQueue;
            // Skips the loop when the queue is unchanged, so materials are written only when the
            // sprite's draw call changes.
            if ( renderQueue == RenderQueue ) return;
            RenderQueue = renderQueue;
            foreach ( Material material in MaterialList )
            {
                material.renderQueue = RenderQueue;
            }
        }
    }
}

/*
 * Extends the panel builder so the created GameObject hosts an LWF animation. The constructor
 * registers LwfSetting on BuilderSetting. LwfSetting attaches a VFLwfController and loads the
 * animation, either from the resource's bytes and texture directory or from its path. It then adds
 * a dummy sprite child for the controller to track, and shifts the panel position by half the
 * animation size. Lwf must be set before the builder runs, or the object is destroyed.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Lwf
{
    public class VFLwfBuilder: VFPanelBuilder
    {
        public IVFResourceLwf Lwf    { get; set; }
        public Boolean        IsRepeat  { get; set; }
        public Action         Callback { get; set; }

        public VFLwfBuilder( Action<GameObject> callback = null ): base( callback )
        {
            base.BuilderSetting += LwfSetting;
        }
        private void LwfSetting( GameObject gameObject )
        {
            // Without a resource there is nothing to play, so the half-built object is removed and
            // no controller is added.
            if ( this.Lwf == null )
            {
                GameObject.Destroy( gameObject );
                return;
            }

            VFLwfController lwfController = gameObject.AddComponent<VFLwfController>();
            lwfController.Path     = this.Lwf.Path;
            lwfController.IsRepeat = IsRepeat;
            lwfController.Callback = Callback;
            // Downloaded resources are not read from the path alone. The two loader lambdas return
            // the bytes held by the resource, and build each texture from the file name plus
            // TextureExtention inside TextureDir.
            if ( this.Lwf.IsDownload == true )
            {
                lwfController.Load
                (
                    this.Lwf.Path,
                    null,
                    String.Empty,
                    0f,
                    0.0001f,
                    0,
                    null,
                    null,
                    true,
                    false,
                    null,
                    null,
                    null,
                    (name) =>
                    {
                        return this.Lwf.Bytes;
                    },
                    (name) =>
                    {
                        VFTexture vfTexture = new VFTexture( VFStringUtil.GetFileName( name ) + this.Lwf.TextureExtention, this.Lwf.TextureDir );
                        return vfTexture.GetTexture();
                    },
                    (name)=>{ return; }
                );
            }
            else
            {
                lwfController.Load( this.Lwf.Path );
            }

            // Size is read right after Load, so it comes from the loaded animation and drives the
            // position shift below.
            Single width  = lwfController.lwf.width;
            Single height = lwfController.lwf.height;

            // ダミー画像を入れて描画位置をコントロールする
            this.CreateDummyBuilder().Create( gameObject, ( dummyObject ) =>
            {
                UISprite sprite = dummyObject.GetComponent<UISprite>();
                lwfController.DummySprite = sprite;
            } );

            // After CalcPosition, X drops by half the width and Y rises by half the height. For
            // example, width 200 and height 100 give X minus 100 and Y plus 50. Both position
            // kinds get the same shift.
            if ( base.LocalPosition != null )
            {
                base.LocalPosition.CalcPosition( height, width );
                base.LocalPosition.X -= width  / 2;
                base.LocalPosition.Y += height / 2;
            }
            if ( base.Position != null )
            {
                base.Position.CalcPosition( height, width );
                base.Position.X -= width  / 2;
                base.Position.Y += height / 2;
            }
        }

        enum ObjectDepth { LwfDummy }
        IVFGameObjectBuilder CreateDummyBuilder()
        {
            VFGameObjectBuilder builder = new VFGameObjectBuilder();
            builder.NameAndDepth = ObjectDepth.LwfDummy;
            builder.Sprite       = LwfAtlas.Dummy;
            // The dummy is offset one base width left of the scale's left edge and one base height
            // above its top.
            builder.Position     = new VFPosition
            (
                VFSettingManager.Config.Scale.Left - VFSettingManager.Config.BaseWidth,
                VFSettingManager.Config.Scale.Top  + VFSettingManager.Config.BaseHeight,
                0
            );
            return builder;
        }
    }
}

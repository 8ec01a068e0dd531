/*
 * Builds a panel that plays a movie through a native plugin. MovieSetting, registered on
 * BuilderSetting, adds a full-size mask with a box collider, a VFMovieController, and a
 * VFDestroyController wired to the controller's IsDestroy. It then fills a JSON dictionary with
 * the movie location, settings, and the object and method names for the plugin's reply. Assigning
 * that dictionary is the last step, because the controller launches the plugin as soon as ParamDic
 * is set.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Movie
{
    public class VFMovieBuilder: VFPanelBuilder
    {
        public IVFResourceMovie Movie { get; set; }
        public Boolean          IsSkipMovie { get; set; }
        public Action<Boolean>  Callback { get; set; }

        public VFMovieBuilder(): base()
        {
            base.BuilderSetting += MovieSetting;
        }

        private void MovieSetting( GameObject gameObject )
        {
            // An unset movie or empty file name leaves nothing to play, so the object is destroyed
            // before anything is attached.
            if ( this.Movie == null || String.IsNullOrEmpty( Movie.FileName ) == true )
            {
                GameObject.Destroy( gameObject );
                return;
            }

            this.CreateMaskBuilder().Create( gameObject );

            VFMovieController movieController = gameObject.AddComponent<VFMovieController>();
            movieController.Callback = Callback;

            // プラグインから動画を再生するのに必要な情報
            Action<String> pluginCallback = movieController.PluginCallback;

            // コントローラから動画の終了判定を取得するのに必要な情報
            VFDestroyController destroyController = gameObject.AddComponent<VFDestroyController>();
            destroyController.IsDestroy = movieController.IsDestroy;

            VFJsonDictionary paramDic = new VFJsonDictionary();

            if ( Movie.IsStreaminAssets == true )
            {
                // Streaming assets are passed as a relative name, with the StreamingAssets path
                // and its slash stripped. For example, '<StreamingAssets>/Movie/a.mp4' becomes
                // 'Movie/a.mp4', and path stays empty.
                paramDic[ JsonKey.movie_name ] = Movie.PathWithExtention.Replace( VFResourceDirectory.StreamingAssets.Path + "/", String.Empty );
                paramDic[ JsonKey.path ]       = String.Empty;
            }
            else
            {
                paramDic[ JsonKey.movie_name ] = Movie.FileName;
                paramDic[ JsonKey.path ]       = Movie.PathWithExtention ?? String.Empty;
            }

            paramDic[ JsonKey.navigation_bar_status ] = VFSettingManager.Config.NavigationBarStatus.StatusNumber;
            paramDic[ JsonKey.uri ]                   = Movie.Url ?? String.Empty;
            paramDic[ JsonKey.skip ]                  = IsSkipMovie.ToBinaryString();
            paramDic[ JsonKey.return_object_name ]    = base.Name;
            // The reply target is this builder's Name plus the delegate's method name, which
            // resolves to PluginCallback.
            paramDic[ JsonKey.return_method_name ]    = pluginCallback.Method.Name;

            movieController.ParamDic = paramDic;
        }

        enum ObjectDepth { Mask }
        enum JsonKey { movie_name, path, uri, skip, return_object_name, return_method_name, navigation_bar_status }

        private IVFGameObjectBuilder CreateMaskBuilder()
        {
            VFGameObjectBuilder builder = new VFGameObjectBuilder();
            builder.NameAndDepth = ObjectDepth.Mask;
            builder.Height       = VFSettingManager.Config.BaseHeight;
            builder.Width        = VFSettingManager.Config.BaseWidth;
            builder.HasBoxCollider = true;
            return builder;
        }
    }
}

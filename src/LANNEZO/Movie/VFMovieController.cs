/*
 * Launches the native movie activity on Android and collects its result. OnUpdate waits until
 * ParamDic is set, then calls ExecutePlugin once. ExecutePlugin starts the activity with the
 * parameters serialized as JSON in an intent extra. The reply arrives in PluginCallback, which
 * reads the result flag, passes it to Callback and sets IsFinish for IsDestroy.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Movie
{
    public class VFMovieController: MonoBehaviour
    {
        public VFJsonDictionary ParamDic { get; set; }
        public Action<Boolean>  Callback { get; set; }

        private Boolean     IsMoviePlaying = false;
        private Boolean     IsFinish       = false;

        enum JsonKey { result }
        public void ExecutePlugin()
        {
            AndroidJavaClass playerClass      = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>( "currentActivity" );
            AndroidJavaObject intent          = new AndroidJavaObject( "android.content.Intent" );

            String packageName = currentActivity.Call<String>("getPackageName");
            // These Java calls return the intent as a new proxy, which is disposed at once.
            intent.Call<AndroidJavaObject>("setClassName", packageName, "com.ixderix.movie.VFMovieActivity").Dispose();
            intent.Call<AndroidJavaObject>("putExtra", "put_extra_unity_data", ParamDic.Json).Dispose();
            currentActivity.Call("startActivity", intent);

            playerClass.Dispose();
            currentActivity.Dispose();
            intent.Dispose();
        }
        public Boolean IsDestroy()
        {
            return IsFinish;
        }
        public void PluginCallback( String json )
        {
            VFDebug.LogMethodStart();
            Boolean result = false;
            if ( String.IsNullOrEmpty( json ) == false )
            {
                VFJsonDictionary dic = new VFJsonDictionary( json );
                // A null or empty reply, or a reply without a result key, counts as false.
                result = dic.GetBool( JsonKey.result, false );
            }
            if ( this.Callback != null )
            {
                this.Callback( result );
            }
            this.IsFinish = true;
            VFDebug.LogMethodEnd();
        }
        protected void Update()
        {
            try
            {
                this.OnUpdate();
            }
            catch ( Exception e )
            {
                VFSettingManager.Delegate.HandleError( e );
            }
        }
        protected void OnUpdate()
        {
            if ( this.IsMoviePlaying == true ) { return; }
            if ( this.ParamDic == null )
            {
                return;
            }
            ExecutePlugin();
            // Set only after a successful launch, so the activity starts once per controller. If
            // ExecutePlugin throws, the next frame tries again.
            this.IsMoviePlaying = true;
        }
    }
}

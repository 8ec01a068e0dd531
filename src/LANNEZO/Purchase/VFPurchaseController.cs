/*
 * Starts the native purchase activity once its parameters arrive, and relays the reply. Update
 * defers to OnUpdate, which waits for ParamDic, calls ExecutePlugin one time and sends any
 * exception to the error handler. PluginCallback parses the returned JSON, passes it to Callback
 * and raises IsFinish, which IsDestroy reports.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Purchase
{
    public class VFPurchaseController : MonoBehaviour
    {
        public VFJsonDictionary   ParamDic {get; set; }
        public Action<VFJsonDictionary> Callback { get; set; }

        private Boolean           IsStart  = false;
        private Boolean           IsFinish = false;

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
            if ( this.IsStart == true ) { return; }
            if ( this.ParamDic == null ) { return; }
            ExecutePlugin();
            // Set after the launch returns, so a throwing launch is tried again on the next frame.
            this.IsStart = true;
        }

        public void ExecutePlugin()
        {
            VFDebug.LogMethodStart();

            AndroidJavaClass  playerClass      = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>( "currentActivity" );
            AndroidJavaObject intent          = new AndroidJavaObject( "android.content.Intent" );

            String packageName = currentActivity.Call<String>("getPackageName");
            intent.Call<AndroidJavaObject>("setClassName", packageName, "com.ixderix.purchase.VFPurchaseActivity");
            // The whole parameter dictionary travels as one JSON string extra.
            intent.Call<AndroidJavaObject>("putExtra", "put_extra_unity_data", ParamDic.Json );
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
            // A null or empty reply reaches Callback as null rather than as an empty dictionary.
            VFJsonDictionary dic = String.IsNullOrEmpty( json ) == false ? new VFJsonDictionary( json ) : null;
            if ( this.Callback != null )
            {
                this.Callback( dic );
            }
            // Marked even when no Callback is set, so IsDestroy turns true after every reply.
            this.IsFinish = true;
            VFDebug.LogMethodEnd();
        }
    }
}

/*
 * Builds a panel that starts a purchase flow through a native plugin. PurchaseSetting, registered
 * on BuilderSetting, adds a full-size mask with a box collider, a VFPurchaseController, and a
 * VFDestroyController wired to the controller's IsDestroy. It then packs the user id, product
 * number, both CGI URLs and the reply target into a JSON dictionary. Assigning ParamDic last is
 * what lets the controller launch the plugin.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.Purchase
{
    public class VFPurchaseBuilder : VFPanelBuilder
    {
        enum ObjectDepth       { Mask }
        enum JsonKey           { uid, uid_key_name, product_number, return_object_name, return_method_name, start_url, finish_url }

        public String                        Uid               { get; set; }
        public String                        UidKeyName        { get; set; }
        public String                        ProductNumber     { get; set; }
        public Action<VFJsonDictionary>      Callback          { get; set; }
        public IVFCgi                        GetPaymentIdCgi   { get; set; }
        public IVFCgi                        ComfirmReceiptCgi { get; set; }

        public VFPurchaseBuilder(): base()
        {
            base.BuilderSetting += PurchaseSetting;
        }

        private void PurchaseSetting( GameObject gameObject )
        {
            this.CreateMaskBuilder().Create( gameObject );

            VFPurchaseController purchaseController = gameObject.AddComponent<VFPurchaseController>();
            purchaseController.Callback = Callback;

            // プラグインから課金処理を実行するのに必要な情報
            Action<String> pluginCallback = purchaseController.PluginCallback;

            // コントローラから課金処理の終了判定を取得するのに必要な情報
            VFDestroyController destroyController = gameObject.AddComponent<VFDestroyController>();
            destroyController.IsDestroy = purchaseController.IsDestroy;

            VFJsonDictionary paramDic = new VFJsonDictionary();

            paramDic[ JsonKey.uid ]                   = Uid;
            paramDic[ JsonKey.uid_key_name ]          = UidKeyName;
            paramDic[ JsonKey.product_number ]        = ProductNumber;
            // The reply goes to this builder's Name and to the delegate's method name, which
            // resolves to PluginCallback.
            paramDic[ JsonKey.return_object_name ]    = Name;
            paramDic[ JsonKey.return_method_name ]    = pluginCallback.Method.Name;
            // GetPaymentIdCgi and ComfirmReceiptCgi must be set before the builder runs, because
            // their Url is read here unconditionally. Uid, UidKeyName and ProductNumber are copied
            // as given, null included.
            paramDic[ JsonKey.start_url ]             = GetPaymentIdCgi.Url;
            paramDic[ JsonKey.finish_url ]            = ComfirmReceiptCgi.Url;

            purchaseController.ParamDic = paramDic;

        }

        private IVFGameObjectBuilder CreateMaskBuilder()
        {
            VFGameObjectBuilder builder = new VFGameObjectBuilder();
            builder.NameAndDepth   = ObjectDepth.Mask;
            builder.Height         = VFSettingManager.Config.BaseHeight;
            builder.Width          = VFSettingManager.Config.BaseWidth;
            builder.HasBoxCollider = true;
            return builder;
        }
    }
}

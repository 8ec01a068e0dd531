/*
 * Registers Tapjoy video handlers. Video start stops BGM01, and a video error moves to the shop
 * scene. Completion resumes BGM01 and runs a campaign activation request. That request's callback
 * runs a conversion request, which redraws the bargain corner and shows a completion popup. Each
 * handler is built once and cached in a static field, but every SetFunction call adds it to the
 * Tapjoy event again.
 */
using System;
using TapjoyUnity;
using UnityEngine;

/// <summary>
/// TapjoySDK用のスクリプトです
/// </summary>
public static class TapjoySettings {
    private static Tapjoy.OnVideoStartHandler _OnVideoStart;
    private static Tapjoy.OnVideoCompleteHandler _OnVideoComplete;
    private static Tapjoy.OnVideoErrorHandler _OnVideoError;
    private static Action<bool> _Grant;
    private static Action<bool> _Conversion;
    /// <summary>
    /// A single shared shop helper whose bargain corner view is redrawn after each conversion.
    /// </summary>
    private static ShopBuildHelper BirgainCorner = new ShopBuildHelper();
    public static string NameOfPlacement = "MovieAdvertisement";

    public static void SetFunction() {
        if (_OnVideoStart == null) {
            _OnVideoStart = () => {
                ResourceBGM.BGM01.Stop();
            };
        }
        Tapjoy.OnVideoStart += _OnVideoStart;

		if (_OnVideoComplete == null) {
            _OnVideoComplete = () => {
                ResourceBGM.BGM01.Play();
                if (_Grant == null) {
                    _Grant = (ret) => {
                        SessionManager.Shop.ContentsId = SessionManager.Shop.ContentsId;
                        SessionManager.Shop.ConversionPointId = SessionManager.Shop.ConversionPointId;
                        if (_Conversion == null) {
                            _Conversion = (result) => {
                                BirgainCorner.RedrawBargainCornerScrollView();
                                ShopPopupBuildHelper.CreateTapjoyMovieCompletePopup();
                            };
                        }
                        // The conversion request starts only after activation reports back,
                        // whatever its result flag.
                        var conversionDao = new IncentiveConversionDao(_Conversion);
                        conversionDao.Execute(null);
                    };
                }
                var grantDao = new IncentiveCampaignActivationDao(_Grant);
                grantDao.Execute(null);
            };
        }
        Tapjoy.OnVideoComplete += _OnVideoComplete;

        if (_OnVideoError == null) {
            // Any video error sends the player to the shop scene, and the error value is not used.
            _OnVideoError = (Error) => {
                Scene.Shop.Move();
            };
        }
        Tapjoy.OnVideoError += _OnVideoError;
    }

}

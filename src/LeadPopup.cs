/*
 * Create first stores the current Unix time as the lead popup's show time, then builds a panel
 * with a grey mask and a large background. The background holds the Android banner and a close
 * button. The close button only sets a flag that the panel's IsDestroy check reads, and
 * afterClosePopup runs from AfterDestroy once the panel is gone.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Androidの初回ログイン時に表示するポップアップクラス
/// </summary>
public class LeadPopup : IMyPagePopup
{
    /// <summary>
    /// ポップアップの深度を定義
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Values 0 to 3 in declared order feed NameAndDepth; Banner is passed to the banner helper
        /// as its depth.
        /// </summary>
        Mask = 0,
        Background,
        Banner,
        CloseButton,
    }

    /// <summary>
    /// ポップアップを生成
    /// </summary>
    /// <param name="afterClosePopup">前ポップアップを閉じる処理</param>
    public void Create(Action afterClosePopup)
    {
        // androidポップアップの表示日時
        MyPagePrefs.ShowedLeadPopupDateAndTime = TimeUtil.GetUnixTime().ToString();

        CreatePanel(afterClosePopup).Create();
    }

    /// <summary>
    /// パネルの生成
    /// </summary>
    /// <param name="afterClosePopup">前ポップアップを閉じる処理</param>
    /// <returns>パネルのビルダー</returns>
    private IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
    {
        // Starts true; the close button's action sets it false, and IsDestroy then returns true.
        var exist = true;
        var close = new Action(() => { exist = false; });
        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.MyPagePopup;
        panel.Children.Add(CreateMask());
        panel.Children.Add(CreateBackground(close));
        panel.IsDestroy += () => { return exist == false; };
        // The caller's follow-up runs only after the panel has been destroyed, not at the moment
        // of the click.
        panel.AfterDestroy += () => { afterClosePopup(); };
        return panel;
    }

    /// <summary>
    /// 灰色マスクのビルダ生成
    /// </summary>
    /// <returns>灰色マスクのビルダ</returns>
    private VFGameObjectBuilder CreateMask()
    {
        var mask = new VFGameObjectBuilder();
        mask.NameAndDepth = Depth.Mask;
        mask.Sprite = PopUpAtlas.CommonMaskBackground;
        mask.SpriteType = UIBasicSprite.Type.Sliced;
        mask.LocalPosition = new VFPosition(VFPositionType.Center, null, 0);
        mask.Height = ScreenUtil.MaskHeight;
        mask.Width = ScreenUtil.MaskWidth;
        return mask; 
    }

    /// <summary>
    /// ポップアップ背景のゲームオブジェクト生成
    /// </summary>
    /// <param name="close">ポップアップを閉じる処理</param>
    /// <returns>ポップアップ背景のビルダー</returns>
    private VFGameObjectBuilder CreateBackground(Action close)
    {
        var background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.Sprite = PopUpAtlas.BgPopupLarge;
        background.Position = new VFPosition(0, 11, 0);
        background.Animation = new PopupAnimation();
        // The banner content comes from BannerBuildHelper for the PopupAndroid type; this class
        // only places it inside the background.
        background.Children.Add(BannerBuildHelper.CreateBannerBuilder(BannerType.PopupAndroid, Depth.Banner));
        background.Children.Add(CreateCloseButton(close));
        return background;
    }

    /// <summary>
    /// 閉じるボタンのゲームオブジェクトビルダ生成
    /// </summary>
    /// <param name="closeEvent">ポップアップを閉じる処理</param>
    /// <returns>閉じるボタンのゲームオブジェクトビルダー</returns>
    private VFButtonBuilder CreateCloseButton(Action closeEvent)
    {
        var closeButton = new VFButtonBuilder();
        closeButton.NameAndDepth = Depth.CloseButton;
        closeButton.Sprite = PopUpAtlas.ButtonPopupClose;
        closeButton.Position = new VFPosition(5, -352, 0);
        closeButton.SE = ResourceSE.SE_02;
        closeButton.AddSetting += ButtonUtility.PressedScaleUpEffect; // ボタンを押下時にアニメーションさせる
        closeButton.OnClick += closeEvent;
        return closeButton;
    }
}

/*
 * Builds and shows a popup that leads the player into the Doubt Two part of the story. Create
 * assembles a tree of builders and creates it in one call: the panel holds a mask and a
 * background, and the background holds a banner with an entry button plus a close button. The
 * panel lives while a local flag is true. The close button runs the optional afterClosePopup
 * callback and then clears that flag, which the panel's IsDestroy check reads. The entry button
 * writes story-map session state and moves to the story map scene without touching the flag.
 */
using UnityEngine;
using System;
using LANNEZO.Core;

public class DoubtTwoLeadPopup : IMyPagePopup
{
    /// <summary>
    /// デパス
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// These values are passed as NameAndDepth to order the children inside this popup; Label
        /// has no builder in this class.
        /// </summary>
        Mask = 0,              // マスク
        Background = 1,        // ポップアップ背景
        LeadPopupBackground = 2,        // バナー背景
        Label = 3,             // ラベル
        CheckButton = 4,       // 確認ボタン
        CloseButton = 5,       // 閉じるボタン
    };

    /// <summary>
    /// ポップアップを表示
    /// </summary>
    public void Create(Action afterClosePopup = null)
    {
        CreatePanelBuilder(afterClosePopup).Create();
    }

    /// <summary>
    /// パネルビルダーを作成
    /// </summary>
    /// <returns>ポップアップのパネルビルダー</returns>
    private IVFGameObjectBuilder CreatePanelBuilder(Action afterClosePopup = null)
    {
        // Both lambdas below capture this one local, so the close action and the IsDestroy check
        // share a flag, and each Create call gets its own.
        var isExist = true;
        Action Close = () => { isExist = false; };

        var builder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.MyPagePopup,
        };
        // The mask is added before the background, so the panel's first child is the screen-sized
        // mask behind the popup.
        builder.Children.Add(CreateMask());
        // Close is handed down two levels so the close button inside the background can end the
        // whole panel.
        builder.Children.Add(CreateBackground(Close, afterClosePopup));
        // Reports true only after Close has cleared isExist, that is after the close button was
        // clicked.
        builder.IsDestroy += () => !isExist;
        return builder;
    }

    /// <summary>
    /// マスクビルダーを作成
    /// </summary>
    /// <returns>マスクのゲームオブジェクトビルダー</returns>
    private VFGameObjectBuilder CreateMask()
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth
        };
        return builder;
    }

    /// <summary>
    /// 背景ビルダーを作成
    /// </summary>
    /// <param name="close">closeボタンを押した際に行う処理を記載したAction</param>
    private VFGameObjectBuilder CreateBackground(Action close, Action afterClosePopup = null)
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            LocalPosition = new VFPosition(0, 16, 0),
            Sprite = PopUpAtlas.BgPopupLarge,
            Animation = new PopupAnimation()
        };
        // The banner, carrying the entry button, is added before the close button.
        builder.Children.Add(CreateCampaignBackground());
        builder.Children.Add(CreateCloseButton(close, afterClosePopup));
        return builder;
    }

    /// <summary>
    /// キャンペーンバナー背景ビルダーを作成
    /// </summary>
    /// <returns>生成したビルダー</returns>
    private VFGameObjectBuilder CreateCampaignBackground()
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.LeadPopupBackground,
            Position = new VFPosition(1, 5, 0),
            Texture = DoubtTwoLeadPopupTexture.Background,
        };
        builder.Children.Add(CreateDoubtTwoStartButton());
        return builder;
    }

    /// <summary>
    /// 疑惑詳細ボタンビルダーを作成
    /// </summary>
    /// <returns>生成したビルダー</returns>
    private VFButtonBuilder CreateDoubtTwoStartButton()
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.CheckButton,
            Texture = DoubtTwoLeadPopupTexture.EntryButton,
            Position = new VFPosition(1, -257, 0),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect
        };
        // The season, episode 10, the entry-popup marker and the reset clear-animation flag are
        // all written before Move is called, so they are set before the scene change begins; this
        // path does not run Close.
        builder.OnClick += () =>
        {
            SessionManager.StoryMap.SeasonId = SeasonId.DoubtPart;
            SessionManager.StoryMap.IsClearAnimationPlayed = false;
            SessionManager.StoryMap.EpisodeId = 10;
            SessionManager.StoryMap.IsFromDoubtTwoEntryPopup = true;
            Scene.StoryMap.Move();
        };
        return builder;
    }

    /// <summary>
    /// ポップアップを閉じるボタンビルダーを作成
    /// </summary>
    /// <param name="close">ポップアップを閉じる処理</param>
    private VFButtonBuilder CreateCloseButton(Action close, Action afterClosePopup = null)
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            LocalPosition = new VFPosition(5, -367, 0),
            SE = ResourceSE.SE_02,
            AddSetting = (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject)
        };
        builder.OnClick += () =>
        {
            // afterClosePopup runs before close(), so the callback still sees the popup flagged as
            // existing.
            if (afterClosePopup != null)
            {
                afterClosePopup();
            }
            close();
        };
        return builder;
    }
}

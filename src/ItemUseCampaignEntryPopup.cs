/*
 * Shows the item-use campaign entry notice once every texture in TextureList is on the device,
 * downloading the missing ones first. Create counts each ready texture with a shared counter. When
 * the count reaches the list size, it stores the show time, sets the backup attribute on the
 * persistent download folder and builds the panel. The panel holds a grey mask and a background
 * that carries the deadline label, the campaign image and two buttons. Both buttons share one
 * close action, which flips a flag read by the panel's IsDestroy check. The check button hands
 * afterClosePopup on to the web view popup, while the close button runs it directly.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
using System;

/// <summary>
/// アイテム消費キャンペーン告知ポップアップクラス
/// </summary>
public class ItemUseCampaignEntryPopup : IMyPagePopup
{
    /// <summary>
    /// ポップアップの深度を定義
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Members take the values 0 to 5 in declared order and are given to each builder's
        /// NameAndDepth, so reordering them changes the depth each part gets.
        /// </summary>
        Mask = 0,
        Background,
        CampaignBackground,
        Label,
        CheckButton,
        CloseButton,
    }

    /// <summary>
    /// ローカル保持用アイテム消費キャンペーンID
    /// </summary>
    public int ItemUseCampaignId { get; set; }
    /// <summary>
    /// ローカル保持用告知背景ファイル名
    /// </summary>
    public string EntryBackgroundFileName { get; set; }
    /// <summary>
    /// ローカル保持用確認ボタンファイル名
    /// </summary>
    public string EntryButtonFileName { get; set; }
    /// <summary>
    /// ローカル保持用アイテム消費キャンペーン受付終了
    /// </summary>
    public string AnnounceDeadline { get; set; }
    /// <summary>
    /// ローカル保持用テクスチャリスト
    /// </summary>
    public List<IVFTexture> TextureList { get; set; }
    
    /// <summary>
    /// 生成処理
    /// </summary>
    /// <param name="afterClosePopup">アイテム消費キャンペーンポップアップ閉じた後の処理</param>
    public void Create(Action afterClosePopup = null)
    {
        // Shared by the callback below: every texture, whether already present or downloaded, adds
        // one, so with 3 textures the panel is built on the third call.
        var count = 0;
        var callback = new Action(() =>
        {
            count++;
            // The equality test means the panel is built on exactly one call; with an empty
            // TextureList the callback never runs and nothing is shown.
            if (count == TextureList.Count)
            {                
                // Stored as Unix time when the panel is about to be built, not when Create is
                // called.
                MyPagePrefs.ShowedEntryPopupDateAndTime = TimeUtil.GetUnixTime().ToString();

                NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);

                CreatePanelBuilder(afterClosePopup).Create();
            }
        });

        foreach (var texture in TextureList)
        {
            if (!texture.IsExist)
            {
                // The result argument is ignored, so any completion report from the download
                // counts toward the total.
                var dao =
                    new VFDownloadDao(texture,
                                      (resorce,
                                       result) =>
                                      {
                                          callback();
                                      });
                dao.Execute();
            }
            else
            {
                // Textures already on the device count at once, so if every one exists the panel
                // is built inside this loop.
                callback();
            }
        }
    }

    /// <summary>
    /// パネルのビルダー生成
    /// </summary>
    /// <param name="afterClosePopup">アイテム消費キャンペーンポップアップ閉じた後の処理</param>
    /// <returns>パネルのビルダー</returns>
    private IVFGameObjectBuilder CreatePanelBuilder(Action afterClosePopup)
    {
        // exist starts true; the close action, passed to both buttons, sets it false, and the
        // IsDestroy predicate then returns true.
        var exist = true;
        var close = new Action(() => { exist = false; });
        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.MyPagePopup;
        panel.Children.Add(CreateMask());
        // No AfterDestroy hook is set on this panel; afterClosePopup is handed to the buttons
        // instead and each button decides when it runs.
        panel.Children.Add(CreateBackground(close, afterClosePopup));
        panel.IsDestroy += () => { return exist == false; };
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
    /// <param name="afterClosePopup">アイテム消費キャンペーンポップアップ閉じた後の処理</param>
    /// <returns>ポップアップ背景のビルダー</returns>
    private VFGameObjectBuilder CreateBackground(Action close, Action afterClosePopup)
    {
        var background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        // No sprite or texture is set on this object; it positions and animates the four children
        // added below.
        background.LocalPosition = new VFPosition(0, 16, 0);
        background.Animation = new PopupAnimation();

        // 期限文言ラベル
        background.Children.Add(CreateDeadlineLabelBuilder());

        // キャンペーン告知背景
        background.Children.Add(CreateCampaignBackground());

        // 確認するボタン
        background.Children.Add(CreateCheckButton(close, afterClosePopup));

        // 閉じるボタン
        background.Children.Add(CreateCloseButton(close, afterClosePopup));

        return background;
    }

    /// <summary>
    /// キャンペーン告知背景ビルダー生成
    /// </summary>
    /// <returns>キャンペーン告知背景のビルダー</returns>
    private VFGameObjectBuilder CreateCampaignBackground()
    {
        var background_disnba = new VFGameObjectBuilder();
        background_disnba.NameAndDepth = Depth.CampaignBackground;
        background_disnba.LocalPosition = new VFPosition(3, -11, 0);
        background_disnba.Animation = new PopupAnimation();
        background_disnba.Texture = new DlTexture(EntryBackgroundFileName);
        background_disnba.HasBoxCollider = false;
        return background_disnba;
    }

    /// <summary>
    /// 受付期限文言ラベル生成
    /// </summary>
    /// <returns>受付期限文言ビルダー</returns>
    private VFLabelBuilder CreateDeadlineLabelBuilder()
    {
        var deadline_label = new VFLabelBuilder();
        deadline_label.NameAndDepth = Depth.Label;
        // The text is the deadline string, two spaces and a fixed term message, all wrapped in
        // bold tags.
        deadline_label.Message = new VFMessage(StringUtil.AddBoldTags(this.AnnounceDeadline + "  " +Message.TermToTitle.Message));
        deadline_label.Width = 300;
        deadline_label.FontSize = 24;
        deadline_label.FontColor = Color.black;
        deadline_label.Alignment = NGUIText.Alignment.Center;
        deadline_label.LocalPosition = new VFPosition(72, 266, 0);
        return deadline_label;
    }

    /// <summary>
    /// 確認ボタンビルダー生成
    /// </summary>
    /// <param name="close">前ポップアップ閉じる処理</param>
    /// <param name="afterClosePopup">確認ボタンポップアップ閉じた後の処理</param>
    /// <returns>受付期限文言ビルダー</returns>
    private VFButtonBuilder CreateCheckButton(Action close, Action afterClosePopup)
    {
        var checkButton = new VFButtonBuilder();
        checkButton.NameAndDepth = Depth.CheckButton;
        checkButton.Texture = new DlTexture(this.EntryButtonFileName);
        checkButton.LocalPosition = new VFPosition(5, -270, 0);
        checkButton.SE = ResourceSE.SE_01;
        checkButton.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // Opens the web view popup first, giving it afterClosePopup as its close action, then
        // closes this popup, so the follow-up waits until the web view is closed.
        checkButton.OnClick += () =>
        {
            ItemUseCampaignPopup.Create(afterClosePopup, ItemUseCampaignId);
            close();
        };
        return checkButton;
    }

    /// <summary>
    /// 閉じるボタンビルダー生成
    /// </summary>
    /// <param name="close">ポップアップを閉じる処理</param>
    /// <param name="afterClosePopup">閉じるボタングポップアップ閉じた後の処理</param>
    /// <returns>閉じるボタンのビルダー</returns>
    private VFButtonBuilder CreateCloseButton(Action close, Action afterClosePopup)
    {
        var closeButton = new VFButtonBuilder();
        closeButton.NameAndDepth = Depth.CloseButton;
        closeButton.Sprite = PopUpAtlas.ButtonPopupClose;
        closeButton.LocalPosition = new VFPosition(5, -367, 0);
        closeButton.SE = ResourceSE.SE_02;
        closeButton.AddSetting += ButtonUtility.PressedScaleUpEffect;
        closeButton.OnClick += () =>
        {
            // Checked for null because Create lets afterClosePopup default to null; the follow-up
            // runs before this popup's close flag is set.
            if (afterClosePopup != null)
            {
                afterClosePopup();
            }
            close();
        };
        return closeButton;
    }
}

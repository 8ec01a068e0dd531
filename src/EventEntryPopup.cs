/*
 * Shows the popup that announces an event and lets the user enter it from My Page.
 * SetPopupTextureList first names the event's background and entry-button images in static fields
 * and lists them as textures. Create then downloads any missing ones, counts each texture as it
 * becomes ready, and builds the panel once all of them are present. The panel holds a mask and a
 * popup body with the campaign image, the entry button and the close button. Pressing entry sends
 * the entry request, readies the event session's textures and moves to the event My Page, going
 * through the download scene when the stored event data is missing or older.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventEntryPopup : IMyPagePopup
{
    /// <summary>
    /// イベント追加(説明)ポップアップの配置のDepth。
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Members are numbered in declaration order from 0, so each later element gets a higher
        /// depth, from the mask up to the close button.
        /// </summary>
        Mask = 0,
        /// <summary>
        /// ポップアップの背景Depth。
        /// </summary>
        Background,
        /// <summary>
        /// キャンぺーン背景のdepth。
        /// </summary>
        CampaignBackground,
        /// <summary>
        /// キャンペーンラベルのdepth。
        /// </summary>
        Label,
        /// <summary>
        /// エントリーボタンのdepth;
        /// </summary>
        CheckButton,
        /// <summary>
        /// 閉じるボタンのdepth。
        /// </summary>
        CloseButton
    }

    public string AnnounceDeadline { get; set; }
    public List<IVFTexture> TextureList { get; set; }
    /// <summary>
    /// Static, so the names set by SetPopupTextureList are the ones CreateCampaignBackground and
    /// CreateEntryButton1 load; SetPopupTextureList has to run before the panel is built.
    /// </summary>
    public static string BackgroundFileName { get; set; }
    public static string EntryButtonFileName { get; set; }

    /// <summary>
    /// イベント追加(説明)ポップアップの画像を取得する。
    /// </summary>
    public void Create(Action afterClosePopup = null)
    {
        // Counts the textures that are ready. The panel is built only when this reaches
        // TextureList.Count, so with two textures it waits until the second one reports, whether
        // from a download or from an existing file.
        var count = 0;
        Action callback = delegate
        {
            count++;
            if (count == TextureList.Count)
            {
                // Records when the popup was shown as a Unix time string, then applies
                // NoBackUpHelper to the persistent download directory before building the panel.
                MyPagePrefs.ShowedEventEntryPopupDateAndTime = TimeUtil.GetUnixTime ().ToString ();
                NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);
                this.CreatePanelBuilder(afterClosePopup).Create ();
            }
        };

        if (TextureList != null)
        {
            foreach (var texture in TextureList)
            {
                // A texture that is already present counts at once; a missing one counts when its
                // download callback fires, so the order in which downloads finish does not matter.
                if (!texture.IsExist) {
                    var connection = new VFDownloadDao (texture, delegate {
                        callback();
                    });
                    connection.Execute ();
                } else {
                    callback();
                }
            }
        } else
        {
            // Without a texture list there is nothing to wait for, so the panel is built at once,
            // and no after-close action is passed to it.
            this.CreatePanelBuilder().Create();
        }
    }

    /// <summary>
    /// イベント追加(説明)ポップアップの画像を設定する。
    /// </summary>
    public void SetPopupTextureList()
    {
        var serverDirectory = SrcServer.EventInfo;
        // The event id is part of both names; for example, id 12 gives
        // bg_event_12_entry_popup.png. Both files come from the event info server directory into
        // persistent storage.
        BackgroundFileName = "bg_event_" + SessionManager.Event.EventId + "_entry_popup.png";
        EntryButtonFileName = "button_event_" + SessionManager.Event.EventId + "_entry_start.png";
        this.TextureList = new List<IVFTexture>
        {
            new VFTexture(BackgroundFileName, VFDownloadDirectory.Persistent, serverDirectory),
            new VFTexture(EntryButtonFileName, VFDownloadDirectory.Persistent, serverDirectory),
        };
    }

    /// <summary>
    /// イベント追加(説明)ポップアップのパネルを作成する。
    /// </summary>
    /// <returns>パネルビルダー</returns>
    private IVFGameObjectBuilder CreatePanelBuilder(Action afterClosePopup = null)
    {
        // The close action and IsDestroy share this captured flag: closing sets it to false, and
        // the panel then reports that it should be destroyed.
        bool isExist = true;
        var close = new Action (() => {
            isExist = false;
        });

        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.MyPagePopup,
            Children =
            {
                this.CreateMask(),
                this.CreateBackground(close, afterClosePopup),
            },
            IsDestroy = () => !isExist,
        };
    }

    /// <summary>
    /// 黒背景を作成する。
    /// </summary>
    /// <returns>ビルダー</returns>
    private VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center, null, 0f),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }

    /// <summary>
    /// ポップアップ背景を作成する。
    /// </summary>
    /// <param name="close">閉じる</param>
    /// <returns>ビルダー</returns>
    private VFGameObjectBuilder CreateBackground(Action close, Action afterClosePopup = null)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            LocalPosition = new VFPosition(0.0f, 16.0f, 0.0f),
            Sprite = PopUpAtlas.BgPopupLarge,
            Animation = new PopupAnimation (),
            Children =
            {
                this.CreateCampaignBackground(),
                this.CreateCloseButton(close, afterClosePopup),
            },
        };
    }

    /// <summary>
    /// キャンペーン背景を作成する。
    /// </summary>
    /// <returns>ビルダー</returns>
    private VFGameObjectBuilder CreateCampaignBackground()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CampaignBackground,
            Position = new VFPosition(1.0f, 5.0f, 0.0f),
            Texture = new DlTexture(BackgroundFileName),
            Children =
            {
                this.CreateEntryButton1(),
            },
        };
    }

    /// <summary>
    /// エントリーボタンを作成する。
    /// </summary>
    /// <returns>エントリーボタン</returns>
    private VFButtonBuilder CreateEntryButton1()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CheckButton,
            Texture = new DlTexture(EntryButtonFileName),
            Position = new VFPosition(1.0f, -257.0f, 0.0f),
            SE = ResourceSE.SE_01,
            AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect.Invoke (gameObject),
            OnClick = () => EntryExecute(),
        };
    }

    /// <summary>
    /// Sends the entry request, then makes sure every texture the event session lists is present
    /// before switching scenes. It uses the same completion counting as Create.
    /// </summary>
    private void EntryExecute(){
        var count = 0;
        Action callback = delegate
        {
            count++;

            if (count == SessionManager.Event.TextureList.Count)
            {
                SessionManager.Event.IsEventSceneDisplay = true;
                StorySnsPrefs.ResetPrefs ();
                EvidenceBarPrefs.ResetPrefs ();
                SessionManager.Story.SeasonId = SeasonId.Event;

                // A stored update time of 0 means no event data has been saved yet, so the
                // download scene runs first, with EventMypage as its next scene.
                var eventLastUpdate = DownloadPrefs.GetEventLastUpdate ();
                if (eventLastUpdate == 0) {
                    SessionManager.Download.NextSceneName = "EventMypage";
                    Scene.InitDownload.Move ();
                    return;
                }
                // Stored data older than the session's last update also goes through the download
                // scene. For example, 100 against 120 downloads first, while 120 against 120 moves
                // straight to EventMypage.
                if (eventLastUpdate < SessionManager.Download.LastUpdate) {
                    SessionManager.Download.NextSceneName = "EventMypage";
                    Scene.InitDownload.Move ();
                } else {
                    Scene.EventMypage.Move ();
                }
            }
        };

        // Set before the request is sent, so it is already true when the request's callback runs.
        SessionManager.Event.EntryExecuteFlag = true;
        var entryDao = new EventEntryDao(delegate(bool result) {
            // The texture walk runs inside the request callback whatever its result value is.
            foreach (var texture in SessionManager.Event.TextureList)
            {
                if (!texture.IsExist) {
                    var connection = new VFDownloadDao (texture, delegate {
                        callback();
                    });
                    connection.Execute ();
                } else {
                    callback();
                }
            }
        });

        entryDao.Execute();
    }

    /// <summary>
    /// 閉じるボタンを作成する。
    /// </summary>
    /// <param name="close">閉じる</param>
    /// <returns>ビルダー</returns>
    private VFButtonBuilder CreateCloseButton(Action close, Action afterClosePopup = null)
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            LocalPosition = new VFPosition(5.0f, -367.0f, 0.0f),
            SE = ResourceSE.SE_02,
            AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect.Invoke (gameObject),
            OnClick = delegate
            {
                // The caller's after-close action runs before close flips the shared flag that
                // lets the panel be destroyed.
                if(afterClosePopup != null){
                    afterClosePopup();
                }
                close();
            },
        };
    }
}

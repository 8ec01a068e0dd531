/*
 * Shows the initial download screen. The DAOs choose a delete list, based on saved state,
 * registration step and season, and fetch the download list; Init passes both to DownloadHelper,
 * and UpdateProgress stores each progress report. A full-screen background button changes image on
 * a timer or on tap. Meanwhile the progress panel's Update handlers step the shown file count and
 * percentage toward the reported values. Half a second after the last file shows 100%, the panel
 * is destroyed and MoveNextScene runs: it saves the newer update timestamp, changes scene, clears
 * the session's download fields and deletes the Event and Judge background textures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LANNEZO.Core;

public class InitDownloadScene : AbstractVFScene
{
    /// <summary>
    /// Set by the InitDownloadListDao callback, which DaoList adds for every season.
    /// </summary>
    private IList<DownloadResource> DownloadList;
    /// <summary>
    /// When the general delete DAO and a season-specific delete DAO are both added, both callbacks
    /// write here, and whichever runs last decides the list passed to DownloadHelper.
    /// </summary>
    private IList<DeleteResource> DeleteList;
    private int ProgressCount;
    private int TotalCount;
    private int ProgressRate;
    /// <summary>
    /// Shown counters start at file 1, 0%, and advance one step per panel Update toward
    /// ProgressCount and ProgressRate.
    /// </summary>
    private int DisplayProgressCount = 1;
    private int DisplayProgressRate = 0;
    /// <summary>
    /// Name and depth for each child builder: Background is used by the image button, and the rest
    /// by the progress panel.
    /// </summary>
    enum Depth
    {
        Background,
        ProgressBarOff,
        ProgressBarOn,
        ProgressLabel,
        CountLabel
    }
    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM14; }
    }

    protected override IList<IVFDao> DaoList
    {
        get
        {
            var list = new List<IVFDao>();

            // The general delete list is requested only while DownloadPrefs.IsInitDelete is false
            // and the registration step is 110 or higher.
            if (!DownloadPrefs.IsInitDelete && (int)SessionManager.UserStatus.RegStep >= 110)
            {
                list.Add(new DeleteFileListDao(deleteList =>
                {
                    this.DeleteList = deleteList;
                }));
            }

            // The tracking event fires on every read of this property while the season is
            // DoubtPart, before any download has run.
            if (SessionManager.Story.SeasonId == SeasonId.DoubtPart){//本棚幕間初回DLのみFRログ取る
                FiveRocksSettings.TrackEvent(FiveRocksSettings.Category.PlayChart, "初回DL", SessionManager.UserStatus.RegStep);
            }

            // Event always adds its own delete DAO, Judge adds one only when the judge scene
            // display flag is set, and other seasons add none here.
            if (SessionManager.Story.SeasonId == SeasonId.Event)
            {
                list.Add(new EventDeleteFileListDao(deleteList =>
                {
                    this.DeleteList = deleteList;
                }));
            }
            else if (SessionManager.Story.SeasonId == SeasonId.Judge)
            {
                if (SessionManager.Judge.IsJudgeSceneDisplay) 
                {
                    list.Add(new JudgeDeleteFileListDao(deleteList =>
                    {
                        this.DeleteList = deleteList;
                    }));
                }
            }

            // The download list is requested for every season.
            list.Add(new InitDownloadListDao(downloadList =>
            {
                this.DownloadList = downloadList;
            }));

            return list;
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var list = new List<IVFPanelBuilder>();

            list.Add(this.CreateBackgroundPanel());
            list.Add(this.CreateProgressBarPanel());

            return list;
        }
    }

    /// <summary>
    /// Expects the DAO callbacks to have run already; DeleteList may still be null when no delete
    /// DAO was added.
    /// </summary>
    public override void Init()
    {
        // プログレスバー更新開始
        DownloadHelper.Start(this.DownloadList, this.UpdateProgress, this.DeleteList);
    }
    /// <summary>
    /// プログレスバー更新
    /// </summary>
    /// <param name="progressDto"></param>
    private void UpdateProgress(DownloadProgressDto progressDto)
    {
        this.ProgressCount = progressDto.ProgressCount;
        this.TotalCount = progressDto.TotalCount;
        this.ProgressRate = progressDto.FileProgressRate;

        // A total of 0 means there is nothing to download, so the scene moves on at once instead
        // of waiting for the bar to finish.
        if (this.TotalCount == 0)
        {
            // 進行中の更新なし
            this.MoveNextScene();
            return;
        }
    }
    /// <summary>
    /// 次画面表示
    /// </summary>
    private void MoveNextScene()
    {
        // ダウンロード更新日時を保存
        if (SessionManager.Story.SeasonId == SeasonId.Event)
        {
            // Each timestamp is saved only when the session value is newer than the stored one, so
            // an older value never replaces it.
            if (SessionManager.Download.LastUpdate > DownloadPrefs.GetEventLastUpdate())
            {
                DownloadPrefs.SetEventLastUpdate(SessionManager.Download.LastUpdate);
            }
        }
        else if (SessionManager.Story.SeasonId == SeasonId.Judge)
        {
            if (SessionManager.Download.JudgeLastUpdate > DownloadPrefs.GetJudgeLastUpdate())
            {
                DownloadPrefs.SetJudgeLastUpdate(SessionManager.Download.JudgeLastUpdate);
            }
        }
        else
        {
            if (SessionManager.Download.LastUpdate > DownloadPrefs.GetLastUpdate()) 
            {
                DownloadPrefs.SetLastUpdate(SessionManager.Download.LastUpdate);
            }
        }

        // 画面表示
        var nextSceneName = SessionManager.Download.NextSceneName;
        // Read into a local before the session field is cleared below; null sends the user to the
        // my-page scene.
        if (nextSceneName != null)
        {
            Scene.Move(nextSceneName);
        }
        else
        {
            SceneMoveUtil.MyPageSceneMove();
        }

        // 更新日時reset
        SessionManager.Download.LastUpdate = 0;
        SessionManager.Download.JudgeLastUpdate = 0;
        SessionManager.Download.NextSceneName = null;

        // テクスチャデリート
        if (SessionManager.Event.TextureList != null)
        {
            // Both session texture lists are deleted and set to null, so a later
            // CreateBackgroundBuilder finds null and uses the default images unless the lists are
            // set again.
            foreach (IVFTexture Texture in SessionManager.Event.TextureList)
            {
                Texture.Delete();
            }
            SessionManager.Event.TextureList = null;
        }
        if (SessionManager.Judge.TextureList != null)
        {
            foreach (IVFTexture Texture in SessionManager.Judge.TextureList)
            {
                Texture.Delete();
            }
            SessionManager.Judge.TextureList = null;
        }
    }

    /// <summary>
    /// 背景画像リスト作成
    /// </summary>
    /// <returns></returns>
    private IVFPanelBuilder CreateBackgroundPanel()
    {
        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.Background;
        panel.Children.Add(this.CreateBackgroundBuilder());

        return panel;
    }

    /// <summary>
    /// ボタン形で背景画像表示
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        // Filled by the button's creation callback; NextTexture assigns images through it, so
        // switching expects the game object to exist.
        UITexture texture = null;

        //デフォルトの画像リスト作成(戻ったときなどは受け取れないため)
        IList<IVFTexture> TextureList = null;
        // Default images change every 10 seconds, while the Event and Judge lists change every 5.
        float WaitTime = 10f;

        if (SessionManager.Story.SeasonId == SeasonId.Event)
        {
            TextureList = SessionManager.Event.TextureList;
            WaitTime = 5f;
        }
        else if (SessionManager.Story.SeasonId == SeasonId.Judge)
        {
            TextureList = SessionManager.Judge.TextureList;
            WaitTime = 5f;
        }
        // With no season list (any other season, or an Event or Judge list that is null), the four
        // built-in backgrounds are used.
        if (TextureList == null)
        {
            var initTextureList = new List<IVFTexture>();
            initTextureList.Add(DownloadTexture.InitBackground01);
            initTextureList.Add(DownloadTexture.InitBackground02);
            initTextureList.Add(DownloadTexture.InitBackground03);
            initTextureList.Add(DownloadTexture.InitBackground04);
            TextureList = initTextureList;
        }

        //タイマー制御
        int ListIndex = 0;
        float Timer = 0;

        // Resets the timer and moves to the next index, wrapping at the end; with four images,
        // index 3 becomes 4 and then 0.
        System.Action NextTexture = () =>
        {
            Timer = 0;
            ListIndex = ListIndex + 1;
            if (ListIndex >= TextureList.Count)
            {
                ListIndex = 0;
            }
            //テクスチャが取得未取得でなければ切り替えない
            if (SessionManager.Story.SeasonId == SeasonId.Event)
            {
                if (SessionManager.Event.TextureList == null || !(TextureList[ListIndex]).IsExist)
                {
                    return;
                }
            }
            if (SessionManager.Story.SeasonId == SeasonId.Judge)
            {
                if (SessionManager.Judge.TextureList == null || !(TextureList[ListIndex]).IsExist)
                {
                    return;
                }
            }
            texture.mainTexture = TextureList[ListIndex].GetTexture();
        };

        // The creation callback captures the UITexture that NextTexture later changes.
        var obj = new VFButtonBuilder((GameObject gameObject) =>
        {
            texture = gameObject.GetComponent<UITexture>();
        });
        obj.NameAndDepth = Depth.Background;
        // The first image shown is index 0 of the chosen list.
        obj.Texture = TextureList[ListIndex];
        // Sized to the display so the image covers the whole screen.
        obj.Height = (int)ScreenUtil.DisplayHeight;
        obj.Width = (int)ScreenUtil.DisplayWidth;
        // All four button tints are white, so hovering or pressing does not change the image
        // color.
        obj.Normal = UnityEngine.Color.white;
        obj.Hover = UnityEngine.Color.white;
        obj.Pressed = UnityEngine.Color.white;
        obj.Disabled = UnityEngine.Color.white;

        obj.Update += () =>
        {
            Timer += UnityEngine.Time.deltaTime;	//タイマー進める
            if (Timer >= WaitTime)
            {
                NextTexture.Invoke();		//時間が指定時間を越えたらPush挙動を呼ぶ
            }
        };

        // 押すと次の画像が出る
        obj.OnClick += NextTexture;

        return obj;
    }

    /// <summary>
    /// プログレスバー作成
    /// </summary>
    /// <returns></returns>
    private IVFPanelBuilder CreateProgressBarPanel()
    {
        var isFinish = false;
        var timer = 0f;

        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.ProgressBar;
        panel.Children.Add(this.CreateProgressOffBuilder());
        panel.Children.Add(this.CreateProgressOnBuilder());
        panel.Children.Add(this.CreateProgressLabelBuilder());
        panel.Children.Add(this.CreateCountLabelBuilder());
        // Per Update call: hold once the last file shows 100%; when the shown file is complete and
        // more files are done, move to the next file at 0%; otherwise add 1% while behind.
        // Example: reported 2 files done with the current file at 30%, shown 1/60% climbs to 100%,
        // becomes 2/0%, then climbs to 30% and waits.
        panel.Update += () =>
        {
            if (this.DisplayProgressCount == this.TotalCount && this.DisplayProgressRate == 100)
            {
                return;
            }

            if (this.DisplayProgressCount < this.ProgressCount && this.DisplayProgressRate == 100)
            {
                this.DisplayProgressCount++;
                this.DisplayProgressRate = 0;
                return;
            }

            if (this.DisplayProgressCount < this.ProgressCount ||
                this.DisplayProgressRate < this.ProgressRate)
            {
                this.DisplayProgressRate++;
                return;
            }
        };
        // After the last file shows 100%, waits for more than 0.5 seconds of frame time before
        // allowing the panel to be destroyed.
        panel.Update += () =>
        {
            if (this.DisplayProgressCount != this.TotalCount || this.DisplayProgressRate != 100)
            {
                return;
            }

            timer += UnityEngine.Time.deltaTime;
            if (timer > 0.5f)
            {
                isFinish = true;
            }
        };
        panel.IsDestroy += () => isFinish;
        // Here the scene change follows directly from the panel's destruction, with no finish
        // animation in between.
        panel.AfterDestroy += () => this.MoveNextScene();

        return panel;
    }

    /// <summary>
    /// プログレスバー（輪郭）作成
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateProgressOffBuilder()
    {
        var obj = new VFGameObjectBuilder();
        obj.NameAndDepth = Depth.ProgressBarOff;
        obj.Texture = DownloadTexture.ProgressBarOff;
        obj.LocalPosition = new VFPosition(0, -390, 0);

        return obj;
    }

    /// <summary>
    /// プログレスバー（緑色）作成
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateProgressOnBuilder()
    {
        // Captured in AddSetting and read in Update, which expects AddSetting to have run first.
        UITexture texture = null;
        var obj = new VFGameObjectBuilder();
        obj.NameAndDepth = Depth.ProgressBarOn;
        obj.Texture = DownloadTexture.ProgressBarOn;
        obj.LocalPosition = new VFPosition(0, -390f, 0);

        obj.AddSetting += (gameObject) =>
        {
            texture = gameObject.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Filled;
            texture.fillDirection = UIBasicSprite.FillDirection.Horizontal;
            texture.fillAmount = 0f;
        };
        obj.Update += () =>
        {
            // For example, a shown rate of 75 fills three quarters of the bar horizontally; the
            // fill restarts for each file.
            texture.fillAmount = this.DisplayProgressRate / 100f;
        };

        return obj;
    }

    /// <summary>
    /// ファイルカウンタ作成
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateCountLabelBuilder()
    {
        var obj = new VFLabelBuilder();
        obj.NameAndDepth = Depth.CountLabel;
        obj.Width = 100;
        obj.Height = 24;
        obj.Font = ResourceFont.MainFont;
        obj.FontSize = 18;
        obj.Alignment = NGUIText.Alignment.Right;
        obj.LocalPosition = new VFPosition(-59f, -408f, 0f);
        obj.UpdateText += () =>
        {
            // Returns no text while the total is 0.
            if (this.TotalCount == 0)
            {
                return null;
            }

            // NGUI color and bold tags before a "shown / total" count such as "3 / 8".
            return new VFMessage("[e3007e][b]" + this.DisplayProgressCount + " / " + this.TotalCount);
        };

        return obj;
    }

    /// <summary>
    /// ゲージパーセント作成
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateProgressLabelBuilder()
    {
        var obj = new VFLabelBuilder();
        obj.NameAndDepth = Depth.ProgressLabel;
        obj.Width = 50;
        obj.Height = 24;
        // Shown until UpdateText supplies the current rate.
        obj.Message = new VFMessage("0%");
        obj.Font = ResourceFont.MainFont;
        obj.FontSize = 18;
        obj.Alignment = NGUIText.Alignment.Right;
        obj.LocalPosition = new VFPosition(24f, -408f, 0f);
        obj.UpdateText += () =>
        {
            return new VFMessage("[e3007e][b]" + this.DisplayProgressRate + "%");
        };

        return obj;
    }
}

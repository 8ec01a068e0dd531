/*
 * Runs the initial download screen. The DAO callback stores the download list, Init hands it to
 * DownloadHelper with UpdateProgress as the callback, and UpdateProgress copies the reported
 * counts into fields that the progress panel reads every frame. The shown count and percentage
 * move toward the reported values one step per frame, so the bar animates instead of jumping. Once
 * the display shows the last file at 100% for half a second, the progress panel is destroyed and
 * MoveNextScene runs; a report of zero files calls it at once. Behind the bar, a background cycles
 * textures on a timer or on tap.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class DoubtTwoInitDownloadScene : AbstractVFScene
{
    private enum Depth
    {
        Background,
        ProgressBarOff,
        ProgressBarOn,
        ProgressLabel,
        CountLabel
    }

    /// <summary>
    /// Filled by the InitDownloadListDao callback and read by Init when the download starts.
    /// </summary>
    private IList<DownloadResource> DownloadList;
    private int ProgressCount;
    private int TotalCount;
    /// <summary>
    /// Percentage of the current file, taken from FileProgressRate, not of the whole download.
    /// </summary>
    private int ProgressRate;
    private int DisplayProgressRate;
    /// <summary>
    /// Starts at 1 so the label reads "1 / N" while the first file loads; the Display fields lag
    /// behind the reported ones.
    /// </summary>
    private int DisplayProgressCount = 1;

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM14;
        }
    }

    protected override IList<IVFDao> DaoList
    {
        get
        {
            IList<IVFDao> daoList = new List<IVFDao>();
            daoList.Add(new InitDownloadListDao(downloadList =>
            {
                DownloadList = downloadList;
            }));
            return daoList;
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            List<IVFPanelBuilder> panels = new List<IVFPanelBuilder>();

            panels.Add(CreateBackgroundPanel());
            panels.Add(CreateProgressBarPanel());

            return panels;
        }
    }

    public override void Init()
    {
        DownloadHelper.Start(DownloadList, UpdateProgress);
    }

    private void UpdateProgress(DownloadProgressDto progressDto)
    {
        ProgressCount = progressDto.ProgressCount;
        TotalCount = progressDto.TotalCount;
        ProgressRate = progressDto.FileProgressRate;

        // Zero files means nothing to download, so the scene leaves without waiting for the bar
        // animation.
        if (TotalCount == 0)
        {
            MoveNextScene();
            return;
        }
    }

    private void MoveNextScene()
    {
        // The stored last-update stamp only moves forward; a smaller session value leaves it
        // unchanged.
        if (SessionManager.Download.LastUpdate > DownloadPrefs.GetLastUpdate())
        {
            DownloadPrefs.SetLastUpdate(SessionManager.Download.LastUpdate);
        }
        string sceneName = SessionManager.Download.NextSceneName;
        // A null NextSceneName falls back to the DoubtTwo my page.
        if (sceneName != null)
        {
            Scene.Move(sceneName);
        }
        else
        {
            Scene.DoubtTwoMypage.Move();
        }

        // The session's download hand-off values are reset once the move has been requested.
        SessionManager.Download.LastUpdate = 0;
        SessionManager.Download.NextSceneName = null;
        // These are the event background textures CreateBackgroundBuilder may have shown; they are
        // deleted and the list cleared.
        if (SessionManager.Event.TextureList != null)
        {
            foreach (IVFTexture texture in SessionManager.Event.TextureList)
            {
                texture.Delete();
            }
            SessionManager.Event.TextureList = null;
        }
    }

    private IVFPanelBuilder CreateBackgroundPanel()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Background;
        builder.Children.Add(CreateBackgroundBuilder());
        return builder;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        IList<IVFTexture> textureList;
        UITexture texture = null;
        // Non-event backgrounds rotate every 10 seconds, event backgrounds every 5.
        float waitTime = 10f;
        if (SessionManager.Story.SeasonId == SeasonId.Event)
        {
            textureList = SessionManager.Event.TextureList;
            waitTime = 5f;
        }
        else
        {
            textureList = new List<IVFTexture> {
                DownloadTexture.DoubtTwoInitBackground01,
                DownloadTexture.DoubtTwoInitBackground02,
                DownloadTexture.DoubtTwoInitBackground03,
                DownloadTexture.DoubtTwoInitBackground04
            };
        }
        // Both closures below capture listIndex and timer, so a tap and the timer share one
        // rotation position.
        int listIndex = 0;
        float timer = 0f;

        // Resetting timer makes a tap restart the wait. The index wraps, e.g. with four textures
        // index 3 goes to 0. It needs texture, which is only set by the builder callback once the
        // game object exists.
        System.Action nextTexture = () =>
        {
            timer = 0f;
            listIndex++;
            if (listIndex >= textureList.Count)
            {
                listIndex = 0;
            }
            texture.mainTexture = (Texture)textureList[listIndex].GetTexture();
        };

        // A button so background taps can advance the slideshow; every tint is white, so pressing
        // does not change the look.
        VFButtonBuilder builder = new VFButtonBuilder(gameObject => texture = gameObject.GetComponent<UITexture>());
        builder.NameAndDepth = Depth.Background;
        builder.Texture = textureList[listIndex];
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Normal = Color.white;
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Disabled = Color.white;
        builder.Update += () =>
        {
            timer += Time.deltaTime;
            if (timer >= waitTime)
            {
                nextTexture();
            }
        };
        builder.OnClick += nextTexture;
        return builder;
    }

    private IVFPanelBuilder CreateProgressBarPanel()
    {
        // Local to this panel: the second Update sets isFinish, and IsDestroy polls it.
        bool isFinish = false;
        float timer = 0f;
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.ProgressBar;
        builder.Children.Add(CreateProgressOffBuilder());
        builder.Children.Add(CreateProgressOnBuilder());
        builder.Children.Add(CreateProgressLabelBuilder());
        builder.Children.Add(CreateCountLabelBuilder());
        // Rate climbs by 1 per frame toward the reported rate; at 100 with more files done, the
        // count advances and rate resets. Example: reported 3 files at 40, shown 1 at 100, gives
        // count 2 at 0, climbs to 100, then count 3 at 0, stopping at 40.
        builder.Update += () =>
        {
            // Everything is shown, so there is nothing left to animate.
            if (DisplayProgressCount == TotalCount && DisplayProgressRate == 100)
            {
                return;
            }
            if (DisplayProgressCount < ProgressCount && DisplayProgressRate == 100)
            {
                DisplayProgressCount++;
                DisplayProgressRate = 0;
                return;
            }
            if (DisplayProgressCount < ProgressCount || DisplayProgressRate < ProgressRate)
            {
                DisplayProgressRate++;
                return;
            }
        };
        // The finish timer only runs once the last file is shown at 100%; after 0.5 s isFinish
        // lets the panel be destroyed, and AfterDestroy then calls MoveNextScene.
        builder.Update += () =>
        {
            if (DisplayProgressCount != TotalCount || DisplayProgressRate != 100)
            {
                return;
            }
            timer += Time.deltaTime;
            if (timer > 0.5f)
            {
                isFinish = true;
            }
        };
        builder.IsDestroy += () => isFinish;
        builder.AfterDestroy += MoveNextScene;

        return builder;
    }

    private IVFGameObjectBuilder CreateProgressOffBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ProgressBarOff;
        builder.Texture = DownloadTexture.ProgressBarOff;
        // Shares the on-bar's position so the filled on-bar draws over it.
        builder.LocalPosition = new VFPosition(0, -390, 0);
        return builder;
    }

    private IVFGameObjectBuilder CreateProgressOnBuilder()
    {
        UITexture texture = null;
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ProgressBarOn;
        builder.Texture = DownloadTexture.ProgressBarOn;
        builder.LocalPosition = new VFPosition(0, -390, 0);
        builder.AddSetting += gameObject =>
        {
            texture = gameObject.GetComponent<UITexture>();
            // A horizontal fill starting at 0 makes the bar begin empty; the Update below maps
            // 0-100 to 0-1, e.g. 40 gives 0.4.
            texture.type = UIBasicSprite.Type.Filled;
            texture.fillDirection = UIBasicSprite.FillDirection.Horizontal;
            texture.fillAmount = 0;
        };
        builder.Update += () => texture.fillAmount = DisplayProgressRate / 100f;
        return builder;
    }

    private IVFGameObjectBuilder CreateCountLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.CountLabel;
        builder.Width = 100;
        builder.Height = 24;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.LocalPosition = new VFPosition(-59, -408, 0);
        builder.UpdateText += () =>
        {
            // Returns null while TotalCount is 0, which includes the time before the first
            // progress report.
            if (TotalCount == 0)
            {
                return null;
            }
            // Shows e.g. "2 / 5" with NGUI colour and bold tags.
            return new VFMessage("[e3007e][b]" + DisplayProgressCount + " / " + TotalCount);
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateProgressLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ProgressLabel;
        builder.Width = 50;
        builder.Height = 24;
        // Text shown before the first UpdateText call.
        builder.Message = new VFMessage("0%");
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.LocalPosition = new VFPosition(24, -408, 0);
        builder.UpdateText += () => new VFMessage("[e3007e][b]" + DisplayProgressRate + "%");
        return builder;
    }

}

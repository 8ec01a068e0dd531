/*
 * Shows a download screen for a story episode. The DAOs chosen by the current season fill the
 * download and delete lists, Init passes them to DownloadHelper, and UpdateProgress copies each
 * progress report into fields. Two panel Update handlers move the shown file count and percentage
 * one step per call toward those reported values. Half a second after the display reaches the last
 * file at 100%, the panel is destroyed, which sets the background animator's IsFinish flag. The
 * animation-end event then calls MoveNextScene, which saves the update timestamp, moves to the
 * next scene and clears the session's download fields.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class EpisodeDownloadScene : AbstractVFScene
{
    /// <summary>
    /// Set by whichever download-list DAO callback the season selects, and null until that callback
    /// runs.
    /// </summary>
    private IList<DownloadResource> DownloadList;
    /// <summary>
    /// Only the non-Event, non-Judge branch of DaoList assigns this, so for Judge episodes it stays
    /// null when passed to DownloadHelper.
    /// </summary>
    private IList<DeleteResource> DeleteList;
    /// <summary>
    /// Latest values reported by DownloadHelper: files done, files in total and the current file's
    /// percentage; the panel Update handlers move the Display fields toward them.
    /// </summary>
    private int ProgressCount;
    private int TotalCount;
    private int ProgressRate;
    /// <summary>
    /// Shown counters start at file 1, 0%, and only move forward one step per panel Update, so the
    /// bar animates steadily even when reports jump ahead.
    /// </summary>
    private int DisplayProgressCount = 1;
    private int DisplayProgressRate = 0;
    /// <summary>
    /// Taken from the background prefab's children when it is built; AfterDestroy of the progress
    /// panel sets its IsFinish parameter.
    /// </summary>
    private UnityEngine.Animator Animator;
    /// <summary>
    /// Name and depth for each child of the progress panel, one value per builder.
    /// </summary>
    enum Depth
    {
        ProgressBarOff,
        ProgressBarOn,
        ProgressLabel,
        CountLabel
    }

    protected override IList<IVFDao> DaoList
    {
        get
        {
            var list = new List<IVFDao>();

            // Event episodes only fetch a download list, Judge uses the initial-download list, and
            // every other season fetches both a delete list and the episode download list.
            if (SessionManager.Story.SeasonId == SeasonId.Event) {
                list.Add(new EventEpisodeDownloadListDao(downloadList =>
                {
                    this.DownloadList = downloadList;
                }));

            } else if(SessionManager.Story.SeasonId == SeasonId.Judge) {
                list.Add(new InitDownloadListDao(downloadList =>
                {
                    this.DownloadList = downloadList;
                }));
            } else {
                list.Add(new DeleteFileListDao(deleteList =>
                {
                    this.DeleteList = deleteList;
                }));

                list.Add(new EpisodeDownloadListDao(downloadList =>
                {
                    this.DownloadList = downloadList;
                }));
            }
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

    public override void Init()
    {
        // イベントはDELETEなしのDL
        if (SessionManager.Story.SeasonId == SeasonId.Event) {
            // Event downloads skip deletion, so null is passed as the delete list; both branches
            // expect the DaoList callbacks to have set DownloadList beforehand.
            DownloadHelper.Start(this.DownloadList, this.UpdateProgress, null);
        } else {
            DownloadHelper.Start(this.DownloadList, this.UpdateProgress, this.DeleteList);
        }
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
            // Saved per episode, and only when the session value is newer, so an older value never
            // replaces a stored one.
            if (SessionManager.Download.LastUpdate > DownloadPrefs.GetEventFileLastUpdate(SessionManager.Story.EpisodeId))
            {
                DownloadPrefs.SetEventLastUpdate(SessionManager.Story.EpisodeId, SessionManager.Download.LastUpdate);
            }
        }
        else if (SessionManager.Story.SeasonId == SeasonId.Judge)
        {
            // Unlike the other seasons, the judge timestamp is written without comparing it to the
            // stored one.
            DownloadPrefs.SetJudgeLastUpdate(SessionManager.Download.JudgeLastUpdate);
        }
        else
        {
            if (SessionManager.Download.LastUpdate > DownloadPrefs.GetLastUpdate(SessionManager.Story.EpisodeId))
            {
                DownloadPrefs.SetLastUpdate(SessionManager.Story.EpisodeId, SessionManager.Download.LastUpdate);
            }
        }

        // 画面表示
        var nextSceneName = SessionManager.Download.NextSceneName;
        // The target is read into a local first because the session field is cleared below; null
        // falls back to the my-page scene.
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
    }

    /// <summary>
    /// 背景画像リスト作成
    /// </summary>
    /// <returns></returns>
    private IVFPanelBuilder CreateBackgroundPanel()
    {
        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.Background;
        // The background is the animated prefab; its build callback also connects the animation
        // end to MoveNextScene.
        panel.Children.Add(this.CreatePrefabBuilder());

        return panel;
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
        // the reported count is ahead, move to the next file at 0%; otherwise add 1% while behind.
        // Example: reported 3 files done with the current file at 40%, shown 1/100% becomes 2/0%,
        // climbs by 1% to 100%, becomes 3/0%, then climbs to 40% and waits for the next report.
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
        // Once the last file shows 100%, this adds up frame time and sets isFinish after more than
        // 0.5 seconds, so the full bar stays visible briefly.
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
        // The panel is destroyed once isFinish is true; destroying it starts the finish animation,
        // and that animation's end event moves to the next scene.
        panel.IsDestroy += () => isFinish;
        panel.AfterDestroy += () =>
        {
            this.Animator.SetBool("IsFinish", true);
        };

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
        obj.LocalPosition = new VFPosition(0, -72f, 0);

        return obj;
    }

    /// <summary>
    /// プログレスバー（緑色）作成
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateProgressOnBuilder()
    {
        // Captured by AddSetting when the game object is created and read by Update, so Update
        // expects AddSetting to have run first.
        UITexture texture = null;
        var obj = new VFGameObjectBuilder();
        obj.NameAndDepth = Depth.ProgressBarOn;
        obj.Texture = DownloadTexture.ProgressBarOn;
        obj.LocalPosition = new VFPosition(0, -72f, 0);

        obj.AddSetting += (gameObject) =>
        {
            texture = gameObject.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Filled;
            texture.fillDirection = UIBasicSprite.FillDirection.Horizontal;
            texture.fillAmount = 0f;
        };
        obj.Update += () =>
        {
            // The fill follows only the current file's shown percentage; for example, 45 fills
            // 0.45 of the bar, and the bar restarts from empty for each file.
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
        obj.LocalPosition = new VFPosition(-59f, -90f, 0f);
        obj.UpdateText += () =>
        {
            // No counter text while no total is known.
            if (this.TotalCount == 0)
            {
                return null;
            }

            // NGUI color and bold tags, followed by a count such as "2 / 5".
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
        // Initial text shown before the first UpdateText result.
        obj.Message = new VFMessage("0%");
        obj.Font = ResourceFont.MainFont;
        obj.FontSize = 18;
        obj.Alignment = NGUIText.Alignment.Right;
        obj.LocalPosition = new VFPosition(24f, -90f, 0f);
        obj.UpdateText += () =>
        {
            return new VFMessage("[e3007e][b]" + this.DisplayProgressRate + "%");
        };

        return obj;
    }

    /// <summary>
    /// プレーハブ背景
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreatePrefabBuilder()
    {
        var obj = new VFPrefabBuilder((gameObject) =>
        {
            // Kept for AfterDestroy of the progress panel, which sets the IsFinish parameter on
            // this animator.
            this.Animator = gameObject.GetComponentInChildren<UnityEngine.Animator>();

            var vfAnimationController = gameObject.GetComponentInChildren<VFAnimationController>();
            // The scene change happens here, when the prefab's animation ends, and not directly
            // when the bar completes.
            vfAnimationController.OnAnimationEnd += () =>
            {
                this.MoveNextScene();
            };
        });
        // DoubtTwo seasons use their own download animation prefab.
        if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
        {
            obj.Prefab = new DoubtTwoInitDownloadPrefab();
        }
        else
        {
            obj.Prefab = new InitDownloadPrefab();
        }
        obj.Name = "DownloadAnimRoot";

        return obj;
    }
}

/*
 * Runs a download with a loading overlay and a progress bar, then moves on to the next step. Each
 * public entry point resets shared static state, sets Callback and sometimes SaveLastUpdate, and
 * runs a DAO that fetches the list of resources to download. The Start methods may first fetch a
 * list of files to delete. They then create the overlay and the progress bar panels and hand both
 * lists to DownloadHelper with UpdateProgress as the progress sink. The bar animates its displayed
 * values toward the reported ones frame by frame, and once full it closes itself and invokes
 * Callback. All state is static, so starting a new download resets the one in progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO;
using LANNEZO.Core;

public static class SecondDownloadBuildHelper {
    /// <summary>
    /// The Progress fields hold the latest values reported by DownloadHelper. The Display fields
    /// are the animated values the bar and labels show, and they trail the reported ones.
    /// </summary>
    static int ProgressCount;
    static int DisplayProgressCount;

    static int TotalCount;

    static int ProgressRate;
    static int DisplayProgressRate;

    static bool IsPanelDestroy;

    /// <summary>
    /// SaveLastUpdate is optional and runs from MoveNextScene. Callback runs once the download
    /// completes.
    /// </summary>
    static Action SaveLastUpdate;
    static Action Callback;

    public static void DownloadInit() {
        Init();
        // Outside the event season this records the general last-update value. In the event season
        // it records the event one.
        SaveLastUpdate = delegate {
            if (SessionManager.Story.SeasonId != SeasonId.Event) {
                DownloadPrefs.SetLastUpdate(SessionManager.Download.LastUpdate);
            } else {
                DownloadPrefs.SetEventLastUpdate(SessionManager.Download.LastUpdate);
            }
        };
        Callback = MoveNextScene;
        var dao = new InitDownloadListDao(StartInitDownload);
        dao.Execute();
    }

    public static void DownloadEpisode() {
        // Init clears SaveLastUpdate, so it must run before the delegates are assigned. Otherwise
        // it would wipe them.
        Init();
        SaveLastUpdate = delegate {
            DownloadPrefs.SetLastUpdate(SessionManager.Story.EpisodeId, SessionManager.Download.LastUpdate);
        };
        Callback = MoveNextScene;
        var dao = new EpisodeDownloadListDao(StartDownload);
        dao.Execute();
    }

    public static void DownloadEventEpisode() {
        Init();
        SaveLastUpdate = delegate {
            DownloadPrefs.SetEventLastUpdate(SessionManager.Story.EpisodeId, SessionManager.Download.LastUpdate);
        };
        Callback = MoveNextScene;
        var dao = new EventEpisodeDownloadListDao(StartEventDownload);
        dao.Execute();
    }

    public static void DownloadJudge() {
        Init();
        SaveLastUpdate = delegate {
            DownloadPrefs.SetJudgeLastUpdate(SessionManager.Download.JudgeLastUpdate);
        };
        Callback = MoveNextScene;
        // This uses the same list DAO as DownloadInit but takes the start path that never fetches
        // a delete list.
        var dao = new InitDownloadListDao(StartEventDownload);
        dao.Execute();
    }

    public static void DownloadOtokoFile(OtokoFileDto dto) {
        Init();
        // SaveLastUpdate stays null here, so MoveNextScene is not used. This callback stores the
        // file's last update itself and then starts the story.
        Callback = delegate {
            DownloadPrefs.SetOtokoFileLastUpdate(dto.OtokoFileId, dto.LastUpdate);
            StoryManager.SelectStoryStart(dto.StoryId);
        };
        var dao = new OtokoFileDownloadListDao(StartDownload);
        dao.Execute();
    }

    public static void DownloadPromotionSelectStory() {
        Init();
        Callback = delegate {
            StoryManager.SelectStoryStart(SessionManager.Story.StoryId);
        };
        var dao = new PromotionStoryDownloadListDao(StartPromotionDownload);
        dao.Execute();
    }

    /// <summary>
    /// DisplayProgressCount starts at 1 because the count label shows the file currently in
    /// progress, counting from 1.
    /// </summary>
    static void Init() {
        ProgressCount = 0;
        DisplayProgressCount = 1;
        TotalCount = 0;
        ProgressRate = 0;
        DisplayProgressRate = 0;

        IsPanelDestroy = false;
        SaveLastUpdate = null;
    }

    static void StartEventDownload(IList<DownloadResource> downloadList) {
        CreatePanelBuilder().Create();
        CreateProgressBarPanel().Create();
        DownloadHelper.Start(downloadList, UpdateProgress);
    }

    static void StartDownload(IList<DownloadResource> downloadList) {
        if (SessionManager.Story.IsFirstChapter) {
            // For the first chapter, the delete list is fetched first, and the panels appear only
            // after that DAO answers.
            var dao = new DeleteFileListDao(deleteList => {
                CreatePanelBuilder().Create();
                CreateProgressBarPanel().Create();
                DownloadHelper.Start(downloadList, UpdateProgress, deleteList);
            });
            dao.Execute();
        } else {
            CreatePanelBuilder().Create();
            CreateProgressBarPanel().Create();
            DownloadHelper.Start(downloadList, UpdateProgress);
        }
    }

    static void StartPromotionDownload(IList<DownloadResource> downloadList) {
        // This path always fetches a promotion delete list before the panels appear.
        var dao = new PromotionDeleteFileListDao(deleteList => {
            CreatePanelBuilder().Create();
            CreateProgressBarPanel().Create();
            DownloadHelper.Start(downloadList, UpdateProgress, deleteList);
        });
        dao.Execute();
    }

    static void StartInitDownload(IList<DownloadResource> downloadList) {
        // A delete list is fetched only while DownloadPrefs.IsInitDelete is false.
        if (!DownloadPrefs.IsInitDelete) {
            var dao = new DeleteFileListDao(deleteList => {
                CreatePanelBuilder().Create();
                CreateProgressBarPanel().Create();
                DownloadHelper.Start(downloadList, UpdateProgress, deleteList);
            });
            dao.Execute();
        } else {
            CreatePanelBuilder().Create();
            CreateProgressBarPanel().Create();
            DownloadHelper.Start(downloadList, UpdateProgress);
        }
    }

    /// <summary>
    /// Like StartEventDownload, this path has no delete list step.
    /// </summary>
    static void StartDoubtTwoInitDownload(IList<DownloadResource> downloadList) {
        CreatePanelBuilder().Create();
        CreateProgressBarPanel().Create();
        DownloadHelper.Start(downloadList, UpdateProgress);
    }

    static void UpdateProgress(DownloadProgressDto progressDto) {
        ProgressCount = progressDto.ProgressCount;
        TotalCount = progressDto.TotalCount;
        ProgressRate = progressDto.FileProgressRate;
        // An empty download list finishes at once. Callback runs here without waiting for the
        // bar's completion timer.
        if (TotalCount == 0) {
            Callback();
            return;
        }
    }

    /// <summary>
    /// This saves the last-update stamp if the entry point set one and moves to NextSceneName, or
    /// to my page when that is null. It then resets both session fields so the next download starts
    /// clean.
    /// </summary>
    static void MoveNextScene() {
        if (SaveLastUpdate != null) {
            SaveLastUpdate();
        }
        var nextSceneName = SessionManager.Download.NextSceneName;
        // Only for StartStory, the overlay and bar panels are flagged to be destroyed through
        // IsPanelDestroy.
        if (nextSceneName == Scene.Name.StartStory.ToString()) {
            IsPanelDestroy = true;
        }
        if (nextSceneName != null) {
            Scene.Move(nextSceneName);
        } else {
            SceneMoveUtil.MyPageSceneMove();
        }
        SessionManager.Download.LastUpdate = 0;
        SessionManager.Download.NextSceneName = null;
    }

    static VFPanelBuilder CreatePanelBuilder() {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.SecondDownload;
        builder.Children.Add(CreateMaskBuilder());
        builder.Children.Add(CreatePrefabBuilder());
        builder.IsDestroy += () => IsPanelDestroy;
        return builder;
    }

    static IVFGameObjectBuilder CreateMaskBuilder() {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        builder.IsDestroy += () => IsPanelDestroy;
        return builder;
    }

    static IVFGameObjectBuilder CreatePrefabBuilder() {
        var builder = new VFPrefabBuilder();
        builder.Name = "DownloadAnimRoot";
        builder.Prefab = new LoadingPrefab();
        return builder;
    }

    static IVFPanelBuilder CreateProgressBarPanel() {
        bool isFinish = false;
        float timer = 0;
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.SecondDownloadProgressBar;
        builder.Children.Add(CreateProgressOffBuilder());
        builder.Children.Add(CreateProgressOnBuilder());
        builder.Children.Add(CreateProgressLabelBuilder());
        builder.Children.Add(CreateCountLabelBuilder());
        // Each frame advances the display by one step. While earlier files are still catching up,
        // the rate climbs to 100 and then rolls over to the next count at 0. On the current file
        // it climbs only up to the reported rate. For example, with ProgressCount 3, TotalCount 3
        // and ProgressRate 40, the display runs 1 at 0 to 100, 2 at 0 to 100, then 3 at 0 to 40,
        // and waits there.
        builder.Update += () => {
            if (DisplayProgressCount == TotalCount && DisplayProgressRate == 100) {
                return;
            }
            if (DisplayProgressCount < ProgressCount && DisplayProgressRate == 100) {
                ++DisplayProgressCount;
                DisplayProgressRate = 0;
            } else if (DisplayProgressCount < ProgressCount || DisplayProgressRate < ProgressRate) {
                ++DisplayProgressRate;
            }
        };
        // The timer counts only while the display shows the last file at 100%. After more than 0.5
        // seconds of that state, the panel is marked finished.
        builder.Update += () => {
            if (DisplayProgressCount != TotalCount || DisplayProgressRate != 100) {
                return;
            }
            timer += Time.deltaTime;
            if (timer > 0.5f) {
                isFinish = true;
            }
        };
        builder.IsDestroy += () => isFinish || IsPanelDestroy;
        // Callback runs only after a natural finish. A teardown through IsPanelDestroy does not
        // trigger it again.
        builder.AfterDestroy += () => {
            if (isFinish) {
                Callback();
            }
        };
        return builder;
    }

    static IVFGameObjectBuilder CreateProgressOffBuilder() {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ProgressBarOff;
        builder.Texture = DownloadTexture.ProgressBarOffSecond;
        builder.LocalPosition = new VFPosition(0f, 22f, 0f);
        return builder;
    }

    static IVFGameObjectBuilder CreateProgressOnBuilder() {
        // The UITexture captured in AddSetting is reused by Update. Its fill type is horizontal,
        // and the fill starts at empty.
        UITexture texture = null;
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ProgressBarOn;
        builder.Texture = DownloadTexture.ProgressBarOn;
        builder.LocalPosition = new VFPosition(0f, 22f, 0f);
        builder.AddSetting += gameObject => {
            texture = gameObject.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Filled;
            texture.fillDirection = UIBasicSprite.FillDirection.Horizontal;
            texture.fillAmount = 0f;
        };
        builder.Update += () => {
            // The fill follows the displayed rate, so a rate of 40 fills the bar to 0.4.
            texture.fillAmount = DisplayProgressRate / 100f;
        };
        return builder;
    }

    static IVFGameObjectBuilder CreateCountLabelBuilder() {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.CountLabel;
        builder.Width = 100;
        builder.Height = 24;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.LocalPosition = new VFPosition(-42f, 3f, 0f);
        builder.UpdateText += () => {
            // No message is returned until a total is known. After that the label reads, for
            // example, "2 / 5" with NGUI color and bold tags.
            if (TotalCount == 0) {
                return null;
            }
            return new VFMessage("[e3007e][b]" + DisplayProgressCount + " / " + TotalCount);
        };
        return builder;
    }

    static IVFGameObjectBuilder CreateProgressLabelBuilder() {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ProgressLabel;
        builder.Width = 50;
        builder.Height = 24;
        builder.Message = new VFMessage("0%");
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.LocalPosition = new VFPosition(41f, 3f, 0f);
        builder.UpdateText += () => new VFMessage("[e3007e][b]" + DisplayProgressRate + "%");
        return builder;
    }

    enum Depth {
        Mask,
        ProgressBarOff,
        ProgressBarOn,
        ProgressLabel,
        CountLabel,
    }
}

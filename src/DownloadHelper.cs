/*
 * Runs one batch of file deletions and downloads as a coroutine and reports progress through a
 * callback. Start stores a new DownloadProgressDto and the callback in static fields that every
 * method here reads. It builds delete tasks and download DAOs and counts them into TotalCount. It
 * then either calls the callback once and returns, or starts ExecuteDao. ExecuteDao runs all
 * deletes, then each download in turn, polling per-file read and unzip counters each frame.
 * FinishDownload and FinishDelete are the completion callbacks: they advance the counters and
 * record state in DownloadPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class DownloadHelper
{
	private static DownloadProgressDto ProgressDto;

	private static Action<DownloadProgressDto> Progress;

    public static void Start(
        IList<DownloadResource> downloadList,
        Action<DownloadProgressDto> progress,
        IList<DeleteResource> deleteList = null)
    {
	    ProgressDto = new DownloadProgressDto();
        Progress = progress;

        // With nothing to delete or download, the callback fires once with an all-zero DTO.
        // Otherwise a null delete list becomes empty so the loop below can run.
        if (deleteList == null || deleteList.Count == 0)
        {
            if (downloadList == null || downloadList.Count == 0)
            {
                Progress(ProgressDto);
                return;
            }
            deleteList = new List<DeleteResource>();
        }

        IList<IVFAsyncTask> deleteTaskList = new List<IVFAsyncTask>();
        foreach (DeleteResource deleteResource in deleteList)
        {
            // Until a delete batch has finished once (IsInitDelete false), every listed file is
            // queued even if it is absent. After that, only existing files are queued.
            if (!DownloadPrefs.IsInitDelete)
            {
	            deleteTaskList.Add(new FileDeleteTask(deleteResource, FinishDelete));
            }
            else if (deleteResource.IsExist)
            {
	            deleteTaskList.Add(new FileDeleteTask(deleteResource, FinishDelete));
            }
        }

	    if (deleteTaskList.Count > 0)
	    {
		    // All deletions count as a single unit of TotalCount. FinishDelete closes that unit
		    // once every task has reported back.
		    ProgressDto.TotalCount++;
	    }

	    // With a null download list but pending deletes, an empty list is used so the deletes
	    // still run.
	    if (downloadList == null)
	    {
		    Debug.Log("ダウンロードリストの取得に失敗しました");
		    if (deleteTaskList == null || deleteTaskList.Count == 0)
		    {
			    Progress(ProgressDto);
			    return;
		    }
		    downloadList = new List<DownloadResource>();
	    }

	    IList<VFDownloadDao> daoList = new List<VFDownloadDao>();
        foreach (DownloadResource downloadResource in downloadList)
        {
	        // ダウンロードするスクリプトファイルがない場合の分岐
	        if (SessionManager.Story.StoryTypeName == Scene.Name.Story.ToString())
	        {
	        	// In story mode, if the scenario script's .bytes file is missing from the
	        	// persistent directory, every resource is queued regardless of its stored version.
	        	string fileName = VFStringUtil.GetFileName(SessionManager.Story.StoryScenarioScriptFileName)
	        		+ ".bytes";
	        	var resource = new VFResource(fileName, VFDownloadDirectory.Persistent);
	        	if (!resource.IsExist)
	        	{
			        ProgressDto.TotalCount++;
			        daoList.Add(new VFDownloadDao(downloadResource, FinishDownload, isChaptered: false));
			        continue;
	        	}
	        }

	        // After reading these stories, resources are always downloaded again.
	        if (SessionManager.Story.IsEventAllRouteClearStoryRead || SessionManager.Story.IsPromotionStoryRead)
	        {
		        ProgressDto.TotalCount++;
		        daoList.Add(new VFDownloadDao(downloadResource, FinishDownload, isChaptered: false));
		        continue;
	        }

	        // A resource is skipped only when the episode is marked as downloaded and the stored
	        // version is at least the server's. For example, stored 3 and server 3 is skipped,
	        // while stored 3 and server 4 is queued. Episode 1 stands in for the key during an
	        // initial download.
	        if (DownloadPrefs.IsDownloadedEpisode(SessionManager.Download.IsInitDownload ? 1 : SessionManager.Story.EpisodeId)
		        && DownloadPrefs.GetFileVersion(downloadResource.FileName) >= downloadResource.Version)
	        {
		        continue;
	        }

            ProgressDto.TotalCount++;
            daoList.Add(new VFDownloadDao(downloadResource, FinishDownload, isChaptered: false));
        }

        NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);

        // ProgressCount is still 0 here, so this is true only when nothing at all was counted.
        if (ProgressDto.ProgressCount == ProgressDto.TotalCount)
        {
	        Debug.Log("ダウンロードファイルなし");
	        if (deleteTaskList == null || deleteTaskList.Count == 0)
	        {
		        Progress(ProgressDto);
		        return;
	        }
        }

		VFSceneManager.SceneController.StartCoroutine(ExecuteDao(daoList, deleteTaskList));
    }

    private static IEnumerator ExecuteDao (IList<VFDownloadDao> daoList, IList<IVFAsyncTask> deleteList)
    {
	    if (deleteList.Count > 0)
	    {
		    // During deletes, FileSize holds the task count and ReadSize counts finished tasks, so
		    // the wait loop ends once every task has called FinishDelete.
		    ProgressDto.FileSize = deleteList.Count;
			// 削除タスク実行
		    foreach (IVFAsyncTask deleteTask in deleteList)
		    {
			    Progress(ProgressDto);
			    deleteTask.Execute(null);
			    yield return 0;
		    }
		    while (ProgressDto.ReadSize < ProgressDto.FileSize)
		    {
			    Progress(ProgressDto);
			    yield return 0;
		    }
	    }

	    // ダウンロードタスク実行

        foreach (VFDownloadDao dao in daoList)
        {
	        // NextCount adds one to ProgressCount and zeroes the per-file counters before this
	        // file starts.
	        ProgressDto.NextCount();

	        bool isFinished = false;
	        // The result is ignored here. isFinished only tells the wait loops that this DAO has
	        // ended.
	        dao.Execute(result => isFinished = true);
	        yield return 0;

	        // Waits until the download reports a size, so the read loop cannot end at once on 0 ==
	        // 0, or until the download has ended without one (failed, or empty).
	        while (dao.FileSize == 0 && !isFinished)
	        {
		        yield return 0;
	        }

	        do
	        {
		        yield return 0;
		        ProgressDto.ReadSize = dao.ReadSize;
		        ProgressDto.FileSize = dao.FileSize;
		        Progress(ProgressDto);
	        } while (ProgressDto.ReadSize != ProgressDto.FileSize);

			// Same idea for unzip: waits for a non-zero entry total before tracking progress, or until
			// the download has ended without one (a file with no zip entries).
			while (dao.UnzipTotalCount == 0 && !isFinished)
			{
				yield return 0;
			}

			do
	        {
		        yield return 0;
		        ProgressDto.UnzipProgressCount = dao.UnzipProgressCount;
		        ProgressDto.UnzipTotalCount = dao.UnzipTotalCount;
		        Progress(ProgressDto);
	        } while (ProgressDto.UnzipProgressCount != ProgressDto.UnzipTotalCount);
        }

	    // Finishが全て終わるまで待つ
        while (ProgressDto.ProgressCount != ProgressDto.FinishCount)
        {
	        yield return 0;
        }

        // The counts match once every unit has finished. Each download's FinishDownload and the
        // single closing delete call add to FinishCount, matching the increments from NextCount
        // and FinishDelete to ProgressCount.
        Progress(ProgressDto);

        yield return 0;

        // The DoubtTwo download flag is set only after an initial download once registration has
        // reached DoubtTwoDownloadEnd.
        if (SessionManager.Download.IsInitDownload && SessionManager.UserStatus.RegStep >= RegStep.DoubtTwoDownloadEnd)
        {
	        DownloadPrefs.IsDoubtTwoDownload = true;
        }

        // Later runs queue only files that exist for deletion, and check the current episode
        // rather than episode 1.
        DownloadPrefs.IsInitDelete = true;
        SessionManager.Download.IsInitDownload = false;
	    ProgressDto = null;
	    Progress = null;
    }

    private static void FinishDownload(IVFResource resource, bool result)
    {
	    // FinishCount is counted before the result check, so a failed download still lets
	    // ExecuteDao's final wait end. Because no version is stored for it, the file is queued
	    // again next time.
	    ProgressDto.FinishCount++;

	    if (!result)
	    {
		    return;
	    }

	    if (!(resource is DownloadResource))
	    {
		    return;
	    }

	    DownloadResource downloadResource = (DownloadResource) resource;
	    DownloadPrefs.SetFileVersion(downloadResource.FileName, downloadResource.Version);

	    // This records the same episode key that Start checks: 1 during an initial download.
	    if (SessionManager.Download.IsInitDownload)
	    {
	    	DownloadPrefs.SetDownloadedEpisode(1);
	    } else {
	    	DownloadPrefs.SetDownloadedEpisode(SessionManager.Story.EpisodeId);
	    }
    }

	private static void FinishDelete(DeleteResource resource, bool result)
	{
		// A failed delete also advances ReadSize, so the wait loop in ExecuteDao can end.
		ProgressDto.ReadSize++;

		if (!result)
		{
			// A failed delete still closes the delete unit if it is the last task to report.
			if (ProgressDto.ReadSize >= ProgressDto.FileSize)
			{
				ProgressDto.ProgressCount++;
				ProgressDto.FinishCount++;
				Progress(ProgressDto);
			}
			return;
		}

		// イベント終了時にダウンロード済み管理情報を削除(ストーリーファイル削除時)
		if (resource.EpisodeId > 0)
		{
			DownloadPrefs.ClearDownloadedEpisode(resource.EpisodeId);
			// イベント再取得対応としてLastUpdateリセット(ストーリーファイル削除時)
			if (DownloadPrefs.GetEventFileLastUpdate(resource.EpisodeId) > 0)
			{
				DownloadPrefs.SetEventLastUpdate(resource.EpisodeId, 0);
			}
		}

		// Example: with 3 tasks, the third completion brings ReadSize to 3, which reaches FileSize
		// 3 and closes the unit.
		if (ProgressDto.ReadSize >= ProgressDto.FileSize)
		{
			ProgressDto.ProgressCount++;
			ProgressDto.FinishCount++;
			// ファイルの削除処理が初めて完了したときだけ動作するようにフラグを立てる
			DownloadPrefs.IsInitDelete = true;
			Progress(ProgressDto);
			return;
		}
	}
}

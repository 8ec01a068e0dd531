/// <summary>
/// Progress state shared by the download coroutine and its callback. TotalCount, ProgressCount and
/// FinishCount count units, and the other counters track the current file. FileProgress weights
/// download at 0.8 and unzip at 0.2, treating a zero total as complete: reading 50 of 100 with no
/// zip entries gives 0.4 + 0.2 = 0.6, so FileProgressRate is 60.
/// </summary>
public class DownloadProgressDto
{
    public int TotalCount { get; set; }

    public int ProgressCount { get; set; }

	public int FinishCount { get; set; }

    public int FileSize { get; set; }

    public int ReadSize { get; set; }

	public int UnzipTotalCount { get; set; }

    public int UnzipProgressCount { get; set; }

    public float FileProgress
    {
        get
        {
            float downloadProgress = FileSize != 0 ? (float) ReadSize / FileSize * 0.8f : 0.8f;
            float unzipProgress = UnzipTotalCount != 0 ? (float) UnzipProgressCount / UnzipTotalCount * 0.2f : 0.2f;
            return downloadProgress + unzipProgress;
        }
    }

    public int FileProgressRate { get { return (int) (FileProgress*100); } }

    public bool IsComplete
    {
        get { return TotalCount == ProgressCount && FileProgress == 1; }
    }

    public void NextCount()
    {
		ProgressCount++;
        FileSize = 0;
        ReadSize = 0;
        UnzipTotalCount = 0;
        UnzipProgressCount = 0;
    }
}

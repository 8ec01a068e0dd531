/*
 * Static texture handles for the download screens, all loaded from
 * ResourceDirectory.DownloadTexture. There are four initial-download backgrounds, a matching
 * DoubtTwo set of four, and three progress bar images: off, a second off variant and on. Because
 * the fields are static readonly, each VFTexture is created once with the class and shared by
 * every user.
 */
using LANNEZO.Core;

public static class DownloadTexture
{
	public static readonly IVFTexture InitBackground01 = new VFTexture("bg_initdownload_01.png", ResourceDirectory.DownloadTexture);
	public static readonly IVFTexture InitBackground02 = new VFTexture("bg_initdownload_02.png", ResourceDirectory.DownloadTexture);
	public static readonly IVFTexture InitBackground03 = new VFTexture("bg_initdownload_03.png", ResourceDirectory.DownloadTexture);
	public static readonly IVFTexture InitBackground04 = new VFTexture("bg_initdownload_04.png", ResourceDirectory.DownloadTexture);
	public static readonly IVFTexture ProgressBarOff = new VFTexture("object_download_progressbar_off.png", ResourceDirectory.DownloadTexture);
	public static readonly IVFTexture ProgressBarOffSecond = new VFTexture("object_download_progressbar_off_white.png", ResourceDirectory.DownloadTexture);
	public static readonly IVFTexture ProgressBarOn = new VFTexture("object_download_progressbar_on.png", ResourceDirectory.DownloadTexture);
	/// <summary>
	/// The DoubtTwo counterparts of the four initial-download backgrounds, told apart from them by
	/// their file-name prefix.
	/// </summary>
	public static readonly IVFTexture DoubtTwoInitBackground01 = new VFTexture("d2_bg_initdownload_01.png", ResourceDirectory.DownloadTexture);
	public static readonly IVFTexture DoubtTwoInitBackground02 = new VFTexture("d2_bg_initdownload_02.png", ResourceDirectory.DownloadTexture);
	public static readonly IVFTexture DoubtTwoInitBackground03 = new VFTexture("d2_bg_initdownload_03.png", ResourceDirectory.DownloadTexture);
	public static readonly IVFTexture DoubtTwoInitBackground04 = new VFTexture("d2_bg_initdownload_04.png", ResourceDirectory.DownloadTexture);
}

using System;
using System.Globalization;

/// <summary>
/// 時刻の取得と、日付の日本語表記。
/// </summary>
public static class TimeUtil
{
	private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// 現在のUNIX時間(秒)。
	/// </summary>
	public static long GetUnixTime()
	{
		return (long)(DateTime.UtcNow - UnixEpoch).TotalSeconds;
	}

	/// <summary>
	/// "2015-04-01 12:00:00" を "2015年4月1日" にする。
	/// </summary>
	public static string FormatJpnDate(string date)
	{
		return DateTime.Parse(date, CultureInfo.InvariantCulture).ToString("yyyy年M月d日");
	}

	/// <summary>
	/// "2015-04-01 12:00:00" を "2015年4月1日 12:00" にする。
	/// </summary>
	public static string FormatJpnDateTime(string dateTime)
	{
		return DateTime.Parse(dateTime, CultureInfo.InvariantCulture).ToString("yyyy年M月d日 H:mm");
	}
}

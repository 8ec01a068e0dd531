/*
 * Declares the error log file as a resource in the persistent download directory.
 */
using UnityEngine;
using LANNEZO.Core;

public static class ResourceText
{
	/// <summary>
	/// エラーログファイル
	/// </summary>
	public static readonly IVFResource ErrorLog = new VFResource("err.log", VFDownloadDirectory.Persistent);
}

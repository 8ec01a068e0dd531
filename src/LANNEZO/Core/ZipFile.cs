/*
 * Extracts a zip archive into the folder that contains the archive file, recreating the archive's
 * folder structure. UnZip reads the archive twice: once to count entries and once to write them.
 * It calls the optional callback with (done, total) once before the first entry and again after
 * each entry, skipped ones included.
 */
using UnityEngine;
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace LANNEZO.Core
{
	/// <summary>
	/// Zipファイルを解凍する
	/// </summary>
	public class ZipFile
	{
		public ZipFile()
		{

		}

		/// <summary>
		/// ファイルを解凍
		/// </summary>
		public static void UnZip(string filePath, Action<int, int> progress = null)
		{
			int totalCount = 0;
			int progressCount = 0;
			using (var s = new ZipInputStream(File.OpenRead(filePath)))
			{
				// Counts every entry, directory entries included, so the last progress call
				// reports total of total.
				while (s.GetNextEntry() != null)
				{
					totalCount++;
				}
			}

			using (var s = new ZipInputStream(File.OpenRead(filePath)))
			{
				//解凍するたびに呼ばれる関数
				var notice = new Action(() =>
				{
					if (progress != null)
					{
						progress(progressCount, totalCount);
					}
				});
				var n = new Action(() =>
				{
					progressCount++;
					notice();
				});
				notice();

				ZipEntry theEntry;
				while ((theEntry = s.GetNextEntry()) != null)
				{
					//ファイルの保存場所
					string directoryName = Path.GetDirectoryName(theEntry.Name);
					string fileName = Path.GetFileName(theEntry.Name);
					// An entry whose resolved path falls outside the archive's folder, such as
					// "../x.txt", is skipped but still counted as done.
					if (!IsInsideDirectory(Path.GetDirectoryName(filePath), Path.GetDirectoryName(filePath) + "/" + theEntry.Name))
					{
						//展開先フォルダの外を指すエントリは展開しない
						n();
						continue;
					}
					if (directoryName.Length > 0)
					{
						//zipの構造を再現してディレクトリを作成する
						Directory.CreateDirectory(Path.GetDirectoryName(filePath) + "/" + directoryName);
					}
					// An entry with an empty file name is a directory entry and only creates
					// folders; File.Create overwrites any existing file.
					if (fileName != String.Empty)
					{
						//ファイルを作成する
						string path = Path.GetDirectoryName(filePath);
						path += "/";
						path += theEntry.Name;

						using (FileStream streamWriter = File.Create(path))
						{
							int size = 2048;
							byte[] data = new byte[2048];
							while (true)
							{
								// Read returns the current entry's data in chunks of up to 2048
								// bytes and returns 0 at the end of that entry.
								size = s.Read(data, 0, data.Length);
								if (size > 0)
								{
									streamWriter.Write(data, 0, size);
								}
								else
								{
									break;
								}
							}
						}
					}

					n();
				}
			}
		}

		/// <summary>
		/// パスが展開先フォルダの中にあるかを判定
		/// </summary>
		private static bool IsInsideDirectory(string baseDirectory, string path)
		{
			// The trailing separator keeps a sibling folder such as "/data2" from passing as
			// inside "/data"; the ordinal prefix check compares fully resolved paths.
			string root = Path.GetFullPath(baseDirectory + "/");
			string fullPath = Path.GetFullPath(path);
			return fullPath.StartsWith(root, StringComparison.Ordinal);
		}
	}
}

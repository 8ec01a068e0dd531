using System;
using System.IO;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Local folders that downloads are saved into. Persistent is Application.persistentDataPath,
	/// Temporary is Application.temporaryCachePath; both are read on every access.
	/// </summary>
	public class VFDownloadDirectory : AbstractVFLocalDirectory
	{
		public static readonly IVFLocalDirectory Persistent = new VFDownloadDirectory(() => Application.persistentDataPath);
		public static readonly IVFLocalDirectory Temporary = new VFDownloadDirectory(() => Application.temporaryCachePath);

		private readonly Func<string> Root;

		private VFDownloadDirectory(Func<string> root)
		{
			Root = root;
		}

		protected override string Name
		{
			get { return Root(); }
		}

		public override bool IsDownload
		{
			get { return true; }
		}

		/// <summary>
		/// The folder is made first, so its drive can be found before anything was saved.
		/// </summary>
		public override long FreeSize
		{
			get
			{
				Directory.CreateDirectory(Path);
				return base.FreeSize;
			}
		}
	}
}

using System;
using System.IO;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Local folders that downloads are saved into. Persistent is Application.persistentDataPath,
	/// Temporary is Application.temporaryCachePath, both read on every access; a directory made
	/// with a parent lies below it.
	/// </summary>
	public class VFDownloadDirectory : AbstractVFLocalDirectory
	{
		public static readonly IVFLocalDirectory Persistent = new VFDownloadDirectory(() => Application.persistentDataPath);
		public static readonly IVFLocalDirectory Temporary = new VFDownloadDirectory(() => Application.temporaryCachePath);

		private readonly IVFLocalDirectory _Parent;
		private readonly Func<string> _Name;

		public VFDownloadDirectory(IVFLocalDirectory parent, string name)
		{
			_Parent = parent;
			_Name = () => name;
		}

		private VFDownloadDirectory(Func<string> root)
		{
			_Name = root;
		}

		protected override IVFLocalDirectory Parent
		{
			get { return _Parent; }
		}

		protected override string Name
		{
			get { return _Name(); }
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

/*
 * Pairs a file extension with an unzip action. None has neither, so it never unzips, and Zip runs
 * ZipFile.UnZip on paths ending in "zip".
 */
using System;
using System.Runtime.CompilerServices;

namespace LANNEZO.Core
{
	public class VFUnzipType : IVFUnzipType
	{
		#region static member
		public static readonly IVFUnzipType None = new VFUnzipType(null, null);
		public static readonly IVFUnzipType Zip = new VFUnzipType("zip", (path, progress) => {
			ZipFile.UnZip(path, progress);
		});
		#endregion

		protected VFUnzipType(string extention, Action<string, Action<int, int>> unzip)
		{
			_Extention = extention;
			_Unzip = unzip;
		}

		public bool Unzip(IVFResource resource, Action<int, int> progress = null)
		{
			return Unzip(resource.PathWithExtention, progress);
		}

		/// <summary>
		/// Returns false without acting when there is no action or the extension differs. The
		/// comparison is case-sensitive, so "a.ZIP" is not matched.
		/// </summary>
		public bool Unzip(string path, Action<int, int> progress = null)
		{
			if (_Unzip == null) {
				return false;
			}
			if (!this.IsZip(path)) {
				return false;
			}
			this._Unzip(path, progress);
			return true;
		}

		private bool IsZip(string path)
		{
			return VFStringUtil.GetExtention(path) == this._Extention;
		}

		private Action<string, Action<int, int>> _Unzip;
		private string _Extention;
	}
}

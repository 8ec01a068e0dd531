using System.IO;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// One file: Name in LocalDir, fetched from Url under ServerDir. A file in a built-in
	/// directory is a Unity resource, loaded through Resources.Load by Path (the path without its
	/// extension, as Unity wants it); a file in a downloaded directory (or any absolute path, such
	/// as streaming assets) is a file on the device at PathWithExtention.
	/// </summary>
	public abstract class AbstractVFResource : IVFResource
	{
		protected abstract string Name { get; }

		protected virtual IVFLocalDirectory LocalDir
		{
			get { return VFResourceDirectory.Root; }
		}

		protected virtual IVFServerDirectory ServerDir
		{
			get { return null; }
		}

		public string FileName
		{
			get { return Name; }
		}

		public bool IsDownload
		{
			get { return LocalDir != null && LocalDir.IsDownload; }
		}

		public virtual bool IsAssetBundle
		{
			get { return false; }
		}

		public string Path
		{
			get
			{
				var name = Name;
				var dot = name.LastIndexOf('.');
				return GetLocalPath(dot > 0 ? name.Substring(0, dot) : name);
			}
		}

		public string PathWithExtention
		{
			get { return GetLocalPath(Name); }
		}

		private string GetLocalPath(string name)
		{
			return LocalDir == null ? name : LocalDir.GetPath(name);
		}

		public string WWWPath
		{
			get
			{
				var path = PathWithExtention;
				return path.Contains("://") ? path : "file://" + path;
			}
		}

		public string Url
		{
			get { return ServerDir == null ? null : ServerDir.GetPath(Name); }
		}

		public IVFAssetBundle AssetBundle
		{
			get { return null; }
		}

		/// <summary>
		/// True for a file on the device, false for a Unity resource.
		/// </summary>
		protected bool IsFile
		{
			get { return IsDownload || System.IO.Path.IsPathRooted(PathWithExtention); }
		}

		public byte[] Bytes
		{
			get
			{
				if (IsFile) {
					if (!File.Exists(PathWithExtention)) {
						throw new VFResourceNotFoundException(this);
					}
					return File.ReadAllBytes(PathWithExtention);
				}
				var textAsset = Resources.Load(Path, typeof(TextAsset)) as TextAsset;
				if (textAsset == null) {
					throw new VFResourceNotFoundException(this);
				}
				return textAsset.bytes;
			}
		}

		public bool IsExist
		{
			get
			{
				if (IsFile) {
					return File.Exists(PathWithExtention);
				}
				return Resources.Load(Path) != null;
			}
		}

		public void Copy(IVFResource target)
		{
			target.Save(Bytes);
		}

		public void Delete()
		{
			if (IsFile && File.Exists(PathWithExtention)) {
				File.Delete(PathWithExtention);
			}
		}

		/// <summary>
		/// Only a downloaded directory can be written, and only while its drive has room.
		/// </summary>
		public bool CanSave(byte[] bytes)
		{
			return IsDownload && LocalDir.FreeSize >= bytes.Length;
		}

		public void Save(byte[] bytes)
		{
			var directory = System.IO.Path.GetDirectoryName(PathWithExtention);
			if (!string.IsNullOrEmpty(directory)) {
				Directory.CreateDirectory(directory);
			}
			File.WriteAllBytes(PathWithExtention, bytes);
		}

		/// <summary>
		/// Loads a Unity resource of the type, named after the file; a missing file on the device
		/// throws VFResourceNotFoundException.
		/// </summary>
		protected T LoadAsset<T>() where T : Object
		{
			if (IsFile && !File.Exists(PathWithExtention)) {
				throw new VFResourceNotFoundException(this);
			}
			var asset = Resources.Load(Path, typeof(T)) as T;
			if (asset == null) {
				throw new VFResourceNotFoundException(this);
			}
			asset.name = Path.Substring(Path.LastIndexOf('/') + 1);
			return asset;
		}
	}
}

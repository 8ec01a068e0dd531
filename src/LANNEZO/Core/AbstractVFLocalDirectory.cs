namespace LANNEZO.Core
{
	/// <summary>
	/// A directory named under its parent ("Atlas/Header"); without a parent Name is the whole
	/// path. Built-in directories lie under Unity's Resources, downloaded ones on the device.
	/// </summary>
	public abstract class AbstractVFLocalDirectory : IVFLocalDirectory
	{
		protected virtual IVFLocalDirectory Parent
		{
			get { return null; }
		}

		protected virtual string Name
		{
			get { return string.Empty; }
		}

		public virtual bool IsDownload
		{
			get { return Parent != null && Parent.IsDownload; }
		}

		public string Path
		{
			get
			{
				if (Parent == null || string.IsNullOrEmpty(Parent.Path)) {
					return Name;
				}
				if (string.IsNullOrEmpty(Name)) {
					return Parent.Path;
				}
				return Parent.Path + "/" + Name;
			}
		}

		public string GetPath(string fileName)
		{
			return string.IsNullOrEmpty(Path) ? fileName : Path + "/" + fileName;
		}

		/// <summary>
		/// Free bytes on the drive holding a downloaded directory. Built-in directories cannot be
		/// written to and report 0.
		/// </summary>
		public virtual long FreeSize
		{
			get
			{
				if (!IsDownload) {
					return 0;
				}
				return new System.IO.DriveInfo(System.IO.Path.GetFullPath(Path)).AvailableFreeSpace;
			}
		}
	}
}

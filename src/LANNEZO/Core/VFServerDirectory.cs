namespace LANNEZO.Core
{
	/// <summary>
	/// A directory below a server or another server directory, or at a fixed URL. The parent's
	/// Path is read on every access, so it follows the environment.
	/// </summary>
	public class VFServerDirectory : IVFServerDirectory
	{
		private readonly IVFDirectory Parent;
		private readonly string DirectoryPath;

		public VFServerDirectory(string url)
		{
			DirectoryPath = url;
		}

		public VFServerDirectory(IVFDirectory parent, string path)
		{
			Parent = parent;
			DirectoryPath = path;
		}

		public string Path {
			get { return Parent == null ? DirectoryPath : Parent.GetPath(DirectoryPath); }
		}

		public string GetPath(string fileName)
		{
			return Path + "/" + fileName;
		}
	}
}

using LANNEZO.Core;

namespace LANNEZO.Movie
{
	/// <summary>
	/// A movie file; one in the streaming assets folder is played from inside the application.
	/// </summary>
	public abstract class AbstractVFResourceMovie : AbstractVFResource, IVFResourceMovie
	{
		public bool IsStreaminAssets
		{
			get { return LocalDir == VFResourceDirectory.StreamingAssets; }
		}
	}
}

namespace LANNEZO.Core
{
	/// <summary>
	/// A sound effect, played once over whatever plays.
	/// </summary>
	public interface IVFResourceSE : IVFResourceAudio
	{
	}
}

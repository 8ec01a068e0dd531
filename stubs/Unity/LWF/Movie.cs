// Stand-in for the LWF runtime's Movie: the root movie of a loaded animation, one frame long, so it has played
// to its end after one frame.
namespace LWF
{
	public class Movie
	{
		public int totalFrames = 1;
	}
}

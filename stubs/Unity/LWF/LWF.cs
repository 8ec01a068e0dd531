// Stand-in for the LWF runtime's LWF object: a loaded animation; it draws nothing and counts the frames it has run.
namespace LWF
{
	public class LWF
	{
		public float width;
		public float height;
		public Movie rootMovie = new Movie();
		public int execCount;

		public void Exec()
		{
			execCount++;
		}
	}
}

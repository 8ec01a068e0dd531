/*
 * Two language tokens compared by reference; the private constructor allows no others.
 */
namespace LANNEZO.Core
{
	public class VFLanguage : IVFLanguage
	{
		public static readonly IVFLanguage Japanese = new VFLanguage();
		public static readonly IVFLanguage English = new VFLanguage();

		private VFLanguage()
		{
		}
	}
}

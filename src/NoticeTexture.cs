/*
 * Holds the notice bar texture, loaded from the notice texture directory.
 */
using LANNEZO.Core;

public class NoticeTexture
{
	public static readonly IVFTexture NoticeBar = CreateTexture("bar_notice");

	private static IVFTexture CreateTexture(string name)
	{
		return new VFTexture(name, ResourceDirectory.NoticeTexture);
	}
}

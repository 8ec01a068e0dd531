/*
 * Exposes the single font resource, created once from its name.
 */
using LANNEZO.Core;

static public class ResourceFont
{
	public static readonly IVFResourceFont MainFont = new VFFont("KozGoPro-Regular");
}

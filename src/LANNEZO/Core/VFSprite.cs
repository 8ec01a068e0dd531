/*
 * Pairs an atlas with a sprite name in it, both fixed at construction.
 */
namespace LANNEZO.Core
{
	public class VFSprite : IVFSprite
	{
		public VFSprite(IVFResourceAtlas atlas, string spriteName)
		{
			Atlas = atlas;
			SpriteName = spriteName;
		}

		public IVFResourceAtlas Atlas { get; private set; }
		public string SpriteName { get; private set; }
	}
}

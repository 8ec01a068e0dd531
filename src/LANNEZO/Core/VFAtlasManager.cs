using System.Collections.Generic;

namespace LANNEZO.Core
{
	/// <summary>
	/// Keeps each loaded atlas, by path, until it is unloaded.
	/// </summary>
	public static class VFAtlasManager
	{
		private static readonly IDictionary<string, UIAtlas> Atlases = new Dictionary<string, UIAtlas>();

		/// <summary>A room angle without an atlas passes null: nothing to load.</summary>
		public static UIAtlas Load(IVFResourceAtlas atlas)
		{
			if (atlas == null) {
				return null;
			}
			UIAtlas uiAtlas;
			if (!Atlases.TryGetValue(atlas.Path, out uiAtlas)) {
				uiAtlas = ((AbstractVFResourceAtlas)atlas).LoadUIAtlas();
				Atlases[atlas.Path] = uiAtlas;
			}
			return uiAtlas;
		}

		public static void Unload(IVFResourceAtlas atlas)
		{
			if (atlas == null) {
				return;
			}
			Atlases.Remove(atlas.Path);
		}
	}
}

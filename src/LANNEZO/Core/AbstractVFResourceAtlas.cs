using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// An NGUI atlas, by default in Resources/Atlas, loaded once through VFAtlasManager.
	/// </summary>
	public abstract class AbstractVFResourceAtlas : AbstractVFResource, IVFResourceAtlas
	{
		protected override IVFLocalDirectory LocalDir
		{
			get { return VFResourceDirectory.Atlas; }
		}

		public UIAtlas GetUIAtlas()
		{
			return VFAtlasManager.Load(this);
		}

		public IVFSprite GetSprite(string spriteName)
		{
			return new VFSprite(this, spriteName);
		}

		/// <summary>
		/// Reads the atlas from the resources; VFAtlasManager keeps it.
		/// </summary>
		internal UIAtlas LoadUIAtlas()
		{
			return LoadAsset<UIAtlas>();
		}
	}
}

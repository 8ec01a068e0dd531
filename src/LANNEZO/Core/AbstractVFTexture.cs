using System.IO;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// An image, by default in Resources/Images. A downloaded image is read from its file.
	/// </summary>
	public abstract class AbstractVFTexture : AbstractVFResource, IVFTexture
	{
		protected override IVFLocalDirectory LocalDir
		{
			get { return VFResourceDirectory.Images; }
		}

		public Texture2D GetTexture()
		{
			if (!IsDownload) {
				return LoadAsset<Texture2D>();
			}
			var texture = new Texture2D(2, 2);
			texture.LoadImage(Bytes);
			texture.name = FileName;
			return texture;
		}
	}
}

/*
 * Debug sprite atlas named "DebugAtlas". The nested Sprite binds each sprite name to one shared
 * atlas instance.
 */
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
	public class VFDebugAtlas : AbstractVFResourceAtlas
	{
		#region static-helper
		private class Sprite : VFSprite
		{
			public Sprite(string name) : base(ResourceAtlas, name) {}
		}
		private const string AtlasName = "DebugAtlas";
		/// <summary>
		/// Static fields initialise in textual order, so this must stay above Rectangle, whose
		/// constructor passes ResourceAtlas.
		/// </summary>
		private static readonly IVFResourceAtlas ResourceAtlas = new VFDebugAtlas();

		public static readonly IVFSprite Rectangle = new Sprite("debug_rect");
		#endregion

		protected override string Name {
			get {
				return AtlasName;
			}
		}
	}
}

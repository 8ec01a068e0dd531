/*
 * Builds the fixed local directories as a parent chain under Root. The streaming assets entry has
 * no parent and overrides Name with the application's absolute streaming assets path. Every
 * directory of this type reports that it is not a download.
 */
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// A directory of built-in resources. Root is Unity's Resources folder, so "Atlas/Header" is
	/// Resources/Atlas/Header and its files load through Resources.Load. StreamingAssets is the
	/// application's streaming assets folder instead.
	/// </summary>
	public class VFResourceDirectory : AbstractVFLocalDirectory
	{
		/// <summary>
		/// Static fields initialize in textual order, so Root must stay above the directories that
		/// take it as parent; moved below them, they would get a null parent.
		/// </summary>
		public static readonly VFResourceDirectory Root = new VFResourceDirectory(null, string.Empty);
		public static readonly VFResourceDirectory Atlas = new VFResourceDirectory(Root, "Atlas");
		public static readonly VFResourceDirectory Images = new VFResourceDirectory(Root, "Images");
		public static readonly VFResourceDirectory Prefab = new VFResourceDirectory(Root, "Prefab");
		public static readonly VFResourceDirectory BGM = new VFResourceDirectory(Root, "BGM");
		public static readonly VFResourceDirectory SE = new VFResourceDirectory(Root, "SE");
		public static readonly VFResourceDirectory Font = new VFResourceDirectory(Root, "Font");
		public static readonly VFResourceDirectory Animation = new VFResourceDirectory(Root, "Animation");
		public static readonly VFResourceDirectory SpriteStill = new VFResourceDirectory(Root, "SpriteStill");
		/// <summary>
		/// Declared as the base type but built as the nested subclass, so its Name reads the
		/// streaming assets path each time it is asked.
		/// </summary>
		public static readonly VFResourceDirectory StreamingAssets = new StreamingAssetsDirectory();

		private readonly IVFLocalDirectory _Parent;
		private readonly string _Name;

		public VFResourceDirectory(IVFLocalDirectory parent, string name)
		{
			_Parent = parent;
			_Name = name;
		}

		protected override IVFLocalDirectory Parent
		{
			get { return _Parent; }
		}

		protected override string Name
		{
			get { return _Name; }
		}

		/// <summary>
		/// Fixed false for every instance, the streaming assets one included.
		/// </summary>
		public override bool IsDownload
		{
			get { return false; }
		}

		private class StreamingAssetsDirectory : VFResourceDirectory
		{
			/// <summary>
			/// Parent and stored name are both null; the overridden Name below supplies the path
			/// instead.
			/// </summary>
			public StreamingAssetsDirectory() : base(null, null)
			{
			}

			protected override string Name
			{
				get { return Application.streamingAssetsPath; }
			}
		}
	}
}

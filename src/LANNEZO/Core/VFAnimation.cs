/*
 * Animation clip resource whose name and directory are fixed at construction.
 * VFBuildHelper.AddAnimation plays it and times the end event from the clip's length.
 */
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// An animation clip, by default in Resources/Animation.
	/// </summary>
	public class VFAnimation : AbstractVFResource, IVFResourceAnimation
	{
		private readonly string _Name;
		private readonly IVFLocalDirectory _LocalDir;

		public VFAnimation(string name, IVFLocalDirectory localDir = null)
		{
			_Name = name;
			_LocalDir = localDir;
		}

		protected override string Name
		{
			get { return _Name; }
		}

		protected override IVFLocalDirectory LocalDir
		{
			// A null directory passed to the constructor falls back to
			// VFResourceDirectory.Animation.
			get { return _LocalDir ?? VFResourceDirectory.Animation; }
		}

		public AnimationClip GetAnimation()
		{
			// Throws VFResourceNotFoundException when the clip is missing; otherwise the clip is
			// renamed to the last segment of Path.
			return LoadAsset<AnimationClip>();
		}
	}
}

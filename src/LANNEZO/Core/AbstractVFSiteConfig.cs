/*
 * The framework reads these values through VFSettingManager.Config. For example, Environment picks
 * which URL AbstractVFServer returns, and ConnectTimeout limits each HTTP wait.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Base of a site's settings. LogPerFrame and JsonKey are the only values a site may leave out.
	/// </summary>
	public abstract class AbstractVFSiteConfig : IVFSiteConfig
	{
		public abstract IVFScene StartScene { get; }
		public abstract VFEnvironment Environment { get; }
		public abstract bool IsDebug { get; }
		public virtual int? LogPerFrame { get { return null; } }
		public abstract bool CanBgmPlay { get; }
		public abstract bool CanSePlay { get; }
		public abstract IVFDisplayFitType Scale { get; }
		public abstract int BaseHeight { get; }
		public abstract int BaseWidth { get; }
		public abstract VFNavigationBarVisiblity NavigationBarStatus { get; }
		public abstract IVFResourceFont DefaultFont { get; }
		public abstract int LabelMagnification { get; }
		public abstract Color? ButtonNormalColor { get; }
		public abstract Color? ButtonHoverColor { get; }
		public abstract Color? ButtonPressedColor { get; }
		public abstract Color? ButtonDisabledColor { get; }
		/// <summary>
		/// AbstractVFMessage shows the English text only when this equals VFLanguage.English; any
		/// other value gives Japanese.
		/// </summary>
		public abstract IVFLanguage Language { get; }
		/// <summary>
		/// Milliseconds: the HTTP DAOs poll each frame until the request finishes or a stopwatch
		/// reaches this value, then report a timeout error.
		/// </summary>
		public abstract int ConnectTimeout { get; }
		public abstract IVFEncryptType ConnectEncryptType { get; }
		public abstract IList<IVFUnzipType> DownloadUnzipTypeList { get; }
		public virtual string JsonKey { get { return null; } }
	}
}

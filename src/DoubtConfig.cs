/*
 * Holds the fixed site configuration read by the framework: release environment, a 480×854 base
 * layout fitted by aspect ratio, Japanese language, gray button states and connection settings.
 * Only the two sound properties vary at run time, because they read user and session flags on each
 * access.
 */
using LANNEZO.Core;
using UnityEngine;
using System;
using System.Collections.Generic;

public class DoubtConfig : AbstractVFSiteConfig {
	private static readonly IVFEncryptType DoubtEncrypt = new DoubtEncryptType();
	
	/// <summary>
	/// Outgoing request data goes through VFEncryptUtil.Encode, while Decrypt returns the response
	/// text unchanged.
	/// </summary>
	private class DoubtEncryptType : IVFEncryptType {
		public DoubtEncryptType() {}
		public String Encrypt(string target) {
			return VFEncryptUtil.Encode(target);
		}
		public String Decrypt(string target) {
			return target;
		}
	}
	
	private static readonly IList<IVFUnzipType> _DownloadUnzipTypeList;
	
	/// <summary>
	/// Builds the unzip list once. It holds only Zip, and DownloadUnzipTypeList returns this same
	/// list instance every time.
	/// </summary>
	static DoubtConfig() {
		IList<IVFUnzipType> list = new List<IVFUnzipType>();
		list.Add(VFUnzipType.Zip);
		_DownloadUnzipTypeList = list;
	}
	
	public override bool IsDebug { 
		get { return false; } 
	}

	public override VFEnvironment Environment { 
		get { return VFEnvironment.Actual; } 
	}
	
	public override VFNavigationBarVisiblity NavigationBarStatus { 
		get { return VFNavigationBarVisiblity.LowProfile; } 
	}

	public override IVFScene StartScene { 
		get { return Scene.Init; } 
	}

	public override bool CanBgmPlay { 
		get {
			// BGM plays only if the user's setting is on and the current session file does not
			// mark BGM off. Sound effects check the user setting alone.
			return UserPrefs.BgmFlag && !SessionManager.OtokoFile.IsBgmOff;
		} 
	}

	public override bool CanSePlay { 
		get { 
			return UserPrefs.SeFlag;
		} 
	}
	
	public override IVFDisplayFitType Scale { 
		get { return VFDisplayFitType.FitAspectRatio; } 
	}
	
	public override int BaseHeight { 
		get { return 854; } 
	}
	
	public override int BaseWidth { 
		get { return 480; } 
	}
	
	public override int LabelMagnification { 
		get { return 2; } 
	}
	
	public override IVFResourceFont DefaultFont { 
		get { return ResourceFont.MainFont; } 
	}
	
	public override Color? ButtonNormalColor { 
		// Null leaves the normal button colour unset, while hover, pressed and disabled all use
		// gray.
		get { return null; } 
	}
	
	public override Color? ButtonHoverColor { 
		get { return Color.gray; }
	}
	
	public override Color? ButtonPressedColor { 
		get { return Color.gray; }
	}
	
	public override Color? ButtonDisabledColor { 
		get { return Color.gray; }
	}
	
	public override IVFLanguage Language { 
		get { return VFLanguage.Japanese; } 
	}
	
	public override int ConnectTimeout { 
		get { return 8000; } 
	}
	
	public override IVFEncryptType ConnectEncryptType { 
		get { return DoubtEncrypt; } 
	}
	
	public override IList<IVFUnzipType> DownloadUnzipTypeList { 
		get { return _DownloadUnzipTypeList; } 
	}
}

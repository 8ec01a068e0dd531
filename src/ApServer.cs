/*
 * Singleton AbstractVFServer for the web host. The private constructor leaves WebRoot as its only
 * instance, and every static directory pairs WebRoot with a path under webview.
 */
using LANNEZO.Core;

public class ApServer : AbstractVFServer
{

	private ApServer ()
	{
	}
	
	public static readonly IVFServer WebRoot = new ApServer ();
	
	/// <summary>
	/// Static initializers run in declaration order, so WebRoot must stay above these directories;
	/// if it were moved below them, each would be built with a null server.
	/// </summary>
	public static readonly IVFServerDirectory WebViewRoot = new VFServerDirectory (WebRoot, "webview");

	/// <summary>
	/// WebView sits two segments deeper than WebViewRoot but is passed WebRoot directly, not
	/// WebViewRoot.
	/// </summary>
	public static readonly IVFServerDirectory WebView = new VFServerDirectory (WebRoot, "webview/html/ggl");

	public static readonly IVFServerDirectory Campaign = new VFServerDirectory (WebRoot, "webview/campaign");
	
	public static readonly IVFServerDirectory News = new VFServerDirectory (WebRoot, "webview/news");
	
	public static readonly IVFServerDirectory Common = new VFServerDirectory (WebRoot, "webview/common");
	
	public static readonly IVFServerDirectory Event = new VFServerDirectory (WebRoot, "webview/event");
	
	public static readonly IVFServerDirectory CharaProfile = new VFServerDirectory (WebRoot, "webview/chara_profile");

	public static readonly IVFServerDirectory Doubt2CharaProfile = new VFServerDirectory (WebRoot, "webview/doubt2_chara_profile");
	
													
	protected override string TestUrl {
		get {
			return "http://web.test-env.example";
		}
	}
	
	protected override string StagingUrl {
		get {
			return "http://web.stage-env.example";
		}
	}
	
	protected override string ActualUrl {
		get {
			return "http://web.live-env.example";
		}
	}
}

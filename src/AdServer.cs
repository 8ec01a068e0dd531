/*
 * Singleton AbstractVFServer that returns fixed test, staging and live ad-host base addresses and
 * exposes one directory, Init, which pairs the singleton with a conversion-install CGI path.
 */
using LANNEZO.Core;

public class AdServer : AbstractVFServer
{
	
	private AdServer ()
	{
	}
	
	public static readonly IVFServer Instance = new AdServer ();
	
	public static readonly IVFServerDirectory Init = new VFServerDirectory (Instance, "ggl/doubt/lannezo/cgi-bin/ad_install_conversion");
	
	
	protected override string TestUrl {
		get {
			return "http://ads.test-env.example";
		}
	}
	
	protected override string StagingUrl {
		get {
			return "http://ads.stage-env.example";
		}
	}
	
	protected override string ActualUrl {
		get {
			return "http://ads.live-env.example";
		}
	}
	

}

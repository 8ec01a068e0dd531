using LANNEZO.Core;

public class InquireServer : AbstractVFServer
{

	private InquireServer ()
	{
	}
	
	public static readonly IVFServer Instance = new InquireServer ();
	
	public static readonly IVFServerDirectory Root = new VFServerDirectory (Instance, "ggl/cgi-bin");
	
	
	/// <summary>
	/// Unlike the other servers, these base addresses already carry a path segment, so Root
	/// resolves below "/doubt/lannezo" in every environment.
	/// </summary>
	protected override string TestUrl {
		get {
			return "http://help.test-env.example/doubt/lannezo";
		}
	}
	
	protected override string StagingUrl {
		get {
			return "http://help.stage-env.example/doubt/lannezo";
		}
	}
	
	protected override string ActualUrl {
		get {
			return "http://help.live-env.example/doubt/lannezo";
		}
	}
}

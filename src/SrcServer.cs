/*
 * Singleton AbstractVFServer for the file host, exposing fixed directories plus factory methods
 * that build per-ID directories on demand. Most directories hang directly off Instance, while
 * OtokoFile and EventInfo take Event as their parent, and the ID factories take Campaign, Episode
 * or Event.
 */
using LANNEZO.Core;

public class SrcServer : AbstractVFServer
{

	private SrcServer ()
	{
	}
	
	public static readonly IVFServer Instance = new SrcServer ();
	
	public static readonly IVFServerDirectory Init = new VFServerDirectory (Instance, "init/ggl");
	
	public static readonly IVFServerDirectory Incentive = new VFServerDirectory (Instance, "incentive/ggl");
	

	public static readonly IVFServerDirectory Album = new VFServerDirectory (Instance, "album/ggl");
	
	public static readonly IVFServerDirectory News = new VFServerDirectory (Instance, "news/ggl");
	
	public static readonly IVFServerDirectory Campaign = new VFServerDirectory (Instance, "campaign");
	
	
	/// <summary>
	/// Private, so episode folders are reached only through GetEpisodeDirectory.
	/// </summary>
	private static readonly IVFServerDirectory Episode = new VFServerDirectory (Instance, "episode");

	public static readonly IVFServerDirectory Event = new VFServerDirectory (Instance, "event");
	
	/// <summary>
	/// Event must be declared above this line; static initializers run in order, so otherwise Event
	/// would still be null here.
	/// </summary>
	public static readonly IVFServerDirectory OtokoFile = new VFServerDirectory (Event, "otoko_file/ggl");

	public static readonly IVFServerDirectory EventInfo = new VFServerDirectory (Event, "info/ggl");


	public static readonly IVFServerDirectory Judge = new VFServerDirectory (Instance, "judge");
	
	public static IVFServerDirectory GetCampaignDirectory (int CampaignId)
	{
		// The int is concatenated as text: 42 gives "42/ggl" and -1 gives "-1/ggl". Each call
		// allocates a new directory object rather than reusing one.
		var Path = CampaignId + "/ggl";
		return new VFServerDirectory (Campaign, Path);
	}
	
	public static IVFServerDirectory GetEpisodeDirectory (int StoryId)
	{
		var Path = StoryId + "/ggl";
		return new VFServerDirectory (Episode, Path);
	}
	
	public static IVFServerDirectory GetEventDirectory (int EventId)
	{
		var Path = EventId + "/ggl";
		return new VFServerDirectory (Event, Path);
	}
	
	
	protected override string TestUrl {
		get {
			return "http://files.test-env.example";
		}
	}
	
	protected override string StagingUrl {
		get {
			return "http://files.stage-env.example";
		}
	}
	
	protected override string ActualUrl {
		get {
			return "http://files.live-env.example";
		}
	}
}

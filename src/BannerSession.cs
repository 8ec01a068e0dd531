/*
 * Holds banner state for a session: three integer ids plus a map from each banner type to its DTO.
 */
using System.Collections.Generic;


public class BannerSession
{
	private IDictionary<BannerType, BannerDto> _DtoDic = new Dictionary<BannerType, BannerDto>();

	public BannerSession()
	{
	}

	public int PlatformId
	{
		get;
		set;
	}

	public int ContentsId
	{
		get;
		set;
	}

	public int RequestBannerId
	{
		get;
		set;
	}
	/// <summary>
	/// Getter only, so callers fill the shared dictionary in place; keys are unique per type.
	/// </summary>
	public IDictionary<BannerType, BannerDto> DtoDic
	{
		get { return _DtoDic; }
	}

}

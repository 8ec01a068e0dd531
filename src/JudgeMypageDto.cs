using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// What the judge my page shows: the popup queue, the vote and forecast deadlines and the flags.
/// </summary>
public class JudgeMypageDto
{
	public bool IsMatchingOpen { get; set; }
	public IList<IMyPagePopup> MyPagePopupList { get; set; }
	public bool IsEffectDisplay { get; set; }
	public bool IsHappyHour { get; set; }
	public IVFMessage VoteLimitDate { get; set; }
	public IVFMessage VoteLimitTime { get; set; }
	public IVFMessage ForecastLimitDate { get; set; }
	public IVFMessage ForecastLimitTime { get; set; }
}

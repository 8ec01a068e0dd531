using LANNEZO.Core;

/// <summary>
/// What the judge result my page shows: the matched character's banner and when the next judge starts.
/// </summary>
public class JudgeResultMypageDto
{
	public IVFTexture MatchingCharaImage { get; set; }
	public IVFMessage NextJudgeStartDate { get; set; }
}

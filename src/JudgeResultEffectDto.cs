/*
 * Bundles a judge result's character rankings, two forecast lists, forecast success flag, and
 * reward thumbnail and rarity; the list properties stay null until a caller assigns them.
 */
using System.Collections.Generic;

public class JudgeResultEffectDto
{
	public JudgeResultEffectDto()
	{
	}

	public IList<JudgeResultCharaRankingDto> CharaRanking
	{
		get;
		set;
	}

	public IList<JudgeResultForecastDto> UserForecast
	{
		get;
		set;
	}

	public IList<JudgeResultForecastDto> ResultRanking
	{
		get;
		set;
	}

	public bool IsForecastSuccess
	{
		get;
		set;
	}

	public LANNEZO.Core.IVFTexture RewardThumbnail
	{
		get;
		set;
	}

	public int RewardRarity
	{
		get;
		set;
	}
}

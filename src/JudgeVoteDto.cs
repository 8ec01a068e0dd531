/*
 * Carries judge-vote settings and status as plain auto-properties with no logic: counts, per-vote
 * costs, bonus lists, date strings and URLs. Lists and strings stay null unless a caller assigns
 * them, and nothing checks that the values agree with one another.
 */
using System.Collections.Generic;

public class JudgeVoteDto
{
	public int Amount
	{
		get;
		set;
	}

	public List<int> VoteCountList
	{
		get;
		set;
	}

	public int UseType
	{
		get;
		set;
	}

	public int EarlyBonusNeedVoteCount
	{
		get;
		set;
	}

	public string EarlyBonusLimitDate
	{
		get;
		set;
	}

	public List<JudgeVoteEarlyBonusDto> EarlyBonusDtoList
	{
		get;
		set;
	}

	public string EarlyBonusDetailUrl
	{
		get;
		set;
	}

	public List<JudgeVoteRankBonusDto> RankBonusDtoList
	{
		get;
		set;
	}

	public string RankBonusLimitDate
	{
		get;
		set;
	}

	public string RankBonusGiveDate
	{
		get;
		set;
	}

	public string RankBonusDetailUrl
	{
		get;
		set;
	}

	public int NeedCoinPerVote
	{
		get;
		set;
	}

	public int NeedJudgeCardPerVote
	{
		get;
		set;
	}

	public string JudgeCardGetInfoUrl
	{
		get;
		set;
	}

	public int NeedVoteCountForNextBonus
	{
		get;
		set;
	}

	public int NextRankBonus
	{
		get;
		set;
	}

	public bool VoteRankingCalculating
	{
		get;
		set;
	}
}

/*
 * Plain settable data: a forecast status, a rank, a vote-count object, a comment list and four
 * lists of OtokoFileDto, with no logic of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class JudgeResultDetailDto
{
	public ForecastStatus ForecastResult
	{
		get;
		set;
	}

	public int Rank
	{
		get;
		set;
	}

	public JudgeStatusVoteCountDto VoteCount
	{
		get;
		set;
	}

	public IList<OtokoFileDto> VoteBonusFileList
	{
		get;
		set;
	}

	public IList<OtokoFileDto> EarlyClearBonusFileList
	{
		get;
		set;
	}

	public IList<OtokoFileDto> ForecastBonusFileList
	{
		get;
		set;
	}

	public IList<OtokoFileDto> RankingBonusFileList
	{
		get;
		set;
	}

	public JudgeStatusCommentListDto CommentList
	{
		get;
		set;
	}
}

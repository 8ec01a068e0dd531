/*
 * Holds one character's judge result ranking entry as plain settable properties: id, rank, plan,
 * vote count, comment and four textures, without any logic or validation.
 */
using LANNEZO.Core;

public class JudgeResultCharaRankingDto
{
	public JudgeResultCharaRankingDto()
	{
	}

	public int CharaId
	{
		get;
		set;
	}

	public int Rank
	{
		get;
		set;
	}

	public PlanType Plan
	{
		get;
		set;
	}

	public int VoteCount
	{
		get;
		set;
	}

	public string CharaComment
	{
		get;
		set;
	}

	public IVFTexture PlanPlateImage
	{
		get;
		set;
	}

	public IVFTexture CharaImage
	{
		get;
		set;
	}

	public IVFTexture CharaNameImage
	{
		get;
		set;
	}

	public IVFTexture ApproachTitle
	{
		get;
		set;
	}
}

/*
 * Holds one early-bonus entry as settable properties with no validation; the icon and strings
 * default to null.
 */
using LANNEZO.Core;

public class JudgeVoteEarlyBonusDto
{
	public string GetConditionComment
	{
		get;
		set;
	}

	public string BonusFileComment
	{
		get;
		set;
	}

	public IVFTexture EarlyBonusIcon
	{
		get;
		set;
	}

	public int Rarity
	{
		get;
		set;
	}

	public bool IsGetEarlyBouns
	{
		get;
		set;
	}
}

/*
 * Holds one grade row's data; GradeListPopupBuildHelper draws Grade and VoteCount as labels.
 */
using LANNEZO.Core;

public class GradeDto
{
	public IVFMessage Grade
	{
		get;
		set;
	}

	public int VoteCount
	{
		get;
		set;
	}

	public bool IsMyGrade
	{
		get;
		set;
	}
}

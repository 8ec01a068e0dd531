/*
 * Input to GradeListPopupBuildHelper.Create: the rows plus the index its layout anchors on.
 */
using System.Collections.Generic;
using UnityEngine;

public class GradeListDto
{
	public IList<GradeDto> GradeList
	{
		get;
		set;
	}

	public int MyGradeIndex
	{
		get;
		set;
	}
}

/*
 * A property bag for an appeal result: success type, received score, image and comment file names,
 * hurdle-clear flag, judge card count and popup texture.
 */
using System;
using LANNEZO.Core;

public class DoubtTwoGetResultOfAppealDto
{
	public Boolean MissionFlagFromWeb { get; set; }
	public Int32 SuccessTypeFromWeb { get; set; }
	public String CharaImageFileNameFromWeb { get; set; }
	public String CommentFileNameFromWeb { get; set; }
	public Int32 ReceivedMotedoFromWeb { get; set; }
	public String IconFileNameFromWeb { get; set; }
	public String RandomCommentBodyFromWeb { get; set; }
	public Boolean HurdleClearFlagFromWeb { get; set; }
	public Int32 GetJudgeCardCount { get; set; }
	public IVFTexture JudgeCardGetPopupBase { get; set; }
}

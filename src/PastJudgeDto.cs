/*
 * Pairs a judge id with an icon texture, both unset at construction.
 */
using UnityEngine;
using LANNEZO.Core;

public class PastJudgeDto
{
    public PastJudgeDto()
    {
    }
	public int JudgeId {get;set;}
	public IVFTexture JudgeIcon {get;set;}
}

/*
 * Carries five integer selection values (border, chara, judge and grade chara ids, plus a tab
 * type), each zero until set.
 */
using UnityEngine;
using LANNEZO.Core;

public class MatchingSession
{
    public MatchingSession()
    {
    }
    public int DisplayBorderId { get; set; }
	public int DisplayCharaId { get; set; }
	public int DisplayJudgeId { get; set; }
    public int DisplayGradeCharaId { get; set; }
    public int TabType { get; set; }
}

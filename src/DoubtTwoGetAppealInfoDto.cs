/*
 * A property bag for appeal info: mission flag, hurdle, question type, file name, body text and
 * choices as a VFJsonArray.
 */
using System;
using LANNEZO.Core;

public class DoubtTwoGetAppealInfoDto
{
	public Boolean MissionFlagFromWeb { get; set; }
	public Int32 MotedoHurdleFromWeb { get; set; }
	public Int32 QuestionTypeFromWeb { get; set; }
	public String SwfFileNameFromWeb { get; set; }
	public String BodyFromWeb { get; set; }
	public VFJsonArray ChoicesInfoFromWeb { get; set; }
}

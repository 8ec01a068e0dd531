/*
 * Holds appeal main-screen data from the web: mission flag, Motedo hurdle, question type, SWF file
 * name, body text and a JSON array of choices.
 */
using MyVFStringArray = LANNEZO.Core.VFStringArray;
using MyVFJsonArray = LANNEZO.Core.VFJsonArray;
using MyBool = System.Boolean;

/// <summary>
/// アピュチュートのメイン画面を表示するための情報を表すDTOです。
/// </summary>
public class GetAppealInfoDto
{
    public MyBool MissionFlagFromWeb { get; set; }

    public int MotedoHurdleFromWeb { get; set; }

    public int QuestionTypeFromWeb { get; set; }

    public string SwfFileNameFromWeb { get; set; }

    public string BodyFromWeb { get; set; }

    public MyVFJsonArray ChoicesInfoFromWeb { get; set; }
}

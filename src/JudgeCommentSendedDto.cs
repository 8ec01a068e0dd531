// コメント送信画面表示用Dto
public class JudgeCommentSendedDto
{
    // プランID
    public string JudgePlanId { get; set; }
    // 送信されたかどうか
    public int JudgeCommentType { get; set; }
    // プレイヤのコメント
    public string JudgeCommentSentence { get; set; }
    // ユーザ定義職業
    public string JudgeUserSendedDefineJob { get; set; }
    // ユーザ定義誕生日
    public string JudgeUserSendedDefineBirthday { get; set; }

}

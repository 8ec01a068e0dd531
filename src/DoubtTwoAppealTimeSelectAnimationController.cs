/// <summary>
/// 2期の魅ためタイムの選択肢演出。1期と同じ演出を使う。
/// </summary>
public class DoubtTwoAppealTimeSelectAnimationController : AppealTimeSelectAnimationController
{
}

/// <summary>
/// Registration steps the screens compare against, on the UStatusRegStep scale.
/// </summary>
public static class RegStep
{
	/// <summary>
	/// Numbers are cast onto UStatusRegStep and never go down along this list, so steps compare in
	/// numeric order.
	/// </summary>
	public const UStatusRegStep NameSetup = (UStatusRegStep)110;
	public const UStatusRegStep NameFinnish = (UStatusRegStep)120;
	public const UStatusRegStep FindFriendScene = (UStatusRegStep)131;
	public const UStatusRegStep SeekScene = (UStatusRegStep)137;
	/// <summary>
	/// ConfirmationPeriod and TutorialEnd are both 150, so a comparison against either one gives
	/// the same result.
	/// </summary>
	public const UStatusRegStep ConfirmationPeriod = (UStatusRegStep)150;
	public const UStatusRegStep TutorialEnd = (UStatusRegStep)150;
	public const UStatusRegStep ShopFirstLesson = (UStatusRegStep)160;
	public const UStatusRegStep TUTORIAL_CLEAR = (UStatusRegStep)180;
	public const UStatusRegStep ConfirmationPeriod2 = (UStatusRegStep)220;
	/// <summary>
	/// ReturnCall is 225, one below RegistrationStep.Regist_Step226.
	/// </summary>
	public const UStatusRegStep ReturnCall = (UStatusRegStep)225;
	public const UStatusRegStep DoubtTwoDownloadEnd = (UStatusRegStep)230;
	public const UStatusRegStep DoubtAnsweringEnd = (UStatusRegStep)250;
	public const UStatusRegStep DoubtTwoTutorialResultInvestigationTalkEnd = (UStatusRegStep)260;
	public const UStatusRegStep DoubtTwoEnd = (UStatusRegStep)270;
}

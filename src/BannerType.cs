/// <summary>
/// Banner slot per platform. The value is the banner id sent to the banner API.
/// </summary>
public enum BannerType
{
	MypageIOS = 1,
	MypageAndroid = 2,
	FooterIOS = 3,
	FooterAndroid = 4,
	PopupIOS = 5,
	PopupAndroid = 6,
	DoubtTwoMypageIOS = 7,
	DoubtTwoMypageAndroid = 8,
}

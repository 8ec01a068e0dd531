/// <summary>
/// Registration step of the user (reg_step). Sent and read as its number; the screens compare
/// steps by order, so later steps have larger values. RegStep, RegStepType and RegistrationStep
/// name further steps on the same scale.
/// </summary>
public enum UStatusRegStep
{
	TUTORIAL_TD00 = 130,
	BEFORE_TUTORIAL_TD01_COMPLETE = 132,
	TUTORIAL_TD01 = 133,
	TUTORIAL_TD02 = 134,
	CT4 = 135,
	TUTORIAL_TD03 = 136,
	TUTORIAL_TD04 = 138,
	TUTORIAL_TD07 = 139,
	TUTORIAL_TD11 = 140,
	TUTORIAL_TD12 = 141,
	TUTORIAL_TD13 = 142,
	TUTORIAL_TD14 = 143,
	TUTORIAL_TA00 = 151,
	TUTORIAL_TA01 = 152,
	FINISH_DOUBT_PART = 153,
	TUTORIAL_TD15 = 154,
	TUTORIAL_TD16 = 155,
	TUTORIAL_TA02 = 156,
	TUTORIAL_TL00 = 157,
	TUTORIAL_TL01 = 158,
	TUTORIAL_END = 181,
	DOUBT_ONE_CLEAR = 200,
	OPEN_MOTEDO_SHOP_BARGAIN_CORNER = 210,
	DOUBT_TWO_PROLOGUE_FINISH = 240,
}

using LANNEZO.Core;

/// <summary>
/// Downloaded textures for the judge forecast screen and its chara popup.
/// </summary>
public class JudgeForecastTexture
{
	public static readonly IVFTexture Background = new DlTexture("bg_judge_forecast_base.png");

	public static readonly IVFTexture ForecastPopupBase = new DlTexture("bg_judge_forecast_popup.png");

	public static readonly IVFTexture ExecuteButton = new DlTexture("button_judge_forecast_execute.png");
}

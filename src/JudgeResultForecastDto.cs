using LANNEZO.Core;

/// <summary>
/// One character of a judge forecast, in the result ranking or in the user's forecast.
/// </summary>
public class JudgeResultForecastDto
{
	public int CharaId { get; set; }
	public PlanType Plan { get; set; }
	public IVFTexture NameImage { get; set; }
}

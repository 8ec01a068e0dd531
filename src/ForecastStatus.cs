/// <summary>
/// Judge forecast result; the value is forecast_result.
/// </summary>
public enum ForecastStatus
{
	NotForecast = 0,
	Miss = 1,
	Perfect = 2,
}

// Stand-in for the Adjust SDK's AdjustEvent: accepts its token, parameters and revenue and keeps nothing.
namespace com.adjust.sdk
{
	public class AdjustEvent
	{
		public AdjustEvent(string eventToken)
		{
		}

		public void addCallbackParameter(string key, string value)
		{
		}

		public void setRevenue(double amount, string currency)
		{
		}
	}
}

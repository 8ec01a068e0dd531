// Stand-in for the Android activities the game starts through startActivity: the purchase activity answers unpaid
// (unless a test sets PurchaseReply) and the movie activity reports the movie finished, each replying to the
// GameObject and method named in its "put_extra_unity_data" JSON, as the native plugins do. Others are only printed.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
	public static class AndroidActivities
	{
		// The purchase activity's reply: result false with the user-cancel error code, i.e. not purchased.
		public static string PurchaseReply = "{\"result\":\"false\",\"ERROR_CODE\":1004}";

		const string MovieReply = "{\"result\":true}";

		public static void Start(string className, IDictionary<string, string> extras)
		{
			Debug.Log("Activity: " + className);
			string reply;
			if (className == "com.ixderix.purchase.VFPurchaseActivity") reply = PurchaseReply;
			else if (className == "com.ixderix.movie.VFMovieActivity") reply = MovieReply;
			else return;

			string data;
			if (extras == null || !extras.TryGetValue("put_extra_unity_data", out data)) return;
			using (JsonDocument json = JsonDocument.Parse(data))
			{
				string objectName = json.RootElement.GetProperty("return_object_name").GetString();
				string methodName = json.RootElement.GetProperty("return_method_name").GetString();
				UnitySendMessage.Send(objectName, methodName, reply);
			}
		}
	}
}

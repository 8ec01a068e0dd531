/*
 * Maps Unity's reachability to three kinds: local area network is Wifi, carrier data is Mobile,
 * and anything else, including none, is Offline.
 */
using UnityEngine;

/// <summary>
/// 端末の通信状態。
/// </summary>
public static class ConnectionUtil
{
	public enum Type
	{
		Offline,
		Wifi,
		Mobile,
	}

	public static Type GetConnectionType()
	{
		switch (Application.internetReachability)
		{
			case NetworkReachability.ReachableViaLocalAreaNetwork:
				return Type.Wifi;
			case NetworkReachability.ReachableViaCarrierDataNetwork:
				return Type.Mobile;
			default:
				return Type.Offline;
		}
	}
}

using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Follows FollowID on Twitter from the device's account and passes the result to Callback
/// (0 failed, 1 success, 2 no account, 3 not granted). The device has no Twitter here: the follow
/// is written to the log and answered with "no account". The panel goes away once answered.
/// </summary>
public class TwitterBuilder : VFPanelBuilder
{
	private const int NoAccount = 2;

	public TwitterBuilder()
	{
		BuilderSetting += Follow;
		IsDestroy = () => true;
	}

	public string FollowID { get; set; }

	public Action<int> Callback { get; set; }

	public void Create(GameObject parent)
	{
		Create(parent, null);
	}

	private void Follow(GameObject gameObject)
	{
		Debug.Log("Twitter follow: " + FollowID);
		if (Callback != null)
		{
			Callback(NoAccount);
		}
	}
}

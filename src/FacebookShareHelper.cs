using System;
using UnityEngine;

/// <summary>
/// Shares a bargain campaign on Facebook, then calls the callback. The device share is not here:
/// what would be shared is written to the log.
/// </summary>
public class FacebookShareHelper
{
	public void Create(IncentiveCampaignDto dto, Action callback)
	{
		Debug.Log("Facebook share: " + dto.Subject + " " + dto.Body + " " + dto.StoreUrl);
		if (callback != null)
		{
			callback();
		}
	}
}

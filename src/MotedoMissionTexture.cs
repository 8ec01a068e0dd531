/*
 * Defines the two shared incentive-off textures for the mission's bargain-corner button, both
 * loaded from the mission texture directory.
 */
using UnityEngine;
using LANNEZO.Core;

public static class MotedoMissionTexture
{
	public static readonly IVFTexture ClearIncentiveOff = CreateTexture("object_motedomission_clear_incentive_off.png");
	public static readonly IVFTexture UnclearIncentiveOff = CreateTexture("object_motedomission_unclear_incentive_off.png");
	
	private static IVFTexture CreateTexture(string name)
	{
		return new VFTexture(name, ResourceDirectory.MotedoMissionTexture, null);
	}

}

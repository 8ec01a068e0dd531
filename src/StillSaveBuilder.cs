using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Saves a still to the device's picture folder, then passes the result to Callback. The device
/// save is not here: the still to be saved is written to the log and reported as saved. The panel
/// goes away once the save has been handed on.
/// </summary>
public class StillSaveBuilder : VFPanelBuilder
{
	public StillSaveBuilder()
	{
		BuilderSetting += Save;
		IsDestroy = () => true;
	}

	public ResourceStill Still { get; set; }

	public Action<bool> Callback { get; set; }

	private void Save(GameObject gameObject)
	{
		Debug.Log("Still save: " + Still.FileName);
		if (Callback != null)
		{
			Callback(true);
		}
	}
}

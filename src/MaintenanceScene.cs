/*
 * Initializes the maintenance scene by building its popup through MaintenancePopUpBuildHelper.
 */
using LANNEZO.Core;

public class MaintenanceScene : AbstractVFScene
{
	public override void Init()
	{
		MaintenancePopUpBuildHelper.CreatePopup();
    }
}

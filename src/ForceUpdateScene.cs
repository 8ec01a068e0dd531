/*
 * Shows a force-update popup whose OK button opens the store page and then quits the application.
 */
using UnityEngine;
using LANNEZO.Core;

public class ForceUpdateScene : AbstractVFScene
{
    public ForceUpdateScene() {}
    
    public override void Init()
    {
        PopupBuildHelper.CreateCommonOKPopup(
            Message.ForceUpdate,
            PopUpAtlas.ButtonPopupOK,
            () =>
            {
                Application.OpenURL(SiteSettings.StoreUrl);
                Application.Quit();
            },
            PopUpAtlas.CommonMaskBackground
        );
    }
}

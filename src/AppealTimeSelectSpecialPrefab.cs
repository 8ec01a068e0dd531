/*
 * Identifies the AppealTimeSelectSpecial prefab by its file name, with the framework's shared
 * prefab directory as its location.
 */
using LANNEZO.Core;

public class AppealTimeSelectSpecialPrefab : AbstractVFResource {

    private const string PrefabName = "AppealTimeSelectSpecial.prefab";

    protected override string Name {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir {
        get { return VFResourceDirectory.Prefab; }
    }
}

/*
 * Names one prefab for the base resource class: its file name, looked up in the shared prefab
 * directory.
 */
using LANNEZO.Core;

public class OtokoFileHighRarityEffectPrefab : AbstractVFResource {

    private const string PrefabName = "OtokoFileHighRarityEffect.prefab";

    protected override string Name {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir {
        get { return VFResourceDirectory.Prefab; }
    }
}

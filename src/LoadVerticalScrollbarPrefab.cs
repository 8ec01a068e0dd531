/*****************************************
* @file            LoadVerticalScrollbarPrefab.cs
* @brief           LoadVerticalScrollbarPrefabのクラスファイル
*****************************************/
using LANNEZO.Core;

/// <summary>
/// 縦スクロールバークラス
/// </summary>
public class LoadVerticalScrollbarPrefab : AbstractVFResource {

    /// <summary>
    /// File name that the Name override returns; together with the Prefab directory from LocalDir
    /// it identifies the vertical scrollbar asset this resource class stands for.
    /// </summary>
    private const string PrefabName = "VerticalScrollBar.prefab";

    protected override string Name {
        get { return PrefabName; }
    }

    protected override IVFLocalDirectory LocalDir {
        get { return VFResourceDirectory.Prefab; }
    }
}

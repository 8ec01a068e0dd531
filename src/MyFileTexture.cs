using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Shared download textures, created once by static initialisation and reused by every popup. The
/// no-settings base is used when the saved my-file has no thumbnail file name, the confirm base
/// while a different file awaits the set button, and the current base otherwise.
/// </summary>
public class MyFileTexture
{
    /// <summary>
    /// マイファイル背景
    /// </summary>
    /// <value>The background.</value>
    public static readonly IVFTexture Background = new DlTexture("d2_bg_myfile.png");

    /// <summary>
    /// マイファイル解除
    /// </summary>
    /// <value>The set off.</value>
    public static readonly IVFTexture SetOff = new DlTexture("button_myfile_set_off.png");

    /// <summary>
    /// マイファイル設定
    /// </summary>
    /// <value>The set on.</value>
    public static readonly IVFTexture SetOn = new DlTexture("button_myfile_set_on.png");

    /// <summary>
    /// イベントコード確認中
    /// </summary>
    /// <value>The current my file event comfirm.</value>
    public static readonly IVFTexture CurrentMyFileConfirmState = new DlTexture("object_myfile_comfirm_base.png");

    /// <summary>
    /// マイファイルかイベントコード設定中
    /// </summary>
    /// <value>The current my file event.</value>
    public static readonly IVFTexture CurrentMyFileState = new DlTexture("object_myfile_current_base.png");

    /// <summary>
    /// マイファイル未設定
    /// </summary>
    /// <value>The current my file event.</value>
    public static readonly IVFTexture CurrentMyFileNoSetState = new DlTexture("d2_object_myfile_no_settings_base.png");

    /// <summary>
    /// 現在選択しているマイファイル枠
    /// </summary>
    /// <value>The selected frame.</value>
    public static readonly IVFTexture SelectedFrame = new DlTexture("object_myfile_current_selected_frame.png");

    /// <summary>
    /// 現在のマイファイル枠
    /// </summary>
    /// <value>The current my file frame.</value>
    public static readonly IVFTexture CurrentMyFileFrame = new DlTexture("object_myfile_selected_frame.png");
}

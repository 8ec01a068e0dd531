/*
 * Shows an explanation popup made of a full-screen mask and a background image, with the close
 * button as a child of the background. The close button clears a captured flag that the panel
 * polls through IsDestroy. There is no refresh or callback path, and the popup animation is set on
 * the background rather than on the panel.
 */
using UnityEngine;

/// <summary>
/// エンドカードの説明ダイアログ構築ヘルパ
/// </summary>
public static class StoryMapDoubtEndExplainBuildHelper
{
    #region Public Method

    /// <summary>
    /// パネルを作成する
    /// </summary>
    public static void Create()
    {
        CreatePanel().Create();
    }

    #endregion

    #region Private Method

    /// <summary>
    /// パネル作成
    /// </summary>
    /// <returns>作成されたパネル</returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreatePanel()
    {
        // Clicking the close button runs this closure. IsDestroy then returns true, and the panel
        // is removed.
        bool isExist = true;
        System.Action close = () => isExist = false;
        LANNEZO.Core.VFPanelBuilder builder = new LANNEZO.Core.VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
            Children =
            {
                CreateMask(),
                CreateBackground(close),
            },
            IsDestroy = () => !isExist
        };
        return builder;
    }
    /// <summary>
    /// マスクを作成する
    /// </summary>
    /// <returns>マスク</returns>
    private static LANNEZO.Core.VFGameObjectBuilder CreateMask()
    {
        // Like the end card mask, this one is 100 units larger than the configured base width and
        // height.
        LANNEZO.Core.VFGameObjectBuilder builder = new LANNEZO.Core.VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 0, 0),
            Height = LANNEZO.Core.VFSettingManager.Config.BaseHeight + 100,
            Width = LANNEZO.Core.VFSettingManager.Config.BaseWidth + 100,
        };
        return builder;
    }

    /// <summary>
    /// 背景を作成する
    /// </summary>
    /// <param name="close">閉じたときに呼ばれるアクション</param>
    /// <returns>背景</returns>
    private static LANNEZO.Core.VFGameObjectBuilder CreateBackground(System.Action close)
    {
        // The background is rotated 90 degrees about z, so its child's position is rotated with
        // it. For example, the close button's local (-352, 5) lands at (-5, -352) relative to the
        // background's centre.
        LANNEZO.Core.VFGameObjectBuilder builder = new LANNEZO.Core.VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = StoryMapDoubtEndExplainAtlas.Background,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 11, 0),
            LocalEulerAngles = new Vector3(0, 0, 90),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateCloseButton(close)
            }
        };
        return builder;
    }

    /// <summary>
    /// 閉じるボタン作成
    /// </summary>
    /// <param name="action">アクション</param>
    /// <returns>閉じるボタン</returns>
    private static LANNEZO.Core.VFButtonBuilder CreateCloseButton(System.Action action)
    {
        // The -90 degree rotation cancels the parent's 90, so the button appears upright. SE_02
        // matches the end card popup's close sound.
        LANNEZO.Core.VFButtonBuilder builder = new LANNEZO.Core.VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
            LocalPosition = new LANNEZO.Core.VFPosition(-352, 5, 0),
            LocalEulerAngles = new Vector3(0, 0, -90),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_02,
            OnClick = action
        };
        return builder;
    }

    #endregion

    #region Enum

    /// <summary>
    /// 深度
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// These values are passed as NameAndDepth to the mask, the background and the close
        /// button.
        /// </summary>
        Mask,
        Background,
        CloseButton,
    }
    
    #endregion
}

/*
 * Builds the panel shown after an appeal result: the character image, a comment letter placed
 * offscreen, and a full-screen tap area. Create clears the shared state, then builds the panel,
 * and each child builder stores its created object in Character or Letter. A tap raises the
 * destroy flags for this panel and for the result animation and builds the result panel. The panel
 * polls IsDestroy, and AfterDestroy clears the flag and both references.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ドゥビトゥー アピールタイム　結果画像表示 ビルドヘルパークラス
/// </summary>
public class DoubtTwoAppealTimeImageBuildHelper {
    public static GameObject Character;
    public static GameObject Letter;
    /// <summary>
    /// The panel's IsDestroy delegate returns this value; only the tap handler sets it to true.
    /// </summary>
    private static bool IsDestroy { get; set; }

    public static void Create() {
        IsDestroy = false;
        Character = null;
        Letter = null;
        CreateAppealTimeImagePanel().Create();
    }

    private static IVFPanelBuilder CreateAppealTimeImagePanel() {
        return new VFPanelBuilder() {
            NameAndDepth = PanelDepth.AppealTimeImage,
            Children = {
                CreateCharaImageBuilder(),
                CreateLetterBuilder(),
                CreateTapToNextAreaBuilder()
            },
            IsDestroy = () => {
                return IsDestroy;
            },
            AfterDestroy = () => {
                IsDestroy = false;
                Character = null;
                Letter = null;
            }            
        };
    }

    private static IVFGameObjectBuilder CreateCharaImageBuilder() {
        return new VFGameObjectBuilder((gameObject) => {
            Character = gameObject;
        }) {
            NameAndDepth = Depth.Character,
            Texture = new DlTexture(SessionManager.DoubtTwoAppealTime.CharaImageFileName.Contains(".png") ? SessionManager.DoubtTwoAppealTime.CharaImageFileName : SessionManager.DoubtTwoAppealTime.CharaImageFileName + ".png"),
            LocalPosition = new VFPosition(0.0f, 0.0f, 0.0f)
        };
    }

    private static IVFGameObjectBuilder CreateLetterBuilder() {
        return new VFGameObjectBuilder((gameObject)=>{
            Letter = gameObject;
            var uiWidget = gameObject.GetComponent<UIWidget>();
            // The pivot is set to the bottom right and the letter starts at the offscreen
            // position, so other code has to move it into view.
            uiWidget.pivot = UIWidget.Pivot.BottomRight;
        }) {
            NameAndDepth = Depth.Letter,
            Texture = new DlTexture(SessionManager.DoubtTwoAppealTime.CommentFileName.Contains(".png") ? SessionManager.DoubtTwoAppealTime.CommentFileName : SessionManager.DoubtTwoAppealTime.CommentFileName + ".png"),
            LocalPosition = ScreenUtil.OffscreenPosition
        };
    }

    private static IVFGameObjectBuilder CreateTapToNextAreaBuilder() {
        // Sized to the full display so that a tap anywhere on screen advances.
        return new VFButtonBuilder() {
            NameAndDepth = Depth.Button,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            LocalPosition = new VFPosition(VFPositionType.Center, null, 0.0f),
            OnClick = () => {

                // Both destroy flags are set before the next panel is built, so the animation and
                // this panel close while the result panel opens.
                DoubtTwoAppealTimeAnimationBuildHelper.IsResultAnimationDestroy = true;
                IsDestroy = true;
                DoubtTwoAppealTimeResultBuildHelper.Create();
            }
        };
    }


    /// <summary>
    /// ビルド Depth
    /// </summary>
    private enum Depth {
        Character,
        Letter,
        TapObject,
        Button
    }
}

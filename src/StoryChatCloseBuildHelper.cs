/*
 * Builds the footer panel of the story talk screen: a tiled footer background with one close
 * button on it. When the background object is built, its measured height is stored in Height for
 * other code to read. The close button's enabled state depends on whether the talk was opened from
 * search (IsSearch) and on the user's registration step. In search mode the button opens a confirm
 * popup that leads to My Page. Otherwise it goes straight back to the story. DisplayFlag controls
 * visibility and is forced off once per session.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ストーリーモードのトーク部分のフッターの閉じるボタン部分をビルドするヘルパークラス
/// </summary>
public static class StoryChatCloseBuildHelper {

    /// <summary> フッター背景の高さ </summary>
    public static float Height { get; private set; }

    /// <summary> 閉じるボタンの表示フラグ </summary>
    public static bool DisplayFlag { get; set; }

    /// <summary>
    /// ビルドを生成
    /// </summary>
    public static IVFPanelBuilder CreatePanelBuilder() {

        // 初回のみDisplayをOFFにして初期化済みにする
        if (!SessionManager.StoryChatTalk.IsInit) {
            // The session's IsInit flag makes this reset run only on the first build. Later builds
            // keep whatever DisplayFlag other code has set.
            DisplayFlag = false;
            SessionManager.StoryChatTalk.IsInit = true;
        }

        var builder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.StoryChatFooter,
            Children = {
                CreateBackgroundBuilder(),
            }
        };

        return builder;
    }

    /// <summary>
    /// 創世編のフッターの背景部分のビルドを生成
    /// </summary>
    private static IVFGameObjectBuilder CreateBackgroundBuilder() {

        // The callback fills Height from the sprite's local size once the background object
        // exists. Until then Height keeps its previous value, which is 0 at startup.
        var builder = new VFGameObjectBuilder(
            gameObject => { Height = gameObject.GetComponent<UISprite>().localSize.y; }
        ) {

            // In search mode the footer is anchored to the screen bottom, otherwise it is placed
            // at a fixed y of -296.5. The width casts the display width to int, truncating it,
            // e.g. 480.7 becomes 480.
            NameAndDepth = StoryChatDepth.CloseFooterBackground,
            Sprite = StoryChatAtlas.Footer,
            SpriteType = UIBasicSprite.Type.Tiled,

            LocalPosition = SessionManager.StoryChatTalk.IsSearch ? new VFPosition(VFPositionType.Bottom) : new VFPosition(0, -296.5f, 0),
            Width = (int)ScreenUtil.DisplayWidth,

            Children = {
                CreateCloseButtonBuilder(),
            }
        };

        return builder;
    }

    /// <summary>
    /// 閉じるボタンのビルドを生成
    /// </summary>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder() {

        // チュートリアル終了時に変化する
        bool isEnabled = false;
        // The button is enabled when the talk was not opened from search, or when RegStep has
        // reached CT4. The value is computed once, when the builder is created, and captured by
        // IsEnabled. Later RegStep changes only take effect after the footer is rebuilt.
        if (!SessionManager.StoryChatTalk.IsSearch) {
            isEnabled = true;
        } else if (SessionManager.UserStatus.RegStep >= UStatusRegStep.CT4) {
            isEnabled = true;
        } else {
            isEnabled = false;
        }

        var builder = new VFButtonBuilder {

            NameAndDepth = StoryChatDepth.CloseButton,
            Sprite = StoryChatAtlas.CloseButton,
            LocalPosition = new VFPosition(-190, 0f),

            OnClick = () => {

                // Search mode only leaves after the user confirms in the yes/no popup. Its second
                // button has a null callback, so pressing it just closes the popup and stays on
                // the talk.
                if (SessionManager.StoryChatTalk.IsSearch) {
                    // マイページに戻る
                    PopupBuildHelper.CreateCommonYesNoPopup(
                        Message.StoryChatCloseLabel,
                        PopUpAtlas.ButtonPopupMypage,
                        PopUpAtlas.ButtonPopupContinue,
                        // OKボタンのコールバック
                        () => {
                            SceneMoveUtil.MyPageSceneMove();
                        },
                        null,
                        PopUpAtlas.CommonMaskBackground
                    );
                } else {
                    // 戻る
                    StoryManager.BackToStory();
                }
            },

            IsEnabled = () => { return isEnabled; }, 
            IsVisible = () => DisplayFlag
        };

        return builder;
    }
}

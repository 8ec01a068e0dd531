/*
 * Shows a popup that displays one detail texture over a screen mask, with a close button. Create
 * stores the texture in a static field that the child builders read, then builds the panel. The
 * background picks its layout from the session's submission flag: either the texture shown
 * directly, or the texture inside a scroll view 400 wide and 620 high. The close button sets a
 * flag captured by the panel's IsDestroy callback, which then reports the panel as finished.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// イベントルート詳細ポップアップクリエイター
/// </summary>
public static class EventRouteDetailPopupBuildHelper {

    /// <summary>
    /// 奥行き
    /// </summary>
    private enum Depth {
        /// <summary>
        /// Members take the values 0 to 3 in declaration order and are passed to NameAndDepth for
        /// the mask, background, close button and directly shown texture, so reordering them
        /// changes those values.
        /// </summary>
        Mask,
        Background,
        CloseButton,
        DetailTexture
    }

    // 詳細のテクスチャ
    private static DlTexture Texture;

    /// <summary>
    /// スクロールビューの高さ
    /// </summary>
    private static int ScrollViewHeight = 620;

    /// <summary>
    /// 表示
    /// </summary>
    public static void Create(DlTexture texture)
    {
        // テクスチャセット
        Texture = texture;

        // Texture must be assigned before this point, because the child builders created inside
        // CreatePanel read the static field instead of taking the texture as a parameter.
        CreatePanel().Create();
	}

    /// <summary>
    /// ポップアップの作成
    /// </summary>
    private static IVFPanelBuilder CreatePanel() {
        // 存在フラグ
        var isPanelDestroy = false;
        // 共通マスクのクローズ
        Action close = () => {
            // This only flips the flag and does not destroy anything here. From then on, IsDestroy
            // returns true.
            isPanelDestroy = true;
        };
        return new VFPanelBuilder {
            NameAndDepth = PanelDepth.StoryMapAlbum,
            IsDestroy = () => {
                return isPanelDestroy;
            },
            Children = {
                CreateMaskBuilder(),
                CreateBackgroundBuilder(close)
            }
        };
	}

    /// <summary>
    /// 背景
    /// </summary>
    /// <returns>背景</returns>
    private static IVFGameObjectBuilder CreateBackgroundBuilder(System.Action panelCloseAction) {
        var vFGameObjectBuilder = new VFGameObjectBuilder {
            Sprite = StoryMapAtlas.CharDetailBackground,
            NameAndDepth = Depth.Background,
            Animation = new PopupAnimation()
        };
        // When the flag is set, the background is raised by 10 and shows the texture without
        // scrolling. Otherwise it stays at y 0 and wraps the texture in the 620-high scroll view.
        if (SessionManager.UserStatus.SubmissionFlag) {
            // 申請代行者
            vFGameObjectBuilder.LocalPosition = new VFPosition(-2, 10, 0);

            // チャー担当の詳細
            vFGameObjectBuilder.Children.Add(CreateCharaDetailBuilder());
        }
        else {
            // 申請代行者じゃない
            vFGameObjectBuilder.LocalPosition = new VFPosition(-2, 0, 0);
            vFGameObjectBuilder.Children.Add(CreateScrollView());
        }


		// Added after the branch so that both layouts get the close button.
		vFGameObjectBuilder.Children.Add(CreateCloseButtonBuilder(panelCloseAction));
        return vFGameObjectBuilder;
    }

    /// <summary>
    /// クローズボタン
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder(System.Action panelCloseAction) {
        return new VFButtonBuilder
        {
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(0, -353, 0),
            NameAndDepth = Depth.CloseButton,
            SE = ResourceSE.SE_02,
            AddSetting = gameObject => {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () => 
            {
                panelCloseAction();
            }
        };
    }

    /// <summary>
    /// 詳細のテクスチャ
    /// </summary>
    /// <returns>詳細情報のテクスチャ</returns>
    private static IVFGameObjectBuilder CreateCharaDetailBuilder() {
        var vFGameObjectBuilder = new VFGameObjectBuilder();
        vFGameObjectBuilder.LocalPosition = new VFPosition(-2, 0, 0);
        vFGameObjectBuilder.NameAndDepth = Depth.DetailTexture;
        vFGameObjectBuilder.Texture = Texture;
        return vFGameObjectBuilder;
    }

    /// <summary>
    /// マスク
    /// </summary>
    /// <returns>マスク</returns>
    private static IVFGameObjectBuilder CreateMaskBuilder() {
        var vFGameObjectBuilder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,

            // マスク座標の設定(表向きマスク)
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth
        };
        
        return vFGameObjectBuilder;
    }

    /// <summary>
    /// スクロールビュー
    /// </summary>
    /// <returns>スクロールビュー</returns>
    private static IVFPanelBuilder CreateScrollView() {
		// Uses its own panel depth, separate from the popup's. With DisableDragIfFits, dragging is
		// off when the content fits the 400 by 620 view, for example a texture no taller than 620.
		var vFScrollViewBuilder = new VFScrollViewBuilder {
			// 描写の深さの指定
			NameAndDepth = PanelDepth.StoryMapAlbumDetail,
			Width = 400,
			Height = ScrollViewHeight,
			LocalPosition = new VFPosition(-2, 0, 0),
			DisableDragIfFits = true,
			DragEffect = UIScrollView.DragEffect.Momentum,
			Children = {

                // スクロールで表示するテクスチャの作成
                CreateScrollTexture(),
			}
        };

        return vFScrollViewBuilder;
    }

    /// <summary>
    /// スクロールするテクスチャ
    /// </summary>
    /// <returns>スクロールするテクスチャ</returns>
    private static IVFGameObjectBuilder CreateScrollTexture() {
        // Reads the same static Texture that Create stored. Its depth value comes from ShopDepth,
        // not from this class's Depth enum.
        return new VFGameObjectBuilder
        {
            NameAndDepth = ShopDepth.Icon,
            Texture = Texture,
            LocalPosition = new VFPosition(0, 0, 0),
        };
    }
}

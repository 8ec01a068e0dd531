/*
 * Builds an explanation popup, one that the item count popup's explain button opens. A panel holds
 * a mask and an animated slim background, and it closes through the same captured-flag pattern.
 * The background carries a fixed-size scroll view holding one long image, a close button and a
 * charm. The scroll view and the charm panel take PanelDepth values, while the mask, background,
 * body, charm and close button use the local Depth enum.
 */
using System;
using LANNEZO.Core;

public static class EventAppealTimeExplainPopupBuildHelper {
	/// <summary>
	/// CloseButton is declared after Background, so its depth value is higher than the
	/// background's and it is drawn over it, as in the sibling popups.
	/// </summary>
	private enum Depth {
		Mask,
		Background,
		CloseButton,
		Body,
        Charm,
	}
	
	/// <summary>
	/// Used only by the scroll view: ScrollViewHeight is its height, and ImageHeight is given as
	/// both its top and its bottom margin.
	/// </summary>
	private const int ScrollViewHeight = 535;
	private const int ImageHeight = 1325;

	public static void Create() {
		CreatePanel().Create(null);
	}
	
    private static IVFGameObjectBuilder CreatePanel() {
        // Set to false only by close, which the close button invokes; IsDestroy then reports true
        // and the panel is removed.
        var isExist = true;
        Action close = () => {
            isExist = false;
        };
        var panel = new VFPanelBuilder {
            NameAndDepth = PanelDepth.CommonPopup,
            Children = { CreateMask(), CreateBackground(close) },
            IsDestroy = () => !isExist,
        };
        return panel;
    }

	/// <summary>
	/// Unlike the item count popup's mask, this one sets no LocalPosition and so keeps the
	/// builder's default.
	/// </summary>
	private static IVFGameObjectBuilder CreateMask() {
		var builder = new VFGameObjectBuilder {
			NameAndDepth = Depth.Mask,
			Sprite = StoryMapDoubtEndExplainAtlas.Mask,
			Height = VFSettingManager.Config.BaseHeight + 100,
			Width = VFSettingManager.Config.BaseWidth + 100
		};
		return builder;
	}
	
	private static IVFGameObjectBuilder CreateBackground(Action close) {
		var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Background,
            Texture = new DlTexture("bg_common_popup_base_slim.png"),
		    LocalPosition = new VFPosition(0,11,0),
		    Animation = new PopupAnimation(),
			Children = {
				CreateScrollViewBuilder(),
				CreateCloseButton(close),
                CreateCharmPanelBuilder(),
			}
		};
		return builder;
	}
    
    private static IVFGameObjectBuilder CreateScrollViewBuilder() {
        // The builder is 328 wide and 535 high at (5, 1), with DragEffect None. Its single child
        // is the body image.
        var builder = new VFScrollViewBuilder {
            NameAndDepth = PanelDepth.PopupControl,
            Width = 328,
            LocalPosition = new VFPosition(5,1,0),
            Height = ScrollViewHeight,
            MarginTop = ImageHeight,
            MarginBottom = ImageHeight,
            DragEffect = UIScrollView.DragEffect.None,
            Children = { CreateBodyImage() }
        };
        return builder;
    }
	
	/// <summary>
	/// Placed at y = -395 inside the scroll view rather than on the background.
	/// </summary>
	private static IVFGameObjectBuilder CreateBodyImage() {
		var builder = new VFGameObjectBuilder {
			NameAndDepth = Depth.Body,
			Texture = new DlTexture("bg_event_appealtime_whats_event_appeal.png"),
			LocalPosition = new VFPosition(0,-395,0),
		};
		return builder;
	}
	
    private static IVFGameObjectBuilder CreateCharmPanelBuilder() {
        // Putting the charm in its own panel gives it the PopupForeground panel depth instead of
        // ordering it only by its Depth value among the background's children.
        return new VFPanelBuilder {
            NameAndDepth = PanelDepth.PopupForeground,
            Children = { CreateCharmBuilder() },
        };
    }
    
	private static IVFGameObjectBuilder CreateCharmBuilder() {
		// The pivot is set to Top as in the item count popup. HasBoxCollider is set false here,
		// whereas that popup's charm leaves it at the builder default.
		var builder = new VFGameObjectBuilder(gameObject => {
			var widget = gameObject.GetComponent<UIWidget>();
			widget.pivot = UIWidget.Pivot.Top;
		}) {
			NameAndDepth = Depth.Charm,
			Texture = new DlTexture(@"object_popup_charm_bishop_right.png"),
			LocalPosition = new VFPosition(143,245,0),
			Animation = new CharmRightAnimation(),
            HasBoxCollider = false,
		};
		return builder;
	}
	
    private static IVFGameObjectBuilder CreateCloseButton(Action action) {
		// This button sits at (5, -312), a different offset from the item count popup's close
		// button.
		var builder = new VFButtonBuilder {
            NameAndDepth = Depth.CloseButton,
            Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
			LocalPosition = new VFPosition(5,-312,0),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_02,
            OnClick = action
		};
		return builder;
	}
}

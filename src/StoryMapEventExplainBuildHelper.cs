/*
 * Builds a static event explanation popup with a mask, a large background sprite animated by
 * PopupAnimation, one body texture and a close button. Closing works through a flag captured by
 * both the close action and the panel's IsDestroy check.
 */
using System;
using LANNEZO.Core;

public static class StoryMapEventExplainBuildHelper {
	/// <summary>
	/// Implicit values are Mask 0, Background 1, Body 2 and CloseButton 3. Each child gets its
	/// value through NameAndDepth.
	/// </summary>
	private enum Depth {
		Mask,
		Background,
		Body,
		CloseButton,
	}

	public static void Create() {
		CreatePanel().Create(null);
	}
	
    private static IVFGameObjectBuilder CreatePanel() {
        // Shared by close and IsDestroy; once the close button sets it false, the panel reports
        // itself for destruction.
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

	private static VFGameObjectBuilder CreateMask() {
		var builder = new VFGameObjectBuilder {
			NameAndDepth = Depth.Mask,
			Sprite = StoryMapDoubtEndExplainAtlas.Mask,
			LocalPosition = new VFPosition(0,0,0),
			Height = VFSettingManager.Config.BaseHeight + 100,
			Width = VFSettingManager.Config.BaseWidth + 100
		};
		return builder;
	}
	
	private static VFGameObjectBuilder CreateBackground(Action close) {
		// The background uses an atlas sprite, PopUpAtlas.BgPopupLarge, rather than a downloaded
		// texture. Its children are the body image and then the close button.
		var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Background,
			Sprite = PopUpAtlas.BgPopupLarge,
            LocalPosition = new VFPosition(0, 11, 0),
            Animation = new PopupAnimation(),
			Children = {
				CreateBodyImage(close),
				CreateCloseButton(close),
			}
		};
		return builder;
	}
	
	private static VFGameObjectBuilder CreateBodyImage(Action close) {
		var builder = new VFGameObjectBuilder {
			NameAndDepth = Depth.Body,
			Texture = new DlTexture(@"d2_bg_event_storymap_whats_event.png"),
		};
		return builder;
	}
	
	/// <summary>
	/// The button sits at (5, -352) and invokes the close action passed in from CreatePanel.
	/// </summary>
	private static VFButtonBuilder CreateCloseButton(Action action) {
		var builder = new VFButtonBuilder {
            NameAndDepth = Depth.CloseButton,
			Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
			LocalPosition = new VFPosition(5, -352, 0),
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			SE = ResourceSE.SE_02,
			OnClick = action
		};
		return builder;
	}
}

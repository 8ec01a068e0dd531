/*
 * Builds and shows a popup listing three item counts from the story map event tab session data,
 * with a button that opens an explanation popup. Create assembles a builder tree and realizes it.
 * A panel holds a full-screen mask and an animated background. The background's children are the
 * body image, close button, charm, explain button and three count labels. The close button and the
 * panel's IsDestroy check share one captured flag, so closing is done by flipping that flag.
 * Counts are turned into text when the builders are made, so an open popup keeps showing the
 * values read at that moment.
 */
using System;
using LANNEZO.Core;

public static class AppealItemCountPopupBuildHelper {
	/// <summary>
	/// Implicit values run from Mask = 0 to CloseButton = 6, and each child passes its member to
	/// NameAndDepth.
	/// </summary>
	private enum Depth {
		Mask,
		Background,
		Body,
		Label,
		Charm,
		AppealTimeButton,
		CloseButton,
	}
	
	public static void Create() {
		// Each call builds a fresh tree with its own closed flag, so two calls give two
		// independent popups.
		CreatePanel().Create(null);
	}
	
    private static IVFGameObjectBuilder CreatePanel() {
        // Captured by both lambdas below: close writes it, IsDestroy reads it, and nothing else
        // touches it.
        var isExist = true;
        Action close = () => {
            isExist = false;
        };
        // IsDestroy returns false until the close button runs close; after that it returns true
        // for this panel only.
        var panel = new VFPanelBuilder {
            NameAndDepth = PanelDepth.EventAppealItemCountPopup,
            Children = { CreateMask(), CreateBackground(close) },
            IsDestroy = () => !isExist,
        };
        return panel;
    }
    
	/// <summary>
	/// The mask's size is the configured base width and height plus 100 in each dimension, placed
	/// at the origin.
	/// </summary>
	private static IVFGameObjectBuilder CreateMask() {
		var builder = new VFGameObjectBuilder {
			NameAndDepth = Depth.Mask,
			Sprite = StoryMapDoubtEndExplainAtlas.Mask,
			LocalPosition = new VFPosition(0,0,0),
			Height = VFSettingManager.Config.BaseHeight + 100,
			Width = VFSettingManager.Config.BaseWidth + 100
		};
		return builder;
	}
	
	private static IVFGameObjectBuilder CreateBackground(Action close) {
		// Close is only handed on to the close button. The three labels share y = -36 and sit at x
		// = -100, -2 and 97, giving one row of counts in timer-stop, fifty-fifty and
		// ten-fold-fever order.
		var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Background,
			Texture = new DlTexture("bg_popup_middle.png"),
		    LocalPosition = new VFPosition(0,11,0),
		    Animation = new PopupAnimation(),
			Children = {
				CreateBodyImage(),
				CreateCloseButton(close),
				CreateCharmBuilder(),
				CreateAppealTimeButtonBuilder(),
                CreateLabelBuilder(SessionManager.StoryMap.EventTab.TimerStopItemCount, new VFPosition(-100,-36,0)),
                CreateLabelBuilder(SessionManager.StoryMap.EventTab.FiftyFiftyItemCount, new VFPosition(-2,-36,0)),
				CreateLabelBuilder(SessionManager.StoryMap.EventTab.TenFoldFeverItemCount, new VFPosition(97,-36,0))
			}
		};
		return builder;
	}
    
    private static IVFGameObjectBuilder CreateLabelBuilder(int count, VFPosition position)
    {
        // The count is printed as plain decimal text, so 0 shows "0" and a negative value keeps
        // its minus sign. Every label uses the same 100x25 box, font size 25 and the hex colour.
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(count.ToString()),
            Position = position,
            FontSize = 25,
            Height = 25,
            Width = 100,
            FontColor = "#7c5a10".HexToColor(),
        };
        return builder;
    }
    
	private static IVFGameObjectBuilder CreateBodyImage() {
		var builder = new VFGameObjectBuilder {
			NameAndDepth = Depth.Body,
			Texture = new DlTexture("bg_event_appeal_item_possession.png")
			
		};
		return builder;
	}
	
	/// <summary>
	/// The click only calls the explain popup's Create and does not touch this popup's flag, so
	/// this popup stays open underneath.
	/// </summary>
	private static VFButtonBuilder CreateAppealTimeButtonBuilder() {
		var builder = new VFButtonBuilder {
            NameAndDepth = Depth.AppealTimeButton,
			Texture = new DlTexture("button_event_appeal_item_possession_whats.png"),
			LocalPosition = new VFPosition(81,-140,0),
			SE = ResourceSE.SE_01,
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			OnClick = () => EventAppealTimeExplainPopupBuildHelper.Create()
		};
		return builder;
	}
	
	private static IVFGameObjectBuilder CreateCharmBuilder() {
		// The callback gets the created game object and sets its UIWidget pivot to Top, so the
		// local position (143, 210) refers to the widget's top edge centre.
		var builder = new VFGameObjectBuilder(gameObject => {
			var widget = gameObject.GetComponent<UIWidget>();
			widget.pivot = UIWidget.Pivot.Top;
		}) {
			NameAndDepth = Depth.Charm,
			Texture = new DlTexture(@"object_popup_charm_knight_right.png"),
			LocalPosition = new VFPosition(143,210,0),
			Animation = new CharmRightAnimation(),
		};
		return builder;
	}
	
	/// <summary>
	/// OnClick is the close action from CreatePanel, so a click marks the panel for destruction.
	/// </summary>
	private static IVFGameObjectBuilder CreateCloseButton(Action action) {
		var builder = new VFButtonBuilder {
            NameAndDepth = Depth.CloseButton,
			Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
			LocalPosition = new VFPosition(0,-279,0),
			AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_02,
			OnClick = action
		};
		return builder;
	}
}

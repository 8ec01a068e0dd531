/*
 * Builds a modal popup that shows a story map achievement rank as a background image, with a
 * collected-item count, both read from an EventStoryMapAchivementDto. Create builds a panel whose
 * children are a mask and then a background. The background in turn holds a close button and the
 * count label. Closing works through a flag that the close action and the panel's IsDestroy
 * callback both capture: a click sets the flag, and IsDestroy then reports true.
 */
using LANNEZO.Core;

/// <summary>
/// イベントストーリーマップ収集率報酬画面作成ヘルパー
/// </summary>
public static class EventStoryMapAchivementBuildHelper
{
	/// <summary>
    /// 画面表示名と深度
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// マスク
        /// </summary>
        Mask,
        /// <summary>
        /// 背景連想画像
        /// </summary>
        Background,
        /// <summary>
        /// ラベル
        /// </summary>
		Lable,
        /// <summary>閉じるボタン</summary>
        CloseButton,
    };

    /// <summary>
    /// 作成
    /// </summary>
    public static void Create(EventStoryMapAchivementDto eventStoryMapAchivementDto)
    {
		CreatePanelBuilder(eventStoryMapAchivementDto).Create();
	}
	
    /// <summary>
    /// PanelBuilder
    /// </summary>
    /// <returns>PanelBuilder</returns>
    static IVFGameObjectBuilder CreatePanelBuilder(EventStoryMapAchivementDto eventStoryMapAchivementDto)
    {
        // The flag starts false and becomes true only when close runs. It is a local captured by
        // both lambdas, so each popup built gets its own flag.
        bool isExist = false;
        System.Action close = () => isExist = true;

        var panelBuilder = new VFPanelBuilder();
		panelBuilder.NameAndDepth = PanelDepth.CommonPopup;
        panelBuilder.Children.Add(CreateMask());
        panelBuilder.Children.Add(CreateBackground(close, eventStoryMapAchivementDto));
		// IsDestroy returns the flag as it is, so the panel reports false until the close button's
		// OnClick has invoked close.
		panelBuilder.IsDestroy += () => isExist;
		return panelBuilder;
    }

	/// <summary>
    /// マスク
    /// </summary>
    /// <returns>マスク</returns>
    static VFGameObjectBuilder CreateMask()
    {
        var maskBuilder = new VFGameObjectBuilder();
        maskBuilder.NameAndDepth = Depth.Mask;
        maskBuilder.Sprite = PopUpAtlas.CommonMaskBackground;
        maskBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        maskBuilder.LocalPosition = new VFPosition(VFPositionType.Center);
        maskBuilder.Height = ScreenUtil.MaskHeight;
        maskBuilder.Width = ScreenUtil.MaskWidth;
        return maskBuilder;
    }

	/// <summary>
    /// 背景
    /// </summary>
    /// <returns>背景</returns>
    static IVFGameObjectBuilder CreateBackground(System.Action close, EventStoryMapAchivementDto eventStoryMapAchivementDto)
    {
        // NameAndDepth takes the private Depth value, so this builder's name and depth come from
        // the enum order Mask, Background, Lable, CloseButton.
        var background = new VFGameObjectBuilder(); background.NameAndDepth = Depth.Background;
		// Rank and item count both come from the Dto the caller passes to Create.
        switch (eventStoryMapAchivementDto.Rank)
        {
			// Only S, A, B and C have their own cases. A null Rank reaches default without an
			// exception, because a C# switch on a null string goes to default when there is no
			// null case.
			case "S":
                background.Texture = new VFTexture("bg_storymap_achievement_rank_s.png");
				break;
			case "A":
                background.Texture = new VFTexture("bg_storymap_achievement_rank_a.png");
				break;
			case "B":
                background.Texture = new VFTexture("bg_storymap_achievement_rank_b.png");
				break;
			case "C":
                background.Texture = new VFTexture("bg_storymap_achievement_rank_c.png");
				break;
			// For any non-null rank this default is overwritten below by the lower-case name; for
			// example "X" becomes bg_storymap_achievement_rank_x.png, so the C image stays only
			// when Rank is null.
			default:
                background.Texture = new VFTexture("bg_storymap_achievement_rank_c.png");
				break;
		}
        // The file name is built from the rank in lower case, for example "S" gives
        // bg_storymap_achievement_rank_s.png. A null Rank keeps the texture chosen above.
        if (eventStoryMapAchivementDto.Rank != null)
            background.Texture = new VFTexture("bg_storymap_achievement_rank_" + eventStoryMapAchivementDto.Rank.ToLower() + ".png");
        background.Animation = new PopupAnimation();
		background.Children.Add(CreateCloseButtonBuilder(close));
		background.Children.Add(CreateGetItemCountLabelBuilder(eventStoryMapAchivementDto.GetItemCount));
		return background;
    }

    /// <summary>ラベル</summary>
    /// <returns>ラベル</returns>
	private static VFLabelBuilder CreateGetItemCountLabelBuilder(int GetItemCount)
    {
        // The count is printed with int.ToString, so 1200 shows as "1200" with no grouping, and
        // ClampContent keeps the text inside the 225 by 50 box.
        var label = new VFLabelBuilder(); label.NameAndDepth = Depth.Lable;
        label.Message = new VFMessage(GetItemCount.ToString());
        label.Height = 50;
        label.Width = 225;
        label.FontSize = 20;
        label.Alignment = NGUIText.Alignment.Left;
        label.Overflow = UILabel.Overflow.ClampContent;
        label.Position = new VFPosition(100, 50);

        return label;
    }

	/// <summary>
    /// 閉じるボタン
    /// </summary>
    /// <param name="close">閉じる処理</param>
    /// <returns>ボタン</returns>
    static VFButtonBuilder CreateCloseButtonBuilder(System.Action close)
    {
        // Pressing the button runs close, which sets the captured flag. AddSetting applies the
        // pressed scale-up effect to the game object once it is built.
        var closeButton = new VFButtonBuilder(); closeButton.NameAndDepth = Depth.CloseButton;
        closeButton.Sprite = PopUpAtlas.ButtonPopupClose;
        closeButton.LocalPosition = new VFPosition(5, -320);
        closeButton.SE = ResourceSE.SE_02;
        closeButton.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        closeButton.OnClick += close;

        return closeButton;
    }
}

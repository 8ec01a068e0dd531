/*
 * Builds and shows a confirmation popup for downloading data again. Create builds a panel at
 * common-popup depth holding a sliced mask and a popup base, which carries the title labels, a
 * coloured rule, three body labels, a charm sprite and Yes/No buttons. A local flag, captured by
 * two lambdas, links the No button to the panel's IsDestroy handler. Yes resets DownloadPrefs,
 * stores the scene to open after the download, marks an initial download and moves to one of two
 * download scenes chosen by season.
 */
using UnityEngine;
using LANNEZO.Core;

public static class DownloadConfirmPopupBuildHelper
{
    public static void Create()
    {
		CreatePanelBuilder().Create();
    }

    private static IVFGameObjectBuilder CreatePanelBuilder()
    {
        // The No button's close action sets this to true, and the panel's IsDestroy handler
        // returns it. It starts false, so the panel stays until No is pressed.
        bool isDestroy = false;
        VFPanelBuilder builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
            Children = { CreateMaskBuilder(), CreatePopupBaseBuilder(() => isDestroy = true)}
        };
		builder.IsDestroy += () => isDestroy;
		return builder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // The mask sprite is sliced, so it stretches to the ScreenUtil mask size without
        // distorting its borders.
        VFGameObjectBuilder builder = new VFGameObjectBuilder
        {
			NameAndDepth = Depth.Mask,
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreatePopupBaseBuilder(System.Action close)
    {
        // Only the No button receives close. The Yes button leaves the popup by changing scene.
        VFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.PopupBase,
            Sprite = PopUpAtlas.BgPopupMiddle,
            Animation = new PopupAnimation(),
            Children =
            {
                CreateLineBuilder(), CreateTitleLabelBuilder(), CreateTitleLabelCapitalBuilder(), CreateYesButtonBuilder(),
                CreateCharmKnigtRightBuilder(), CreateNoButtonBuilder(close),
                CreateBodyTopLabelBuilder(),CreateAttentionLabelBuilder(),CreateBodyBottomLabelBuilder()
            }
        };
        return builder;
    }

    /// <summary>
    /// 「D」ラベル作成
    /// </summary>
    private static IVFGameObjectBuilder CreateTitleLabelCapitalBuilder()
    {
        // The offsets are written as sums: x = -120 - 12 = -132 and y = 210 + 2 = 212, which
        // places this label to the left of the title.
        VFLabelBuilder builder = new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            MaxLine = 1,
            Width = 30,
            FontSize = 25,
            FontColor = SiteSettings.SiteColorMain,
            Message = Message.ReDownloadTitleCapital,
            Position = new VFPosition(- 120f - 12f, 210f + 2f ,0f)
        };
        return builder;
    }

    /// <summary>
    /// 「ダウンロード」ラベル作成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateTitleLabelBuilder()
    {
        // The position works out to x = -105 + 3 + 90 = -12 and y = 211, one unit below the
        // capital label's 212.
        VFLabelBuilder builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            MaxLine = 1,
            Width = 360,
            FontSize = 18,
            FontColor = Color.black,
            Message = Message.ReDownloadTitle,
            Position = new VFPosition(- 105f + 3f + 90f, 210f + 1f ,0f)
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateBodyTopLabelBuilder()
    {
        // With ResizeHeight overflow, Height 20 is only the starting height and the label grows to
        // fit the message. SpacingY adds 4 between lines.
        VFLabelBuilder builder = new VFLabelBuilder()
        {
			NameAndDepth = Depth.Label,
			Width = 300,
			Height = 20,
			FontSize = 18,
			FontColor = Color.black,
			Overflow = UILabel.Overflow.ResizeHeight,
			Message = Message.ReDownloadLabelTop,
            Position = new VFPosition(0 ,100f ,0f),
            SpacingY = 4
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateAttentionLabelBuilder()
    {
        // Smaller text in the site's main colour, placed between the top body label (y 100) and
        // the bottom one (y -69).
        VFLabelBuilder builder = new VFLabelBuilder()
        {
			NameAndDepth = Depth.Label,
			Width = 300,
			Height = 20,
			FontSize = 15,
			FontColor = SiteSettings.SiteColorMain,
			Overflow = UILabel.Overflow.ResizeHeight,
			Message = Message.ReDownloadAttention,
            Position = new VFPosition(0 ,47.5f ,0f)
        };
        return builder;
    }


    private static IVFGameObjectBuilder CreateBodyBottomLabelBuilder()
    {
        // Same width, font and spacing as the top body label, but anchored lower at y -69.
        VFLabelBuilder builder = new VFLabelBuilder()
        {
			NameAndDepth = Depth.Label,
			Width = 300,
			Height = 20,
			FontSize = 18,
			FontColor = Color.black,
			Overflow = UILabel.Overflow.ResizeHeight,
			Message = Message.ReDownloadLabelBottom,
            Position = new VFPosition(0 ,-69f ,0f),
            SpacingY = 4
        };
        return builder;
    }

	/// <summary>
	/// 横線を作る
	/// </summary>
	/// <returns></returns>
	private static IVFGameObjectBuilder CreateLineBuilder ()
	{
		// ChangeColor tints the horizontal line sprite with the site colour. Its y works out to
		// 191 + 3 = 194, just under the title row.
		VFGameObjectBuilder builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Line,
			Sprite = AchievementAtlas.HorizontalLine,
			ChangeColor = SiteSettings.SiteColorMain,
			Position = new VFPosition(-28f, 191f + 3f, 0f),
			Width = 270,
		};
		return builder;
	}

    /// <summary>
    /// ボタン部品作成：「いいえ」
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateNoButtonBuilder(System.Action close)
    {
        // The No and Yes buttons share y -188, with No at x 73 and Yes at x -67. Each plays its
        // own sound effect.
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.NoButton,
            Sprite = PopUpAtlas.ButtonPopupNO,
            Position = new VFPosition(73f, -188f, 0f),
            SE = ResourceSE.SE_02
        };
        // close sets the captured isDestroy flag, which the panel's IsDestroy handler then returns
        // as true.
        builder.OnClick += close;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    /// <summary>
    /// ボタン作成：「はい」
    /// </summary>
    private static IVFGameObjectBuilder CreateYesButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.YesButton,
            Sprite = PopUpAtlas.ButtonPopupYes,
            Position = new VFPosition(-67f, -188f, 0f),
            SE = ResourceSE.SE_01
        };
        builder.OnClick += () =>
        {
            // The prefs are reset before the next scene is chosen and the scene moves. Setting
            // IsInitDownload makes DownloadHelper check and record episode 1 instead of the
            // current episode.
            DownloadPrefs.ResetDownloadPrefs();
            SessionManager.Download.NextSceneName = GetNextSceneName();
            SessionManager.Download.IsInitDownload = true;
            // 最初のシーンはSceneTransitionHelper.InitDounloadを使わないようにする
            if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo){
                // The DoubtTwo season has its own initial-download scene.
                Scene.DoubtTwoInitDownload.Move();
            } else {
                Scene.InitDownload.Move();
            }
        };
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    private static VFGameObjectBuilder CreateCharmKnigtRightBuilder()
    {
	    // The setup action sets the widget pivot to Top, so the Position (137.5, 212) refers to
	    // the sprite's top centre rather than its middle.
	    VFGameObjectBuilder builder = new VFGameObjectBuilder(gameObject =>
	    {
		    UIWidget widget = gameObject.GetComponent<UIWidget>();
		    widget.pivot = UIWidget.Pivot.Top;
	    })
	    {
		    NameAndDepth = Depth.Charm,
		    Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight,
		    Position = new VFPosition(137.5f, 212f, 0f),
		    Animation = new CharmLeftAnimation(),

	    };
	    return builder;
    }

	/// <summary>
	/// ダウンロード遷移先のシーン取得
	/// </summary>
	/// <returns></returns>
	private static string GetNextSceneName()
	{
		// チュートリアル完了済みの場合はホーム画面に戻す
		if (SessionManager.UserStatus.RegStep > RegStep.DoubtTwoEnd && SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
		{
			// This season-specific check runs first, so it overrides the registration thresholds
			// below. After it, the checks run in ascending order: a step below NameFinnish never
			// reaches the TutorialEnd test.
			return Scene.Name.DoubtTwoMypage.ToString();
		}
		// チュートリアルの名称部分
		if (SessionManager.UserStatus.RegStep < RegStep.NameFinnish)
		{
			return Scene.Name.NameSetting.ToString();
		}
		// チュートリアルの会話部分
		if (SessionManager.UserStatus.RegStep < RegStep.TutorialEnd)
		{
			return Scene.Name.StartStory.ToString();
		}
		// ホーム画面
		else
		{
			return Scene.Name.MyPage.ToString();
		}
	}

	/// <summary>
	/// UI奥行き
	/// </summary>
	private enum Depth
	{
		/// <summary>
		/// The members take values 0 to 6 in declaration order, from Mask up to Charm.
		/// </summary>
		Mask,
		PopupBase,
		Line,
		Label,
		YesButton,
		NoButton,
		Charm
	}

}

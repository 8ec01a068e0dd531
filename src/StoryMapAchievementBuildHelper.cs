/*
 * Shows the story map's doubt achievement popup, built from a StoryMapDoubtDto. It has a mask and
 * a popup texture that holds a close button, the doubt number image, label rows for the scores and
 * bonus, and rows for the milume and motedo scores. Create resets the static IsDestroy flag and
 * then builds the tree. The close button sets the flag, and the panel's IsDestroy delegate returns
 * it, so the flag links the button to the panel's removal. An end-detail button is added only when
 * the DTO enables end info; clicking it sends a request whose callback opens the end-detail popup.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ストーリーマップ疑惑実績説明BuildHelper
/// </summary>
public static class StoryMapAchievementBuildHelper
{
    /// <summary>
    /// Values follow declaration order starting at 0; several builders share one member, such as
    /// PopupBase, TotalMilumeTitle or Score.
    /// </summary>
    private enum Depth
    {
        Mask,
        CloseButton,
        PopupBase,
        DoubtNumber,
        Title,
        Score,
        TotalMilumeTitle,
        TotalMilumeScore,
        MotedoTitle,
        MotedoScore,
        EndDetailButton,
    }

    /// <summary>
    /// Shared by every popup this class builds: it is false while the popup should stay and true
    /// once the close button is pressed. Because it is static, it holds one state for all popups.
    /// </summary>
    private static bool IsDestroy;

    /// <summary>
    /// 生成
    /// <param name="dto">疑惑編DTO</param>
    /// </summary>
    public static void Create(StoryMapDoubtDto dto)
    {
        // Reset first, otherwise a popup opened after an earlier one was closed would find the
        // flag still true.
        IsDestroy = false;
        CreatePopupPanelBuilder(dto).Create();
    }

    /// <summary>
    /// ポップアップパネルを生成
    /// <param name="dto">疑惑編DTO</param>
    /// <returns>ポップアップパネルBuilder</returns>
    /// </summary>
    private static IVFPanelBuilder CreatePopupPanelBuilder(StoryMapDoubtDto dto)
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StoryMapPopup,
            Children =
            {
                CreatePopupMaskBuilder(),
                CreatePopupBuilder(dto)
            },   
            IsDestroy = delegate
            {
                // Reads the static field each time it is called, so the close button's later write
                // is seen here.
                return IsDestroy;
            }
        };
    }
    /// <summary>
    /// ポップアップ下マスク生成
    /// </summary>
    /// <returns>ポップアップ下マスクBuilder</returns>
    private static IVFGameObjectBuilder CreatePopupMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = AchievementDetailAtlas.Mask,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }
    /// <summary>
    /// "閉じる"ボタン生成
    /// <returns>閉じるボタンBuilder</returns>
    /// </summary>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        // Placed at (0, -320) inside the popup; clicking only sets the flag and leaves removal to
        // the panel's IsDestroy delegate.
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = AchievementDetailAtlas.CloseButton,
            Position = new VFPosition(0, -320),
            SE = ResourceSE.SE_02,
            AddSetting = delegate (GameObject gameObject)
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = delegate
            {
                IsDestroy = true;
            }
        };
    }

    /// <summary>
    /// ポップアップ生成
    /// <param name="dto">疑惑編DTO</param>
    /// <returns>ポップアップBuilder</returns>
    /// </summary>
    private static IVFGameObjectBuilder CreatePopupBuilder(StoryMapDoubtDto dto)
    {
        // The label rows use Y -31 and -61 for the two title/value pairs, -109 for milume and -156
        // for motedo. Each title sits at x -28 and its value at x 80.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.PopupBase,
            Texture = dto.AchievementPopupImage,
            Animation = new PopupAnimation(),
            Children =
            {
                CreateCloseButtonBuilder(),																	 
                CreateDoubtNumberBuilder(dto.DoubtNumberImage),									                    
                CreateLeftLabelBuilder(Message.DoubtPartMilumeScore, -31),
                CreateRightLabelBuilder(dto.DoubtMilumeScore,-31),
				CreateLeftLabelBuilder(Message.EarlyClearBonus,-61),
                CreateRightLabelBuilder(dto.EarlyClearBonus, -61),
				CreateLeftMilumeLabelBuilder(dto.EpisodeName),
				CreateRightMilumeLabelBuilder(dto.MilumeScore),
				CreateLeftMotedoLabelBuilder(dto.EpisodeName),
				CreateRightMotedoLabelBuilder(dto.MotedoScore),
            }
        };

        // The end-detail button is added after the fixed children, so when IsEndInfoEnabled is
        // false the popup holds only the fixed set.
        if (dto.IsEndInfoEnabled)
        {
            builder.Children.Add(
                CreateEndDetailButton(dto.EpisodeId));
        }

        return builder;
    }   

    /// <summary>
    /// 疑惑数生成
    /// <param name="doubtNumberImage">疑惑数画像</param>
    /// <returns>疑惑数Builder</returns>
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtNumberBuilder(IVFTexture doubtNumberImage)
    {
        // The number image is placed 10 units above the popup's center, at (0, 10).
        return new VFGameObjectBuilder
        {
                NameAndDepth = Depth.PopupBase,
                Texture = doubtNumberImage,
                Position = new VFPosition(0, 10)
        };
    }

	/// <summary>
	/// ミルームを贈る　ラベル生成
    /// <param name="episodeName">原作名</param>
	/// <returns>ミルームを贈る　ラベルBuilder</returns>
    /// </summary>
	private static VFLabelBuilder CreateLeftMilumeLabelBuilder(string episodeName)
	{
		// The episode name is put into the message's format string, and a null name formats as
		// empty. ClampContent keeps the text inside the 210 by 16 box.
		return new VFLabelBuilder
		{
            NameAndDepth = Depth.TotalMilumeTitle,
            Message = new VFMessage(string.Format(Message.AchievementDoubtMilume.Message,episodeName)),
			Height = 16,
			Width = 210,
			FontSize = 16,
            FontColor = SiteSettings.SiteColorMain,
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ClampContent,
			Position = new VFPosition(-28, -109)
		};
	}

	/// <summary>
	/// ミルーム　スコア生成
    /// <param name="message">スコア</param>
	/// <returns>ミルーム　スコアラベルBuilder</returns>
    /// </summary>
	private static VFLabelBuilder CreateRightMilumeLabelBuilder(IVFMessage message)
	{
		// The milume value shares the x 80, 80-wide right column with the other values, but uses
		// font size 24 and height 24 instead of 16.
		return new VFLabelBuilder
		{
            NameAndDepth = Depth.Score,
            Message = message,
			Height = 24,
			Width = 80,
			FontSize = 24,
            FontColor = SiteSettings.SiteColorMain,
			Alignment = NGUIText.Alignment.Right,
			Overflow = UILabel.Overflow.ClampContent,
			Position = new VFPosition(80, -109)
		};
	}

	/// <summary>
	/// メートーを贈る　ラベル生成
    /// <param name="episodeName">原作名</param>
	/// <returns>メートーを贈る　ラベルBuilder</returns>
    /// </summary>
	private static VFLabelBuilder CreateLeftMotedoLabelBuilder(string episodeName)
	{
		// Unlike the other labels, this one sets no height and uses ResizeHeight with MaxLine 2. A
		// long episode name can therefore wrap to a second line, and the label grows to fit
		// instead of being clamped.
		return new VFLabelBuilder
		{
            NameAndDepth = Depth.TotalMilumeTitle,
            Message = new VFMessage(string.Format(Message.AchievementDoubtMotedo.Message,episodeName)),
			Width = 200,
			FontSize = 16,
            MaxLine = 2, 
            FontColor = StringUtil.HexToColor("#2d5576"),
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ResizeHeight,
			Position = new VFPosition(-28, -156)
		};
	}

	/// <summary>
	/// メートー　スコア生成
    /// <param name="message">スコア</param>
	/// <returns>メートー　スコアラベルBuilder</returns>
    /// </summary>
	private static VFLabelBuilder CreateRightMotedoLabelBuilder(IVFMessage message)
	{
		return new VFLabelBuilder
		{
            NameAndDepth = Depth.Score,
            Message = message,
			Height = 24,
			Width = 80,
			FontSize = 24,
            FontColor = StringUtil.HexToColor("#2d5576"),
			Alignment = NGUIText.Alignment.Right,
			Overflow = UILabel.Overflow.ClampContent,
			Position = new VFPosition(80, -156)
		};
	}

    /// <summary>
    /// ラベル生成
    /// <param name="message">文言</param>
    /// <param name="positionY">Y座標</param>
    /// <returns>ラベルBuilder</returns>
    /// </summary>
    private static VFLabelBuilder CreateLeftLabelBuilder(IVFMessage message, float positionY)
    {
        // Shared by the score row and the early-clear-bonus row; only the message and Y change per
        // row.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Title,
            Message = message,
            Height = 16,
            Width = 200,
            FontSize = 16,
            FontColor = StringUtil.HexToColor("#e856a7"),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent,
            Position = new VFPosition(-28, positionY)
        };
    }

    /// <summary>
    /// ラベル生成
    /// <param name="message">文言</param>
    /// <param name="positionY">Y座標</param>
    /// <returns>ラベルBuilder</returns>
    /// </summary>
    private static VFLabelBuilder CreateRightLabelBuilder(IVFMessage message, float positionY)
    {
        // Right-aligned in an 80-wide box at x 80, in the same column as the milume and motedo
        // values.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Score,
            Message = message,
            Height = 16,
            Width = 80,
            FontSize = 16,
            FontColor = StringUtil.HexToColor("#e856a7"),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent,
            Position = new VFPosition(80, positionY)
        };
    }

    /// <summary>
    /// 終わりの詳細ボタン生成
    /// <param name="episodeId">エピソードID</param>
    /// <returns>"終わりの詳細"ボタン</returns>
    /// </summary>
    private static IVFGameObjectBuilder CreateEndDetailButton(int episodeId)
    {
        // Declared outside the click handler so the request made on a click stays referenced by
        // this closure; it holds its default value until the first click.
        var dao = default(AchievementDao);

        return new VFButtonBuilder
        {
            NameAndDepth = Depth.EndDetailButton,
            Sprite = AchievementAtlas.EndDetailButton,
            LocalPosition = new VFPosition(0, -225),
            SE = ResourceSE.SE_01,
            OnClick = delegate
            {
                // The session's episode id is set before the request is created and run, so it
                // already holds this popup's episode when the request and its callback execute.
                SessionManager.Story.EpisodeId = episodeId;
                // Each click creates a new request, and its callback passes the AchievementDto it
                // receives to EndDetailPopupBuildHelper.
                dao = new AchievementDao(delegate (AchievementDto dto)
                {
                    EndDetailPopupBuildHelper.Create(dto);
                });
                dao.Execute();
            },
            AddSetting = ButtonUtility.PressedScaleUpEffect,
        };
    }


}

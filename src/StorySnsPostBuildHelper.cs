/*
 * Builds, for each story SNS post, the UI builders for one post block: icon, name label,
 * date/location, an optional body, an optional image thumbnail, an optional comment count and a
 * background. The pieces place themselves in their AddSetting callbacks through shared static
 * state: the icon starts BlockBackgroundHeight, later pieces add to it, and the background reads
 * the total and then moves _BottomPositionY down for the next post. This only works if the
 * callbacks run in list order. In search mode the background also runs a per-frame state machine.
 * It stops scrolling when the post comes into place, shows a full-screen mask, and runs the post's
 * effect set once, saving its id in prefs.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// ストーリーSNS記事 表示版
/// </summary>
public class StorySnsPostBuildHelper
{
	/// <summary>
	/// Each builder gets one of these through NameAndDepth: PostBackground comes first and
	/// PostMaskButton comes last.
	/// </summary>
	private enum Depth
	{
		PostBackground,
		PostIcon,
		PostNameButton,
		PostImageThumbnailButton,
		PostCommentButton,
		PostNameLabel,
		PostDateLocationLabel,
		PostBodyLabel,
		PostCommentLabel,
		PostLikeLabel,
		PostMaskButton,
	}

	/// <summary>
	/// Used both as the gap between post blocks and as padding inside a block.
	/// </summary>
	private const float SpaceHeight = 15f;
	/// <summary>
	/// Seconds the Wait status lasts before it moves to Execute on its own.
	/// </summary>
	private const float WaitTime = 0.5f;
	/// <summary>
	/// Static running offset shared by every instance and cleared only by Reset. Each background
	/// lowers it by its block height plus SpaceHeight.
	/// </summary>
	private static float _BottomPositionY;
	public static float BottomPositionY
	{
		get
		{
			// The bottom of the timeline helper's content plus this helper's own offset, so posts
			// stack below it.
			return	StorySnsTimelineBuildHelper.BottomPositionY +
					_BottomPositionY;
		}
	}
	/// <summary>
	/// Height of the post block being built. It is static, so the pieces of one post must finish
	/// their AddSetting before the next post's icon overwrites it.
	/// </summary>
	private static float BlockBackgroundHeight;

	/// <summary>
	/// 演出実行状況
	/// </summary>
	private enum Status
	{
		// なし
		Disable,
		// 待機中
		Standby,
		// 待機可能
		Wait,
		// 実行
		Execute,
	}

	/// <summary>
	/// Order matters: the icon goes first because it resets the block height, and the background
	/// goes last because it reads the total. Trace: icon gives 90, and a body 40 high at scale 1
	/// adds 70, so the background is 160 high and the bottom drops 175.
	/// </summary>
	public IList<IVFGameObjectBuilder> CreateBuilderList(IList<StorySnsPostDto> postDtoList)
	{
		List<IVFGameObjectBuilder>	builderList;
		StorySnsSceneDto			sceneDto;

		builderList = new List<IVFGameObjectBuilder>();
		foreach (StorySnsPostDto postDto in postDtoList)
		{
			// One scene DTO per post. The icon and the name button share it, so both open the same
			// timeline.
			sceneDto = new StorySnsSceneDto();
			sceneDto.HeaderTitle = Message.StorySnsHeaderTimeline;
			sceneDto.Type = StorySnsType.Timeline;
			sceneDto.TimelineId = postDto.TimelineId;

			builderList.Add(CreateIconBuilder(sceneDto,	postDto.Icon));
			builderList.Add(CreateTitleLabelBuilder(sceneDto, postDto));
			builderList.Add(CreateDateLocationLabelBuilder(postDto.DateLocation));
			if (!string.IsNullOrEmpty(postDto.Body)) { // 本文が空欄でない場合
				builderList.Add(CreateBodyLabelBuilder(postDto.Body));
			}
			if (postDto.ImageThumbnail != null &&
				postDto.ZoomImage != null) {
				builderList.Add(CreateImageThumbnailButtonBuilder(postDto));
			}
			// There is no comment label when the count is zero, or when the current scene is
			// already a comment scene.
			if (0 < postDto.CommentCount &&
				SessionManager.StorySns.CurrentSceneDto.Type != StorySnsType.Comment)
			{
				builderList.Add(CreateCommentLabelBuilder(postDto.CommentCount.ToString(), postDto.Title, postDto.TimelineId, postDto.PostId));
			}
			builderList.Add(CreateBlockBackgroundBuilder(postDto));
		}
		return builderList;
	}

	/// <summary>
	/// Clears both static layout values. Without it a new list would start below the previous one.
	/// </summary>
	public static void Reset()
	{
		BlockBackgroundHeight = 0f;
		_BottomPositionY = 0f;
	}

	private IVFGameObjectBuilder CreateIconBuilder(
		StorySnsSceneDto sceneDto,
		IVFTexture icon)
	{
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.PostIcon;
		builder.Texture = icon;
		builder.Width = 60;
		builder.Height = 60;
		builder.AddSetting += (GameObject gameObject) =>
		{
			// Assignment, not +=, starts a new block at 60 + 30 = 90. The icon is centred in it at
			// 45 below the bottom.
			BlockBackgroundHeight = builder.Height + 30;
			float positionY = BottomPositionY - (BlockBackgroundHeight / 2);
			builder.LocalPosition = new VFPosition(-170, positionY, 0);
		};
		builder.OnClick = () =>
		{
			StorySnsMoveHelper.ToLink(sceneDto);
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateTitleLabelBuilder(
		StorySnsSceneDto sceneDto,
		StorySnsPostDto postDto)
	{
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.PostNameLabel;
		builder.Message = new VFMessage(StringUtil.ReplaceUserName(postDto.Title));
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 18;
		builder.Style = FontStyle.Normal;
		builder.FontColor = StringUtil.HexToColor("#126c87");
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		builder.AddSetting += (GameObject gameObject) =>
		{
			if (postDto.TimelineId.HasValue)
			{
				// The clickable name area is created on the label's own game object with the
				// label's width, and only when the post has a timeline id.
				CreateNameButtonBuilder(sceneDto, builder.Width).Create(gameObject);
			}
			// The label's height does not add to the block; the icon's fixed 90 already covers the
			// name and date rows.
			float positionY = BottomPositionY - SpaceHeight - ((float) builder.Height * builder.LocalScale.y);
			// Adding half the scaled width places the label's left edge at -130.
			builder.LocalPosition = new VFPosition(-130 + ((float) builder.Width * builder.LocalScale.x / 2), positionY, 0);
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateNameButtonBuilder(
		StorySnsSceneDto sceneDto,
		int width)
	{
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.PostNameButton;
		builder.Width = width;
		builder.Height = 30;
		builder.AddSetting += (GameObject gameObject) =>
		{
			// Doubles the collider's height so the 30-high button is easier to hit.
			gameObject.GetComponent<BoxCollider>().size = new Vector3(gameObject.GetComponent<BoxCollider>().size.x, gameObject.GetComponent<BoxCollider>().size.y * 2); // 当たり判定を拡大する。
		};
		builder.OnClick = () =>
		{
			StorySnsMoveHelper.ToLink(sceneDto);
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateDateLocationLabelBuilder(string dateLocation)
	{
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.PostDateLocationLabel;
		builder.Message = new VFMessage(dateLocation);
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 16;
		builder.FontColor = StringUtil.HexToColor("#959595");
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		builder.AddSetting += (GameObject gameObject) =>
		{
			float positionY = BottomPositionY - SpaceHeight - 45; // 日付が50pxあるが、実際は45pxなので、45pxで計算する。
			builder.LocalPosition = new VFPosition(-130 + ((float) builder.Width * builder.LocalScale.x / 2), positionY, 0);
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateBodyLabelBuilder(string body)
	{
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.PostBodyLabel;
		builder.Message = new VFMessage(StringUtil.ReplaceUserName(body));
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 20;
		builder.FontColor = Color.black;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Width = 400;
		builder.MaxLine = 100;
		builder.Overflow = UILabel.Overflow.ResizeHeight;
		builder.AddSetting += (GameObject gameObject) =>
		{
			// Adds the scaled body height plus 30. With the icon's 90 and a 40-high body, the
			// total is 160 and y = bottom - 160 + 15 + 20 = bottom - 125.
			BlockBackgroundHeight += ((float) builder.Height * builder.LocalScale.y) + 30;
			float positionY = BottomPositionY - BlockBackgroundHeight + SpaceHeight + ((float) builder.Height * builder.LocalScale.y / 2);
			builder.LocalPosition = new VFPosition(0, positionY, 0);
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateImageThumbnailButtonBuilder(StorySnsPostDto postDto)
	{
        // The AddSetting callback sets this captured value, and the click handler reads it as the
        // zoom's start point, converted by the scroll offset.
        float picturePositionY = 0;
        // The button's IsEnabled reads this. It is false while a click-triggered effect runs, and
        // executedAction sets it back to true.
        bool isEnable = true;
        Action executedAction = () =>
        {
            // Saving the set id keeps later clicks and the background's Execute step from running
            // the effect again. The log reports whether the save can be read back.
            StorySnsPrefs.Save(postDto.EffectSetId);
            isEnable = true;
            if (StorySnsPrefs.IsSaved(postDto.EffectSetId))
            {
                Debug.Log("PostId : " + postDto.PostId + " EffectSetId : " + postDto.EffectSetId + "のイベント実行を保存しました。");
            }
            else
            {
                Debug.Log("SaveEroor");
            }
        }; // 演出実行後、SetIdを保存する
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.PostImageThumbnailButton;
		builder.Texture = postDto.ImageThumbnail;
		builder.AddSetting += (GameObject gameobject) =>
		{
			// Adds the thumbnail height plus SpaceHeight, then centres the picture in that added
			// band.
			BlockBackgroundHeight += builder.Height + SpaceHeight;
			picturePositionY = BottomPositionY - BlockBackgroundHeight + SpaceHeight + builder.Height / 2;
			builder.LocalPosition = new VFPosition(0, picturePositionY, 0);
		};
		builder.OnClick += () =>
		{
			// The zoom opens only when a zoom image with an image is present.
			if (postDto.ZoomImage == null || postDto.ZoomImage.Image == null)
			{
				return;
			}
			postDto.ZoomImage.Title = postDto.Title;
			postDto.ZoomImage.StartPosition = new VFPosition(0, picturePositionY - StorySnsScrollBuildHelper.OffsetY, 0);
			ZoomImageBuildHelper.CreateOnStorySns(postDto.ZoomImage);
            Debug.Log("演出セットID : " + postDto.EffectSetId + " 演出トリガータイプ(TriggerType) : " + postDto.TriggerType + "の投稿です");
            // A click runs the effect only in search mode, for trigger type 1, and only if the set
            // id is not yet saved.
            if (SessionManager.StorySns.IsSearch && !StorySnsPrefs.IsSaved(postDto.EffectSetId) && postDto.TriggerType == 1)
            {
                if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00)
                {
                    StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD00WaitTriggerFeeling);
                }
				isEnable = false;
				SearchEffectBuilder searchEffectBuilder = new SearchEffectBuilder();
				Debug.Log("演出セットID(postDto):" + postDto.EffectSetId + "をセットする");
                searchEffectBuilder.CallerScene = Scene.Name.StorySns;
                searchEffectBuilder.EffectSetId = postDto.EffectSetId;
                searchEffectBuilder.Sqlite = ResourceSqlite.StorySns;
				// When the effect finishes, executedAction saves the id and re-enables the button.
				searchEffectBuilder.Callback += executedAction;
                searchEffectBuilder.Create();
			}
		};
        // During the TD00 tutorial step, the thumbnail of effect set 1 hands its click handler to
        // the tutorial helper, passing the handler's value as it stands here.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00)
        {
            if (postDto.EffectSetId == 1 )
            {
                StorySnsTutorialHelper.SetOnClickAction(StorySnsTutorialHelper.TutorialSns.TD00Arrow2,builder.OnClick);
            }
        }
		builder.IsEnabled += () =>
		{
			return isEnable;
		};
		builder.Disabled = Color.white;
		return builder;
	}

	private IVFGameObjectBuilder CreateCommentLabelBuilder(
		string commentCount,
		string title,
		int? timelineId,
		int postId)
	{
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.PostCommentLabel;
		// Inserts the comment count into the localized comment message.
		builder.Message = new VFMessage(string.Format(Message.StorySnsPostComment.Message, commentCount));
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 16;
		builder.FontColor = StringUtil.HexToColor("#e3007e");
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		builder.AddSetting += (GameObject gameObject) =>
		{
			// The comment link opens a Comment scene for this post, titled with the post title,
			// and only when a timeline id exists.
			if (timelineId.HasValue)
			{
				StorySnsSceneDto sceneDto = new StorySnsSceneDto();
				sceneDto.HeaderTitle = new VFMessage(title);
				sceneDto.Type = StorySnsType.Comment;
				sceneDto.TimelineId = timelineId;
				sceneDto.PostId = postId;
				CreateCommentButtonBuilder(sceneDto, builder.Width).Create(gameObject);
			}
			// Places the label's left edge at -200.
			float positionX = -200 + ((float) builder.Width * builder.LocalScale.x / 2);
			// Starts above the bottom, then subtracts the enlarged block. With a block of 160 and
			// a label 20 high, the block becomes 210 and y = bottom + 15 + 10 - 210 = bottom -
			// 185.
			float positionY = BottomPositionY + SpaceHeight + ((float) builder.Height * builder.LocalScale.y / 2);
			BlockBackgroundHeight += ((float) builder.Height * builder.LocalScale.y) + 30;
			positionY -= BlockBackgroundHeight;
			builder.LocalPosition = new VFPosition(positionX, positionY, 0);
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateCommentButtonBuilder(
		StorySnsSceneDto sceneDto,
		int width)
	{
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.PostCommentButton;
		builder.Width = width;
		builder.Height = 30;
		builder.AddSetting += (GameObject gameObject) =>
		{
			gameObject.GetComponent<BoxCollider>().size = new Vector3(gameObject.GetComponent<BoxCollider>().size.x, gameObject.GetComponent<BoxCollider>().size.y * 2); // 当たり判定を拡大する。
		};
		builder.OnClick = () =>
		{
			StorySnsMoveHelper.ToLink(sceneDto);
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateBlockBackgroundBuilder(StorySnsPostDto postDto)
	{
		// Set in AddSetting and compared each frame with the scroll position while in Standby.
		float executeDistance = 0;
		float waitTime = 0f;
		// ストーリSNs演出実状況
		Status status = Status.Standby;
		// ストーリーSNS演出動作切り替わり条件
		Func<bool> isMaskDestroy = () =>
		{
			return status != Status.Wait;
		};
		// マスクをクリックされると演出実状況をStatus.Executeにする
		Action clickMaskAction = () =>
		{
			status = Status.Execute;
		};

		// A post seen outside search, or without an effect set, skips the scroll-stop sequence.
		if (!SessionManager.StorySns.IsSearch || postDto.EffectSetId == 0)
		{
			// Disable never leaves its state, so this post never stops scrolling.
			status = Status.Disable;
		}

		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.PostBackground;
		builder.Sprite = StorySnsAtlas.PostBackground;
		builder.AddSetting += (GameObject gameObject) =>
		{
			UISprite uiSprite = gameObject.GetComponent<UISprite>();
			uiSprite.type = UIBasicSprite.Type.Sliced;
			// Sliced sprite, 440 wide, stretched to the accumulated height. The collider gets the
			// same size.
			uiSprite.SetDimensions(440, (int) BlockBackgroundHeight);
			gameObject.GetComponent<BoxCollider>().size = new Vector3(440, BlockBackgroundHeight);
			float positionY = BottomPositionY - BlockBackgroundHeight / 2;
			builder.LocalPosition = new VFPosition(0, positionY, 0);
			// Moves the shared bottom below this block plus a gap, ready for the next post.
			_BottomPositionY -= BlockBackgroundHeight + SpaceHeight;
			// Derived from the block's centre relative to half the screen height, plus half the
			// block height.
			executeDistance = 96 - (positionY + ScreenUtil.DisplayHeight / 2) + BlockBackgroundHeight / 2;
		};
		builder.Update += () =>
		{
			switch (status)
			{
				case Status.Disable:
					break;
				case Status.Standby:
					// Once the scroll position plus 4 reaches the threshold, scrolling stops and
					// the mask appears.
					if (StorySnsScrollBuildHelper.PositionY - -4f >= executeDistance)
					{
						StorySnsScrollBuildHelper.Stop();
						status = Status.Wait;
						CreateMaskPanelBuilder(isMaskDestroy, clickMaskAction).Create();
					}
					break;
				case Status.Wait:
					// Counts frame time until WaitTime passes; a click on the mask skips to
					// Execute sooner.
					if (waitTime < WaitTime)
					{
						waitTime += Time.deltaTime;
					}
					else
					{
						status = Status.Execute;
					}
					break;
				case Status.Execute:
					// With the effect already saved, this post only restarts scrolling.
					if (!SessionManager.StorySns.IsSearch ||
						StorySnsPrefs.IsSaved(postDto.EffectSetId))
					{
						// Already-run posts end here and scrolling resumes (posts outside search start disabled).
						status = Status.Disable;
						StorySnsScrollBuildHelper.Start();
						return;
					}
					// Trigger type 0 runs the effect here. Its callback saves the id and restarts
					// scrolling, and the status moves to Disable at once so it runs only once.
					if (postDto.EffectSetId != 0 && postDto.TriggerType == 0)
					{
						Debug.Log("演出トリガータイプ(TriggerType):" + postDto.TriggerType);
						SearchEffectBuilder searchEffectBuilder = new SearchEffectBuilder();
						searchEffectBuilder.EffectSetId = postDto.EffectSetId;
						searchEffectBuilder.Sqlite = ResourceSqlite.StorySns;
						searchEffectBuilder.Callback += () =>
						{
							StorySnsPrefs.Save(postDto.EffectSetId);
							Debug.Log("PostId : " + postDto.PostId + " EffectSetId : " + postDto.EffectSetId + "のイベント実行を保存しました。");
							StorySnsScrollBuildHelper.Start();
						};
						Debug.Log("演出セットID" + searchEffectBuilder.EffectSetId + "をセットする");
						searchEffectBuilder.Create();
						status = Status.Disable;
					}
					break;
			}
		};
		return builder;
	}

	/// <summary>
	/// The panel's IsDestroy gets isDestroy, which here returns true once the status leaves Wait.
	/// </summary>
	private IVFPanelBuilder CreateMaskPanelBuilder(
		Func<bool> isDestroy,
		Action onClick)
	{
		VFPanelBuilder builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.PopupMask;
		builder.IsDestroy += isDestroy;
		builder.Children.Add(CreateMaskButtonBuilder(onClick));
		return builder;
	}

	private IVFGameObjectBuilder CreateMaskButtonBuilder(Action onClick)
	{
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.PostMaskButton;
		builder.LocalPosition = new VFPosition(0, 0, 0);
		// Covers the whole display, so any tap lands on the mask and calls onClick.
		builder.Height = (int) ScreenUtil.DisplayHeight;
		builder.Width = (int) ScreenUtil.DisplayWidth;
		builder.OnClick += onClick;
		return builder;
	}
}

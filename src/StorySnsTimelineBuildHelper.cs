/*
 * Builds the widget builders for the top block of a timeline page: a profile thumbnail, a bold
 * name, optional location and birthday lines, profile and friend link icon buttons, and two
 * full-width sliced backgrounds. Most positions are fixed. Label positions are computed inside
 * AddSetting callbacks because they depend on the resized label's width and height. Each icon
 * button opens a new scene through StorySnsMoveHelper.ToLink, using the timeline id captured when
 * its builder was made.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StorySnsTimelineBuildHelper
{
	/// <summary>
	/// Each builder passes one of these members to NameAndDepth, so reordering them changes the
	/// values it receives.
	/// </summary>
	private enum Depth
	{
		TimelineBackground,
		TimelineProfile,
		TimelineProfileThumbnail,
		TimelineProfileLinkIconButton,
		TimelineFriendLinkIconButton,
		TimelineNameLabel,
		TimelineLocationLabel,
		TimelineBirthdayLabel,
		TimelineProfileLinkLabel,
		TimelineFriendLinkLabel,
	}
	
	private const float SpaceHeight = 10f;

	/// <summary>
	/// Reads CurrentSceneDto, which must be set before this is used. A friend wall that is not the
	/// base page sits 298 lower: with a header bottom of 400 this returns 102.
	/// </summary>
	public static float BottomPositionY {
		get {
			if (!SessionManager.StorySns.CurrentSceneDto.BaseFlag && SessionManager.StorySns.CurrentSceneDto.Type == StorySnsType.FriendWall) {
				return StorySnsHeaderBuildHelper.BottomPositionY - 298f;
			}
			return StorySnsHeaderBuildHelper.BottomPositionY;
		}
	}

	private const float BlockBackgroundHeight = 230f;
	private const float NameFontSize = 24f;

	public static IList<IVFGameObjectBuilder> CreateBuilderList (StorySnsTimelineDto dto)
	{
		var builderList = new List<IVFGameObjectBuilder>();
		// プロフィール
		builderList.Add(CreateProfileThumbnailBuilder(dto.Profile));
		builderList.Add(CreateNameLabelBuilder(dto.Name));
		// Location and birthday lines are left out when null or empty, and neither line's y
		// depends on the other.
		if (!string.IsNullOrEmpty(dto.Location)) {
			builderList.Add(CreateLocationLabelBuilder(dto.Location));
		}
		if (!string.IsNullOrEmpty(dto.Birthday)) {
			builderList.Add(CreateBirthdayLabelBuilder(dto.Birthday));
		}
		builderList.Add (CreateProfileLinkIconButtonBuilder (dto.ProfileLinkIcon, dto.Name, dto.TimelineId));
		builderList.Add (CreateFriendLinkIconButtonBuilder (dto.FriendLinkIcon, dto.TimelineId));
		// ブロックの背景
		builderList.Add(CreateBlockBackgroundBuilder());
		builderList.Add(CreateButtonBlockBackgroundBuilder());
		return builderList;
	}

	private static IVFGameObjectBuilder CreateProfileThumbnailBuilder(IVFTexture thumbnail)
	{
		var builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = Depth.TimelineProfileThumbnail;
		builder.Texture = thumbnail;
		// The position is applied in the setting callback; (-149, 229) puts the thumbnail on the
		// left, inside the 160-high background centred at y 234.
		builder.AddSetting += (gameObject) => {
			builder.LocalPosition = new VFPosition(-149f, 229f, 0f);
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateNameLabelBuilder(string name)
	{
		var builder = new VFLabelBuilder(null);
		builder.NameAndDepth = Depth.TimelineNameLabel;
		builder.Message = new VFMessage(StringUtil.AddBoldTags(StringUtil.ReplaceUserName(name)));
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 24;
		builder.Style = FontStyle.Normal;
		builder.FontColor = StringUtil.HexToColor("#126c87");
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		builder.AddSetting += (gameObject) => {
			// Adds half the scaled width so the text's left end stays near x = -55 for any length;
			// a 100-wide label at scale 1 is placed at x = -5.
			builder.LocalPosition = new VFPosition(-55f + builder.Width * builder.LocalScale.x / 2f, 234f, 0f);
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateLocationLabelBuilder(string location)
	{
		var builder = new VFLabelBuilder(null);
		builder.NameAndDepth = Depth.TimelineLocationLabel;
		builder.Message = new VFMessage(location);
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 18;
		builder.FontColor = Color.gray;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		builder.AddSetting += (gameObject) => {
			// Measured from the header's bottom rather than from this class's BottomPositionY;
			// with a header bottom of 400 and a 20-high label at scale 1, y = 400 - 48 - 20 - 20 =
			// 312.
			var y = StorySnsHeaderBuildHelper.BottomPositionY - 48f - 20f - (builder.Height * builder.LocalScale.y);
			builder.LocalPosition = new VFPosition(-45f + builder.Width * builder.LocalScale.x / 2f, y, 0f);
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateBirthdayLabelBuilder(string birthday)
	{
		var builder = new VFLabelBuilder(null);
		builder.NameAndDepth = Depth.TimelineBirthdayLabel;
		builder.Message = new VFMessage(birthday);
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 18;
		builder.FontColor = Color.gray;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		builder.AddSetting += (gameObject) => {
			// Drops a full extra label height plus 10 below the location line: with the same 400
			// and 20-high label, y = 400 - 48 - 30 - 40 = 282, thirty below the location's 312.
			var y = StorySnsHeaderBuildHelper.BottomPositionY - 48f - 30f - (builder.Height * builder.LocalScale.y) * 2f;
			builder.LocalPosition = new VFPosition(-45f + builder.Width * builder.LocalScale.x / 2f, y, 0f);
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateProfileLinkIconButtonBuilder (IVFSprite icon, string name, int? timelineId) {
		var builder = new VFButtonBuilder(null);
		builder.NameAndDepth = Depth.TimelineProfileLinkIconButton;
		builder.Sprite = icon;
		builder.AddSetting += (gameObject) => {
			var button = gameObject.GetComponent<UIButton>();
			button.hover = Color.gray;
			button.pressed = Color.gray;
			// Sits left of centre at y 76, the same y as the button background block.
			var x = (float)-100;
			var y = (float)76;
			builder.LocalPosition = new VFPosition(x, y, 0f);
		};
		builder.OnClick += () => {
			// A null timeline id makes the click do nothing; otherwise it opens a Profile scene
			// titled with the name exactly as passed in.
			if (timelineId != null) {
				var dto = new StorySnsSceneDto();
				dto.HeaderTitle = new VFMessage(name);
				dto.Type = StorySnsType.Profile;
				dto.TimelineId = timelineId;
				StorySnsMoveHelper.ToLink(dto);
			}
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateFriendLinkIconButtonBuilder (IVFSprite icon, int? timelineId) {
		var builder = new VFButtonBuilder(null);
		builder.NameAndDepth = Depth.TimelineFriendLinkIconButton;
		builder.Sprite = icon;
		builder.AddSetting += (gameObject) => {
			var button = gameObject.GetComponent<UIButton>();
			button.hover = Color.gray;
			button.pressed = Color.gray;
			var x = (float)90;
			var y = (float)76;
			builder.LocalPosition = new VFPosition(x, y, 0f);
		};
		builder.LocalPosition = new VFPosition(-155f + ScreenUtil.DisplayWidth / 2f, SpaceHeight, 0f);
		builder.OnClick += () => {
			// Same null rule as the profile button; a set id opens a TimelineLink scene under the
			// friend header.
			if (timelineId != null) {
				var dto = new StorySnsSceneDto();
				dto.HeaderTitle = Message.StorySnsFriend;
				dto.Type = StorySnsType.TimelineLink;
				dto.TimelineId = timelineId;
				StorySnsMoveHelper.ToLink(dto);
			}
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateProfileLinkLabelBuilder()
	{
		var builder = new VFLabelBuilder(null);
		builder.NameAndDepth = Depth.TimelineProfileLinkLabel;
		// Placed at construction and again in the setting callback, mirroring the friend label:
		// with a display width of 640 the x is -165, and the callback moves y to the header bottom
		// minus 310.
		builder.LocalPosition = new VFPosition(155f - ScreenUtil.DisplayWidth / 2f, -60f, 0f);
		builder.Message = Message.StorySnsWallProfile;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 18;
		builder.FontColor = Color.gray;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		builder.AddSetting += (gameObject) => {
			var x = 155f - ScreenUtil.DisplayWidth / 2f;
			var y = StorySnsHeaderBuildHelper.BottomPositionY - 50f - 260f;
			builder.LocalPosition = new VFPosition (x, y, 0f);
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateFriendLinkLabelBuilder()
	{
		var builder = new VFLabelBuilder(null);
		builder.NameAndDepth = Depth.TimelineFriendLinkLabel;
		// Mirror of the profile label: a display width of 640 gives x = 165.
		builder.LocalPosition = new VFPosition(-155f + ScreenUtil.DisplayWidth / 2f, -60f, 0f);
		builder.Message = Message.StorySnsFriend;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 18;
		builder.FontColor = Color.gray;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		builder.AddSetting += (gameObject) => {
			var x = -155f + ScreenUtil.DisplayWidth / 2f;
			var y = StorySnsHeaderBuildHelper.BottomPositionY - 50f - 260f;
			builder.LocalPosition = new VFPosition (x, y, 0f);
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateBlockBackgroundBuilder()
	{
		var builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = Depth.TimelineBackground;
		builder.LocalPosition = new VFPosition(0f, 234f, 0f);
		builder.Sprite = StorySnsAtlas.WallBackground;
		// Sliced, so the sprite stretches to the display width and a height of 160 without
		// distorting its borders.
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.Width = (int)ScreenUtil.DisplayWidth;
		builder.Height = 160;
		return builder;
	}

	private static IVFGameObjectBuilder CreateButtonBlockBackgroundBuilder()
	{
		var builder = new VFGameObjectBuilder(null);
		// Shares the background depth member with the block above. It is centred on y 76, the same
		// y as both icon buttons, with a height of 129.
		builder.NameAndDepth = Depth.TimelineBackground;
		builder.LocalPosition = new VFPosition(0f, 76f, 0f);
		builder.Sprite = StorySnsAtlas.WallButtonBackGround;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.Width = (int)ScreenUtil.DisplayWidth;
		builder.Height = 129;
		return builder;
	}
}

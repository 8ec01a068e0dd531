/*
 * Builds one row per friend-list entry: an icon, a name, an optional mutual-friend count and a
 * full-width background button that opens that entry's timeline. Rows stack downward through the
 * static _BottomPositionY. Each background's setting callback places itself and then lowers the
 * offset by 77, so a row's icon, name and count must be positioned before their own background's
 * callback runs. Reset must be called before a new list is laid out, or the rows continue below
 * the last build.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class StorySnsTimelineLinkBuildHelper
{
	private enum Depth
	{
		FriendBackground,
		FriendIcon,
		FriendNameButton,
		FriendNameLabel,
		FriendMutualCountLabel,
	}

	private const float SpaceHeight = 0f;
	private static float BlockBackgroundHeight = 77f;
	private static float _BottomPositionY = 0;

	public static float BottomPositionY {
		get {
			// With a header bottom of 400, the first row uses 400, the second 323 and the third
			// 246.
			return StorySnsHeaderBuildHelper.BottomPositionY + _BottomPositionY;
		}
	}

	public IList<IVFGameObjectBuilder> CreateBuilderList(IList<StorySnsTimelineLinkDto> dtoList)
	{
		var builderList = new List<IVFGameObjectBuilder>();
		foreach (var dto in dtoList) {
			builderList.Add(CreateIconBuilder(dto.Icon));
			builderList.Add(CreateNameLabelBuilder(dto.Name));
			// Zero or negative counts add no label, so that row has three builders instead of
			// four.
			if (dto.MutualFriendCount > 0) builderList.Add(CreateMutualFriendCountLabelBuilder(dto.MutualFriendCount.ToString()));
			builderList.Add(CreateBlockBackgroundBuilder(dto.TimelineId));
		}
		return builderList;
	}

	public static void Reset()
	{
		_BottomPositionY = 0f;
	}

	private IVFGameObjectBuilder CreateIconBuilder(IVFTexture icon)
	{
		var builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = Depth.FriendIcon;
		builder.Texture = icon;
		builder.Height = 75;
		builder.Width = 75;
		builder.AddSetting += (gameObject) => {
			// Centres the 75-square icon in the 77-high row: at a row top of 400, y = 361.5.
			var y = BottomPositionY - (BlockBackgroundHeight / 2);
			builder.LocalPosition = new VFPosition(-199f, y, 0f);
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateNameLabelBuilder(string name)
	{
		var builder = new VFLabelBuilder(null);
		builder.NameAndDepth = Depth.FriendNameLabel;
		builder.Message = new VFMessage(StringUtil.ReplaceUserName(name));
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 18;
		builder.FontColor = Color.black;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		builder.AddSetting += (gameObject) => {
			var y = BottomPositionY - builder.FontSize;
			// Half the scaled width keeps the text's left end near x = -147.
			builder.LocalPosition = new VFPosition(-147 + builder.Width * builder.LocalScale.x / 2, y, 0);
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateNameButtonBuilder(StorySnsSceneDto dto, int width)
	{
		var builder = new VFButtonBuilder(null);
		builder.NameAndDepth = Depth.FriendNameButton;
		builder.Width = width;
		builder.Height = 30;
		// Sends the given dto as is; this builder sets no position.
		builder.OnClick += () => {
			StorySnsMoveHelper.ToLink(dto);
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateMutualFriendCountLabelBuilder(string count)
	{
		var builder = new VFLabelBuilder(null);
		builder.NameAndDepth = Depth.FriendMutualCountLabel;
		// The count string fills the placeholder in the StorySnsFriendCount message.
		builder.Message = new VFMessage(string.Format(Message.StorySnsFriendCount.Message, count));
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 16;
		builder.FontColor = Color.gray;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		builder.AddSetting += (gameObject) => {
			var y = BottomPositionY - 45f;
			builder.LocalPosition = new VFPosition(-147 + builder.Width * builder.LocalScale.x / 2, y, 0);
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateBlockBackgroundBuilder(int? timelineId)
	{
		var builder = new VFButtonBuilder(null);
		builder.NameAndDepth = Depth.FriendBackground;
		builder.Sprite = StorySnsAtlas.FrinendListBase;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.Width = (int)ScreenUtil.DisplayWidth;
		builder.Height = 77;
		// Created up front and captured by both callbacks, so a click sends whatever the setting
		// callback filled in; with a null timeline id it is sent unfilled.
		var dto = new StorySnsSceneDto();
		builder.AddSetting += (gameObject) => {
			var y = BottomPositionY - (BlockBackgroundHeight / 2);
			builder.LocalPosition = new VFPosition(0f, y, 0f);
			// Runs after this row's y is taken, so the next background lands 77 lower.
			_BottomPositionY -= BlockBackgroundHeight;
			if (timelineId != null)
			{
				dto.HeaderTitle = Message.StorySnsHeaderTimeline;
				dto.Type = StorySnsType.Timeline;
				dto.TimelineId = timelineId;
			}
		};
		builder.OnClick += () => {
			StorySnsMoveHelper.ToLink(dto);
		};
		return builder;
	}
}

/*
 * Create stacks one button row per message, going down from position, and a click on a row calls
 * callback with that row's index. The container also calls callback(0) through AddSetting, which
 * makes the first row the starting choice, and this call is made even when there are no messages.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// ショップのドラム選択。文言を1行ずつ並べ、タップした行の番号を callback に返す。
/// 最初は先頭の行が選ばれている。
/// </summary>
public static class ShopDrumScrollBuildHelper
{
	private const float RowHeight = 50f;

	public static IVFGameObjectBuilder Create(IList<IVFMessage> messages, VFPosition position, Action<int> callback)
	{
		var builder = new VFGameObjectBuilder();
		builder.Name = "DrumScroll";
		builder.LocalPosition = position;
		for (int i = 0; i < messages.Count; i++)
		{
			builder.Children.Add(CreateRowBuilder(messages[i], i, callback));
		}
		builder.AddSetting += gameObject => callback(0);
		return builder;
	}

	private static IVFGameObjectBuilder CreateRowBuilder(IVFMessage message, int index, Action<int> callback)
	{
		var row = new VFButtonBuilder();
		row.Name = "DrumRow" + index;
		// The row sits at depth 0, so its label at depth 1 draws on top.
		row.Depth = 0;
		row.Sprite = DrumScrollAtlas.Base;
		row.SpriteType = UIBasicSprite.Type.Sliced;
		row.Width = 400;
		row.Height = (int)RowHeight;
		// Rows go downwards from the container's origin: row 3 sits at y = -150.
		row.LocalPosition = new VFPosition(0f, -RowHeight * index, 0f);
		row.SE = ResourceSE.SE_01;
		// index is a parameter of this method, so each row's lambda keeps its own value.
		row.OnClick += () => callback(index);
		row.Children.Add(new VFLabelBuilder
		{
			Name = "DrumRowLabel",
			Depth = 1,
			Message = message,
			Font = ResourceFont.MainFont,
			FontSize = 20,
			FontColor = Color.black,
			Width = 380,
			Height = (int)RowHeight,
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 1,
			Overflow = UILabel.Overflow.ShrinkContent,
		});
		return row;
	}
}

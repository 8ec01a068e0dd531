/*
 * Builds a one-line notice bar, 23 units high and screen-wide, whose stacked labels all move up
 * one bar height at a time. The scroll view's Update counts seconds in the static Timer; after 5
 * it sets the static Status to Anime and starts a 23-unit countdown, during which every label's
 * Update raises its y by ScrollSpeed, and the countdown then returns Status to Idle. Because Timer
 * and Status are static, every bar built here shares them.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class MyPageNoticeBarHelper
{
	private enum AnimeStatus
	{
		Idle,
		AnimeStart,
		Anime
	}

	private const float WaitTime = 5f;

	private const int NoticeBarHeight = 23;

	private static float Timer;

	private static float ScrollSpeed = 0.5f;

	/// <summary>
	/// Read by every label's Update; Create does not reset it, so a new bar starts with whatever
	/// value the last bar left.
	/// </summary>
	private static MyPageNoticeBarHelper.AnimeStatus Status;

	public static IVFGameObjectBuilder Create(MyPageDto myPageDto)
	{
		// Restarts the 5-second wait for each new bar.
		MyPageNoticeBarHelper.Timer = 0f;
		return new VFGameObjectBuilder
		{
			Name = "NoticeBar",
			LocalPosition = new VFPosition(0f, 0f, 0f),
			Children = 
			{
				MyPageNoticeBarHelper.CreateNoticeBarBuilder(myPageDto)
			}
		};
	}

	private static IVFGameObjectBuilder CreateNoticeBarBuilder(MyPageDto myPageDto)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = MyPageScene.ForegroundDepth.NoticeBackground;
		vFGameObjectBuilder.Sprite = MyPageAtlas.NoticeBar;
		vFGameObjectBuilder.SpriteType = UIBasicSprite.Type.Sliced;
		vFGameObjectBuilder.Width = (int)ScreenUtil.DisplayWidth;
		vFGameObjectBuilder.Height = 23;
		vFGameObjectBuilder.LocalPosition = new VFPosition(0f, 344f, 0f);
		vFGameObjectBuilder.Children.Add(MyPageNoticeBarHelper.CreateNoticeBarLabels(myPageDto));
		return vFGameObjectBuilder;
	}

	private static IVFPanelBuilder CreateNoticeBarLabels(MyPageDto myPageDto)
	{
		VFScrollViewBuilder vFScrollViewBuilder = new VFScrollViewBuilder();
		vFScrollViewBuilder.NameAndDepth = PanelDepth.NoticeBar;
		vFScrollViewBuilder.Height = 23;
		vFScrollViewBuilder.Width = (int)ScreenUtil.DisplayWidth;
		vFScrollViewBuilder.LocalPosition = new VFPosition(0f, 0f, 0f);
		int count = myPageDto.NoticeBarDtoList.Count;
		for (int i = 0; i < count; i++)
		{
			vFScrollViewBuilder.Children.Add(MyPageNoticeBarHelper.CreateEachLabel(i, myPageDto));
		}
		// Units left in the current step: 23 / 0.5 = 46 updates of ScrollSpeed before Status drops
		// back to Idle, so each step moves the labels about one bar height.
		float scrollCount = 0f;
		vFScrollViewBuilder.Update += delegate
		{
			MyPageNoticeBarHelper.Timer += Time.deltaTime;
			if (MyPageNoticeBarHelper.Timer > 5f)
			{
				MyPageNoticeBarHelper.Timer = 0f;
				scrollCount = 23f;
				MyPageNoticeBarHelper.Status = MyPageNoticeBarHelper.AnimeStatus.Anime;
			}
			else if (MyPageNoticeBarHelper.Status == MyPageNoticeBarHelper.AnimeStatus.Anime)
			{
				scrollCount -= MyPageNoticeBarHelper.ScrollSpeed;
				if (scrollCount <= 0f)
				{
					MyPageNoticeBarHelper.Status = MyPageNoticeBarHelper.AnimeStatus.Idle;
				}
			}
		};
		return vFScrollViewBuilder;
	}

	private static IVFGameObjectBuilder CreateEachLabel(int index, MyPageDto myPageDto)
	{
		MyPageNoticeBarDto dto = myPageDto.NoticeBarDtoList[index];
		VFLabelBuilder vFLabelBuilder = new VFLabelBuilder();
		vFLabelBuilder.NameAndDepth = MyPageScene.ForegroundDepth.NoticeLabel;
		vFLabelBuilder.Name = MyPageScene.ForegroundDepth.NoticeLabel.ToString() + index.ToString();
		vFLabelBuilder.Height = 23;
		vFLabelBuilder.Width = (int)ScreenUtil.DisplayWidth;
		float x = ScreenUtil.DisplayLeft;
		// Stacks labels downward: index 0 at y 0, index 2 at -46.
		float num = 0f + -23f * (float)index;
		vFLabelBuilder.LocalPosition = new VFPosition(x, num, 0f);
		vFLabelBuilder.Message = new VFMessage(dto.NoticeBarLabel);
		vFLabelBuilder.Font = ResourceFont.MainFont;
		vFLabelBuilder.FontSize = 15;
		vFLabelBuilder.FontColor = Color.white;
		vFLabelBuilder.MaxLine = 1;
		vFLabelBuilder.Overflow = UILabel.Overflow.ResizeFreely;
		// The left pivot anchors the text start at DisplayLeft; the built Transform is also handed
		// back to the label's DTO.
		vFLabelBuilder.AddSetting += delegate(GameObject gameObject)
		{
			UILabel component = gameObject.GetComponent<UILabel>();
			component.pivot = UIWidget.Pivot.Left;
			dto.NoticeTransform = gameObject.transform;
		};
		float y = num;
		vFLabelBuilder.Update += delegate
		{
			if (MyPageNoticeBarHelper.Status == MyPageNoticeBarHelper.AnimeStatus.Anime)
			{
				y += MyPageNoticeBarHelper.ScrollSpeed;
				// A label one full bar above the top wraps to the bottom slot: with 3 labels at 0,
				// -23 and -46, one step takes the first to 23, which jumps to -46.
				if (y >= 23f)
				{
					y = -23f * (float)(myPageDto.NoticeBarDtoList.Count - 1);
				}
			}
		};
		// The label is placed at the captured y, so the Update above is what moves it.
		vFLabelBuilder.UpdatePosition += () => new VFPosition(x, y, 0f);
		return vFLabelBuilder;
	}
}

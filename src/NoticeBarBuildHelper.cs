/*
 * Builds a one-line notice bar whose labels, one per notice, are stacked vertically and scrolled
 * upward by one bar height every five seconds. The scroll view's Update advances a shared timer
 * and sets the static Status to Anime. While that status holds, each label's own Update moves its
 * Y by ScrollSpeed and wraps it to the bottom of the stack once it passes the top. Timer and
 * Status are static, so every label built by this class reads the same state.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class NoticeBarBuildHelper
{
    enum AnimeStatus
    {
        Idle,
        AnimeStart,
        Anime
    }
    
    const float WaitTime = 5f;
    const int NoticeBarHeight = 23;
    static float Timer;
    static AnimeStatus Status;
    static float ScrollSpeed = 0.5f;

    public static IVFGameObjectBuilder Create(System.Collections.Generic.IList<MyPageNoticeBarDto> noticeList)
    {
        // Resetting Timer makes a freshly built bar wait the full WaitTime before its first
        // scroll; Status is left as it was.
        Timer = 0;
        
        var builder = new VFGameObjectBuilder();
        builder.Name = "NoticeBar";
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        builder.Children.Add(CreateNoticeBarBuilder(noticeList));
		return builder;
	}
    
    static IVFGameObjectBuilder CreateNoticeBarBuilder(System.Collections.Generic.IList<MyPageNoticeBarDto> noticeList)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = MyPageScene.ForegroundDepth.NoticeBackground;
        builder.Sprite = MyPageAtlas.NoticeBar;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Height = NoticeBarHeight;
        builder.LocalPosition = new VFPosition(0f, 344f, 0f);
        builder.Children.Add(CreateNoticeBarLabels(noticeList));
        return builder;
    }

    static IVFPanelBuilder CreateNoticeBarLabels(System.Collections.Generic.IList<MyPageNoticeBarDto> noticeList)
    {
        var builder = new VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.NoticeBar;
        builder.Height = NoticeBarHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);

        for (int index = 0; index < noticeList.Count; index++)
        {
            builder.Children.Add(CreateEachLabel(index, noticeList));
        }

        float scrollCount = 0f;
        // Timer grows with deltaTime, but scrolling advances a fixed ScrollSpeed per frame:
        // scrollCount starts at 23 and drops 0.5 per frame, so a scroll lasts 46 frames and moves
        // each label exactly one bar height.
        builder.Update += () =>
        {
            Timer += Time.deltaTime;
            if (Timer > WaitTime)
            {
                Timer = 0;
                scrollCount = NoticeBarHeight;
                Status = AnimeStatus.Anime;
                // Returning here skips the decrement on the frame the scroll starts.
                return;
            }
            
            if (Status == AnimeStatus.Anime)
            {
                scrollCount -= ScrollSpeed;
                
                if (scrollCount <= 0)
                {
                    Status = AnimeStatus.Idle;
                }
            }
        };
        
        return builder;
    }

    static IVFGameObjectBuilder CreateEachLabel(int index, System.Collections.Generic.IList<MyPageNoticeBarDto> noticeList)
    {
        var properties = noticeList[index];

        var builder = new VFLabelBuilder();
        builder.NameAndDepth = MyPageScene.ForegroundDepth.NoticeLabel;
        builder.Name = MyPageScene.ForegroundDepth.NoticeLabel + index.ToString();
        builder.Height = NoticeBarHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        var positionX = ScreenUtil.DisplayLeft;
        // Notice 0 starts at Y 0 and each later one 23 lower, so only the first lies inside the
        // 23-high bar.
        var positionY = 0f + -NoticeBarHeight * index;
        builder.LocalPosition = new VFPosition(positionX, positionY, 0f);
        builder.Message = new VFMessage(properties.NoticeBarLabel);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 15;
        builder.FontColor = Color.white;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += gameObject => 
        {
            var label = gameObject.GetComponent<UILabel>();
            label.pivot = UIWidget.Pivot.Left;
            // Stores the created transform on the notice's DTO for use outside this builder.
            properties.NoticeTransform = gameObject.transform;
         };
        builder.Update += () =>
        {
            if (Status == AnimeStatus.Anime)
            {
                positionY += ScrollSpeed;
                // With 3 notices at 0, -23 and -46, one scroll gives 23, 0 and -23; the label that
                // reached 23 jumps to -46, the bottom of the stack.
                if (positionY >= NoticeBarHeight)
                {
                    positionY = -NoticeBarHeight * (noticeList.Count - 1);
                }
            }
        };
        // The position comes from the captured positionY, which the Update above changes.
        builder.UpdatePosition += () => { return new VFPosition(positionX, positionY, 0f); };
        return builder;
    }
}

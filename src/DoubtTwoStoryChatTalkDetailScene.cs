/*
 * Shows one chat conversation as a scroll view: read posts are stacked from a marker post, and
 * unread posts are revealed one at a time. DaoCallback splits the DAO result into ReadPostList and
 * UnreadPostList. The scroll view's creation callback fills the view with read posts. Four
 * per-frame Update delegates keep loading history, animate the scroll toward each new BottomPost,
 * and hand the next unread post to a coroutine. TopPost, BottomPost and CreateWaitingPost are the
 * shared state these steps read and move. In search mode, player lines are typed into the footer
 * and posted on submit, and a completion animation follows the last unread post.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.DebugWindow;

public class DoubtTwoStoryChatTalkDetailScene : AbstractVFScene
{
    /// <summary>
    /// The unread post currently being revealed; while it is non-null the unread-post Update
    /// returns early, so unread posts appear one at a time. It is cleared by CreatePost, by an
    /// effect-only post's effect callback, or by the zoom callback of another speaker's photo that
    /// carries an effect.
    /// </summary>
    private DoubtTwoStoryChatPostDto CreateWaitingPost = null;
    /// <summary>
    /// Marker for the newest placed post; InitPost starts it and TopPost as separate zero-height
    /// posts at the same position, unread posts are placed from BottomPost and history from
    /// TopPost.
    /// </summary>
    private DoubtTwoStoryChatPostDto BottomPost = null;
    private DoubtTwoStoryChatPostDto TopPost = null;
    /// <summary>
    /// Filled by DaoCallback; CreateScrollViewBuilder reverses it so index 0 is the last post the
    /// DAO returned, and each placement removes index 0.
    /// </summary>
    private List<DoubtTwoStoryChatPostDto> ReadPostList = new List<DoubtTwoStoryChatPostDto>();
    private List<DoubtTwoStoryChatPostDto> UnreadPostList = new List<DoubtTwoStoryChatPostDto>();
    /// <summary>
    /// Read marks of the player's posts whose ReadTime is -1, held until CreateReadMarks draws and
    /// clears them.
    /// </summary>
    private List<DoubtTwoStoryChatReadMarkDto> ReadMarkList = new List<DoubtTwoStoryChatReadMarkDto>();
    /// <summary>
    /// Becomes true when the typed player line finishes and false when submit is pressed; it
    /// enables the submit button, and clearing it lets the typed label destroy itself.
    /// </summary>
    private bool IsSubmittable = false;
    private GameObject ScrollView = null;
    /// <summary>
    /// Set only by the completion flow, so Destroy leaves the talk list in the session for the
    /// scene opened next.
    /// </summary>
    private bool IsKeepTalkList = false;
    /// <summary>
    /// Set by HideInputForm, which the photo builders' load callback starts, and cleared by the
    /// zoom callback; while true the typed text, text area and submit button are hidden.
    /// </summary>
    private bool IsHideInputForm = false;
    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM02; }
    }
    /// <summary>
    /// Space left between header and footer. Example: display height 1136, header 100 + 53 = 153,
    /// search footer 90 gives 1136 - 243 = 893.
    /// </summary>
    private int ScrollViewHeight
    {
        get
        {
            return (int) (ScreenUtil.DisplayHeight - (FooterHeight + HeaderHeight));
        }
    }
    private bool IsSearch
    {
        get { return SessionManager.DoubtTwoStoryChatTalk.IsSearch; }
    }
    /// <summary>
    /// Search mode uses a fixed 90 for its own input footer; otherwise the common footer plus the
    /// close panel added in PanelList.
    /// </summary>
    private int FooterHeight
    {
        get
        {
            if (IsSearch)
            {
                return 90;
            }
            else
            {
                return (int) (ScreenUtil.FooterHeight + DoubtTwoStoryChatCloseBuildHelper.Height);
            }
        }
    }
    private int HeaderHeight
    {
        get
        {
            return (int) (ScreenUtil.HeaderHeight + 53);
        }
    }
    protected override IVFDao Dao
    {
        // A new DAO is built on each read, for the talk id held in the session, and its result is
        // delivered to DaoCallback.
        get { return new DoubtTwoStoryChatTalkDetailDao(ResourceSqlite.GroupStoryChat, DaoCallback, SessionManager.DoubtTwoStoryChatPost.Talk.TalkId); }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            IList<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>
            {
                HeaderBuildHelper.CreateStoryHeaderPanel(),
            };
            if (!IsSearch)
            {
                panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.AllButtonsDisableState));
            }
            panelList.Add(CreateBgPanelBuilder());
            if (IsSearch)
            {
                panelList.Add(CreateFooterPanelBuilder());
            }
            else
            {
                panelList.Add(DoubtTwoStoryChatCloseBuildHelper.CreatePanelBuilder());
            }
            panelList.Add(CreateScrollViewBuilder());
            var unreadNumber = SessionManager.DoubtTwoStoryChatTalk.UnreadNumber;
            IList<IVFGameObjectBuilder> middleChildren = new List<IVFGameObjectBuilder>();
            // The back button and unread count reflect UnreadPostList when the panel list is read:
            // the back button is offered only when no unread posts remain, and the count only when
            // it is positive.
            if (UnreadPostList.Count <= 0)
            {
                middleChildren.Add(CreateBackButtonBuilder());
                if (unreadNumber > 0)
                {
                    middleChildren.Add(CreateUnreadNumberBuilder(unreadNumber));
                }
            }
            panelList.Add(StoryChatHeaderBuildHelper.CreateHeaderPanel(new VFMessage(SessionManager.DoubtTwoStoryChatPost.Talk.FriendName), middleChildren));
            
            return panelList;
        }
    }

    /// <summary>
    /// Clears the session's current talk; the talk list is cleared too unless the completion flow
    /// set IsKeepTalkList before moving scenes.
    /// </summary>
    public override void Destroy()
    {
        SessionManager.DoubtTwoStoryChatPost.Talk = null;
        if (!IsKeepTalkList)
        {
            SessionManager.DoubtTwoStoryChatTalk.TalkList = null;
        }
    }

    private void DaoCallback(IList<DoubtTwoStoryChatPostDto> postList)
    {
        // Marks the first post of each run of equal PostDate values to show its date; dates A, A,
        // B give true, false, true. A first post whose PostDate is null gets no date because it
        // matches the initial null.
        string nextPostDay = null;
        foreach (var post in postList)
        {
            if (post.PostDate != nextPostDay)
            {
                post.IsDateDisplay = true;
            }
            nextPostDay = post.PostDate;
        }
        // Only a search-mode talk that still has unread posts and is not saved as finished keeps
        // its unread posts for a timed reveal; in every other case all posts become history.
        if (SessionManager.DoubtTwoStoryChatTalk.IsSearch && SessionManager.DoubtTwoStoryChatPost.Talk.HasUnreadPost && !DoubtTwoStoryChatPrefs.IsFinish(SessionManager.DoubtTwoStoryChatPost.Talk.TalkId))
        {
            foreach (var post in postList)
            {
                if(post.IsRead)
                {
                    ReadPostList.Add(post);
                }
                else
                {
                    UnreadPostList.Add(post);
                }
            }
        }
        else
        {
            ReadPostList.AddRange(postList);
        }
        // History posts get no wait or read delay and count as read, so CreatePostBuilder draws
        // their read marks without pause.
        foreach (var post in ReadPostList)
        {
            post.WaitTime = 0;
            post.ReadTime = 0;
            post.IsRead = true;
        }
    }

    private IVFPanelBuilder CreateCommonHeaderPanelBuilder()
    {
        return new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.Header,
        };
    }

    private IVFPanelBuilder CreateBgPanelBuilder()
    {
        return new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.Background,
            Children =
            {
                CreateBackGroundBuilder(),
            }
        };
    }
    private IVFPanelBuilder CreateFooterPanelBuilder()
    {
        var panelBuilder = new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.StoryChatFooter,
        };
        panelBuilder.Children.AddRange(CreateFooterBuilderList());
        return panelBuilder;
    }

    private IVFGameObjectBuilder CreateBackGroundBuilder()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = StoryChatDepth.Background,
            Texture = StoryChatTexture.DoubtTwoBackground,
        };
    }

    /// <summary>
    /// Static because it touches no scene state; hover and pressed tints are white so the sprite
    /// keeps its color on touch, and a click moves to the DoubtTwoStoryChat scene.
    /// </summary>
    private static IVFGameObjectBuilder CreateBackButtonBuilder()
    {
        return new VFButtonBuilder(null)
        {
            NameAndDepth = StoryChatDepth.BackButton,
            Sprite = StoryChatAtlas.BackButton,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 70,
            LocalPosition = new VFPosition(-205, 0, 0),
            AddSetting = (gameObject) =>
            {
                var button = gameObject.GetComponent<UIButton>();
                button.hover = Color.white;
                button.pressed = Color.white;
            },
            OnClick = delegate
            {
                Scene.DoubtTwoStoryChat.Move();
            },
        };
    }

    private IVFGameObjectBuilder CreateUnreadNumberBuilder(int unreadNumber)
    {
        // Placed 70 units in from the left edge of the base width; MaxLine 1 keeps the count on
        // one line.
        return new VFLabelBuilder(null)
        {
            Message = new VFMessage(string.Format(Message.StoryChatUnreadCount.Message, unreadNumber)),
            NameAndDepth = StoryChatDepth.InputText,
            Width = 66,
            FontColor = Color.white,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ResizeHeight,
            MaxLine = 1,
            LocalPosition = new VFPosition(-VFSettingManager.Config.BaseWidth / 2f + 70, 0, 0),
        };
    }

    /// <summary>
    /// Builds the chat scroll view and attaches the per-frame logic; the locals declared here are
    /// captured and shared by the delegates for as long as the builder lives.
    /// </summary>
    private VFScrollViewBuilder CreateScrollViewBuilder()
    {
        var isOffsetChanging = false;
        UIPanel uiPanel = null;
        UIScrollView uiScrollView = null;
        var diff = 0f;
        var currentOffset = 0f;
        // Reversed in place so the last post returned is placed first, just above the starting
        // marker, and placement then works back toward the first post.
        ReadPostList.Reverse();
        var builder = new VFScrollViewBuilder(delegate(GameObject gameObject)
        {
            ScrollView = gameObject;
            uiPanel = ScrollView.GetComponent<UIPanel>();
            uiScrollView = ScrollView.GetComponent<UIScrollView>();
            CreateInitReadPost();
        })
        {
            DisableDragIfFits = false,
            NameAndDepth = PanelDepth.ScrollView,
            Width = VFSettingManager.Config.BaseWidth,
            Height = ScrollViewHeight,
        };
        // Both markers are created before any post is built, because InitPost picks their side
        // from whether ReadPostList is empty.
        TopPost = InitPost(builder.Height);
        BottomPost = InitPost(builder.Height);
        // Lets the first Update detect a new BottomPost by reference comparison.
        var previousBottomPost = BottomPost;
        // Integer division: header 153 and footer 90 give (90 - 153) / 2 = -31, lowering the view
        // so it is centered in the gap.
        builder.LocalPosition = new VFPosition(0, (FooterHeight - HeaderHeight) / 2, 0);
        builder.DragEffect = UIScrollView.DragEffect.Momentum;
        // Forces a clip offset only while isOffsetChanging is set, and null otherwise.
        builder.UpdateOffset += delegate
        {
            if (BottomPost == null)
            {
                return null;
            }
            if (isOffsetChanging)
            {
                var base_position = (float)BottomPost.StartPositionY + (builder.Height / 2) + (float)BottomPost.Height;
                // The offset falls by diff per 0.5 s of frame time, so the whole move takes about
                // half a second; diff 200 at 60 fps moves about 6.7 per frame. Once it reaches
                // base_position, derived from the bottom post's start y, its height and half the
                // view height, that value is returned and the animation ends.
                currentOffset = currentOffset - Time.deltaTime * diff / (float) 0.5;
                if (currentOffset <= base_position)
                {
                    isOffsetChanging = false;
                    return new Vector2(0, base_position);
                }
                else
                {
                    return new Vector2(0, currentOffset);
                }
            }
            else
            {
                return null;
            }
        };
        // Starts a scroll animation when BottomPost has changed and the content no longer fits;
        // while it fits, previousBottomPost is not updated, so the change is picked up on the
        // first frame the content overflows.
        builder.Update += delegate
        {
            if (BottomPost == null || BottomPost.LocalPos == null)
            {
                return;
            }
            if (IsInScrollView())
            {
                return;
            }
            if (previousBottomPost != BottomPost)
            {
                currentOffset = uiPanel.clipOffset.y;
                // diff is the distance from the current clip offset to the new bottom post's y,
                // consumed by UpdateOffset.
                diff = currentOffset - (float)BottomPost.LocalPos.Y;
                isOffsetChanging = true;
                previousBottomPost = BottomPost;
            }
        };
        builder.Update += delegate
        {
            // Dragging is off while all posts fit or while an effect-only post is waiting.
            uiScrollView.enabled = !IsInScrollView() && !IsEffectPost(CreateWaitingPost);
        };
        // Adds one history post per frame above TopPost until ReadPostList is empty; skipped once
        // Destroy has cleared the session talk.
        builder.Update += delegate
        {
            if (SessionManager.DoubtTwoStoryChatPost.Talk == null)
            {
                return;
            }
            if (ReadPostList.Count > 0)
            {
                CreateReadPost();
            }
        };
        var isCompleteDisplaying = false;
        // Each frame either returns early while a post is still being revealed or hands out the
        // next unread post.
        builder.Update += delegate
        {
            if(CreateWaitingPost != null)
            {
                return;
            }
            // With nothing left, waits for any scroll animation to end, then, under the same
            // conditions DaoCallback used to split the posts, shows the completion panel;
            // isCompleteDisplaying keeps that to once.
            if(UnreadPostList.Count == 0)
            {
                if(isOffsetChanging)
                {
                    return;
                }
                if(isCompleteDisplaying)
                {
                    return;
                }
                if(SessionManager.DoubtTwoStoryChatPost.Talk != null && SessionManager.DoubtTwoStoryChatTalk.IsSearch && SessionManager.DoubtTwoStoryChatPost.Talk.HasUnreadPost && !DoubtTwoStoryChatPrefs.IsFinish(SessionManager.DoubtTwoStoryChatPost.Talk.TalkId))
                {
                    CreateSceneMovePanel().Create(null);
                    isCompleteDisplaying = true;
                }
                return;
            }
            CreateWaitingPost = UnreadPostList[0];
            // The start y is derived from BottomPost's y and half its height, so the new post is
            // measured from the previous bottom post.
            CreateWaitingPost.StartPositionY = (float) BottomPost.LocalPos.Y + (float) BottomPost.Height / 2;
            UnreadPostList.RemoveAt(0);
            // Built by a coroutine on the scene controller so WaitTime can delay the post without
            // stalling Update.
            VFSceneManager.SceneController.StartCoroutine(CreateUnreadPost());
        };
        return builder;
    }

    /// <summary>
    /// Runs from the scroll view's creation callback and places history posts synchronously until
    /// they overflow the view, so the first frame is already filled.
    /// </summary>
    private void CreateInitReadPost()
    {
        while(IsInScrollView())
        {
            if(ReadPostList.Count == 0)
            {
                // If history runs out while everything fits, the content is moved so the top
                // post's upper edge meets the top of the view. Example: view 800 (half 400), top
                // post at y 100 with height 60 gives edge 130 and diff 270. Subtracting diff from
                // clipOffset while adding it to the panel position moves the contents by diff but
                // keeps the visible area in place.
                var half_height = ScrollViewHeight / 2f;
                var top_post_position = (float) TopPost.LocalPos.Y + System.Math.Abs(TopPost.Height) / 2f;
                var diff = half_height - top_post_position;
                UIPanel uiPanel = ScrollView.GetComponent<UIPanel>();
                uiPanel.clipOffset -= new Vector2(0f, diff);
                ScrollView.transform.localPosition += new Vector3(0f, diff);
                return;
            }
            CreateReadPost();
        }
    }

    /// <summary>
    /// True while the span from BottomPost's lower edge to TopPost's upper edge is less than
    /// ScrollViewHeight. Example: bottom at -300 with height 100 gives -350, top at 200 with height
    /// 80 gives 240, span 590 &lt; 800, so it fits. Absolute heights are used, so the sign of
    /// Height does not matter.
    /// </summary>
    private bool IsInScrollView()
    {
        var begin = (int) BottomPost.LocalPos.Y - System.Math.Abs(BottomPost.Height) / 2;
        var end = (int) TopPost.LocalPos.Y + System.Math.Abs(TopPost.Height) / 2;
        var height = end - begin;
        return height < ScrollViewHeight;
    }
    
    /// <summary>
    /// Places ReadPostList[0] above TopPost and makes it the new TopPost; effect-only posts are
    /// dropped from history without being drawn. Both callers check the list is non-empty first.
    /// </summary>
    private void CreateReadPost()
    {
        if (IsEffectPost(ReadPostList[0]))
        {
            ReadPostList.RemoveAt(0);
            return;
        }
        ReadPostList[0].StartPositionY = (float) TopPost.LocalPos.Y + (float) TopPost.Height / 2;
        CreatePostBuilder(ReadPostList[0]);
        TopPost = ReadPostList[0];
        ReadPostList.RemoveAt(0);
    }

    /// <summary>
    /// After the post's WaitTime, a player line with text (no Friend) is typed into the footer and
    /// posted only when submit is pressed; any other post is posted at once through CreatePost.
    /// </summary>
    private IEnumerator CreateUnreadPost()
    {
        if (CreateWaitingPost.WaitTime > 0)
        {
            yield return new WaitForSeconds(CreateWaitingPost.WaitTime);
        }
        if(CreateWaitingPost.Friend == null && CreateWaitingPost.Text != null)
        {
            CreateTextPanelBuilder(CreateWaitingPost.Text).Create(null);
        }
        else
        {
            CreatePost();
        }
    }

    /// <summary>
    /// Group marks (count above 1) flush the queued marks and appear at once; single marks appear
    /// after ReadTime seconds, flushing the queue at that moment.
    /// </summary>
    private IEnumerator CreateReadMark(DoubtTwoStoryChatReadMarkDto readMark)
    {
        if (readMark.ReadingPost.MaxReadMarkCount > 1)
        {
            CreateReadMarks();
            DoubtTwoStoryChatPostBuildHelper.CreateGroupReadMarkBuilder(readMark.ReadingPost).Create(readMark.Parent);
        }
        if (readMark.ReadingPost.ReadTime > 0)
        {
            yield return new WaitForSeconds(readMark.ReadingPost.ReadTime);
        }
        if (readMark.ReadingPost.MaxReadMarkCount == 1)
        {
            CreateReadMarks();
            DoubtTwoStoryChatPostBuildHelper.CreateReadMarkBuilder(readMark.ReadingPost).Create(readMark.Parent);
        }
    }

    /// <summary>
    /// Draws each queued mark as single or group by MaxReadMarkCount, skipping counts of 0 or less,
    /// then empties the queue so no mark is drawn twice.
    /// </summary>
    private void CreateReadMarks()
    {
        foreach (var readMark in ReadMarkList)
        {
            if (readMark.ReadingPost.MaxReadMarkCount <= 0)
            {
                continue;
            }
            if (readMark.ReadingPost.MaxReadMarkCount == 1)
            {
                DoubtTwoStoryChatPostBuildHelper.CreateReadMarkBuilder(readMark.ReadingPost).Create(readMark.Parent);
            }
            else
            {
                DoubtTwoStoryChatPostBuildHelper.CreateGroupReadMarkBuilder(readMark.ReadingPost).Create(readMark.Parent);
            }
        }
        ReadMarkList.Clear();
    }

    /// <summary>
    /// Shared by the unread-post coroutine and the submit button. Effect-only posts leave
    /// CreateWaitingPost set for their effect callback to clear, and they do not move BottomPost.
    /// </summary>
    private void CreatePost()
    {
        CreatePostBuilder(CreateWaitingPost);
        if (IsEffectPost(CreateWaitingPost))
        {
            return;
        }
        // A post with both an image and an effect becomes BottomPost but stays waiting, so the
        // next unread post is held until CreateWaitingPost is cleared; for another speaker's photo
        // the zoom callback does that.
        if (CreateWaitingPost.EffectSetId != 0 && CreateWaitingPost.Image != null)
        {
            BottomPost = CreateWaitingPost;
            return;
        }
        BottomPost = CreateWaitingPost;
        CreateWaitingPost = null;
    }

    /// <summary>
    /// Builds a zero-height marker post: with history to show it sits at the view's bottom edge,
    /// otherwise at its top edge, where the first unread post starts; height 800 gives -400 or 400.
    /// </summary>
    private DoubtTwoStoryChatPostDto InitPost(float height)
    {
        var dto = new DoubtTwoStoryChatPostDto()
        {
            Height = 0,
        };
        if (ReadPostList.Count == 0)
        {
            dto.LocalPos = new VFPosition(0, height / 2, 0);
        }
        else
        {
            dto.LocalPos = new VFPosition(0, - height / 2, 0);
        }
        dto.StartPositionY = (float)dto.LocalPos.Y;
        return dto;
    }

    private IList<IVFGameObjectBuilder> CreateFooterBuilderList()
    {
        var builderList = new List<IVFGameObjectBuilder>();
        builderList.Add(CreateFooterBarBuilder());
        return builderList;
    }

    /// <summary>
    /// Footer panel that holds the typed player line, positioned 65 above the bottom of the screen
    /// scale.
    /// </summary>
    private IVFPanelBuilder CreateTextPanelBuilder(IVFMessage text)
    {
        return new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.StoryChatText,
            LocalPosition = new VFPosition(-30, (float) VFSettingManager.Config.Scale.Bottom + 65, 0),
            Children =
            {
                CreateTextBuilder(text),
            }
        };
    }
    /// <summary>
    /// isTyping turns true when typing ends (50 characters per second, at most 3 lines). IsDestroy
    /// becomes true only after that and once submit has cleared IsSubmittable, and the parent panel
    /// is then destroyed too.
    /// </summary>
    private IVFGameObjectBuilder CreateTextBuilder(IVFMessage text)
    {
        var isTyping = false;
        UILabel uiLabel = null;
        var builder = new VFLabelBuilder(delegate(GameObject gameObject)
        {
            uiLabel = gameObject.GetComponent<UILabel>();
        })
        {
            Message = text,
            NameAndDepth = StoryChatDepth.InputText,
            Width = 240,
            FontColor = Color.black,
            Font = ResourceFont.MainFont,
            FontSize = 19,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ResizeHeight,
            LocalPosition = new VFPosition(34, -21, 0),
            MaxLine = 3,
            CharactersPerSecond = 50,
            OnFinished = delegate
            {
                IsSubmittable = true;
                isTyping = true;
            }
        };
        builder.IsDestroy += delegate
        {
            return !IsSubmittable && isTyping != false;
        };
        builder.AfterDestroy += delegate
        {
            Object.Destroy(builder.Parent);
        };
        builder.Update += delegate
        {
            // Hides the text during a photo zoom without destroying it.
            uiLabel.alpha = IsHideInputForm ? 0 : 1;
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateFooterBarBuilder()
    {
        // Full display width tiled bar, as tall as the search footer, holding the text area and
        // both buttons.
        var builder = new VFGameObjectBuilder(null)
        {
            NameAndDepth = StoryChatDepth.FooterBar,
            Sprite = StoryChatAtlas.Footer,
            LocalPosition = new VFPosition(VFPositionType.Bottom),
            Height = FooterHeight,
            Width = (int) ScreenUtil.DisplayWidth,
            SpriteType = UIBasicSprite.Type.Tiled,
            Children =
            {
                CreateTextAreaBuilder(),
                CreateSubmitButtonBuilder(),
                CreateCloseButtonBuilder(),
            }
        };
        return builder;
    }
    
    private IVFGameObjectBuilder CreateTextAreaBuilder()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = StoryChatDepth.TextArea,
            Sprite = StoryChatAtlas.TextArea,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 70,
            Width = 270,
            LocalPosition = new VFPosition(-1, 0, 0),
            IsVisible = delegate
            {
                return !IsHideInputForm;
            },
        };
    }

    /// <summary>
    /// The registration step is checked once, when the button is built. The button is enabled only
    /// while the input form is visible or the talk has no unread posts. A click asks for
    /// confirmation: the first callback moves to the my-page scene and the second is null.
    /// </summary>
    private IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        var isEnabled = false;
        if(SessionManager.UserStatus.RegStep >= RegStep.DoubtAnsweringEnd)
        {
            isEnabled = true;
        }
        else
        {
            isEnabled = false;
        }
        return new VFButtonBuilder(null)
        {
            NameAndDepth = StoryChatDepth.CloseButton,
            Sprite = StoryChatAtlas.CloseButton,
            LocalPosition = new VFPosition(-190, 0, 0),
            OnClick = delegate
            {
                PopupBuildHelper.CreateCommonYesNoPopup(Message.StoryChatCloseLabel, PopUpAtlas.ButtonPopupMypage, PopUpAtlas.ButtonPopupContinue,
                    () => SceneMoveUtil.MyPageSceneMove(),
                    null,
                    PopUpAtlas.CommonMaskBackground);
            },
            IsEnabled = delegate
            {
                return isEnabled && (!IsHideInputForm || !SessionManager.DoubtTwoStoryChatPost.Talk.HasUnreadPost);
            },
        };
    }
    
    /// <summary>
    /// While IsSubmittable, angle climbs 3 degrees per frame from 15 to past 165, and alpha is its
    /// sine, rising from about 0.26 to 1 at 90 degrees and back before it restarts at 15. Otherwise
    /// alpha is 1 and angle is reset to 45. A click posts the waiting line and clears
    /// IsSubmittable, which removes the typed label. Scale zero hides the button during a zoom.
    /// </summary>
    private IVFGameObjectBuilder CreateSubmitButtonBuilder()
    {
        var angle = 15.0f;
        UISprite uiSprite = null;
        return new VFButtonBuilder(null)
        {
            NameAndDepth = StoryChatDepth.SubmitButton,
            Sprite = StoryChatAtlas.SubmitButton,
            LocalPosition = new VFPosition(190, 0, 0),
            AddSetting = delegate(GameObject gameObject)
            {
                var button = gameObject.GetComponent<UIButton>();
                button.hover = Color.white;
                button.pressed = Color.gray;
                uiSprite = gameObject.GetComponent<UISprite>();
                uiSprite.alpha = 1;
            },
            OnClick = delegate
            {
                CreatePost();
                IsSubmittable = false;
            },
            IsEnabled = delegate
            {
                return IsSubmittable;
            },
            UpdateScale = delegate
            {
                return IsHideInputForm ? Vector3.zero : Vector3.one;
            },
            Update = delegate {
                if (IsSubmittable)
                {
                    angle = angle + 3;
                    uiSprite.alpha = Mathf.Sin(angle * Mathf.Deg2Rad);
                    if (angle > 165)
                    {
                        angle = 15;
                    }
                }
                else
                {
                    uiSprite.alpha = 1;
                    angle = 45;
                }
            },
        };
    }

    /// <summary>
    /// Foreground panel that waits 1.5 s of frame time, then creates the completion prefab inside
    /// itself once.
    /// </summary>
    private IVFPanelBuilder CreateSceneMovePanel()
    {
        GameObject gameObject = null;
        var timer = 0f;
        var isFinished = false;
        return new VFPanelBuilder(delegate(GameObject obj)
        {
            gameObject = obj;
        })
        {
            NameAndDepth = PanelDepth.Foreground,
            Update =  delegate
            {
                if(isFinished)
                {
                    return;
                }
                timer = timer + Time.deltaTime;
                if(timer < 1.5f)
                {
                    return;
                }
                CreatePrefabBuilder().Create(gameObject);
                isFinished = true;
            }
        };
    }
    
    /// <summary>
    /// Plays the completion animation 0.5 s after creation. One second after it ends, it either
    /// saves the talk as finished and returns to the chat scene, or continues the story when all
    /// talks are complete.
    /// </summary>
    private IVFGameObjectBuilder CreatePrefabBuilder()
    {
        var timer = 0f;
        var isAnimationEnd = false;
        return new VFPrefabBuilder(delegate(GameObject gameObject)
        {
            var animation = gameObject.GetComponent<Animation>();
            VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
        })
        {
            Prefab = new CompleteEffectPrefab(),
            NameAndDepth = StoryChatDepth.Complete,
            AddSetting = delegate(GameObject gameObject)
            {
                VFAnimationController vfAnimationController = gameObject.GetComponent<VFAnimationController>();
                vfAnimationController.OnAnimationEnd += delegate
                {
                    isAnimationEnd = true;
                };
            },
            Update = delegate
            {
                if(!isAnimationEnd)
                {
                    return;
                }
                // This extra second is counted only after the animation end event.
                if(timer < 1)
                {
                    timer = timer + Time.deltaTime;
                    return;
                }
                // If the session talk or talk list is gone, this returns every frame without
                // resetting isAnimationEnd, so the check repeats.
                if(SessionManager.DoubtTwoStoryChatPost.Talk == null || SessionManager.DoubtTwoStoryChatTalk.TalkList == null)
                {
                    return;
                }
                if (!SessionManager.DoubtTwoStoryChatTalk.IsAllComplete)
                {
                    DoubtTwoStoryChatPrefs.Save(SessionManager.DoubtTwoStoryChatPost.Talk.TalkId);
                    // Keeps Destroy from clearing the talk list before the chat scene it moves to.
                    IsKeepTalkList = true;
                    Scene.DoubtTwoStoryChat.Move();
                }
                else
                {
                    StoryManager.ContinueStory(null);
                }
                // Reset so the scene move happens once.
                isAnimationEnd = false;
            },
        };
    }

    /// <summary>
    /// A post that only triggers an effect: nonzero EffectSetId and no text, thumbnail or stamp. A
    /// null post counts as not an effect post.
    /// </summary>
    private bool IsEffectPost(DoubtTwoStoryChatPostDto currentPost)
    {
        return currentPost != null && currentPost.EffectSetId != 0 && currentPost.Text == null && currentPost.Thumbnail == null && currentPost.Stamp == null;
    }

    /// <summary>
    /// Chooses the builder from the speaker (Friend null means the player) and the content
    /// (thumbnail, stamp, otherwise text), then builds it into ScrollView, so it must run after the
    /// scroll view's creation callback has set ScrollView.
    /// </summary>
    private void CreatePostBuilder(DoubtTwoStoryChatPostDto currentPost)
    {
        IVFGameObjectBuilder builder;
        if(IsEffectPost(currentPost))
        {
            // Effect-only posts draw nothing; they take BottomPost's position and height so no
            // space is added, and their effect callback releases CreateWaitingPost.
            currentPost.LocalPos = BottomPost.LocalPos;
            currentPost.Height = BottomPost.Height;
            new SearchEffectBuilder()
            {
                EffectSetId = currentPost.EffectSetId,
                Sqlite = ResourceSqlite.GroupStoryChat,
                Callback = delegate
                {
                    CreateWaitingPost = null;
                }
            }.Create();
            return;
        }
        if(currentPost.Friend == null)
        {
            if(currentPost.Thumbnail != null)
            {
                var zoomImageDto = new ZoomImageDto()
                {
                    Image = currentPost.Image,
                    Title = SessionManager.DoubtTwoStoryChatPost.Talk.FriendName,
                    Callback = delegate { IsHideInputForm = false; },
                };
                // The load callback schedules the input form to hide 0.2 s later; the zoom
                // callback shows it again.
                System.Action loadImageCallback = () => VFSceneManager.SceneController.StartCoroutine(HideInputForm());
                builder = DoubtTwoStoryChatPostBuildHelper.CreateMyPhotoPanelBuilder(currentPost, zoomImageDto, loadImageCallback);
            }
            else if (currentPost.Stamp != null)
            {
                builder = DoubtTwoStoryChatPostBuildHelper.CreateMyStampPanelBuilder(currentPost);
            }
            else
            {
                builder = DoubtTwoStoryChatPostBuildHelper.CreateMyMessagePanelBuilder(currentPost);
            }
            if (currentPost.ReadTime >= 0)
            {
                // With ReadTime 0 or more, CreateReadMark shows the mark after ReadTime seconds
                // when MaxReadMarkCount is positive. With -1, the mark is queued until another
                // speaker's post or a read mark flushes it. Below -1, no read mark is drawn.
                builder.Create(ScrollView, delegate (GameObject gameObject)
                {
                    var readMark = new DoubtTwoStoryChatReadMarkDto() { ReadingPost = currentPost, Parent = gameObject };
                    if (readMark.ReadingPost.MaxReadMarkCount > 0)
                    {
                        VFSceneManager.SceneController.StartCoroutine(CreateReadMark(readMark));
                    }
                });
            }
            else if (currentPost.ReadTime == -1)
            {
                builder.Create(ScrollView, delegate(GameObject gameObject)
                {
                    var readMark = new DoubtTwoStoryChatReadMarkDto() { ReadingPost = currentPost, Parent = gameObject };
                    ReadMarkList.Add(readMark);
                });
            }
            else
            {
                builder.Create(ScrollView);
            }
        }
        else
        {
            if (currentPost.Thumbnail != null)
            {
                var zoomImageDto = new ZoomImageDto();
                var effectBuilder = new SearchEffectBuilder();
                // Only a photo with both an image and an effect is given one: the effect callback
                // zeroes EffectSetId on the post, and closing the zoom releases CreateWaitingPost
                // if this post is still the one waiting.
                if(currentPost.Image != null && currentPost.EffectSetId != 0)
                {
                    effectBuilder.CallerScene = Scene.Name.StoryChat;
                    effectBuilder.EffectSetId = currentPost.EffectSetId;
                    effectBuilder.Sqlite = ResourceSqlite.GroupStoryChat;
                    effectBuilder.Callback += delegate
                    {
                        currentPost.EffectSetId = 0;
                    };
                    zoomImageDto.Callback += delegate
                    {
                        if (CreateWaitingPost == currentPost)
                        {
                            CreateWaitingPost = null;
                        }
                    };
                }
                zoomImageDto.Image = currentPost.Image;
                zoomImageDto.Title = SessionManager.DoubtTwoStoryChatPost.Talk.FriendName;
                zoomImageDto.Callback += delegate { IsHideInputForm = false; };
                System.Action loadImageCallback = () => VFSceneManager.SceneController.StartCoroutine(HideInputForm());
                builder = DoubtTwoStoryChatPostBuildHelper.CreateOtherPhotoPanelBuilder(currentPost, zoomImageDto, effectBuilder, loadImageCallback);
            }
            else if(currentPost.Stamp != null)
            {
                builder = DoubtTwoStoryChatPostBuildHelper.CreateOtherStampPanelBuilder(currentPost);
            }
            else
            {
                builder = DoubtTwoStoryChatPostBuildHelper.CreateOtherMessagePanelBuilder(currentPost);
            }
            // Queued read marks of the player's earlier posts are drawn before the other speaker's
            // post is built.
            CreateReadMarks();
            
            builder.Create(ScrollView);
        }
        
    }

    /// <summary>
    /// Waits half a second, then plays the Animation's default clip by name.
    /// </summary>
    private static IEnumerator AnimationCoroutine(Animation animation)
    {
        yield return new WaitForSeconds(0.5f);
        animation.Play(animation.clip.name);
    }
    
    /// <summary>
    /// Short delay before hiding; the footer controls read IsHideInputForm every frame.
    /// </summary>
    private IEnumerator HideInputForm()
    {
        yield return new WaitForSeconds(0.2f);
        IsHideInputForm = true;
    }

    /// <summary>
    /// Maps labels to getters run on each call, so the values follow the session as it changes;
    /// entries that need the talk return null when no talk is set.
    /// </summary>
    private VFFieldBuildHelper CreateFieldBuildHelper()
    {
        IDictionary<string, System.Func<object>> dictionary = new Dictionary<string, System.Func<object>>();
        dictionary["未読件数"] = () => SessionManager.DoubtTwoStoryChatTalk.UnreadNumber;
        dictionary["調査パートフラグ"] = () => SessionManager.DoubtTwoStoryChatTalk.IsSearch;
        dictionary["トーク相手の名前"] = delegate {
            if (SessionManager.DoubtTwoStoryChatPost.Talk != null)
            {
                return SessionManager.DoubtTwoStoryChatPost.Talk.FriendName;
            }
            return null;
        };
        dictionary["トークID"] = delegate {
            if (SessionManager.DoubtTwoStoryChatPost.Talk != null)
            {
                return SessionManager.DoubtTwoStoryChatPost.Talk.TalkId;
            }
            return null;
        };
        dictionary["未読があるフラグ"] = delegate {
            if (SessionManager.DoubtTwoStoryChatPost.Talk != null)
            {
                return SessionManager.DoubtTwoStoryChatPost.Talk.HasUnreadPost;
            }
            return null;
        };
        // Speaker of the post waiting to be shown: "ヒロイン" when it has no Friend, or null when
        // nothing is waiting.
        dictionary["表示しようとしている発言の発言者"] = () => CreateWaitingPost != null ? CreateWaitingPost.Friend ?? "ヒロイン" : null;
        return new VFFieldBuildHelper(dictionary);
    }
}

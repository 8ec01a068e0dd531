using System;
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.DebugWindow;

/// <summary>
/// StoryChat「トーク詳細」シーン
/// </summary>
public class StoryChatTalkDetailScene : AbstractVFScene
{
    /// <summary> 表示していない発言リスト </summary>
    private List<StoryChatPostDto> ReadPostList = new List<StoryChatPostDto>();
    /// <summary> 未読発言リスト </summary>
    private List<StoryChatPostDto> UnreadPostList = new List<StoryChatPostDto>();
    /// <summary> 既読表示リスト </summary>
    private List<StoryChatReadMarkDto> ReadMarkList = new List<StoryChatReadMarkDto>();

    /// <summary> 未表示のため、現在判定中の発言 </summary>
    private StoryChatPostDto CreateWaitingPost;
    /// <summary> 発言リストの下の発言 </summary>
    private StoryChatPostDto BottomPost;
    /// <summary> 発言リストの上の発言 </summary>
    private StoryChatPostDto TopPost;

    /// <summary> 送信可能フラグ </summary>
    private bool IsSubmittable = false;

    /// <summary> ScrollView </summary>
    private GameObject ScrollView;

    /// <summary> 次のトーク表示フラグ </summary>
    private bool IsKeepTalkList = false;

    /// <summary> 入力フォーム非表示フラグ </summary>
    private bool IsHideInputForm = false;

    public override IVFResourceBGM BGM { get { return ResourceBGM.BGM02; } }

    /// <summary> スクロールバーの高さ </summary>
    int ScrollViewHeight { get { return (int)(ScreenUtil.DisplayHeight - (FooterHeight + HeaderHeight)); } }

    bool IsSearch { get { return SessionManager.StoryChatTalk.IsSearch; } }

    /// <summary> フッターの高さ（調査パートの場合、入力フォームの高さ） </summary>
    int FooterHeight { get { return IsSearch ? 90 : (int)(ScreenUtil.FooterHeight + StoryChatCloseBuildHelper.Height); } }
    int HeaderHeight { get { return (int)(ScreenUtil.HeaderHeight + 53); } }
    protected override IVFDao Dao { get { return new StoryChatTalkDetailDao(ResourceSqlite.StoryChat, DaoCallback, SessionManager.StoryChatPost.Talk.TalkId); } }

    public override IList<IVFPanelBuilder> PanelList {
        get {
            IList<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();
            panelList.Add(HeaderBuildHelper.CreateStoryHeaderPanel());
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
                panelList.Add(StoryChatCloseBuildHelper.CreatePanelBuilder());
            }
            panelList.Add(CreateScrollViewBuilder());
            int unreadNumber = SessionManager.StoryChatTalk.UnreadNumber;
            IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
            // The back button and unread count appear only when there are no unread posts to
            // replay, so leaving is not possible mid-playback from the header.
            if ((UnreadPostList).Count <= 0)
            {
                list.Add(CreateBackButtonBuilder());
                if (unreadNumber > 0)
                {
                    list.Add(CreateUnreadNumberBuilder(unreadNumber));
                }
            }
            panelList.Add(StoryChatHeaderBuildHelper.CreateHeaderPanel(new VFMessage(SessionManager.StoryChatPost.Talk.FriendName), list));
            return panelList;
        }
    }

    public override void Destroy()
    {
        SessionManager.StoryChatPost.Talk = null;
        // TalkList is kept only when the completion animation moves on to the next talk.
        if (!IsKeepTalkList)
        {
            SessionManager.StoryChatTalk.TalkList = null;
        }
    }

    void DaoCallback(IList<StoryChatPostDto> postList)
    {
        string previousDate = null;
        foreach (StoryChatPostDto post in postList)
        {
            // Assumes posts come ordered by date; only the first post of each run of equal dates
            // shows the date. The first post gets a date unless its PostDate is null too.
            if (post.PostDate != previousDate)
            {
                post.IsDateDisplay = true;
            }
            previousDate = post.PostDate;
        }

        // Only the search part replays unread posts, and only while the talk is not saved as
        // finished. Otherwise every post is shown as already read.
        if (SessionManager.StoryChatTalk.IsSearch && SessionManager.StoryChatPost.Talk.HasUnreadPost && !StoryChatPrefs.IsFinish(SessionManager.StoryChatPost.Talk.TalkId))
        {
            foreach (StoryChatPostDto post in postList)
            {
                if (post.IsRead)
                {
                    this.ReadPostList.Add(post);
                    continue;
                }
                this.UnreadPostList.Add(post);
            }
        }
        else
        {
            this.ReadPostList.AddRange(postList);
        }

        foreach (StoryChatPostDto post in this.ReadPostList)
        {
            // Read posts appear at once. ReadTime 0 still takes the timed branch in
            // CreatePostBuilder, so their read marks are created with no wait.
            post.WaitTime = 0;
            post.ReadTime = 0;
            post.IsRead = true;
        }
    }

    IVFPanelBuilder CreateCommonHeaderPanelBuilder()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Header;
        return panelBuilder;
    }

    IVFPanelBuilder CreateBgPanelBuilder()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Background;
        panelBuilder.Children.Add(CreateBackGroundBuilder());
        return panelBuilder;
    }

    IVFPanelBuilder CreateFooterPanelBuilder()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.StoryChatFooter;
        panelBuilder.Children.AddRange(CreateFooterBuilderList());
        return panelBuilder;
    }

    IVFGameObjectBuilder CreateBackGroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = StoryChatDepth.Background;
        builder.Texture = StoryChatTexture.Background;
        return builder;
    }

    /// <summary>
    /// 戻るボタン生成
    /// </summary>
    /// <returns></returns>
    static IVFGameObjectBuilder CreateBackButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = StoryChatDepth.BackButton;
        builder.Sprite = StoryChatAtlas.BackButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 70;
        builder.LocalPosition = new VFPosition(-205, 0, 0);
        builder.AddSetting = gameObject =>
        {
            UIButton button = gameObject.GetComponent<UIButton>();
            button.hover = Color.white;
            button.pressed = Color.white;
        };
        builder.OnClick = () =>
        {
            Scene.StoryChat.Move();
        };
        return builder;
    }

    /// <summary>
    /// 未読件数生成
    /// </summary>
    /// <param name="unreadNumber"></param>
    /// <returns></returns>
    IVFGameObjectBuilder CreateUnreadNumberBuilder(int unreadNumber)
    {
        var builder = new VFLabelBuilder();
        builder.Message = new VFMessage(string.Format(Message.StoryChatUnreadCount.Message, unreadNumber));
        builder.NameAndDepth = StoryChatDepth.InputText;
        builder.Width = 66;
        builder.FontColor = Color.white;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 22;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.MaxLine = 1;
        // Example: a base width of 640 puts the count at -250, beside the back button at -205.
        builder.LocalPosition = new VFPosition(-VFSettingManager.Config.BaseWidth / 2 + 70, 0, 0);

        return builder;
    }

    /// <summary>
    /// スクロールバー
    /// </summary>
    /// <returns></returns>
    VFScrollViewBuilder CreateScrollViewBuilder()
    {
        bool isOffsetChanging = false;
        UIPanel uiPanel = null;
        UIScrollView uiScrollView = null;

        float diff = 0;
        float currentOffset = 0;

        // ScrollView生成
        this.ReadPostList.Reverse();
        VFScrollViewBuilder builder = new VFScrollViewBuilder(gameObject =>
        {
            this.ScrollView = gameObject;
            uiPanel = ScrollView.GetComponent<UIPanel>();
            uiScrollView = ScrollView.GetComponent<UIScrollView>();

            // 表示されていない発言を一括挿入
            CreateInitReadPost();
        });

        builder.DisableDragIfFits = false;

        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Width = VFSettingManager.Config.BaseWidth;
        builder.Height = this.ScrollViewHeight;

        // 初期位置作成
        this.TopPost = InitPost(builder.Height);
        this.BottomPost = InitPost(builder.Height);

        var previousBottomPost = this.BottomPost;
        // Centers the scroll view between header and footer. Example: footer 90 and header 153
        // give (90 - 153) / 2 = -31 with integer division.
        builder.LocalPosition = new VFPosition(0, (FooterHeight - HeaderHeight) / 2);
        builder.DragEffect = UIScrollView.DragEffect.Momentum;

        // スクロールバー最下部移動
        builder.UpdateOffset += () =>
        {
            if (this.BottomPost == null)
            {
                return null;
            }

            if (isOffsetChanging)
            {
                var y = BottomPost.StartPositionY + builder.Height / 2 + BottomPost.Height;
                // Moves a fixed share of diff each frame, so the scroll takes about 0.5 s whatever
                // the distance. It snaps to y once it passes it.
                currentOffset -= Time.deltaTime * diff / 0.5f;
                if (currentOffset <= y)
                {
                    isOffsetChanging = false;
                    return new Vector2(0, y);
                }
                return new Vector2(0, currentOffset);
            }
            return null;
        };

        // 新しい発言を追加した（表示中の下部発言以外の追加）場合に座標を変更
        builder.Update += () =>
        {
            // Scrolling starts only when the content overflows and a new BottomPost has appeared
            // since the last scroll.
            if (BottomPost == null || BottomPost.LocalPos == null || IsInScrollView()) 
            {
                return;
            }

            if (previousBottomPost != BottomPost) 
            {
                currentOffset = uiPanel.clipOffset.y;
                // Total distance for the animation, from the current clip offset to the new bottom
                // post.
                diff = currentOffset - BottomPost.LocalPos.Y;
                isOffsetChanging = true;
                previousBottomPost = BottomPost;
            }
        };

        // 発言がスクロールバー領域に収まっている場合はスクロールを無効化（エフェクト再生中もスクロールを無効化する）
        builder.Update += () =>
        {
            // Scrolling is locked while everything fits and while an effect-only post plays.
            uiScrollView.enabled = !(IsInScrollView() || IsEffectPost(this.CreateWaitingPost));
        };

        // 表示されていない発言を追加
        builder.Update += () =>
        {
            // Talk is nulled in Destroy, so posts stop being added once the scene is leaving.
            if (SessionManager.StoryChatPost.Talk == null) { return; }
            if (this.ReadPostList.Count > 0)
            {
                CreateReadPost();
            }
        };

        // 未読発言を追加（調査パートの場合のみ）
        bool isCompleteDisplaying = false;
        builder.Update += () =>
        {
            // Only one unread post is handled at a time. CreateWaitingPost stays set until the
            // post is placed, its effect ends or its zoomed photo closes, which also stalls this
            // queue.
            if (this.CreateWaitingPost != null) { return; }
            if ((this.UnreadPostList).Count == 0)
            {
                // The completion animation waits for the final scroll to settle and is started
                // only once per scene.
                if (isOffsetChanging || isCompleteDisplaying) { return; }

                if (SessionManager.StoryChatPost.Talk != null && SessionManager.StoryChatTalk.IsSearch && SessionManager.StoryChatPost.Talk.HasUnreadPost && !StoryChatPrefs.IsFinish(SessionManager.StoryChatPost.Talk.TalkId))
                {
                    IVFGameObjectBuilder sceneMove = CreateSceneMovePanel();
                    sceneMove.Create();
                    isCompleteDisplaying = true;
                }
                return;
            }

            this.CreateWaitingPost = this.UnreadPostList[0];
            // The new post starts at BottomPost's edge, so unread posts chain below the newest
            // shown post.
            this.CreateWaitingPost.StartPositionY = this.BottomPost.LocalPos.Y + this.BottomPost.Height / 2f;
            this.UnreadPostList.RemoveAt(0);
            VFSceneManager.SceneController.StartCoroutine(CreateUnreadPost());
        };
        return builder;
    }

    /// <summary>
    /// 初期読み込み時に発言を追加
    /// </summary>
    void CreateInitReadPost()
    {
        // Fills only until the posts overflow the view; any read posts left over are added one per
        // frame by the Update handler below.
        while (IsInScrollView())
        {
            if (this.ReadPostList.Count == 0)
            {
                var scrollCenter = this.ScrollViewHeight / 2f;
                var scrollTop = this.TopPost.LocalPos.Y + Math.Abs(this.TopPost.Height) / 2f;
                var value = scrollCenter - scrollTop;
                var panel = ScrollView.GetComponent<UIPanel>();
                panel.clipOffset -= new Vector2(0, value);
                this.ScrollView.transform.localPosition += new Vector3(0, value);
                return;
            }
            CreateReadPost();
        }
    }

    /// <summary>
    /// スクロールバー領域に発言が入っているかどうか
    /// </summary>
    /// <returns></returns>
    bool IsInScrollView()
    {
        // Compares the span from the top edge of TopPost to the bottom edge of BottomPost with the
        // view height. Example: top at 300 and bottom at -300, both height 0, gives 600; that fits
        // a view of 893.
        var bottomPosition = (int)BottomPost.LocalPos.Y - Math.Abs(BottomPost.Height) / 2;
        var topPosition = (int)TopPost.LocalPos.Y + Math.Abs(TopPost.Height) / 2;

        return (topPosition - bottomPosition) < ScrollViewHeight;
    }

    /// <summary>
    /// 表示されていない発言を追加
    /// </summary>
    void CreateReadPost()
    {
        // Effect-only posts are not replayed for read history; they are dropped without changing
        // TopPost.
        if (IsEffectPost(this.ReadPostList[0]))
        {
            this.ReadPostList.RemoveAt(0);
            return;
        }

        this.ReadPostList[0].StartPositionY = this.TopPost.LocalPos.Y + this.TopPost.Height / 2f;
        CreatePostBuilder(this.ReadPostList[0]);
        this.TopPost = this.ReadPostList[0];
        this.ReadPostList.RemoveAt(0);
    }

    /// <summary>
    /// 新しい発言を追加
    /// </summary>
    /// <returns></returns>
    IEnumerator CreateUnreadPost()
    {
        if (0 < this.CreateWaitingPost.WaitTime)
        {
            yield return new WaitForSeconds(this.CreateWaitingPost.WaitTime);
        }

        // A player post with text is first typed into the input area. It is placed only when the
        // submit button calls CreatePost, and CreateWaitingPost stays set until then.
        if (this.CreateWaitingPost.Friend == null && this.CreateWaitingPost.Text != null)
        {
            IVFGameObjectBuilder panelBuilder = CreateTextPanelBuilder(this.CreateWaitingPost.Text);
            panelBuilder.Create();
            yield break;
        }

        CreatePost();
    }

    IEnumerator CreateReadMark(StoryChatReadMarkDto readMark)
    {
        if (0 < readMark.ReadingPost.ReadTime)
        {
            yield return new WaitForSeconds(readMark.ReadingPost.ReadTime);
        }
        // Deferred marks are flushed before this mark, so earlier posts never stay unmarked after
        // a later one is marked.
        CreateReadMarks();
        IVFGameObjectBuilder builder = StoryChatPostBuildHelper.CreateReadMarkBuilder(readMark.ReadingPost);
        builder.Create(readMark.Parent);
    }

    void CreateReadMarks()
    {
        foreach (StoryChatReadMarkDto readMark in this.ReadMarkList)
        {
            IVFGameObjectBuilder builder = StoryChatPostBuildHelper.CreateReadMarkBuilder(readMark.ReadingPost);
            builder.Create(readMark.Parent);
        }
        this.ReadMarkList.Clear();
    }

    /// <summary>
    /// 発言の項目作成
    /// </summary>
    void CreatePost()
    {
        CreatePostBuilder(this.CreateWaitingPost);

        // Effect-only posts take no space and keep BottomPost. The effect callback clears
        // CreateWaitingPost.
        if (IsEffectPost(this.CreateWaitingPost))
        {
            return;
        }

        // A photo with an effect becomes BottomPost but stays the waiting post; the friend-photo
        // zoom callback in CreatePostBuilder clears it.
        if (this.CreateWaitingPost.EffectSetId != 0 && this.CreateWaitingPost.Image != null)
        {
            this.BottomPost = this.CreateWaitingPost;
            return;
        }

        this.BottomPost = this.CreateWaitingPost;
        this.CreateWaitingPost = null;
    }

    /// <summary>
    /// 初回生成
    /// </summary>
    /// <param name="height"></param>
    /// <returns></returns>
    StoryChatPostDto InitPost(float height)
    {
        // Zero-height marker post. With no read posts it sits at the top edge so unread posts grow
        // downward; otherwise it sits at the bottom edge so read posts stack upward. TopPost and
        // BottomPost start as two separate markers at the same spot.
        StoryChatPostDto post = new StoryChatPostDto();
        post.Height = 0;
        if (this.ReadPostList.Count == 0)
        {
            post.LocalPos = new VFPosition(0, height / 2, 0);
        }
        else
        {
            post.LocalPos = new VFPosition(0, -height / 2, 0);
        }
        post.StartPositionY = post.LocalPos.Y;
        return post;
    }

    IList<IVFGameObjectBuilder> CreateFooterBuilderList()
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        list.Add(CreateFooterBarBuilder());
        return list;
    }

    /// <summary>
    /// テキスト表示エリア作成
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    IVFPanelBuilder CreateTextPanelBuilder(IVFMessage text)
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.StoryChatText;

        panelBuilder.LocalPosition = new VFPosition(-30, VFSettingManager.Config.Scale.Bottom + 65, 0);
        panelBuilder.Children.Add(CreateTextBuilder(text));

        return panelBuilder;
    }

    /// <summary>
    /// テキスト表示エリア作成
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    IVFGameObjectBuilder CreateTextBuilder(IVFMessage text)
    {
        bool isTyping = false;
        UILabel uiLabel = null;
        VFLabelBuilder builder = new VFLabelBuilder(gameObject =>
        {
            uiLabel = gameObject.GetComponent<UILabel>();
        });
        builder.Message = text;
        builder.NameAndDepth = StoryChatDepth.InputText;
        builder.Width = 240;
        builder.FontColor = Color.black;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 19;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.LocalPosition = new VFPosition(34, -21, 0);
        builder.MaxLine = 3;
        builder.CharactersPerSecond = 50;
        // isTyping becomes true when typing finishes. Together with IsSubmittable going false on
        // submit, this lets IsDestroy remove the text once the post is sent.
        builder.OnFinished = () =>
        {
            this.IsSubmittable = true;
            isTyping = true;
        };
        builder.IsDestroy += () =>
        {
            return (!this.IsSubmittable && isTyping);
        };
        builder.AfterDestroy += () =>
        {
            // Destroys the panel from CreateTextPanelBuilder along with the label.
            UnityEngine.Object.Destroy(builder.Parent);
        };
        builder.Update += () =>
        {
            if (this.IsHideInputForm)
            {
                uiLabel.alpha = 0;
            }
            else
            {
                uiLabel.alpha = 1;
            }
        };
        return builder;
    }
    
    /// <summary>
    /// フッター作成
    /// </summary>
    /// <returns></returns>
    IVFGameObjectBuilder CreateFooterBarBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = StoryChatDepth.FooterBar;
        builder.Sprite = StoryChatAtlas.Footer;
        builder.LocalPosition = new VFPosition(VFPositionType.Bottom);
        builder.Height = this.FooterHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.SpriteType = UIBasicSprite.Type.Tiled;

        builder.Children.Add(CreateTextAreaBuilder());
        builder.Children.Add(CreateSubmitButtonBuilder());
        builder.Children.Add(CreateCloseButtonBuilder());
        return builder;
    }

    IVFGameObjectBuilder CreateTextAreaBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = StoryChatDepth.TextArea;
        builder.Sprite = StoryChatAtlas.TextArea;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = 70;
        builder.Width = 270;
        builder.LocalPosition = new VFPosition(-1, 0, 0);

        builder.IsVisible += () =>
        {
            return !this.IsHideInputForm;
        };
        return builder;
    }

    IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        bool isEnabled = false;
        // Closing is allowed only after registration reaches FIN.
        if (SessionManager.UserStatus.RegStep >= RegStepType.FIN)
        {
            isEnabled = true;
        }
        else
        {
            isEnabled = false;
        }
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = StoryChatDepth.CloseButton;
        builder.Sprite = StoryChatAtlas.CloseButton;
        builder.LocalPosition = new VFPosition(-190, 0, 0);
        builder.OnClick += () =>
        {
            PopupBuildHelper.CreateCommonYesNoPopup(Message.StoryChatCloseLabel, PopUpAtlas.ButtonPopupMypage, PopUpAtlas.ButtonPopupContinue, () =>
            {
                // Only the yes choice leaves; the other choice just closes the popup.
                SceneMoveUtil.MyPageSceneMove();
            }, null, PopUpAtlas.CommonMaskBackground);
        };
        builder.IsEnabled += () =>
        {
            return isEnabled && !this.IsHideInputForm;
        };
        return builder;
    }

    IVFGameObjectBuilder CreateSubmitButtonBuilder()
    {
        float angle = 15;
        UISprite uiSprite = null;

        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = StoryChatDepth.SubmitButton;
        builder.Sprite = StoryChatAtlas.SubmitButton;
        builder.LocalPosition = new VFPosition(190, 0, 0);
        builder.AddSetting = gameObject =>
        {
            UIButton button = gameObject.GetComponent<UIButton>();
            button.hover = Color.white;
            button.pressed = Color.gray;
            uiSprite = gameObject.GetComponent<UISprite>();
            uiSprite.alpha = 1;
        };
        builder.OnClick = () =>
        {
            // Places the typed post. It clears CreateWaitingPost unless that post carries an
            // effect.
            CreatePost();
            this.IsSubmittable = false;
        };
        builder.IsEnabled = () =>
        {
            return this.IsSubmittable;
        };
        builder.UpdateScale += () =>
        {
            // A zero scale hides the submit button while a zoomed photo covers the form.
            if (this.IsHideInputForm)
            {
                return Vector3.zero;
            }
            return Vector3.one;
        };
        builder.Update += () =>
        {
            if (this.IsSubmittable)
            {
                // Pulses alpha as sin(angle) between 15 and 165 degrees, so it never fully fades.
                // Example: 90 gives 1, and after 165 it wraps back to 15, about 0.26.
                angle += 3f;
                uiSprite.alpha = Mathf.Sin(angle * Mathf.Deg2Rad);
                if (angle > 165)
                {
                    angle = 30 - 15; //  30 - 15のの理由は360度回る前に青に戻っているためつじつまを合わせ
                }
                return;
            }
            uiSprite.alpha = 1;
            // Resets so the next pulse starts from 48 degrees.
            angle = 45;
        };

        return builder;
    }

    /// <summary>
    /// シーン移行演出
    /// </summary>
    /// <returns></returns>
    IVFPanelBuilder CreateSceneMovePanel()
    {
        GameObject gameObject = null;
        float timer = 0f;
        bool isFinished = false;
        VFPanelBuilder builder = new VFPanelBuilder(obj =>
        {
            gameObject = obj;
        });
        builder.NameAndDepth = PanelDepth.Foreground;
        builder.Update += () =>
        {
            if (isFinished) { return; }
            timer += Time.deltaTime;
            // Waits 1.5 s after the last post before playing the completion animation.
            if (timer < 1.5f) { return; }
            CreatePrefabBuilder().Create(gameObject);
            isFinished = true;
        };
        return builder;
    }

    /// <summary>
    /// 演出プレハブ生成
    /// </summary>
    /// <returns></returns>
    IVFGameObjectBuilder CreatePrefabBuilder()
    {
        float timer = 0;
        bool isAnimationEnd = false;
        VFPrefabBuilder builder = new VFPrefabBuilder(gameObject =>
        {
            Animation animation = gameObject.GetComponent<Animation>();
            VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
        });
        CompleteEffectPrefab prefab = new CompleteEffectPrefab();
        builder.Prefab = prefab;
        builder.NameAndDepth = StoryChatDepth.Complete;
        builder.AddSetting += (gameObject) =>
        {
            VFAnimationController animationController = gameObject.GetComponent<VFAnimationController>();
            animationController.OnAnimationEnd += () =>
            {
                isAnimationEnd = true;
            };
        };
        builder.Update += () =>
        {
            if (!isAnimationEnd) { return; }
            // Holds one second after the animation ends before leaving.
            if (timer < 1)
            {
                timer += Time.deltaTime;
                return;
            }
            // Does nothing once Destroy has cleared the talk or the talk list.
            if (SessionManager.StoryChatPost.Talk == null || SessionManager.StoryChatTalk.TalkList == null) { return; }
            if (!SessionManager.StoryChatTalk.IsAllComplete)
            {
                // Saving the talk as finished makes DaoCallback show it fully read on the next
                // visit.
                StoryChatPrefs.Save(SessionManager.StoryChatPost.Talk.TalkId);
                this.IsKeepTalkList = true;
                Scene.StoryChat.Move();
            }
            else
            {
                StoryManager.ContinueStory();
            }
            // Reset so the scene move runs only once.
            isAnimationEnd = false;
        };
        return builder;
    }

    /// <summary>
    /// エフェクト再生中かどうか
    /// </summary>
    /// <param name="currentPost"></param>
    /// <returns></returns>
    bool IsEffectPost(StoryChatPostDto currentPost)
    {
        // Effect-only means an effect id with no text, thumbnail or stamp.
        return currentPost != null && currentPost.EffectSetId != 0 && currentPost.Text == null && currentPost.Thumbnail == null && currentPost.Stamp == null;
    }

    void CreatePostBuilder(StoryChatPostDto currentPost)
    {
        IVFGameObjectBuilder gameObjectBuilder = null;
        if (IsEffectPost(currentPost))
        {
            // Takes BottomPost's position and height, so the effect adds no height to the list.
            currentPost.LocalPos = this.BottomPost.LocalPos;
            currentPost.Height = this.BottomPost.Height;
            var effectBuilder = new SearchEffectBuilder();
            effectBuilder.EffectSetId = currentPost.EffectSetId;
            effectBuilder.Sqlite = ResourceSqlite.StoryChat;
            effectBuilder.Callback += () =>
            {
                CreateWaitingPost = null;
            };
            effectBuilder.Create();
            return;
        }
        if (currentPost.Friend == null)
        {
            if (currentPost.Thumbnail != null)
            {
                ZoomImageDto zoomImage = new ZoomImageDto();
                zoomImage.Image = currentPost.Image;
                zoomImage.Title = SessionManager.StoryChatPost.Talk.FriendName;
                zoomImage.Callback += () =>
                {
                    IsHideInputForm = false;
                };
                Action effect = () =>
                {
                    VFSceneManager.SceneController.StartCoroutine(HideInputForm());
                };
                gameObjectBuilder = StoryChatPostBuildHelper.CreateMyPhotoPanelBuilder(currentPost, zoomImage, effect);
            }
            else if (currentPost.Stamp != null)
            {
                gameObjectBuilder = StoryChatPostBuildHelper.CreateMyStampPanelBuilder(currentPost);
            }
            else
            {
                gameObjectBuilder = StoryChatPostBuildHelper.CreateMyMessagePanelBuilder(currentPost);
            }

            // ReadTime rules: 0 or more shows a read mark after that many seconds. -1 defers the
            // mark to ReadMarkList until a friend post or a timed mark flushes it. Any other value
            // shows no mark.
            if (0 <= currentPost.ReadTime)
            {
                gameObjectBuilder.Create(this.ScrollView, gameObject =>
                {
                    StoryChatReadMarkDto readMarkDto = new StoryChatReadMarkDto();
                    readMarkDto.ReadingPost = currentPost;
                    readMarkDto.Parent = gameObject;
                    VFSceneManager.SceneController.StartCoroutine(CreateReadMark(readMarkDto));
                });
            }
            else if (currentPost.ReadTime == -1)
            {
                gameObjectBuilder.Create(this.ScrollView, gameObject =>
                {
                    StoryChatReadMarkDto readMarkDto = new StoryChatReadMarkDto();
                    readMarkDto.ReadingPost = currentPost;
                    readMarkDto.Parent = gameObject;
                    this.ReadMarkList.Add(readMarkDto);
                });
            }
            else
            {
                gameObjectBuilder.Create(this.ScrollView);
            }
        }
        else
        {
            if (currentPost.Thumbnail != null)
            {
                ZoomImageDto zoomImage = new ZoomImageDto();
                SearchEffectBuilder effectBuilder = new SearchEffectBuilder();
                if (currentPost.Image != null && currentPost.EffectSetId != 0)
                {
                    effectBuilder.CallerScene = Scene.Name.StoryChat;
                    effectBuilder.EffectSetId = currentPost.EffectSetId;
                    effectBuilder.Sqlite = ResourceSqlite.StoryChat;
                    effectBuilder.Callback += () =>
                    {
                        // Once the effect has played, the post no longer counts as an effect post
                        // in IsEffectPost or in CreatePost's EffectSetId check.
                        currentPost.EffectSetId = 0;
                    };
                    zoomImage.Callback += () =>
                    {
                        // Clears the waiting post only if this photo is still the one being
                        // processed, so a later waiting post is not released by mistake.
                        if (this.CreateWaitingPost == currentPost)
                        {
                            CreateWaitingPost = null;
                        }
                    };
                }
                zoomImage.Image = currentPost.Image;
                zoomImage.Title = SessionManager.StoryChatPost.Talk.FriendName;
                zoomImage.Callback += () =>
                {
                    IsHideInputForm = false;
                };
                Action effect = () =>
                {
                    VFSceneManager.SceneController.StartCoroutine(HideInputForm());
                };
                gameObjectBuilder = StoryChatPostBuildHelper.CreateOtherPhotoPanelBuilder(currentPost, zoomImage, effectBuilder, effect);
            }
            else if (currentPost.Stamp != null)
            {
                gameObjectBuilder = StoryChatPostBuildHelper.CreateOtherStampPanelBuilder(currentPost);
            }
            else
            {
                gameObjectBuilder = StoryChatPostBuildHelper.CreateOtherMessagePanelBuilder(currentPost);
            }
            // A friend reply marks every deferred player post as read before the reply appears.
            CreateReadMarks();
            gameObjectBuilder.Create(this.ScrollView);
        }

    }

    /// <summary>
    /// アニメーションを遅らせ、存在しない座標から表示しないようにする
    /// </summary>
    /// <param name="animation"></param>
    /// <returns></returns>
    static IEnumerator AnimationCoroutine(Animation animation)
    {
        // The delay keeps the animation from starting at a position not yet set.
        yield return new WaitForSeconds(0.5f);
        animation.Play(animation.clip.name);
    }

    IEnumerator HideInputForm()
    {
        // The form hides 0.2 s after the photo is tapped; the zoom callback shows it again.
        yield return new WaitForSeconds(0.2f);
        IsHideInputForm = true;
    }

    VFFieldBuildHelper CreateFieldBuildHelper()
    {
        IDictionary<string, System.Func<object>> info = new Dictionary<string, System.Func<object>>();

        info["未読件数"] = () => {
            return SessionManager.StoryChatTalk.UnreadNumber;
        };
        info["調査パートフラグ"] = () => {
            return SessionManager.StoryChatTalk.IsSearch;
        };
        info["トーク相手の名前"] = () => {
            if (SessionManager.StoryChatPost.Talk != null) { return SessionManager.StoryChatPost.Talk.FriendName; }
            return null;
        };
        info["トークID"] = () => {
            if (SessionManager.StoryChatPost.Talk != null) { return SessionManager.StoryChatPost.Talk.TalkId; }
            return null;
        };
        info["未読があるフラグ"] = () => {
            if (SessionManager.StoryChatPost.Talk != null) { return SessionManager.StoryChatPost.Talk.HasUnreadPost; }
            return null;
        };
        info["表示しようとしている発言の発言者"] = () => {
            // A null Friend marks the player's own post; the debug view shows it under the fixed
            // label.
            if (CreateWaitingPost != null) { return CreateWaitingPost.Friend ?? "ヒロイン"; }
            return null;
        };
        
        return new VFFieldBuildHelper(info);
    }
}

/*
 * Builds the love part screen: a base panel holding a background, a help button, a vertical scroll
 * view and a scrollbar prefab, then fills the scroll view with one button per episode type in the
 * session. The filling runs in a coroutine after a short wait. It reads ScrollObject and
 * ScrollbarPrefabObject, which are set only by AddSetting callbacks once the panel is created.
 * When the session stored an episode type to return to, the coroutine opens the summary or chapter
 * screen instead. A static IsDestroy flag, raised when leaving for another screen, is fed to the
 * panel builder and cleared after destruction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Love編(チャレンジ楽曲)一覧の作成
/// </summary>
public static class StoryMapLovePartBuildHelper
{
    /// <summary>
    /// These values are handed to NameAndDepth; they follow declaration order, so reordering
    /// members changes the value each one passes.
    /// </summary>
    private enum Depth
    {
        Background,
        ComingSoon,
        WhatsLovePartButton,
        ItemBackground,
        ScrollbarPrefab,
    }

    // ScrollViewの大きさ
    private static int ScrollViewHeight = 491;
    private static int ScrollViewWidth = 440;
    /// <summary>
    /// Vertical distance between rows in the episode grid, also counted once per row when computing
    /// ScrollHeight.
    /// </summary>
    private static int ItemHeight = 210;

    // 既に破棄しているかどうか
    // 破棄前にChildrenItemを作成してしまうと、エラーが発生するので、強制的に破棄する
    private static bool IsDestroy = false;

    /// <summary>
    /// Static, so they outlive the panel and are overwritten each time its callbacks run; both stay
    /// null until a panel has been created.
    /// </summary>
    private static GameObject ScrollObject;
    private static GameObject ScrollbarPrefabObject;

    /// <summary>
    /// 背景オブジェクトを生成します
    /// </summary>
    public static IVFGameObjectBuilder Create()
    {
        // CreatePanel also starts the child coroutine, which therefore begins before panel.Create
        // below runs.
        var panel = CreatePanel();

        // ScrollViewの初期化
        StoryMapLovePartEpisodeScrollBuildHelper.EpisodeScrollObject = null;

        // Unity's bool conversion is false for both null and a destroyed object, so the panel is
        // created only under a live base panel.
        if (StoryMapScene.SceneBasePanelGameObject)
        {
            panel.Create(StoryMapScene.SceneBasePanelGameObject);
        }

        Debug.Log("SessionManager.StoryMap.EpisodeTypeId : " + SessionManager.StoryMap.EpisodeTypeId);

        return panel;
    }

    /// <summary>
    /// 楽曲一覧の画面を作成.
    /// </summary>
    private static VFPanelBuilder CreatePanel()
    {
        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Base;
        panelBuilder.Children.Add(CreateBackgroundBuilder());

        // The panel builder reads the static flag through this delegate, so setting IsDestroy true
        // elsewhere reaches it; AfterDestroy resets the flag so the next build starts from false.
        panelBuilder.IsDestroy += () => IsDestroy;
        panelBuilder.AfterDestroy += () => IsDestroy = false;

        VFSceneManager.SceneController.StartCoroutine(CreateChildrenItemCoroutine());

        return panelBuilder;
    }

    /// <summary>
    /// コルーチンでChildrenの作成
    /// </summary>
    /// <returns></returns>
    private static IEnumerator CreateChildrenItemCoroutine()
    {
        // Gives panel.Create in Create time to run the AddSetting callbacks that set ScrollObject
        // and ScrollbarPrefabObject.
        yield return new WaitForSeconds(0.1f);

        // A positive EpisodeTypeId means a place to return to was stored. It is reset to 0
        // afterwards, so only the first build after it is set resumes. If NowPlace is neither
        // Summary nor Chapter, nothing is built and the id is still cleared.
        if (SessionManager.StoryMap.EpisodeTypeId > 0)
        {
            // コマンドの先、もし月歌選択画面から開始した場合、そこからスタートする
            StoryMapLovePartSummaryBuildHelper.CurrentEpisodeTypeId = SessionManager.StoryMap.EpisodeTypeId;
            if (SessionManager.StoryMap.NowPlace == StorymapNowPlace.Summary)
            {
                // エピソードIdによって、表示するページが異なる
                // エピソードPickupからの場合は、SndIDから対象を特定するために、Summaryで除外フラグを変更しておく
                IsDestroy = true;
                StoryMapLovePartSummaryBuildHelper.Create(SessionManager.StoryMap.EpisodeTypeId);
            }
            else if (SessionManager.StoryMap.NowPlace == StorymapNowPlace.Chapter)
            {
                IsDestroy = true;
                // Looks up the episode by LoveSummaryEpisodeIndex, so that index must be in range
                // for LoveEpisodeDtoData.
                StoryMapLovePartChapterBuildHelper.Create(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeId);
            }
            // 初期化させておく
            SessionManager.StoryMap.EpisodeTypeId = 0;
        }
        else
        {
            CreateChildrenItemBuilderList();
        }
    }

    /// <summary>
    /// 背景の作成.
    /// </summary>
    private static VFGameObjectBuilder CreateBackgroundBuilder()
    {
        var background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.Texture = new DlTexture("bg_storymap_love.png");
        background.Position = new VFPosition(0, -21.5f, 0);
        background.Children.Add(CreateWhatsLovePartButtonBuilder());
        background.Children.Add(CreateScrollViewBuilder());
        background.Children.Add(CreateScrollBarPrefabBuilder());


        // 最初のチュートリアルの場合
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TL00)
        {
            // Runs while the builder tree is assembled inside CreatePanel, so the tutorial step
            // and its popup are set up before the panel itself is created.
            StoryMapTutorialHelper.Create();
            StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TL00WaitWhatsLovePopup);

            // Style確認した場合
            if (SessionManager.UserStatus.SubmissionFlag == true)
            {
                StoryMapLovePartCharDetailBuildHelper.Create(new DlTexture("object_storymap_popup_lovepart_introduction.png"));
            }
            // Style確認していない場合
            else
            {
                StoryMapLovePartCharDetailBuildHelper.Create(
                    new DlTexture("object_storymap_lovepart_recommend.png"));
            }
        }

        return background;
    }

    /// <summary>
    /// ラブ世界観第2部より実装(文章)
    /// </summary>
    private static VFGameObjectBuilder CreateComingSoonBuilder()
    {
        var letter = new VFGameObjectBuilder();

        letter.NameAndDepth = Depth.ComingSoon;
        letter.Texture = StoryMapTexture.ComingSoon;
        letter.Position = new VFPosition(0, -12, 0);

        return letter;
    }

    /// <summary>
    /// Button:Lovepartボタン.
    /// </summary>
    private static VFGameObjectBuilder CreateWhatsLovePartButtonBuilder()
    {
        var whatsLovePartButton = new VFButtonBuilder();
        whatsLovePartButton.NameAndDepth = Depth.WhatsLovePartButton;
        whatsLovePartButton.Sprite = StoryMapAtlas.WhatsLovePartButton;
        whatsLovePartButton.LocalPosition = new VFPosition(154, 273, 0);
        whatsLovePartButton.SE = ResourceSE.SE_01;
        whatsLovePartButton.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        // Reads SubmissionFlag at click time to choose which introduction texture the popup shows.
        whatsLovePartButton.OnClick += delegate {
            // 回答済み（説明済み）かどうか
            if (SessionManager.UserStatus.SubmissionFlag)
            {
                StoryMapLovePartCharDetailBuildHelper.Create(new DlTexture("object_storymap_popup_lovepart_introduction.png"));
            }
            else
            {
                StoryMapLovePartCharDetailBuildHelper.Create(new DlTexture("object_storymap_lovepart_recommend.png"));
            }
        };

        return whatsLovePartButton;
    }

    /// <summary>
    /// ScrollViewを作成.
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        var builder = new VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Height = ScrollViewHeight;
        builder.Width = ScrollViewWidth;
        builder.DisableDragIfFits = true;
        builder.LocalPosition = new VFPosition(-5, -20, 0);
		// Stores the created scroll view's GameObject for the grid and for the scrollbar setup.
		builder.AddSetting += gameObject => ScrollObject = gameObject;
        return builder;
    }

    /// <summary>
    /// ScrollViewの中身の楽曲アイテムを作成.
    /// </summary>
	private static IList<IVFGameObjectBuilder> CreateChildrenItemBuilderList()
    {

		var builderList = new List<IVFGameObjectBuilder>();

        // Stays 0 when there are five or fewer episodes, which later turns scrolling off.
        int ScrollHeight = 0;

        // 5エピソード以下の場合は、位置を調整する
        if (SessionManager.StoryMap.LoveEpisodeTypeDtoList.Count <= 5)
        {
            // Fixed slots: three across the top and two centred 218 below. Entry i takes slot i,
            // so this layout holds at most five entries.
            var positionList = new List<VFPosition>()
            {
                new VFPosition(-140, 0),
                new VFPosition(5 , 0),
                new VFPosition(150, 0),
                new VFPosition(-68, -218),
                new VFPosition(80, -218)
            };

            var episodeTypeDtoListCount = SessionManager.StoryMap.LoveEpisodeTypeDtoList.Count;
            for (int i = 0; i < episodeTypeDtoListCount; ++i)
            {
                var episodeTypeDto = SessionManager.StoryMap.LoveEpisodeTypeDtoList[i];

                // エピソードパネル
                var background = CreateItemBackgroundBuilder(episodeTypeDto, positionList[i]);
                // Each panel is created straight under ScrollObject.
                background.Create(ScrollObject);
            }
        }
        else
        {
            var columnPositions = new float[] { -140, 5, 150 };
            var index = 0;
            foreach (var episodeTypeDto in SessionManager.StoryMap.LoveEpisodeTypeDtoList)
            {
                // 横のポジション
                var x = index % columnPositions.Length;
                // 縦のポジション
                var y = index / columnPositions.Length;

                // Example: the fifth entry (index 4) lands in column 4 % 3 = 1 at x 5, and in row
                // 4 / 3 = 1 at y -210.
                var yPos = y * ItemHeight;
                // エピソードパネル
                var background = CreateItemBackgroundBuilder(episodeTypeDto, new VFPosition(columnPositions[x], -yPos, 0));
                background.Create(ScrollObject);

                index++;
            }

            // index equals the entry count here: 7 entries give (7 / 3 + 1) * 210 = 630, which is
            // above 491, so the scrollbar is shown.
            ScrollHeight = ((index / columnPositions.Length) + 1) * ItemHeight;
        }

        var scrollView = ScrollObject.GetComponent<UIScrollView>();
        // Resets the view to its start after the panels are added, before deciding whether it
        // scrolls.
        scrollView.ResetPosition();
        {
            // The scrollbar was created off screen and moves into view only when the content is
            // taller than the 491-high view.
            if (ScrollHeight > ScrollViewHeight)
            {
                // スクロールバー位置調整
                var barComponent = ScrollbarPrefabObject.GetComponent<UIScrollBar>();

                // 本来どちらの指定なのかわからないが、以下は右寄せ
                barComponent.transform.localPosition = new Vector3(225f, -20);
            }
            else
            {
                // The content fits, so scrolling is turned off and the scrollbar stays at its
                // off-screen position.
                scrollView.enabled = false;
            }
        }

        return builderList;
    }

    /// <summary>
    /// Prefab：ラブストーリーBOXとムービーの作成
    /// </summary>
    private static VFGameObjectBuilder CreateItemBackgroundBuilder(StoryMapLoveEpisodeTypeDto dto, VFPosition position)
    {
        var itemBackgroundBuilder = new VFButtonBuilder();
        itemBackgroundBuilder.LocalPosition = position;
        itemBackgroundBuilder.NameAndDepth = Depth.ItemBackground;
        itemBackgroundBuilder.HasBoxCollider = true;
        itemBackgroundBuilder.SE = ResourceSE.SE_01;
        itemBackgroundBuilder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        // Lets drags on an episode panel scroll the list.
        itemBackgroundBuilder.AddSetting += gameObject => gameObject.AddComponent<UIDragScrollView>();

        // 開放条件によって、nameを変更.
        if (dto.ReleaseFlag)
        {
            // Released episode types get the released texture and a click handler; unreleased ones
            // get their own texture and no handler.
            itemBackgroundBuilder.Texture = dto.ReleasedFileName;
            itemBackgroundBuilder.OnClick += () => {
                // Opens the summary at its first episode; IsDestroy is then set so the panel
                // builder treats this screen as destroyed.
                SessionManager.StoryMap.LoveSummaryEpisodeIndex = 0;
                StoryMapLovePartSummaryBuildHelper.Create(dto.EpisodeTypeId);

                IsDestroy = true;
                // ラブなら初めての場合
                if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TL00 && dto.EpisodeTypeId == 2)
                {
                    // During the first tutorial, opening episode type 2 advances the tutorial to
                    // its next step.
                    StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TL00MiniPopup1);
                }
            };
        }
        else
        {
            itemBackgroundBuilder.Texture = dto.UnreleasedFileName;
        }

        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TL00 && dto.EpisodeTypeId == 2)
        {
            // Passes OnClick as it stands after the branch above, so the tutorial arrow triggers
            // the same handler as a tap; for an unreleased type no handler was added.
            StoryMapTutorialHelper.SetOnClickAction(StoryMapTutorialHelper.TutorialMap.TL00Arrow1, itemBackgroundBuilder.OnClick);
        }

        return itemBackgroundBuilder;
    }

    /// <summary>
    /// 縦向きスクロールバーを作成.
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollBarPrefabBuilder()
    {
        var builder = new VFPrefabBuilder();

        LoadVerticalScrollbarPrefab loadPrefab = new LoadVerticalScrollbarPrefab();
        builder.Prefab = loadPrefab;

        // 初期表示時は画面外に設定する
        builder.LocalPosition = ScreenUtil.OffscreenPosition;

        builder.NameAndDepth = Depth.ScrollbarPrefab;
		builder.AddSetting += gameObject =>
		{
			// Reads ScrollObject, so the scroll view's callback must already have run; the scroll
			// view is added to the background before this prefab.
			ScrollbarPrefabObject = gameObject;

			// 画面切り替え時に利用できなくなるので、ここでクラス変数に代入しておく
			UIScrollView scrollView = ScrollObject.GetComponent<UIScrollView>();
			UISprite uiSprite = ScrollbarPrefabObject.GetComponent<UISprite>();
			// Matches the bar sprite height to the 491 scroll view height.
			uiSprite.height = ScrollViewHeight;
			UIScrollBar uiScrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();
			// Links the bar to the scroll view so the bar follows its vertical position.
			scrollView.verticalScrollBar = uiScrollBar;
		};

        return builder;
    }

}

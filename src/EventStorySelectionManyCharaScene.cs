/*
 * Builds a character-selection screen for an event story. Three DAO callbacks load shared scene
 * data, per-character entries and a list of cleared IDs into static fields. Create then assembles
 * a background panel whose child builders store the GameObjects they create back into those
 * statics. Tapping an icon fills the placeholder character, text and name-belt textures, moves the
 * highlight frame and writes the chosen ID to the story session. The enter button then shows a
 * coming-soon popup or a replay or not-cleared attention dialog before continuing the story. The
 * last character entry becomes the back-to-prologue button, and a coroutine started by Create runs
 * the icon carousel and the first character animation at half-second steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Every field is static, so values set by builder callbacks or clicks persist across instances of
/// the scene until they are overwritten.
/// </summary>
public class EventStorySelectionManyCharaScene : AbstractVFScene
{
    // タップされた際の処理はできるだけここに記入し、キャラ個別のフローには影響させないように考慮してください

    #region 列挙型

    private enum Depth
    {
        /// <summary>
        /// Each member is handed to a builder through NameAndDepth, so the list order is the order
        /// the framework receives these elements in.
        /// </summary>
        Base,                   // ベース画像
        StoryAndRewardBase,     // ストーリー&報酬ボタン
        StoryAndRewardBtn,      // ストーリー&報酬ボタン
        CharaIconCaptionBase,   // キャラアイコンの説明文背景
        CharaIconBase,          // キャラアイコンの背景
        CharaIcon,              // キャラアイコン
        ClearedIcon,            // クリア済みアイコン
        ComingSoonIcon,         // 開催準備中アイコン
        HiliteIcon,             // ハイライトアイコン
        CharaDoubtTextBelt,     // 疑惑画像テキストの背景
        CharaDoubtText,         // 疑惑画像テキスト
        CharaDoubtText2,        // 疑惑画像テキスト
        HeroineImage,           // ヒロイン画像
        CharaImage,             // キャラ画像
        EnterBtn,               // 疑惑開始ボタン
        BackToPrologueButton     // ネタバレ防止に戻るボタン
    }

    private enum Status
    {
        Idle,               // 何も表示されていない
        BaseOnly,           // ベース画像が表示されている
        HeroineAnimeStart,  // ヒロインアニメーション開始
        HeroineAnime,       // ヒロインアニメーション実行中
        CharBranchAnimeStart,// キャラ分岐アニメーション開始
        CharAnimeStart,     // キャラアニメーション開始
        CharAnime           // キャラアニメーション実行中
    }

    #endregion 列挙型

    /// <summary>
    /// Set by the animation prefab's callback in CreatePrefabBuilder. Read by AnimationCoroutine
    /// and by every icon click, neither of which checks it for null.
    /// </summary>
    private static EventCharaSelectScrollAnimationController Controller;
    /// <summary>
    /// Recreated empty by each Create call, then filled in creation order by the icon builders'
    /// callbacks before PlayIcon receives it.
    /// </summary>
    private static List<GameObject> CharaIconList;              // アイコン要素
    private static GameObject Target;                           // キャラ画像要素
    private static GameObject Text;                             // テキスト要素
    private static GameObject Button;                           // 決定ボタン
    private static GameObject Text2;                            // テキスト要素2
    private static GameObject CharaNameBelt;                    // キャラ名ベルト
    private static GameObject StoryAndRewardButton;             // ストーリー&報酬ボタン  
    private static DoubtStartAnimationController DoubtStartController; // 疑惑開始アニメーションコントローラ

    private static UITexture HiliteIconTexture;            // ハイライトキャラアイコンテクスチャ
    /// <summary>
    /// Starts as an empty list, so Contains calls return false before DaoCallback3 runs. The
    /// callback replaces the whole list rather than appending to it.
    /// </summary>
    private static List<int> ClearedChoiceNumberList = new List<int>(); // ステージクリアリスト

    private static EventStorySelectionCharaDto CharaDto;             // 疑惑シーン汎用データDto
    /// <summary>
    /// Every entry except the last becomes a character icon; the last entry supplies the
    /// back-to-prologue button.
    /// </summary>
    private static IList<EventStorySelectionCharaInfoDto> CharaInfoDtoList;    // 疑惑シーンキャラ別データリストDto

    /// <summary>
    /// Set only by an icon click and not reset by Create, so the enter button reads whichever entry
    /// was tapped last, or entry 0 if none was.
    /// </summary>
    private static int CharaIndex;       // キャラリストのインデックス

    // 以下はキャンセラによる表示ズレ防止のための対応
    private static UIScrollView scrollView;
    // 上記処理ここまで

    #region Daoリスト取得

    protected override IList<IVFDao> DaoList
    {
        // Builds three new DAOs on each get. Their callbacks store results in the static fields
        // that Create and the builder methods read.
        get
        {
            IList<IVFDao> list = new List<IVFDao>();
            // This DAO and the next read the same resource, one for the shared scene data and one
            // for the per-character list.
            list.Add(new EventStorySelectionCharaDao(ResourceSqlite.EventStorySelectionChara, DaoCallback));
            list.Add(new EventStorySelectionCharaInfoDao(ResourceSqlite.EventStorySelectionChara, DaoCallback2));
            list.Add(new EventStorySelectionCharaClearInfoDao(DaoCallback3));

            return list;
        }
    }

    #endregion Daoリスト取得

    #region PanelBuilder リスト


    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM01;
        }
    }

    /// <summary>
    /// Adds the header, the footer and then the scene panel. If CharaInfoDtoList is still null,
    /// Create returns null and that null is added to the list.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            List<IVFPanelBuilder> list = new List<IVFPanelBuilder>();

            // 見出しヘッダ生成
            list.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            // フッタ生成
            list.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.EventDoubtCharaSelectionState));            
            // パネル生成
            list.Add(Create());
            return list;
        }
    }
    #endregion PanelBuilder リスト    

    /// <summary>
    /// パネル作成
    /// </summary>
    public static IVFPanelBuilder Create()
    {
        // Returning here also skips starting the animation coroutine.
        if (CharaInfoDtoList == null) { return null; }

        // キャラアイコンリストを作成
        CharaIconList = new List<GameObject>();
        
        // BGパネル作成
        VFPanelBuilder builder = new VFPanelBuilder();
        // All scene elements are children of this one background-depth panel, ordered within it by
        // their Depth values.
        builder.NameAndDepth = PanelDepth.Background;

        // プレハブ作成
        builder.Children.Add(CreateBackgroundBuilder());

        // 疑惑開始ボタン作成
        builder.Children.Add(CreateEnterButtonBuilder());

        // ストーリー＆報酬ボタンと台座画像
        builder.Children.Add(CreateStoryAndRewardBaseBuilder());

        // キャラ画像作成
        builder.Children.Add(CreateCharaImageBuilder());

        // ハイライトキャラアイコン
        builder.Children.Add(CreateCharaHiliteIconBuilder());

        // キャラ解説フキダシ画像作成
        builder.Children.Add(CreateCharaInfoImage1Builder());
        // The second speech bubble is built separately so it can sit at its own position and depth
        // (CharaDoubtText2).
        builder.Children.Add(CreateCharaInfoImage2Builder());

        // キャラ名ベルト作成
        builder.Children.Add(CreateCharaNameBeltBuilder());

        // アニメーション作成
        builder.Children.Add(CreatePrefabBuilder());

        // キャラアイコン作成
        List<IVFGameObjectBuilder> charaBuilderList = CreateCharaIconBuilderList(CharaInfoDtoList);
        // Icon builders are added after the animation prefab. Their callbacks append to
        // CharaIconList, which the coroutine passes to PlayIcon.
        foreach (IVFGameObjectBuilder charaBuilder in charaBuilderList)
        {
            builder.Children.Add(charaBuilder);
        }
        // ネタバレ防止に戻るアイコン作成
        builder.Children.Add(CreateBackToPrologueButtonBuilder(CharaInfoDtoList[CharaInfoDtoList.Count - 1]));
       

        //IL2CPP対策のためにコルーチンをスクリプトにパラメータで渡すのをやめて、
        //静的コルーチンに渡すよう変更
        VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());
        // Unity's StartCoroutine runs AnimationCoroutine up to its first yield right away, so the
        // first 0.5 s wait has already begun when the builder is returned.
        return builder;
    }

    /// <summary>
    /// Stores the shared file references (background, buttons, frame, badges) that the builder
    /// methods dereference without null checks.
    /// </summary>
    private void DaoCallback(EventStorySelectionCharaDto dto)
    {
        CharaDto = dto;
    }

    /// <summary>
    /// Create returns null until this callback has stored a list.
    /// </summary>
    private void DaoCallback2(IList<EventStorySelectionCharaInfoDto> dtoList)
    {
        CharaInfoDtoList = dtoList;
    }

    /// <summary>
    /// Used both to add cleared badges when icons are built and by the enter button to choose
    /// between the replay and not-cleared dialogs.
    /// </summary>
    private void DaoCallback3(List<int> dtoList)
    {
        ClearedChoiceNumberList = dtoList;
    }

    /// <summary>
    /// Waits 0.5 s and starts the carousel over all icons. It then reparents the highlight frame
    /// under the scroll view so the frame moves with the icons. After another 0.5 s, about 1 s in
    /// total, it plays the character image and text animation.
    /// </summary>
    static IEnumerator AnimationCoroutine()
    {
        // 0.5秒待つ
        yield return new WaitForSeconds(0.5f);

        // カルーセル動作させる
        // キャラアイコンの情報を渡したらキャラアイコンの数だけアニメーションをかける
        Controller.PlayIcon(CharaIconList);

        // ハイライトアイコンをスクロールコントローラの子にセットする
        HiliteIconTexture.gameObject.transform.parent = scrollView.gameObject.transform;

        // 0.5秒待つ
        yield return new WaitForSeconds(0.5f);

        // 再生　キャラ画像とテキストを渡して終了
        Controller.PlayTarget(Target, Text);
        yield break;
    }

    #region オブジェクトビルダ生成

    /// <summary>
    /// The callback keeps the prefab's scroll animation controller and the first UIScrollView found
    /// among its children. AnimationCoroutine needs both of these later.
    /// </summary>
    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        VFPrefabBuilder builder = new VFPrefabBuilder(delegate(GameObject gameObject)
        {
            Controller = gameObject.GetComponent<EventCharaSelectScrollAnimationController>();

            // バグ対応
            scrollView = gameObject.GetComponentInChildren<UIScrollView>();
        });

        EventCharaSelectScrollPrefab prefab = new EventCharaSelectScrollPrefab();
        builder.Name = "CharaSelectAnimRoot";
        builder.Prefab = prefab;

        return builder;
    }

    // 背景
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        // Has no callback because nothing later refers to the background. Its texture comes from
        // CharaDto, so DaoCallback must already have run.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = Depth.Base;
        builder.Texture = CharaDto.BackgroundFile;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        return builder;
    }

    // ボタン
    private static IVFGameObjectBuilder CreateEnterButtonBuilder()
    {
        // Keeps the created button in Button. AddSetting hides it with alpha 0 until an icon click
        // sets the alpha to 1.
        VFButtonBuilder builder = new VFButtonBuilder(delegate(GameObject gameObject)
        {
            Button = gameObject;
        });
        builder.NameAndDepth = Depth.EnterBtn;
        builder.LocalPosition = new VFPosition(-89, -296, 0);
        builder.Texture = CharaDto.OkButtonFile;
        builder.SE = ResourceSE.SE_03;
		builder.AddSetting += delegate(GameObject gameObject)
        {
			UITexture texture = gameObject.GetComponent<UITexture>();
			texture.alpha = 0;
        };

        // Has three outcomes, checked in this order. If the selected entry has ComingSoonFlag set,
        // a close-only popup shows its ComingSoonTitle and ComingSoonBody and nothing else
        // happens. Otherwise, an ID found in ClearedChoiceNumberList opens the replay dialog. Any
        // other ID opens the not-cleared dialog.
        builder.OnClick += delegate()
        {
            // 開催準備中アイコンチェック
            if (CharaInfoDtoList[CharaIndex].ComingSoonFlag)
            {
                // 開催準備中ポップアップ作成
                PopupBuildHelper.CreateCommonClosePopup(CreatePopupLabelBuilderList(CharaInfoDtoList[CharaIndex].ComingSoonTitle, CharaInfoDtoList[CharaIndex].ComingSoonBody), null, PopUpAtlas.CommonMaskBackground);
                return;
            }

            if (ClearedChoiceNumberList.Contains(CharaInfoDtoList[CharaIndex].EventCharaInfoId))
            {
                //IL2CPP対策のためにActionを静的に与えるように変更
                EventStorySelectionReplayAttentionBuildHelper.Create(new System.Action(() =>
                {
                    // 選択肢番号をセッションにセット　ストーリーマネージャを呼んで終了
                    SessionManager.Story.ChoiceNumber = CharaInfoDtoList[CharaIndex].EventCharaInfoId;
                    // The indicator flag is false only for the duration of the ContinueStory call
                    // and is set back to true right afterwards.
                    SessionManager.Story.IsShowIndicator = false;
                    StoryManager.ContinueStory();
                    SessionManager.Story.IsShowIndicator = true;
                }));
            }
            else
            {
                // ComingSoonTitle fills the format argument of the not-cleared message.
                IVFMessage message = new VFMessage(string.Format(Message.NotClearCharaSelectedBody.Message, CharaInfoDtoList[CharaIndex].ComingSoonTitle));
                //IL2CPP対策のためにActionを静的に与えるように変更
                EventStorySelectionCharaAttentionBuildHelper.Create(message, new System.Action(() =>
                {
                    // ChoiceNumber is not set here; it still holds the value written by the last
                    // icon click.
                    StoryManager.ContinueStory();
                }));
            }
        };

        return builder;
    }

    /// <summary>
    /// ポップアップ本文ラベルビルダリスト取得
    /// </summary>
    /// <returns></returns>
    private static IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList(string title, string body)
    {
        // Returns the title label first and the body label second, both at PopupDepth.Label.
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();

        // タイトルラベル
        list.Add(CreatePopupTitleLabel(title));

        // 本文ラベル
        list.Add(CreatePopupBodyLabel(body));

        return list;
    }
    /// <summary>
    /// ポップアップタイトルラベル作成
    /// </summary>
    /// <returns></returns>
    private static VFLabelBuilder CreatePopupTitleLabel(string title)
    {
        VFLabelBuilder builder = new VFLabelBuilder(null);
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = new VFPosition(0, 68, 0);
        // The title text gets an NGUI-style [b] prefix so it renders in bold.
        builder.Message = new VFMessage("[b]" + title);

        // Both labels share a 296×172 box. The title sits at y 68 and the body at y -15, with a
        // smaller font and extra line spacing.
        builder.Height = 172;
        builder.Width = 296;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 22;
        builder.MaxLine = 8;
        builder.FontColor = SiteSettings.SiteColorMain;

        return builder;
    }
    /// <summary>
    /// ポップアップ本文ラベル作成
    /// </summary>
    /// <returns></returns>
    private static VFLabelBuilder CreatePopupBodyLabel(string body)
    {
        VFLabelBuilder builder = new VFLabelBuilder(null);
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = new VFPosition(-2, -15, 0);
        builder.Message = new VFMessage(body);

        builder.Height = 172;
        builder.Width = 296;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.MaxLine = 8;
        builder.SpacingY = 3;
        builder.FontColor = Color.black;

        return builder;
    }
    
    /// <summary>
    /// ボタン
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateStoryAndRewardButtonBuilder()
    {
        // Nested inside the reward base, so its position (52, 19) is relative to that base. A
        // click searches for the entry whose EventCharaInfoId equals the session ChoiceNumber and
        // opens that entry's story-and-reward image; if no entry matches, nothing opens.
        VFButtonBuilder builder = new VFButtonBuilder(null);
        builder.NameAndDepth = Depth.StoryAndRewardBtn;
        builder.LocalPosition = new VFPosition(52, 19, 0);
        builder.Texture = CharaDto.DetailButtonFile;
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += delegate()
        {
            // 選択されたキャラのストーリー＆使用可能日表示ポップアップを作成
            for (int i = 0; i < CharaInfoDtoList.Count; i++)
            {
                // 選択肢番号が現在のキャラ番号と一致
                if (SessionManager.Story.ChoiceNumber == CharaInfoDtoList[i].EventCharaInfoId)
                {
                    EventRouteDetailPopupBuildHelper.Create(new DlTexture(CharaInfoDtoList[i].StoryAndRewardFile.FileName));
                    // Only the first matching entry is used.
                    break;
                }
            }         
        };

        return builder;
    }

    /// <summary>
    /// ボタン台座
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateStoryAndRewardBaseBuilder()
    {
        // Keeps the base in StoryAndRewardButton. AddSetting hides it with alpha 0 until an icon
        // click sets the alpha to 1.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            StoryAndRewardButton = gameObject;
        });

        builder.NameAndDepth = Depth.StoryAndRewardBase;
        builder.LocalPosition = new VFPosition(133, -235, 0);
        builder.Texture = CharaDto.DetailButtonBackgroundFile;
        builder.AddSetting += delegate(GameObject gameObject)
        {
			UITexture texture = gameObject.GetComponent<UITexture>();
			texture.alpha = 0;
		};

        builder.Children.Add(CreateStoryAndRewardButtonBuilder());

        return builder;
    }

    /// <summary>
    /// キャラ表示画像
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCharaImageBuilder()
    {
        // A placeholder white texture at an offscreen position with alpha 0. An icon click swaps
        // in the character's standing pose and sets alpha 1.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            Target = gameObject;
        });

        builder.NameAndDepth = Depth.CharaImage;
        builder.Texture = new VFTexture("whiteBG.png");
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        builder.Width = 326;
        builder.Height = 380;

        builder.AddSetting += delegate(GameObject gameObject)
        {
			UITexture texture = gameObject.GetComponent<UITexture>();
			texture.alpha = 0;
		};

        return builder;
    }

    /// <summary>
    /// キャラ解説フキダシ1画像
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCharaInfoImage1Builder()
    {
        // A placeholder for the first speech bubble, kept in Text. An icon click replaces its
        // texture with CharaInfoFile1 and sets alpha 1.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            Text = gameObject;
        });

        builder.NameAndDepth = Depth.CharaDoubtText;
        builder.Texture = new VFTexture("whiteBG.png");
        builder.LocalPosition = new VFPosition(-90, -166, 0);
        builder.Width = 308;
        builder.Height = 126;
        builder.AddSetting += delegate(GameObject gameObject)
        {
			UITexture texture = gameObject.GetComponent<UITexture>();
			texture.alpha = 0;
		};

        return builder;
    }

    /// <summary>
    /// キャラ名ベルト画像
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCharaNameBeltBuilder()
    {
        // A placeholder for the name belt that an icon click fills from CharaInfoFile3. It has no
        // box collider, so it does not take taps.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            CharaNameBelt = gameObject;
        });

        builder.NameAndDepth = Depth.CharaDoubtTextBelt;
        builder.Texture = new VFTexture("whiteBG.png");
        builder.LocalPosition = new VFPosition(0, -125, 0);
        builder.Width = 480;
        builder.Height = 170;
        builder.HasBoxCollider = false;
        builder.AddSetting += delegate(GameObject gameObject)
        {
			UITexture texture = gameObject.GetComponent<UITexture>();
			texture.alpha = 0;
		};

        return builder;
    }

    /// <summary>
    /// キャラ解説フキダシ2画像
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCharaInfoImage2Builder()
    {
        // A placeholder for the second speech bubble, kept in Text2 and filled from CharaInfoFile2
        // on a click.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            Text2 = gameObject;
        });

        builder.NameAndDepth = Depth.CharaDoubtText2;
        builder.Texture = new VFTexture("whiteBG.png");
        builder.LocalPosition = new VFPosition(70, -16, 0);
        builder.Width = 313;
        builder.Height = 70;
        builder.AddSetting += delegate(GameObject gameObject)
        {
			UITexture texture = gameObject.GetComponent<UITexture>();
			texture.alpha = 0;
		};

        return builder;
    }
    
    /// <summary>
    /// ハイライトアイコン
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCharaHiliteIconBuilder()
    {
        // Has no creation callback; AddSetting keeps its UITexture instead. It starts at y 1000
        // and stays there until the first icon click moves it onto the selected icon.
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.HiliteIcon;
        builder.Texture = CharaDto.SelectedFrameFile;
        builder.LocalPosition = new VFPosition(0, 1000, 0);
        builder.HasBoxCollider = false;
        builder.AddSetting += delegate(GameObject gameObject)
        {
            HiliteIconTexture = gameObject.GetComponent<UITexture>();
            HiliteIconTexture.alpha = 1.0f;
        };

        return builder;
    }

    /// <summary>
    /// キャラアイコンリストを作成する
    /// </summary>
    /// <param name="dtoList"></param>
    /// <returns></returns>
    private static List<IVFGameObjectBuilder> CreateCharaIconBuilderList(IList<EventStorySelectionCharaInfoDto> dtoList)
    {
        // The last entry is left out. For example, 5 entries give icons for indexes 0 to 3 with
        // count 4, and entry 4 becomes the back button; a single entry gives no icons.
        List<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();

        // 最後の要素は戻るキャラなので、それ以外を作成
        int count = dtoList.Count - 1;
        for (int i = 0; i < count; i++)
        {
            list.Add(CreateCharaIconBuilder(dtoList[i], count, i));
        }

        return list;
    }

    /// <summary>
    /// キャラアイコン作成
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCharaIconBuilder(EventStorySelectionCharaInfoDto dto, int charaNum, int charaIndex)
    {
        // Each icon gets its own captured variable, set by its creation callback and read by its
        // own click handler to place the highlight.
        GameObject iconGameObject = null;

        VFButtonBuilder button = new VFButtonBuilder(delegate(GameObject gameObject)
            {
                iconGameObject = gameObject;
                CharaIconList.Add(gameObject);
            });

        button.NameAndDepth = Depth.CharaIcon;
        button.Texture = dto.CharaIconFile;
        // Every icon starts at the same position (-370, 0, 0); the carousel controller receives
        // all of them through CharaIconList.
        button.Position = new VFPosition(-370, 0, 0);
        button.SE = ResourceSE.SE_01;
        // アイコンクリック時の処理
        button.OnClick += delegate()
        {
            // ※キャラごとのフロー部分

			var heroineTexture = Target.GetComponent<UITexture>();
			// Textures are fetched with GetTexture on every click, replacing whatever the previous
			// selection showed.
			heroineTexture.mainTexture = dto.CharaStandingPoseFile.GetTexture();
			heroineTexture.alpha = 1;

			var text1Texture = Text.GetComponent<UITexture>();
			text1Texture.mainTexture = dto.CharaInfoFile1.GetTexture();
			text1Texture.alpha = 1;

			var text2Texture = Text2.GetComponent<UITexture>();
			text2Texture.mainTexture = dto.CharaInfoFile2.GetTexture();
			text2Texture.alpha = 1;

			var nameBeltTexture = CharaNameBelt.GetComponent<UITexture>();
			nameBeltTexture.mainTexture = dto.CharaInfoFile3.GetTexture();
			nameBeltTexture.alpha = 1;

            // キャラ関係のオブジェクトを渡してセットさせる
			Controller.PlayTarget(Target, Text);

            // Shows and animates the enter button and shows the reward base. It then moves the
            // highlight to the localPosition of the icon's parent rather than the icon itself, and
            // records both the list index and the session ChoiceNumber for later use by the enter
            // and reward buttons.
            var buttonTexture = Button.GetComponent<UITexture>();
			buttonTexture.alpha = 1;

            // 動かす
			Controller.Play(Button);

			var rewardButtonTexture = StoryAndRewardButton.GetComponent<UITexture>();
			rewardButtonTexture.alpha = 1;

			// 選択されたアイコンのハイライト
            HiliteIconTexture.transform.localPosition = iconGameObject.transform.parent.localPosition;
            // 選択されたキャラ番号
            CharaIndex = charaIndex;

            // 選択肢番号を現在のキャラ番号に置き換え
            SessionManager.Story.ChoiceNumber = dto.EventCharaInfoId;
         };

        // 開催準備中アイコン作成
        if (dto.ComingSoonFlag)
        {
            // An entry can carry both badges; the coming-soon badge is added first and the cleared
            // badge second.
            button.Children.Add(CreateComingSoonPlateBuilder());
        }

        // クリア済みアイコン作成
        if (ClearedChoiceNumberList.Contains(dto.EventCharaInfoId))
        {
            button.Children.Add(CreateClearedIconBuilder());
        }

        return button;
    }

    /// <summary>
    /// クリア済みアイコンビルダ作成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateClearedIconBuilder()
    {
        // Centered on the parent icon, with no box collider, so taps fall through to the icon
        // button.
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.ClearedIcon;
        builder.Texture = CharaDto.ClearedIconFile;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.HasBoxCollider = false;

        return builder;
    }

    /// <summary>
    /// ネタバレ防止に戻るアイコンビルダ作成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateBackToPrologueButtonBuilder(EventStorySelectionCharaInfoDto dto)
    {
        // Uses the last entry's icon file and sits at (194, 324). A click opens an attention
        // dialog with an empty message; confirming it sets ChoiceNumber to this entry's ID and
        // continues the story.
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = Depth.BackToPrologueButton;
        button.Texture = dto.CharaIconFile;        
        button.Position = new VFPosition(194, 324, 0);
        button.SE = ResourceSE.SE_01;
        // アイコンクリック時の処理
        button.OnClick += delegate()
        {
            IVFMessage message = new VFMessage(string.Empty);
            //IL2CPP対策のためにActionを静的に与えるように変更
            EventStorySelectionAttentionBuildHelper.Create(message, new System.Action(() =>
            {
                // 選択肢番号を現在のキャラ番号に置き換え
                SessionManager.Story.ChoiceNumber = dto.EventCharaInfoId;

                StoryManager.ContinueStory();
            }));
        };

        return button;
    }

    /// <summary>
    /// 開催準備中アイコンビルダ作成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateComingSoonPlateBuilder()
    {
        // Centered on its parent icon, with no collider. It is added only for entries whose
        // ComingSoonFlag is set.
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.ComingSoonIcon;
        builder.Texture = CharaDto.ComingSoonIconFile;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.HasBoxCollider = false;

        return builder;
    }
    #endregion オブジェクトビルダ生成
}

/*
 * Builds the event-story character-selection screen from three DAO results and handles the
 * player's pick. The DAO callbacks store the scene images, the per-character rows and the cleared
 * ids in static fields. PanelList then calls Create, whose builders read those fields and, through
 * their callbacks, store the created GameObjects in other static fields. Every row except the last
 * becomes a character icon, and the last row becomes the back-to-prologue button. Clicking an icon
 * fills the placeholder images, reveals the enter and detail buttons and records the choice. The
 * enter button then branches on whether that row is coming soon, already cleared or new.
 */
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

public class EventStorySelectionCharaScene : AbstractVFScene
{
    /// <summary>
    /// Each builder passes one of these through NameAndDepth; the plates (6, 7) and the hilite
    /// frame (8) are numbered above the icon (5).
    /// </summary>
    private enum Depth
    {
        Base = 0,                                // 背景
        StoryAndRewardBase = 1,                  // ストーリーとリワードのベース画像
        StoryAndRewardBtn = 2,                   // ストーリーとリワードボタン
        CharaIconCaptionBase = 3,                // キャラアイコン名ベースDepth
        CharaIconBase = 4,                       // キャラアイコンベースDepth
        CharaIcon = 5,                           // キャラアイコン青ボタン
        ClearedIcon = 6,                          // クリア済み
        ComingSoonIcon = 7,                      // 準備中
        HiliteIcon = 8,                          // 青ボタン選択枠
        CharaDoubtTextBelt = 9,                  // キャラ疑問文白帯
        CharaDoubtText = 10,                     // キャラ疑問文
        CharaDoubtText2 = 11,                    // キャラ疑問文2行目
        HeroineImage = 12,                       // ヒロイン立ち絵
        CharaImage = 13,                         // キャラ立ち絵
        EnterBtn = 14,                           // 青ボタン
        BackToPrologueButton = 15,               // 分岐前に戻るボタン
    }

    // メインビューのステータス
    private enum Status
    {
        Idle,                                    // 通常（アニメーションが来たら次へ進む）
        BaseOnly,                                // 背景文字背景のみ表示
        HeroineAnimeStart,                       // ヒロインアニメ開始
        HeroineAnime,                            // ヒロインアニメ中
        CharBranchAnimeStart,                    // キャラ分岐アニメ開始
        CharAnimeStart,                          // キャラアニメ開始
        CharAnime                                // キャラアニメ中
    }
    /// <summary>
    /// Indexed first by icon count minus two, then by icon index. The entries hold 2, 3, 4 and 5
    /// positions, so the table covers 2 to 5 icons, which is 3 to 6 info rows.
    /// </summary>
    private static List<List<VFPosition>> CharaPositionList;
    /// <summary>
    /// Set only in the prefab builder's callback; the entry coroutine and each icon click call it.
    /// </summary>
    private static EventCharaSelectAnimationController Controller;
    /// <summary>
    /// Filled in build order by each icon builder's callback and handed to Controller.PlayIcon.
    /// </summary>
    private static List<GameObject> CharaIconList;

    /// <summary>
    /// Standing-pose and first info image objects, captured in builder callbacks and given new
    /// textures on each icon click.
    /// </summary>
    private static GameObject Target;
    private static GameObject Text;

    private static GameObject Button;
    private static GameObject Text2;
    private static GameObject CharaNameBelt;
    private static GameObject StoryAndRewardButton;
    private static DoubtStartAnimationController DoubtStartController;

    private static UITexture HiliteIconTexture;

    /// <summary>
    /// Starts empty so the Contains checks find nothing until DaoCallback3 replaces the list.
    /// </summary>
    private static List<int> ClearedChoiceNumberList = new List<int>();

    private static EventStorySelectionCharaDto CharaDto;

    /// <summary>
    /// The last entry is the back-to-prologue row; the others are selectable characters.
    /// </summary>
    private static IList<EventStorySelectionCharaInfoDto> CharaInfoDtoList;
    /// <summary>
    /// Index of the last clicked icon; the enter button reads the row at this index.
    /// </summary>
    private static int CharaIndex;

    /// <summary>
    /// Each DAO passes its result to a callback that stores it in a static field. Create reads
    /// CharaDto, CharaInfoDtoList and ClearedChoiceNumberList, so all three must be delivered
    /// before PanelList is read.
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            IList<IVFDao> DaoList = new List<IVFDao>();
            DaoList.Add(new EventStorySelectionCharaDao(
                ResourceSqlite.EventStorySelectionChara,
                DaoCallback));
            DaoList.Add(new EventStorySelectionCharaInfoDao(
                ResourceSqlite.EventStorySelectionChara,
                DaoCallback2));
            DaoList.Add(new EventStorySelectionCharaClearInfoDao(
                DaoCallback3));
            return DaoList;
        }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM01;
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            List<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();
            panelList.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            panelList.Add(FooterBuildHelper.CreateFooterPanel(
                    FooterBuildHelper.FooterType.Story, FooterBuildHelper.EventDoubtCharaSelectionState));
            // When the info rows are not loaded, Create returns null and that null is added to the
            // list.
            panelList.Add(Create());
            return panelList;
        }
    }

    public static IVFPanelBuilder Create()
    {
        // Only the info list is checked; the builders below also dereference CharaDto.
        if (CharaInfoDtoList == null)
        {
            return null;
        }
        CharaIconList = new List<GameObject>();
        // Rebuilt on every Create. Row k holds the hilite-frame positions for k + 2 icons; for
        // example, 3 icons use row 1, with x = 0, 149.5 and -149.5 for icons 0, 1 and 2.
        CharaPositionList = new List<List<VFPosition>>
        {
            new List<VFPosition>
            {
                new VFPosition(-102.5f, 150f, 0),
                new VFPosition(102.5f, 150f, 0)
            },
            new List<VFPosition>
            {
                new VFPosition(0f, 150f, 0),
                new VFPosition(149.5f, 150f, 0),
                new VFPosition(-149.5f, 150f, 0)
            },
            new List<VFPosition>
            {
                new VFPosition(-172.5f, 150f, 0),
                new VFPosition(171f, 150f, 0),
                new VFPosition(-57f, 150f, 0),
                new VFPosition(57f, 150f, 0)
            },
            new List<VFPosition>
            {
                new VFPosition(0f, 150f, 0),
                new VFPosition(184f, 150f, 0),
                new VFPosition(-184f, 150f, 0),
                new VFPosition(92.5f, 150f, 0),
                new VFPosition(-92.5f, 150f, 0)
            }
        };

        VFPanelBuilder panelBuilder = new VFPanelBuilder(null);

        panelBuilder.NameAndDepth = PanelDepth.Background;
        panelBuilder.Children.Add(CreateBackgroundBuilder());
        panelBuilder.Children.Add(CreateEnterButtonBuilder());
        panelBuilder.Children.Add(CreateStoryAndRewardBaseBuilder());

        panelBuilder.Children.Add(CreateCharaImageBuilder());
        panelBuilder.Children.Add(CreateCharaHiliteIconBuilder());
        panelBuilder.Children.Add(CreateCharaInfoImage1Builder());
        panelBuilder.Children.Add(CreateCharaInfoImage2Builder());
        panelBuilder.Children.Add(CreateCharaNameBeltBuilder());

        // The prefab builder's callback is the only place Controller is assigned.
        panelBuilder.Children.Add(CreatePrefabBuilder());

        // Creates icons for every row except the last.
        IList<IVFGameObjectBuilder> builderList = CreateCharaIconBuilderList(CharaInfoDtoList);
        foreach(IVFGameObjectBuilder builder in builderList)
        {
            panelBuilder.Children.Add(builder);
        }
        // The last row supplies the back-to-prologue button instead of an icon.
        panelBuilder.Children.Add(
            CreateBackToPrologueButtonBuilder(CharaInfoDtoList[CharaInfoDtoList.Count - 1]));
        // After its waits the coroutine uses Controller, CharaIconList, Target and Text, so it
        // depends on the builder callbacks having assigned them by then.
        VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());
        return panelBuilder;
    }

    private void DaoCallback(EventStorySelectionCharaDto dto)
    {
        CharaDto = dto;
    }

    private void DaoCallback2(IList<EventStorySelectionCharaInfoDto> dtoList)
    {
        CharaInfoDtoList = dtoList;
    }

    private void DaoCallback3(List<int> dtoList)
    {
        ClearedChoiceNumberList = dtoList;
    }

    private static IEnumerator AnimationCoroutine()
    {
        // The icons animate after half a second, and the standing pose and first info image follow
        // half a second later.
        yield return new WaitForSeconds(0.5f);

        Controller.PlayIcon(CharaIconList);

        yield return new WaitForSeconds(0.5f);

        Controller.PlayTarget(Target, Text);
    }

    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        // The callback takes the animation controller component from the instantiated prefab.
        VFPrefabBuilder builder = new VFPrefabBuilder(
            delegate (GameObject gameObject)
            {
                Controller = gameObject.GetComponent<EventCharaSelectAnimationController>();
            });

        EventCharaSelectPrefab prefab = new EventCharaSelectPrefab();
        builder.Name = "CharaSelectAnimRoot";
        builder.Prefab = prefab;
    
        return builder;
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = Depth.Base;
        builder.Texture = CharaDto.BackgroundFile;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);

        return builder;
    }

    private static IVFGameObjectBuilder CreateEnterButtonBuilder()
    {
        // Keeps the created object so icon clicks can reveal and animate it.
        VFButtonBuilder builder = new VFButtonBuilder(
            delegate (GameObject gameObject)
            {   //  勝手に自動で付かないようだ
                Button = gameObject;
            });
        builder.NameAndDepth = Depth.EnterBtn;
        builder.LocalPosition = new VFPosition(-89f, -296f, 0f);
        builder.Texture = CharaDto.OkButtonFile;
        builder.SE = ResourceSE.SE_03;

        // The button starts transparent, and an icon click sets its alpha to 1, so it shows only
        // after a character is picked.
        builder.AddSetting += delegate (GameObject gameObject) 
        {
            UITexture sprites = gameObject.GetComponent<UITexture>();
            sprites.alpha = 0f;
        };

        builder.OnClick += delegate ()
        {
            // There are three outcomes for the picked row. A coming-soon row shows a closable
            // popup with its title and body. An already cleared row asks for replay confirmation.
            // Any other row shows an attention dialog whose message is formatted with the row's
            // ComingSoonTitle.
            if (CharaInfoDtoList[CharaIndex].ComingSoonFlag)
            {
                PopupBuildHelper.CreateCommonClosePopup(
                    CreatePopupLabelBuilderList (
                        CharaInfoDtoList[CharaIndex].ComingSoonTitle,
                        CharaInfoDtoList[CharaIndex].ComingSoonBody),
                    null,
                    PopUpAtlas.CommonMaskBackground
                    );
            }
            else if (ClearedChoiceNumberList.Contains(CharaInfoDtoList[CharaIndex].EventCharaInfoId))
            {
                EventStorySelectionReplayAttentionBuildHelper.Create (
                    () =>
                    {
                        // The choice number is set again before continuing; the indicator is
                        // hidden only for the ContinueStory call and is turned back on afterwards.
                        SessionManager.Story.ChoiceNumber = CharaInfoDtoList[CharaIndex].EventCharaInfoId;
                        SessionManager.Story.IsShowIndicator = false;
                        StoryManager.ContinueStory (null);
                        SessionManager.Story.IsShowIndicator = true;
                    });
            }
            else
            {
                // NotClearCharaSelectedBody is a format string whose first placeholder takes the
                // row's ComingSoonTitle.
                IVFMessage message = new VFMessage(
                    string.Format(
                        Message.NotClearCharaSelectedBody.Message,
                        CharaInfoDtoList[CharaIndex].ComingSoonTitle)
                    );
                EventStorySelectionCharaAttentionBuildHelper.Create (
                    message,
                    () =>
                    {
                        // The icon click has already set ChoiceNumber, so continuing uses the
                        // picked row.
                        StoryManager.ContinueStory (null);
                    }
                );
            }
        };
        return builder;
    }

    /// <summary>
    /// Returns the title and then the body as the content of the common close popup.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList(
        string title, string body)
    {
        IList<IVFGameObjectBuilder> children = new List<IVFGameObjectBuilder>();
        children.Add(CreatePopupTitleLabel (title));
        children.Add(CreatePopupBodyLabel (body));
        return children;
    }

    private static VFLabelBuilder CreatePopupTitleLabel(string title)
    {
        VFLabelBuilder builder = new VFLabelBuilder(null);
        
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = new VFPosition (0, 68, 0);
        // The title is prefixed with the [b] bold tag; the body label below gets no such prefix.
        builder.Message = new VFMessage ("[b]" + title);
        builder.Height = 172;
        builder.Width = 296;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 22;
        builder.MaxLine = 8;
        builder.FontColor = SiteSettings.SiteColorMain;
        
        return builder;
    }

    private static VFLabelBuilder CreatePopupBodyLabel(string body)
    {
        VFLabelBuilder builder = new VFLabelBuilder(null);
        
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = new VFPosition (-2, -15, 0);
        builder.Message = new VFMessage (body);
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
    /// Added as a child of the story-and-reward base, so this position is relative to that base.
    /// </summary>
    private static IVFGameObjectBuilder CreateStoryAndRewardButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder(null);
        builder.NameAndDepth = Depth.StoryAndRewardBtn;
        builder.LocalPosition = new VFPosition(52f, 19f, 0f);
        builder.Texture = CharaDto.DetailButtonFile;
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += delegate ()
        {
            // Finds the row whose id matches the current choice number and opens its route detail
            // popup from that row's file name. It stops at the first match and opens nothing if no
            // row matches.
            for (int i = 0; i < CharaInfoDtoList.Count; i++)
            {
                if (SessionManager.Story.ChoiceNumber == CharaInfoDtoList[i].EventCharaInfoId)
                {
                    EventRouteDetailPopupBuildHelper.Create(
                        new DlTexture(
                            CharaInfoDtoList[i].StoryAndRewardFile.FileName));
                    break;
                }
            }
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateStoryAndRewardBaseBuilder()
    {
        // Captured so an icon click can make this base visible.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(
            delegate (GameObject gameObject) 
            {   // 自動で付かないため
                StoryAndRewardButton = gameObject;
            });
        builder.NameAndDepth = Depth.StoryAndRewardBase;
        builder.LocalPosition = new VFPosition(133f, -235f, 0f);
        builder.Texture = CharaDto.DetailButtonBackgroundFile;
        // Hidden until an icon is clicked.
        builder.AddSetting += delegate (GameObject gameObject)
        {
            UITexture sprite = gameObject.GetComponent<UITexture>();
            sprite.alpha = 0f;
        };

        builder.Children.Add(CreateStoryAndRewardButtonBuilder());

        return builder;
    }

    private static IVFGameObjectBuilder CreateCharaImageBuilder()
    {
        // A white placeholder placed offscreen and made transparent; an icon click swaps in the
        // standing pose, and Controller.PlayTarget animates it.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(
            delegate (GameObject gameObject)
            { // 自動で色々付かないようだ
                Target = gameObject;
            });
        builder.NameAndDepth = Depth.CharaImage;
        builder.Texture = new VFTexture ("whiteBG.png");
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        builder.Width = 326;
        builder.Height = 380;

        builder.AddSetting += delegate (GameObject gameObject) 
        {			
            UITexture sprite = gameObject.GetComponent<UITexture>();
            sprite.alpha = 0f;
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateCharaInfoImage1Builder()
    {
        // The first info image follows the same placeholder pattern; it is given CharaInfoFile1 on
        // click and animated together with Target.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(
            delegate (GameObject gameObject)
            { // 自動で色々付かないようだ
                Text = gameObject;
            });
        builder.NameAndDepth = Depth.CharaDoubtText;
        builder.Texture = new VFTexture("whiteBG.png");
        builder.LocalPosition = new VFPosition(-90f, -166f, 0f);
        builder.Width = 308;
        builder.Height = 126;
        builder.AddSetting += delegate (GameObject gameObject)
        {			
            UITexture sprite = gameObject.GetComponent<UITexture>();
            sprite.alpha = 0f;
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateCharaNameBeltBuilder()
    {
        // The belt behind the info text gets CharaInfoFile3 on click and is built without a box
        // collider.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(
              delegate (GameObject gameObject)
              { // 自動で色々付かないようだ
                  CharaNameBelt = gameObject;
              });
          builder.NameAndDepth = Depth.CharaDoubtTextBelt;
          builder.Texture = new VFTexture("whiteBG.png");
          builder.LocalPosition = new VFPosition(0f, -125f, 0f);
          builder.Width = 480;
          builder.Height = 170;
          builder.HasBoxCollider = false;

          builder.AddSetting += delegate (GameObject gameObject)
          {			
              UITexture sprite = gameObject.GetComponent<UITexture>();
              sprite.alpha = 0f;
          };
          return builder;
    }

    private static IVFGameObjectBuilder CreateCharaInfoImage2Builder()
    {
        // The second info line gets CharaInfoFile2 on click.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(
            delegate (GameObject gameObject)
            {   // こうしないとつかない
                Text2 = gameObject;
            });
        builder.NameAndDepth = Depth.CharaDoubtText2;
        builder.Texture = new VFTexture("whiteBG.png");
        builder.LocalPosition = new VFPosition(70f, -16f, 0f);
        builder.Width = 313;
        builder.Height = 70;
        builder.AddSetting += delegate (GameObject gameObject)
        {			
            UITexture sprite = gameObject.GetComponent<UITexture>();
            sprite.alpha = 0f;
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateCharaHiliteIconBuilder()
    {
        // The selection frame is opaque but offscreen until an icon click moves it onto that
        // icon's slot from CharaPositionList.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = Depth.HiliteIcon;
        builder.Texture = CharaDto.SelectedFrameFile;
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        builder.AddSetting += delegate(GameObject gameObject)
        {
            // Kept as a UITexture so clicks can move its transform directly.
            HiliteIconTexture = gameObject.GetComponent<UITexture>();
            HiliteIconTexture.alpha = 1f;
        };
        return builder;
    }

    private static List<IVFGameObjectBuilder> CreateCharaIconBuilderList(
        IList<EventStorySelectionCharaInfoDto> dtoList)
    {
        List<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
        // charaNum leaves out the last row; with 5 rows, charaNum is 4 and icons are built for
        // indices 0 to 3.
        for (int i = 0, charaNum = dtoList.Count - 1; i < charaNum; i++)
        {
            builderList.Add(CreateCharaIconBuilder(dtoList[i], charaNum, i));
        }
        return builderList;
    }

    private static IVFGameObjectBuilder CreateCharaIconBuilder(
        EventStorySelectionCharaInfoDto dto, int charaNum, int charaIndex)
    {
        // Appends each icon object to CharaIconList for the entry animation.
        VFButtonBuilder builder = new VFButtonBuilder(
            delegate (GameObject gameObject)
            {	//  勝手に自動で付かないようだ
                CharaIconList.Add(gameObject);
            });
        builder.NameAndDepth = Depth.CharaIcon;
        builder.Texture = dto.CharaIconFile;
        // Every icon is given the same start position here; only the hilite frame's placement
        // comes from CharaPositionList.
        builder.Position = new VFPosition(-370f, 0f, 0f);
        builder.SE = ResourceSE.SE_01;
        // Coming-soon and cleared plates are added as children of the icon, and a row can get
        // both.
        if (dto.ComingSoonFlag)
        {
            builder.Children.Add(
                    CreateComingSoonPlateBuilder());
        }
        if (ClearedChoiceNumberList.Contains(dto.EventCharaInfoId))
        {
            builder.Children.Add(
                CreateClearedIconBuilder());
        }
        // dto, charaNum and charaIndex are captured per icon, so each click acts on its own row.
        builder.OnClick += delegate ()
        {
            {UITexture sprite = Target.GetComponent<UITexture>();
            sprite.mainTexture = dto.CharaStandingPoseFile.GetTexture();
            sprite.alpha = 1f;}
            {UITexture sprite = Text.GetComponent<UITexture>();
            sprite.mainTexture = dto.CharaInfoFile1.GetTexture();
            sprite.alpha = 1f;}
            {UITexture sprite = Text2.GetComponent<UITexture>();
            sprite.mainTexture = dto.CharaInfoFile2.GetTexture();
            sprite.alpha = 1f;}
            {UITexture sprite = CharaNameBelt.GetComponent<UITexture>();
            sprite.mainTexture = dto.CharaInfoFile3.GetTexture();
            sprite.alpha = 1f;}

            Controller.PlayTarget(Target, Text);

            {UITexture sprites = Button.GetComponent<UITexture>();
            sprites.alpha = 1f;}
            Controller.Play(Button);

            {UITexture sprite = StoryAndRewardButton.GetComponent<UITexture>();
            sprite.alpha = 1f;}
        
            // For example, 4 icons give charaNum 4 and so row 2, and clicking index 2 moves the
            // frame to (-57, 150). Vector3's two-argument constructor sets z to 0.
            HiliteIconTexture.transform.localPosition = new Vector3(
                CharaPositionList[charaNum - 2][charaIndex].X,
                CharaPositionList[charaNum - 2][charaIndex].Y);
            // CharaIndex is read by the enter button; ChoiceNumber is read by the detail button
            // and the story continuation.
            CharaIndex = charaIndex;
            SessionManager.Story.ChoiceNumber = dto.EventCharaInfoId;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateClearedIconBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = Depth.ClearedIcon;
        builder.Texture = CharaDto.ClearedIconFile;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        builder.HasBoxCollider = false;

        return builder;
    }

    /// <summary>
    /// Uses the last info row: its icon is the button image, and its id becomes the choice number
    /// once the attention dialog is confirmed.
    /// </summary>
    private static IVFGameObjectBuilder CreateBackToPrologueButtonBuilder(
        EventStorySelectionCharaInfoDto dto)
    {
        VFButtonBuilder builder = new VFButtonBuilder(null);
        builder.NameAndDepth = Depth.BackToPrologueButton;
        builder.Texture = dto.CharaIconFile;
        builder.Position = new VFPosition(194f, 324f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += delegate () {
            EventStorySelectionAttentionBuildHelper.Create(
                new VFMessage(string.Empty), 
                () => {
                    SessionManager.Story.ChoiceNumber = dto.EventCharaInfoId;
                    StoryManager.ContinueStory(null);
                });
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateComingSoonPlateBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = Depth.ComingSoonIcon;
        builder.Texture = CharaDto.ComingSoonIconFile;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        builder.HasBoxCollider = false;

        return builder;
    }
}

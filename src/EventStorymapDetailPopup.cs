/*
 * Shows a modal popup with the details of one story-map event. It stores the event id in the
 * session, fetches the detail data through a DAO, and builds the panel only in the DAO's success
 * callback: a mask, a popup frame, an event background and a scroll view. The builder methods
 * share static state: the detail DTO, a running Y cursor that each section and icon row moves
 * down, and a total scroll height taken from that cursor. A one-shot update on the scroll
 * background later reads that height to size and centre the background. The close button raises a
 * static flag that the panel polls to destroy itself.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Every field and method is static, so the detail data, layout cursor and close flag are shared by
/// every popup opened through Create.
/// </summary>
public class EventStorymapDetailPopup
{
    /** スクロールビューの高さ */
    private const int ScrollViewHeight = 491;

    /** スクロールビューの幅 */
    private const int ScrollViewWidth = 400;

    /** スクロールヘッダーの高さ */
    private const int ScrollHeaderHeight = 300;

    /// <summary>
    /// ポップアップマスクパネルを破棄する
    /// </summary>
    public static bool IsPopupMaskPanelDestroy;

    /// <summary>
    /// 背景ゲームオブジェクト
    /// </summary>
    private static GameObject ScrollBackgroundGameObject;

    /// <summary>
    /// スクロール全体の高さ
    /// </summary>
    private static int TotalScrollHeight = 0;

    /// <summary>
    /// scrollオブジェクト位置Y
    /// </summary>
    private static float TopObjectY;

    /// <summary>
    /// 現在描画がY位置
    /// </summary>
    private static float DrawPositionY = 0;

    /// <summary>
    /// 詳細データ
    /// </summary>
    private static EventStorymapDetailDto DetailDto;

    /// <summary>
    /// 作成
    /// </summary>
    public static void Create(int eventID)
    {
        // Stored before the fetch because later builders and click handlers read the event id from
        // the session to form texture file names, such as the background and the achievement logo.
        SessionManager.Event.ConfirmEventId = eventID;
        // The panel tree is built only after DetailDto is assigned, because the scroll view layout
        // dereferences it while building.
        Action<EventStorymapDetailDto> successAction = resultList =>
            {
                DetailDto = resultList;
                CreatePanelBuilder().Create(null);
            };
        EventStorymapDetailDao dao = new EventStorymapDetailDao(successAction);
        dao.Execute(null);
    }

    /// <summary>
    /// パネルビルダーを作成
    /// </summary>
    /// <returns>パネルビルダー</returns>
    private static IVFPanelBuilder CreatePanelBuilder()
    {
        var builder = new VFPanelBuilder();

        /// 破棄する
        builder.IsDestroy += () => IsPopupMaskPanelDestroy;
        // The panel destroys itself once IsDestroy reports the flag as set. Clearing the flag
        // afterwards keeps the next popup opened through Create from being destroyed as soon as it
        // appears.
        builder.AfterDestroy += () => IsPopupMaskPanelDestroy = false;
        builder.NameAndDepth = PanelDepth.EventStorymapDetailPopup;

        /// パネル子要素を追加
        builder.Children.Add(CreateCommonMask());
        builder.Children.Add(CreatePopupBackgroundBuilder());
        return builder;
    }

    /// <summary>
    /// ポップアップ背景ビルダーを作成
    /// </summary>
    /// <returns>ポップアップ背景ビルダー</returns>
    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.Position = new VFPosition(0, 0, 0);
        builder.Sprite = PopUpAtlas.BgPopupLarge;
        builder.NameAndDepth = Depth.PopupBackground;

        /// 背景ビルダーを作成
        builder.Children.Add(CreateBackgroundBuilder());

        /// 閉じるボタンビルダーを作成
        builder.Children.Add(CreateCloseButton());

        /// アニメーション
        builder.Animation = new PopupAnimation();
        return builder;
    }

    /// <summary>
    /// スクロール背景ビルダーを作成
    /// </summary>
    /// <returns>スクロール背景ビルダー</returns>
    private static IVFGameObjectBuilder CreateScrollBackground()
    {
        // Assigned inside AddSetting when the game object exists. The Update closure relies on
        // that having happened before its first run.
        BoxCollider bc = null;

        var builder = new VFGameObjectBuilder();
        builder.Position = new VFPosition(0, 0, 0);
        builder.Width = ScrollViewWidth;
        // Placeholder height; the first Update replaces it with TotalScrollHeight.
        builder.Height = 100;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.NameAndDepth = Depth.ScrollBackground;
        builder.AddSetting += (gameObject) =>
        {
            ScrollBackgroundGameObject = gameObject;
            bc = ScrollBackgroundGameObject.GetComponent<BoxCollider>();
        };
        // Lets the Update body run only once. By then CreateScrollViewBuilder has returned, so
        // TotalScrollHeight and DrawPositionY hold their final values.
        bool updateFlag = true;
        builder.Update += () =>
        {
            if (updateFlag)
            {
                // The collider and the sprite both get the full content height, so together they
                // cover the whole scrolled area.
                bc.size = new Vector3(ScrollViewWidth, TotalScrollHeight, 0);
                UISprite sprite = ScrollBackgroundGameObject.GetComponent<UISprite>();
                sprite.height = TotalScrollHeight;
                // Centres the background between the top marker and the cursor's final Y, then
                // moves it 20 down. Example: DrawPositionY -293 and TopObjectY 242 give -(293 -
                // 242) / 2 - 20 = -45.5.
                ScrollBackgroundGameObject.transform.localPosition = new Vector3(0, -(Mathf.Abs(DrawPositionY) - Mathf.Abs(TopObjectY)) / 2 - 20);
                updateFlag = false;
            }
        };
        return builder;
    }

    /// <summary>
    /// 背景ビルダーを作成
    /// </summary>
    /// <returns>背景ビルダー</returns>
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.Position = new VFPosition(0, 0, 0);
        // The texture name is built from the id stored in Create; for example, id 12 gives
        // bg_event_storymap_detail_12.png.
        builder.Texture = new DlTexture("bg_event_storymap_detail_" + SessionManager.Event.ConfirmEventId.ToString() + ".png");
        builder.NameAndDepth = Depth.Background;
        builder.Children.Add(CreateScrollViewBuilder());
        return builder;
    }

    /// <summary>
    /// 共通マスクビルダーを作成
    /// </summary>
    /// <returns>共通マスクビルダー</returns>
    private static VFGameObjectBuilder CreateCommonMask()
    {
        var builder = new VFGameObjectBuilder();
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.NameAndDepth = Depth.Mask;
        builder.Position = new VFPosition(0, 0, 0);
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        return builder;
    }

    /// <summary>
    /// 閉じるビルダーを作成
    /// </summary>
    /// <returns>閉じるビルダー</returns>
    private static VFButtonBuilder CreateCloseButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(5, -370, 0);
        builder.SE = ResourceSE.SE_02;
        // Only raises the flag; the panel's IsDestroy hook performs the destruction.
        builder.OnClick += () => IsPopupMaskPanelDestroy = true;
        return builder;
    }

    /// <summary>
    /// スクロールビルダーを作成
    /// </summary>
    /// <returns>スクロールビルダー</returns>
    private static IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        VFScrollViewBuilder scrollViewBuilder = new VFScrollViewBuilder();
        scrollViewBuilder.NameAndDepth = PanelDepth.EventStorymapDetailPopupScrollView;
        scrollViewBuilder.Height = ScrollViewHeight;
        scrollViewBuilder.Width = ScrollViewWidth;
        // With the 491 height above, content that fits cannot be dragged.
        scrollViewBuilder.DisableDragIfFits = true;
        scrollViewBuilder.DragEffect = UIScrollView.DragEffect.Momentum;
        scrollViewBuilder.LocalPosition = new VFPosition(-2, -58, 0);
        scrollViewBuilder.MarginTop = 10000;
        scrollViewBuilder.MarginBottom = 10000;

        // 背景
        scrollViewBuilder.Children.Add(CreateScrollBackground());

        // ランクアイコン
        scrollViewBuilder.Children.Add(CreateRankIconButton());

        // エンドステータスのビルダー
        scrollViewBuilder.Children.Add(CreateGoEndStatusButton());

        // ランク表記
        scrollViewBuilder.Children.Add(CreateRankCaption());

        // top
        scrollViewBuilder.Children.Add(CreateTopObject());

        // The tap caption appears when the event is open or entered, the same cases in which the
        // rank icon keeps its collider.
        if (DetailDto.IsTargetEventEntry || DetailDto.IsTargetEventOpen)
        {
            // タップ入手表記
            scrollViewBuilder.Children.Add(CreateTapIconCaption());
        }

        // Open events show the early-clear date, story button and chapter name in the header, so
        // the reward lists start lower, at -80. Otherwise only the ranking box is shown and the
        // lists start at 50.
        if (DetailDto.IsTargetEventOpen)
        {
            // 早期クリアの背景
            scrollViewBuilder.Children.Add(CreateEarlyClearBackground());

            // ストーリーの日付背景
            scrollViewBuilder.Children.Add(CreateStoryReadBackground());

            // ストーリー遊ぶボタン
            scrollViewBuilder.Children.Add(CreateStoryReadButton());

            // 章名
            scrollViewBuilder.Children.Add(CreateChapterNameLabel());
            DrawPositionY = -80;
        }
        else
        {
            scrollViewBuilder.Children.Add(CreateEventRankingBackground());
            DrawPositionY = 50;
        }

        if (DetailDto != null)
        {
            // 男図鑑リストを作成
            if (DetailDto.OtokoFileDtolist != null)
            {
                // Each reward section places its caption at the current cursor, lets DrawIconList
                // move the cursor to its last icon row, and then steps 120 further down as the gap
                // before the next section.
                scrollViewBuilder.Children.Add(CreateGetOtokoFileCaption(new VFPosition(0, DrawPositionY, 0)));
                DrawIconList(scrollViewBuilder, DetailDto.OtokoFileDtolist);
                DrawPositionY -= 120;
            }

            // 早期クリア獲得報酬
            if (DetailDto.EarlyClearRewardOtokoFileList != null)
            {
                scrollViewBuilder.Children.Add(CreateEarlyClearRewardCaption(new VFPosition(0, DrawPositionY, 0)));
                DrawIconList(scrollViewBuilder, DetailDto.EarlyClearRewardOtokoFileList);
                DrawPositionY -= 120;
            }
            // オールクリア報酬
            if (DetailDto.AllClearRewardOtokoFileList != null)
            {
                scrollViewBuilder.Children.Add(CreateAllClearRewardCaption(new VFPosition(0, DrawPositionY, 0)));
                DrawIconList(scrollViewBuilder, DetailDto.AllClearRewardOtokoFileList);
                DrawPositionY -= 120;
            }
            // ランキング報酬
            if (DetailDto.RankRewardOtokoFileList != null)
            {
                scrollViewBuilder.Children.Add(CreateRankRewardCaption(new VFPosition(0, DrawPositionY, 0)));
                DrawIconList(scrollViewBuilder, DetailDto.RankRewardOtokoFileList);
            }
            else
            {
                // With no ranking section, this cancels the 120 gap left by the preceding section,
                // so the cursor ends on the last drawn row. If no section was drawn, it raises the
                // start by 120 instead.
                DrawPositionY += 120;
            }
        }

        // Trace for an open event with one list of 4 icons and the other lists null: -80, then
        // -153 after the caption offset, -293 for the second row, -413 after the gap, and -293
        // after the +120. The height is 293 + 300 = 593. Only the cursor's magnitude is used.
        TotalScrollHeight = System.Math.Abs((int)DrawPositionY) + ScrollHeaderHeight;

        return scrollViewBuilder;
    }

    /// <summary>
    /// 男図鑑リスト描画処理
    /// </summary>
    /// <param name="builder">スクロールビルダー</param>
    /// <param name="otokoFileDtolist">男図鑑リスト</param>
    private static void DrawIconList(VFScrollViewBuilder builder, IList<OtokoFileDto> otokoFileDtolist)
    {
        int drawPositionX_Count = 0;
        // Icons fill three fixed columns, left to right, at X -129, -1 and 127.
        float[] drawPositionX_Array = { -129, -1, 127 };

        //　アイコン配置時の改行時の間隔
        int iconWidth = 140;
        // The first row sits 73 below the section caption.
        DrawPositionY -= 73;
        drawPositionX_Count = 0;

        // 男図鑑を取得ループ
        foreach (OtokoFileDto otokoFileDto in otokoFileDtolist)
        {
            builder.Children.Add(CreateOtokoFileIcon(new VFPosition(drawPositionX_Array[drawPositionX_Count], DrawPositionY, 0), otokoFileDto));
            drawPositionX_Count++;
            // アイコンを3つ配置したら改行
            if (drawPositionX_Count >= 3)
            {
                // アイコンの配置のインデックスを初期化
                drawPositionX_Count = 0;

                // After every third icon, the cursor moves to the next row, 140 down.
                DrawPositionY -= iconWidth;
            }
        }
        // When the count is a multiple of three, the loop has already stepped to an empty row, so
        // this steps back and the cursor rests on the last row. Example: 6 icons give rows at Y-73
        // and Y-213; the loop ends at Y-353 and this returns it to Y-213. An empty list also
        // matches, leaving the cursor 67 above its entry value.
        if (otokoFileDtolist.Count % 3 == 0)
        {
            DrawPositionY += iconWidth;
        }
    }

    /// <summary>
    /// ランクアイコンビルダーを作成
    /// </summary>
    /// <returns>ランクアイコンビルダー</returns>
    private static VFButtonBuilder CreateRankIconButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.RankIcon;
        builder.LocalPosition = new VFPosition(-97, 152, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);

        // 男図鑑を判定
        if (DetailDto.OtokoFileCount > 0)
        {
            // The texture is picked by the lowercased rank; for example, rank "S" gives
            // button_event_storymap_detail_icon_rank_s.png. When no files are collected, a
            // question-mark texture is used instead.
            builder.Texture = new DlTexture("button_event_storymap_detail_icon_rank_" + DetailDto.Rank.ToLower() + ".png");
        }
        else
        {
            builder.Texture = EventStorymapDetailTexture.RankHeartQuestionButton;
        }

        // The handler checks OtokoFileCount again at tap time. It opens the achievement popup
        // (rank texture, count, hurdle, event logo) or, when nothing is collected, the rank-hurdle
        // popup.
        builder.OnClick += () =>
        {
            // 男図鑑を判定
            if (DetailDto.OtokoFileCount > 0)
            {
                EventStoryMapAchivementPopupBuildHelper.Create(new DlTexture("d2_bg_event_achievement_result_" + DetailDto.Rank.ToLower() + ".png"), DetailDto.OtokoFileCount, DetailDto.RankHurdle, new DlTexture("bg_event_end_status_popup_logo_" + SessionManager.Event.ConfirmEventId + ".png"));
            }
            else
            {
                EventEndRankPopupBuildHelper.Create(DetailDto.RankHurdle);
            }
        };
        // NGUI needs a collider for input, so without one the icon ignores taps unless the event
        // is open or entered.
        if (!DetailDto.IsTargetEventOpen && !DetailDto.IsTargetEventEntry)
        {
            builder.HasBoxCollider = false;
        }
        return builder;
    }

    /// <summary>
    /// EndStatusボタンビルダーを作成
    /// </summary>
    /// <returns>EndStatusボタンビルダー</returns>
    private static VFButtonBuilder CreateGoEndStatusButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.GoEndStatusButton;

        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.LocalPosition = new VFPosition(84, 118, 0);
        builder.Texture = EventStorymapDetailTexture.GoEndStatusButton;
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            // This button is added in every event state, unlike the story and ranking elements.
            EventEndStatusPopupBuildHelper.Create();
        };
        return builder;
    }

    /// <summary>
    /// ストーリーの日付背景ビルダーを作成
    /// </summary>
    /// <returns>ストーリーの日付背景ビルダー</returns>
    private static VFGameObjectBuilder CreateStoryReadBackground()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.StoryReadBackground;
        builder.LocalPosition = new VFPosition(0, 8, 0);
        builder.Texture = EventStorymapDetailTexture.StoryReadBackground;
        return builder;
    }

    /// <summary>
    /// ストーリーボタンビルダーを作成
    /// </summary>
    /// <returns>ストーリーボタンビルダー</returns>
    private static VFButtonBuilder CreateStoryReadButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.StoryReadButton;
        builder.LocalPosition = new VFPosition(0, -4, 0);
        builder.Texture = EventStorymapDetailTexture.StoryReadButton;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += () =>
        {
            // The session flags are set and the two prefs are reset before StartStory, so the
            // story begins with the event season and these flags already in place.
            SessionManager.Story.SeasonId = SeasonId.Event;
            SessionManager.Shop.IsEventMotedoTabSelect = true;
            SessionManager.Event.IsEventSceneDisplay = true;
            StorySnsPrefs.ResetPrefs();
            EvidenceBarPrefs.ResetPrefs();
            StoryManager.StartStory();
        };
        return builder;
    }

    /// <summary>
    /// 章名ビルダーを作成
    /// </summary>
    /// <returns>章名データビルダー</returns>
    private static VFLabelBuilder CreateChapterNameLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ChapterNameLabel;
        // Text longer than the 360 by 24 box is clamped, not wrapped into extra lines.
        builder.Message = new VFMessage(DetailDto.CurrentStoryName);
        builder.FontSize = 15;
        builder.Height = 24;
        builder.Width = 360;
        builder.FontColor = Color.white;
        builder.LocalPosition = new VFPosition(0, 39, 0);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ClampContent;
        return builder;
    }

    /// <summary>
    /// 早期クリア期限の背景ビルダーを作成
    /// </summary>
    /// <returns>早期クリア期限の背景ビルダー</returns>
    private static VFGameObjectBuilder CreateEarlyClearBackground()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.EarlyClearBackground;
        builder.LocalPosition = new VFPosition(80, 191, 0);
        builder.Texture = EventStorymapDetailTexture.EarlyClearBackground;
        builder.Children.Add(CreateEarlyClearLabel());
        return builder;
    }

    /// <summary>
    /// 早期クリア期限ラベルビルダーを作成
    /// </summary>
    /// <returns>早期クリア期限ラベルビルダー</returns>
    private static VFLabelBuilder CreateEarlyClearLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.EarlyClearLabel;
        // Shows the date text exactly as the DTO supplies it; no formatting is done here.
        builder.Message = new VFMessage(DetailDto.EarlyClearDateText);
        builder.FontSize = 16;
        builder.Height = 24;
        builder.Width = 178;
        builder.FontColor = Color.black;
        builder.LocalPosition = new VFPosition(0, -12, 0);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ClampContent;
        return builder;
    }

    /// <summary>
    /// ランキングの背景ビルダーを作成
    /// </summary>
    /// <returns>ランキングの背景ビルダー</returns>
    private static VFGameObjectBuilder CreateEventRankingBackground()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.EventRankingBackground;
        builder.LocalPosition = new VFPosition(90, 201, 0);
        builder.Texture = EventStorymapDetailTexture.EventRankingBackground;
        builder.Children.Add(CreateEventRankingLabel());
        return builder;
    }

    /// <summary>
    /// ランキングビルダーを作成
    /// </summary>
    /// <returns>ランキングビルダー</returns>
    private static VFLabelBuilder CreateEventRankingLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.EventRankingLabel;
        // A rank of 0 is shown as "---"; any other value is printed as its number.
        if (DetailDto.EventRank == 0)
        {
            builder.Message = new VFMessage("---");
        }
        else
        {
            builder.Message = new VFMessage(DetailDto.EventRank.ToString());
        }
        builder.FontSize = 28;
        builder.Height = 36;
        builder.Width = 178;
        builder.FontColor = Color.black;
        builder.LocalPosition = new VFPosition(-16, -17, 0);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ClampContent;
        return builder;
    }

    /// <summary>
    /// ランク表記ビルダーを作成
    /// </summary>
    /// <returns>ランク表記ビルダー</returns>
    private static VFGameObjectBuilder CreateRankCaption()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.RankCaption;
        builder.LocalPosition = new VFPosition(-99, 223, 0);
        builder.Texture = EventStorymapDetailTexture.RankCaption;
        return builder;
    }

    /// <summary>
    /// トップオブジェクトビルダーを作成
    /// </summary>
    /// <returns>トップオブジェクトビルダー</returns>
    private static VFGameObjectBuilder CreateTopObject()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        // Reuses the RankCaption name-and-depth value. Alpha 0 makes the object invisible, so it
        // serves only as a fixed top reference.
        builder.NameAndDepth = Depth.RankCaption;
        builder.LocalPosition = new VFPosition(0, 242, 0);
        builder.Texture = new VFTexture("whiteBG.png");
        builder.Alpha = 0;
        // Records 242 for the scroll background's centring, which happens in a later Update.
        TopObjectY = builder.LocalPosition.Y;

        return builder;
    }

    /// <summary>
    /// タップ入手表記構築
    /// </summary>
    /// <returns>The tap icon caption.</returns>
    private static VFGameObjectBuilder CreateTapIconCaption()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.TapIconCaption;
        builder.LocalPosition = new VFPosition(-100, 89, 0);
        builder.Texture = EventStorymapDetailTexture.TapIconCaption;
        return builder;
    }

    /// <summary>
    /// 男図鑑入手表記
    /// </summary>
    /// <param name="position">VF位置</param>
    /// <returns>男図鑑入手表記ビルダー</returns>
    private static VFGameObjectBuilder CreateGetOtokoFileCaption(VFPosition position)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.GetOtokoFileCaption;
        builder.LocalPosition = position;
        builder.Texture = EventStorymapDetailTexture.GetOtokoFileCaption;
        builder.HasBoxCollider = false;
        return builder;
    }

    /// <summary>
    /// 男図鑑アイコン
    /// </summary>
    /// <param name="position">VF位置</param>
    /// <param name="dto">男図鑑データ</param>
    /// <returns>男図鑑アイコンビルダー</returns>
    private static VFButtonBuilder CreateOtokoFileIcon(VFPosition position, OtokoFileDto dto)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.OtokoFileIcon;
        builder.LocalPosition = position;
        // The icon face is the thumbnail carried by the DTO; the size is fixed at 106 by 106.
        builder.Texture = dto.OtokoFileThumbnail;
        builder.Width = 106;
        builder.Height = 106;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        // ボイス表示
        if (!String.IsNullOrEmpty(dto.VoiceFileName))
        {
            // A voice badge is added only for a non-empty voice file name, and a story badge only
            // for a positive StoryId. The rarity and number labels are always added.
            builder.Children.Add(CreateOtokoFileVoiceIcon());
        }

        // ストーリー表示
        if (dto.StoryId > 0)
        {
            builder.Children.Add(CreateOtokoFileStoryIcon());
        }

        // レアリティ表示
        builder.Children.Add(CreateOtokoFileRarityLabel(dto.Rarity));

        // ファイルナンバー表示
        builder.Children.Add(CreateOtokoFileNoLabel(dto.FileNumber));

        // Gained files open the regular file popup; others open the un-gained popup, both
        // receiving the same DTO.
        builder.OnClick += () => {if (dto.IsGained){ OtokoFilePopupBuildHelper.Create(dto); } else { EventStorymapUnGainOtokoFilePopup.Create(dto); } };
        return builder;
    }

    /// <summary>
    /// 男図鑑ボイス付きアイコン
    /// </summary>
    /// <returns>男図鑑ボイス付きアイコンビルダー</returns>
    private static VFGameObjectBuilder CreateOtokoFileVoiceIcon()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.VoiceIcon;
        builder.LocalPosition = new VFPosition(12, -37, 0);
        builder.Texture = EventStorymapDetailTexture.VoiceIcon;
        builder.HasBoxCollider = false;
        return builder;
    }

    /// <summary>
    /// 男図鑑ストーリー付きアイコン
    /// </summary>
    /// <returns>男図鑑ストーリー付きアイコンビルダー</returns>
    private static VFGameObjectBuilder CreateOtokoFileStoryIcon()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.StoryIcon;
        builder.LocalPosition = new VFPosition(37, -37, 0);
        builder.Texture = EventStorymapDetailTexture.StoryIcon;
        builder.HasBoxCollider = false;
        return builder;
    }

    /// <summary>
    /// 男図鑑レアリティ表示
    /// </summary>
    /// <returns>レアリティ表示ビルダー</returns>
    private static VFLabelBuilder CreateOtokoFileRarityLabel(int rarityCount)
    {
        StringBuilder rarity = new StringBuilder();
        // Appends one star per rarity point, so 3 gives three stars; zero or a negative value
        // gives an empty label.
        for (int i = 0; i < rarityCount; i++)
        {
            rarity.Append("★");
        }
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.StoryIcon;
        builder.Message = new VFMessage(rarity.ToString());
        builder.FontSize = 16;
        builder.Height = 20;
        builder.Width = 100;
        // The hex string is converted to a colour and cast to Color for the label.
        builder.FontColor = (Color)StringUtil.HexToColor("#d4870a");
        builder.LocalPosition = new VFPosition(-1, -71, 0);
        builder.Alignment = NGUIText.Alignment.Right;
        builder.Overflow = UILabel.Overflow.ClampContent;
        return builder;
    }

    /// <summary>
    /// 男図鑑ファイル番号表示
    /// </summary>
    /// <returns>ファイル番号表示</returns>
    private static VFLabelBuilder CreateOtokoFileNoLabel(int fileNo)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.StoryIcon;
        // The "000" format pads to at least three digits: 7 gives No.007 and 1234 gives No.1234.
        builder.Message = new VFMessage("No." + fileNo.ToString("000"));
        builder.FontSize = 14;
        builder.Height = 20;
        builder.Width = 100;
        builder.FontColor = Color.black;
        builder.LocalPosition = new VFPosition(-3, -57, 0);
        builder.Alignment = NGUIText.Alignment.Right;
        builder.Overflow = UILabel.Overflow.ClampContent;
        return builder;
    }

    /// <summary>
    /// 早期クリア獲得報酬構築
    /// </summary>
    /// <returns>The early clear reward caption.</returns>
    private static VFGameObjectBuilder CreateEarlyClearRewardCaption(VFPosition position)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.EarlyClearRewardCaption;
        builder.LocalPosition = position;
        builder.Texture = EventStorymapDetailTexture.EarlyClearRewardCaption;
        return builder;
    }

    /// <summary>
    /// オールクリア報酬構築
    /// </summary>
    /// <returns>The all clear reward caption.</returns>
    private static VFGameObjectBuilder CreateAllClearRewardCaption(VFPosition position)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.AllClearRewardCaption;
        builder.LocalPosition = position;
        builder.Texture = EventStorymapDetailTexture.AllClearRewardCaption;
        return builder;
    }

    /// <summary>
    /// ランキング報酬構築
    /// </summary>
    /// <returns>The rank reward caption.</returns>
    /// <param name="position">Position.</param>
    private static VFGameObjectBuilder CreateRankRewardCaption(VFPosition position)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.RankRewardCaption;
        builder.LocalPosition = position;
        builder.Texture = EventStorymapDetailTexture.RankRewardCaption;
        return builder;
    }

    /// <summary>
    /// 深度定義
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Values passed to NameAndDepth for the popup's objects. Several builders share a value:
        /// the top marker uses RankCaption, and the rarity and number labels use StoryIcon.
        /// </summary>
        Mask,
        PopupBackground,
        Background,
        CloseButton,
        ScrollBackground,
        StoryReadBackground,
        EarlyClearBackground,
        RankIcon,
        GoEndStatusButton,
        StoryReadButton,
        ChapterNameLabel,
        EarlyClearLabel,
        RankCaption,
        TapIconCaption,
        GetOtokoFileCaption,
        EarlyClearRewardCaption,
        AllClearRewardCaption,
        RankRewardCaption,
        OtokoFileIcon,
        VoiceIcon,
        StoryIcon,
        Rarity,
        FileNo,
        EventRankingBackground,
        EventRankingLabel,
    }
}

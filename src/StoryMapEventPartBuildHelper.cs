/*
 * Assembles the story map event screen as a tree of builders under one root named EventParent: a
 * background, header and footer images, an explanation button and an item-possession panel. The
 * thumbnail grid is not part of that tree. Once the root game object exists, its AddSetting
 * callback starts a coroutine on the scene controller. The coroutine builds a scroll view inside
 * the root and fills it with one clickable thumbnail per entry in the session's event list, three
 * per row. When a thumbnail is clicked, the session's current event state decides between a detail
 * popup, a rejection popup and a server entry check.
 */
using UnityEngine;
using LANNEZO.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
///  イベント画面の背景Prefabの生成
/// </summary>
public static class StoryMapEventPartBuildHelper
{
	/// <summary>
	/// These values are handed to NameAndDepth on each builder. Enum members take their numbers
	/// from declaration order, so inserting or reordering one changes the value every later member
	/// passes.
	/// </summary>
	private enum Depth
	{
		EventParent,
		Background,
		Button,
		TabLine,
		HeaderLetter,
		FooterLetter,
		EventExplanation,
		FileThumbNailViewBase,
		FileThumbNail,
		OpenFrame,
	}

	/// <summary>
	/// 背景オブジェクトを生成します
	/// </summary>
	public static IVFGameObjectBuilder Create()
	{
        VFGameObjectBuilder storyMapEventDialog = new VFGameObjectBuilder();
        storyMapEventDialog.Name = "EventParent";
        storyMapEventDialog.Children.Add(CreateBackgroundBuilder());
        storyMapEventDialog.Children.Add(CreateHeaderLetterBuilder());
        storyMapEventDialog.Children.Add(CreateFooterLetterBuilder());
        storyMapEventDialog.Children.Add(CreateEventExplanationBuilder());
        storyMapEventDialog.Children.Add(CreateItemPosessionPanelBuilder());
        // The thumbnail grid needs the real root GameObject as its parent, so it is built by a
        // coroutine started from this callback rather than added as a child builder.
        storyMapEventDialog.AddSetting += gameobject => VFSceneManager.SceneController.StartCoroutine(CreateFileThumbNailScrollViewBuilder(gameobject));

        return storyMapEventDialog;
    }

    /// <summary>
    /// 背景の生成
    /// </summary>
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var storymapEventBackground = new VFGameObjectBuilder();

        storymapEventBackground.NameAndDepth = Depth.Background;
        storymapEventBackground.Texture = new DlTexture("bg_event_common.png");
        storymapEventBackground.Position = new VFPosition(-0.1f, -133f, 0);

        return storymapEventBackground;
    }

    /// <summary>
    /// 獲得アイテムを表示するパネルの生成
    /// </summary>
    private static IVFGameObjectBuilder CreateItemPosessionPanelBuilder()
    {
        var appealPanel = new VFPanelBuilder();
        // Gets its own panel at foreground depth, so the possession background and its button sit
        // in a panel separate from the dialog's other children.
        appealPanel.NameAndDepth = PanelDepth.Foreground;

        appealPanel.Children.Add(CreateItemPosessionBackgroundBuilder());

        return appealPanel;
    }

    /// <summary>
    /// 獲得アイテムを表示する背景の生成
    /// </summary>
    private static IVFGameObjectBuilder CreateItemPosessionBackgroundBuilder()
    {
        var backgroundImageBuilder = new VFGameObjectBuilder();
        backgroundImageBuilder.NameAndDepth = Depth.Background;
        backgroundImageBuilder.Texture = new DlTexture("bg_storymap_event_appeal_item_possession.png");
        backgroundImageBuilder.LocalPosition = new VFPosition(0, -289f, 0);

        // 獲得アイテムを表示する内容は別途Buildで
        backgroundImageBuilder.Children.Add(CreateItemPosessionButtonBuilder());

        return backgroundImageBuilder;
    }

    /// <summary>
    /// 獲得アイテム数を表示するButtonの生成
    /// </summary>
    private static IVFGameObjectBuilder CreateItemPosessionButtonBuilder()
    {
        var itemPosessionBuilder = new VFButtonBuilder();

        itemPosessionBuilder.NameAndDepth = Depth.Button;
        itemPosessionBuilder.SE = ResourceSE.SE_01;
        itemPosessionBuilder.Texture = new DlTexture("button_storymap_event_appeal_item_possession.png");
        itemPosessionBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        // Each click builds a new count popup; no reference to it is kept here.
        itemPosessionBuilder.OnClick += () => {
            AppealItemCountPopupBuildHelper.Create();
        };

        return itemPosessionBuilder;
    }

    /// <summary>
    /// ヘッダー文章の生成
    /// </summary>
    private static VFGameObjectBuilder CreateHeaderLetterBuilder()
    {
        var letter = new VFGameObjectBuilder();

        letter.NameAndDepth = Depth.HeaderLetter;
        letter.Texture = new DlTexture("object_storymap_event_header.png");
        letter.Position = new VFPosition(0, 254, 0);

        return letter;
    }
    
    /// <summary>
    /// フッター文章の生成
    /// </summary>
    private static VFGameObjectBuilder CreateFooterLetterBuilder()
    {
        var letter = new VFGameObjectBuilder();

        letter.NameAndDepth = Depth.FooterLetter;
        letter.Texture = new DlTexture("object_storymap_event_lower_message.png");
        letter.Position = new VFPosition(0f, -312, 0);

        return letter;
    }

    /// <summary>
    /// イベントの説明の生成
    /// </summary>
    private static VFGameObjectBuilder CreateEventExplanationBuilder()
    {
        var eventExplanationBuilder = new VFButtonBuilder();

        eventExplanationBuilder.NameAndDepth = Depth.EventExplanation;
        eventExplanationBuilder.Texture = new DlTexture("button_storymap_event_whats_event.png");
        eventExplanationBuilder.Position = new VFPosition(174, 252, 0);
        eventExplanationBuilder.SE = ResourceSE.SE_01;
        eventExplanationBuilder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        
        eventExplanationBuilder.OnClick += () => {
            StoryMapEventExplainBuildHelper.Create();
        };

        return eventExplanationBuilder;
    }

    /// <summary>
    /// イベントサムネイル.
    /// </summary>
    private static IEnumerator CreateFileThumbNailScrollViewBuilder(GameObject PanelRootObject)
    {
        // Set by the AddSetting callback below while builder.Create runs; every thumbnail in the
        // loop is parented to it.
        GameObject ThumbNailBaseObject = null;

        VFScrollViewBuilder builder = new VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.LocalPosition = new VFPosition(0f, -6f, 0f);
        builder.Width = VFSettingManager.Config.BaseWidth;
        builder.Height = 443;
        builder.Softness = new Vector2(4, 12);
        builder.Offset = new Vector2(0, -5);
        builder.DragEffect = UIScrollView.DragEffect.Momentum;
        builder.AddSetting += gameobject => ThumbNailBaseObject = gameobject;
        // The loop below relies on this call having already run the AddSetting callback; otherwise
        // ThumbNailBaseObject would still be null.
        builder.Create(PanelRootObject);

        // index is 1-based, so index % 3 == 1 marks the first cell of a row and index % 3 == 0 the
        // last.
        int index = 1;
        int row = 0;
        int column = 0;

        foreach (var ThumbNailDto in SessionManager.StoryMap.EventTab.EventList)
        {
            // Yields one frame before the 21st, 42nd and every later multiple of 21, so a long
            // list is built over several frames instead of one.
            if (((index % 21) == 0))
            {
                yield return null;
            }

            IVFGameObjectBuilder scrollBackground = null;

            // Only the first thumbnail of each row carries the row's background; the other two in
            // the row pass null.
            if (index % 3 == 1)
            {
                // True when fewer than three entries follow this one. With 7 events, index 4 gives
                // 7 - 4 = 3 (not last) and index 7 gives 0 (last row), so only that row gets the
                // shorter background.
                bool isLastRow = SessionManager.StoryMap.EventTab.EventList.Count - index < 3;
                scrollBackground = CreateScrollBackground(isLastRow);
            }
            else
            {
                scrollBackground = null;
            }

            // Columns 0, 1, 2 give x = -159, -0.5, 158; rows 0, 1, 2 give y = 140, 0, -140, moving
            // down 140 per row.
            var position = new VFPosition(column * 158.5f - 159, row * -140f + 140, 0f);
            CreateEventThumbNailBuilder(ThumbNailBaseObject, ThumbNailDto, position, scrollBackground);

            // column advances after each placement and returns to 0 after every third item, when
            // row moves down.
            column++;
            if (index % 3 == 0)
            {
                row++;
                column = 0;
            }
            index++;
        }
    }

    /// <summary>
    ///  イベントサムネイルオブジェクト
    /// </summary>
    private static void CreateEventThumbNailBuilder(GameObject ThumbNailBaseObject, StoryMapEventDto ThumbNailDto, VFPosition position, IVFGameObjectBuilder scrollBackground)
    {
        var ThumbNailBuilder = new VFButtonBuilder();
        ThumbNailBuilder.NameAndDepth = Depth.FileThumbNail;
        // Appends the thumbnail file name to the builder's name, so thumbnails are told apart by
        // name; an empty name adds nothing.
        ThumbNailBuilder.Name += ThumbNailDto.ThumbNailFileName;
        ThumbNailBuilder.LocalPosition = position;
        ThumbNailBuilder.SE = ResourceSE.SE_01;

        // バナーとして表示できる画像がある場合のみ、バナーを設定する
        if (!string.IsNullOrEmpty(ThumbNailDto.ThumbNailFileName))
        {
            // Goes through CreateDlTexture, which adds the .png extension when the DTO name lacks
            // it.
            ThumbNailBuilder.Texture = CreateDlTexture(ThumbNailDto.ThumbNailFileName);
        }

        // The branch reads the session's event state at click time, not at build time. Only a
        // click on the thumbnail of the currently open event can lead to the rejection popup or
        // the entry check. Any other thumbnail, or any click while no event is open, goes straight
        // to the detail popup.
        ThumbNailBuilder.OnClick += () => {
            // イベント開催中の場合
            if (SessionManager.Event.IsEventOpen)
            {
                if (SessionManager.Event.EventId == ThumbNailDto.EventId)
                {
                    // イベント達成条件を満たしていない場合(イベントが無効になっている場合)
                    if (!ThumbNailDto.IsReachingEventCondition)
                    {
                        // イベント達成条件を満たしていないので、ポップアップ表示
                        EventRejectPopupBuildHelper.Create(ThumbNailDto.EventRejectPopupDto);
                        return;
                    }
                    // イベント参加済み.
                    if (SessionManager.Event.EventEntryStatus)
                    {
                        // イベント詳細画面を表示
                        EventStorymapDetailPopup.Create(ThumbNailDto.EventId);

                    }
                    // イベント未参加の場合
                    else
                    {
                        // サーバーに問い合わせるので、一旦、エントリ種別は無効にしておく
                        SessionManager.Event.EntryExecuteFlag = false;

                        // The callback receives the server's answer: if the user has already
                        // entered, the detail popup opens; otherwise an entry popup is built, with
                        // its texture list set before Create.
                        EventEntryDao eventEntryDao = new EventEntryDao(
                            isEntry =>
                            {
                                if (isEntry)
                                {
                                    EventStorymapDetailPopup.Create(ThumbNailDto.EventId);
                                }
                                else
                                {
                                    EventEntryPopup event_popup = new EventEntryPopup();
                                    event_popup.SetPopupTextureList();
                                    event_popup.Create();
                                }
                            }
                        );
                        // Sends the request; the popups above appear only when its callback fires,
                        // not when this call returns.
                        eventEntryDao.Execute();
                    }
                }
                else
                {
                    // 開催中のイベントが違う場合
                    EventStorymapDetailPopup.Create(ThumbNailDto.EventId);
                }
            }
            else
            {
                EventStorymapDetailPopup.Create(ThumbNailDto.EventId);
            }
        };

        // 開催中の場合は開催中の表示を追加
        if (ThumbNailDto.IsOpen)
        {
            // Every open event uses the same now-open frame texture, added as a child of the
            // thumbnail button.
            ThumbNailBuilder.Children.Add(CreateOpenFrameBuilder(ThumbNailDto));
        }

        if (scrollBackground != null)
        {
            // The row background becomes a child of the row's first thumbnail, so the
            // LocalPosition set in CreateScrollBackground is measured from that thumbnail.
            ThumbNailBuilder.Children.Add(scrollBackground);
        }

        ThumbNailBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        ThumbNailBuilder.AddSetting += childGameObject =>
        {
            // Lets a drag that starts on a thumbnail scroll the surrounding NGUI scroll view.
            childGameObject.AddComponent<UIDragScrollView>();
        };

        // Created straight under the scroll view object rather than returned, since this runs
        // inside the coroutine after the scroll view exists.
        ThumbNailBuilder.Create(ThumbNailBaseObject);
    }

    /// <summary>
    /// 開催中フレームの生成
    /// </summary>
    private static IVFGameObjectBuilder CreateOpenFrameBuilder(StoryMapEventDto ThumbNailDto)
    {
        var OpenFrameImageBuilder = new VFGameObjectBuilder();
        OpenFrameImageBuilder.NameAndDepth = Depth.OpenFrame;
        OpenFrameImageBuilder.Texture = new DlTexture("object_storymap_event_now_open.png");
        // Built without a box collider of its own on top of the thumbnail button.
        OpenFrameImageBuilder.HasBoxCollider = false;

        return OpenFrameImageBuilder;
    }

    /// <summary>
    /// サムネイルスクロールの背景画像の生成
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollBackground(bool isLastRow)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.FileThumbNailViewBase;
        // Default for rows that are not last: 139 high and shifted down 7.5.
        builder.LocalPosition = new VFPosition(164, -7.5f, 0);
        // Sliced lets the height and the display-wide width below stretch the texture without
        // scaling its borders.
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = 139;               //背景高さ設定

        // The last row instead uses a 133-high background that is not shifted down.
        if (isLastRow == true)
        {
            builder.LocalPosition = new VFPosition(164, 0, 0);
            builder.Height = 133;           //背景高さ設定
        }

        builder.Width = (int)ScreenUtil.DisplayWidth;
        // Lets drags on the row background scroll the view as well.
        builder.AddSetting += gameobject => gameobject.AddComponent<UIDragScrollView>();

        return builder;
    }

    #region Utility

    /// <summary>
    /// 画像ファイル名.
    /// </summary>
    private static DlTexture CreateDlTexture(string filename)
    {
        // Adds the extension only when ".png" appears nowhere in the name: "abc" becomes
        // "abc.png", and "abc.png" stays as it is. Contains on a null name would throw, which is
        // why the caller checks for null or empty first.
        DlTexture NewDlTexture = new DlTexture((filename.Contains(".png")) ? filename : filename + ".png");
        return NewDlTexture;
    }

    #endregion
}

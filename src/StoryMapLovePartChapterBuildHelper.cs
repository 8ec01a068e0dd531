/*
 * Builds the chapter screen of the love-story map for one episode. It takes that episode's chapter
 * list from SessionManager.StoryMap and assembles a base panel. The panel's background holds the
 * header, the summary, purchase, album, true-face and back buttons, one button per chapter and a
 * scroll background. The chapter list lives in a static field that CreateHeartButtonBuilderList
 * reads. The header, price and button visibility read the episode at LoveSummaryEpisodeIndex
 * instead. Every panel built here shares the static IsDestroy flag: button handlers and
 * RedrawChapterHeart set it to close the current panel, and the panel's AfterDestroy handler
 * clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ラブストーリーチャプター画面部品ビルドヘルパー
/// </summary>
public class StoryMapLovePartChapterBuildHelper  {

    /// <summary>
    /// エピソードのステータス
    /// </summary>
    enum ChapterStatus
    {
        /// <summary>
        /// 解放済み
        /// </summary>
        Released = 2, 
        /// <summary>
        /// 未解放
        /// </summary>
        Unreleased = 1,
        /// <summary>
        /// 既読
        /// </summary>
        AlreadyRead = 3

    }

     /// <summary>
     /// Child slots of the chapter screen. With no explicit values, the members count up from 0 in
     /// declaration order, so reordering them changes their values.
     /// </summary>
     enum Depth
    {
        Background,
        Header,
        StoryGoSummaryButton,
        StoryPurchaseButton,
        StoryGoAlbumButton,
        HisTrueFaceButton,
        BackButton,
        ChapterHeartButton,
        GoodHappyEndButton,
        ScrollViewBackground,
        PurchaseButtonText,
    }

    /// <summary>
    /// グッドエンドのチャプター種別ID
    /// </summary>
    const int GoodEndingChapterTypeId = 17;

    /// <summary>
    /// ハッピーエンドのチャプター種別ID
    /// </summary>
    const int HappyEndingChapterTypeId = 18;



    //削除処理
    public static bool IsDestroy = false;


    /// <summary>
    /// Chapters of the episode being shown. Create or LovePartChapterDaoCallback sets it, and the
    /// chapter buttons are built from it, so it must be assigned before CreatePanel runs.
    /// </summary>
    static IList<StoryMapLoveChapterDto> StoryMapLoveChapterDtolist;

    /// <summary>
    /// モデルを作る
    /// </summary>
    public static void Create(int episodeId)
    {
        SessionManager.StoryMap.EpisodeId = null;
        // Linear search by EpisodeId. If several entries match, the last one wins; if none match,
        // the list keeps whatever it held before.
        for (int i = 0; i < SessionManager.StoryMap.LoveEpisodeDtoData.Count;i++ )
        {
            if (SessionManager.StoryMap.LoveEpisodeDtoData[i].EpisodeId == episodeId)
            {
                StoryMapLoveChapterDtolist = SessionManager.StoryMap.LoveEpisodeDtoData[i].ChapterDtoList;
            }
        }
            // The panel is built only after the list is chosen, because CreatePanel builds the
            // chapter buttons from it during this very call.
            CreatePanel().Create(StoryMapScene.SceneBasePanelGameObject,null);
           

            // The episode scroll is created only when its object is missing, so repeated calls
            // such as those from RedrawChapterHeart do not add a second scroll.
            if (StoryMapLovePartEpisodeScrollBuildHelper.EpisodeScrollObject == null)
            {
                //エピソードスクロールの表示
                StoryMapLovePartEpisodeScrollBuildHelper.Create();
            }

            SessionManager.StoryMap.NowPlace = StorymapNowPlace.Chapter;
    }

    /// <summary>
    /// Rebuilds the chapter screen. Setting IsDestroy first makes the existing panel's predicate
    /// report true, then Create builds a new panel for the episode at LoveSummaryEpisodeIndex.
    /// </summary>
    public static void RedrawChapterHeart(int summaryDtoIndex)
    {
        /////ここに来るとき一度エピソード選択されているちゃぷたー選択で選んだりした場合は
        ////この処理が必要
        IsDestroy = true;
        //削除予約を登録して

        Create(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeId);
    }




    /// <summary>
    /// ラブパートのチャプター取得DAOのコールバック
    /// </summary>
    static void LovePartChapterDaoCallback(IList<StoryMapLoveChapterDto> dtoList)
    {
        // The chapters returned by the DAO are stored before building, since the chapter buttons
        // are read from this field while the panel is assembled.
        StoryMapLoveChapterDtolist = dtoList;
        CreatePanel().Create(StoryMapScene.SceneBasePanelGameObject);
    }


    static IVFPanelBuilder CreatePanel()
    {

        VFPanelBuilder builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Base,
        };

        builder.Children.Add(CreateBackgroundBuilder());


        // The predicate reads the static flag each time it is called, so any code that sets
        // IsDestroy to true marks this panel for destruction.
        builder.IsDestroy += () => IsDestroy;


        builder.AfterDestroy += delegate
        {
            // Clears the shared flag once the panel is gone, so a panel built here later does not
            // report itself destroyed straight away.
            IsDestroy = false;

        };

        return builder;
    }


    static VFGameObjectBuilder CreateBackgroundBuilder()
    {
        // Captured by both delegates below. AddSetting assigns it, so the Update handler depends
        // on AddSetting having run first.
        UITexture imageTexture = null;

        VFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = new DlTexture("bg_storymap_chapter.png"),
            Position = new VFPosition(0, -43, 0),
        };

        // Each child builder reads the current episode from SessionManager at the moment it is
        // created.
        builder.Children.Add(CreateHeaderBuilder());
        builder.Children.Add(CreateStoryGoSummaryButtonBuilder());
        builder.Children.Add(CreateStoryPurchaseButtonBuilder());
        builder.Children.Add(CreateStoryGoAlbumButtonBuilder());

       builder.Children.Add(CreateHisTrueFaceButtonBuilder());
        builder.Children.Add(CreateBackButtonBuilder());
        // One builder per chapter, including the good and happy ending buttons.
        builder.Children.AddRange(CreateHeartButtonBuilderList());
        builder.Children.Add(CreateScrollViewBackgroundBuilder());


        builder.AddSetting += delegate(GameObject gameObject)
        {
            imageTexture = gameObject.GetComponent<UITexture>();
            // The background starts faint and the Update handler fades it in.
            imageTexture.alpha = 0.2f;
        };

        builder.Update += delegate
        {
            // Alpha rises by 0.04 per update until it reaches 1. Starting from 0.2 this takes
            // about 20 updates, and the last step may leave it slightly above 1.
            if (imageTexture.alpha < 1)
            {
                imageTexture.alpha += 0.04f;
            }
        };

        return builder;
    }


    static VFGameObjectBuilder CreateHeaderBuilder()
    {
        // The header image comes from the session's selected episode at LoveSummaryEpisodeIndex.
        VFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Header,
            Texture = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].HeaderFileName,
            LocalPosition = new VFPosition(0, 301, 0),
        };

        return builder;
    }

    /// <summary>
    /// ストーリーのあらすじボタン表示ビルダー
    /// </summary>
    /// <returns>ビルダー</returns>
    static VFGameObjectBuilder CreateStoryGoSummaryButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.StoryGoSummaryButton,
            Sprite = StoryMapAtlas.GoSummaryButton,
            LocalPosition = new VFPosition(-138, -194, 0),

            SE = ResourceSE.SE_01,
        };

        builder.AddSetting += delegate(GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += delegate
        {
            StoryMapLovePartSummaryBuildHelper.Create(0);
         
            // Opens the summary screen, then sets IsDestroy so this chapter panel is torn down.
            IsDestroy = true;
        };
        return builder;
    }

    static VFGameObjectBuilder CreateStoryPurchaseButtonBuilder()
    {
        // The purchase and album buttons share the position (52, -194). The episode's PurchaseFlag
        // decides which of the two is on screen.
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.StoryPurchaseButton,
            Texture = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PayButtonFileName,

        };

        // A purchased episode moves this button off screen; an unpurchased one shows it.
        if( SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PurchaseFlag == true){
            builder.LocalPosition = ScreenUtil.OffscreenPosition;
        }else{
            builder.LocalPosition = new VFPosition(52, -194, 0);
        }

        builder.OnClick += delegate
        {
            StoryMapLovePartSummaryBuildHelper.ExecStoryEpisodeExchange();

        };

        // The price label is a child, so it moves with the button, off screen included.
        builder.Children.Add(CreateStoryPurchaseButtonTextLabelBuilder());
        
        return builder;
    }

    static IVFGameObjectBuilder CreateStoryPurchaseButtonTextLabelBuilder()
    {
        // The price is shown in bold white, centred in a 100 by 30 box, with ClampContent keeping
        // the text inside that box.
        VFLabelBuilder builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.PurchaseButtonText,
            Message = StringUtil.AddBoldTags(new VFMessage(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].Price.ToString())),
            FontSize = 18,
            Height = 30,
            Width = 100,
            FontColor = Color.white,
            LocalPosition = new VFPosition(3, -14, 0),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
            
        };

        return builder;
    }

    /// <summary>
    /// ストーリーとあるむボタン表示ビルダー
    /// </summary>
    /// <returns>ビルダー</returns>
    static VFGameObjectBuilder CreateStoryGoAlbumButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.StoryGoAlbumButton,
            Sprite = StoryMapAtlas.GoAlbumButton,

        };

        
        //アルバム表示は購入済みの場合のみ表示する
        if(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].PurchaseFlag == true){
            // The album button is placed on screen only for purchased episodes, the mirror image
            // of the purchase button.
            builder.LocalPosition  = new VFPosition(52, -194, 0);
        }else{
            builder.LocalPosition = ScreenUtil.OffscreenPosition;
        }



        builder.OnClick += delegate
        {
            // Stores the episode id in the session before the album screen is created.
            SessionManager.StoryMap.AlbumEpisodeId = SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeId;
            StoryMapAlbumBuildHelper.Create();
        };

        builder.SE = ResourceSE.SE_01;

        builder.AddSetting += delegate(GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        return builder;
    }

    static IList<IVFGameObjectBuilder> CreateHeartButtonBuilderList()
    {
        IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();

        // heartnum is the column for the next regular chapter, from 0 to 3, and yposition is the
        // current row.
        int heartnum = 0;
        float xposition = 0;
        float yposition = (166);

        // If the list was never assigned, reading Count throws a NullReferenceException. An empty
        // list yields no chapter buttons.
        for (int i = 0; i < StoryMapLoveChapterDtolist.Count;i++ )
        {
            // Chapters of type 17 or 18 get their own fixed-position buttons and take no grid
            // slot, so they do not advance heartnum.
            if (StoryMapLoveChapterDtolist[i].ChapterTypeId == GoodEndingChapterTypeId || StoryMapLoveChapterDtolist[i].ChapterTypeId == HappyEndingChapterTypeId)
            {
                builderList.Add(CreateGoodHappyEndButtonBuilder(StoryMapLoveChapterDtolist[i]));
            }else{

                // Columns sit 114 apart starting at -172, giving x values of -172, -58, 56 and
                // 170.
                xposition = ((heartnum) * 114)+(-172);

                builderList.Add(CreateHeartButtonBuilder(StoryMapLoveChapterDtolist[i], new VFPosition(xposition, yposition, 0)));
            
                
                heartnum++;

                // After the fourth column the row wraps and moves down by 86, giving rows at 166,
                // 80, -6 and so on. For example, the sixth regular chapter lands in column 1 of
                // the second row, at (-58, 80).
                if(heartnum >3){
                    heartnum = 0;
                    yposition = yposition - (86);
                }
            }
        }

        return builderList;
    }

    static VFGameObjectBuilder CreateHeartButtonBuilder(StoryMapLoveChapterDto dto,VFPosition position)
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.ChapterHeartButton,
            Position = position,
        };

        // The icon is chosen by status. A status other than 1, 2 or 3 leaves Texture unset.
        switch (dto.ChapterStatus)
        {
            case (int)ChapterStatus.Unreleased:
                builder.Texture = dto.UnreleasedIconFileName;
                break;

            case (int)ChapterStatus.Released:
                builder.Texture = dto.IconFileName;
                break;

            case (int)ChapterStatus.AlreadyRead:
                builder.Texture = dto.ClearIconFileName;
                break;
        }

        builder.SE = ResourceSE.SE_01;

        builder.AddSetting += delegate(GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // Only released or already-read chapters get a click handler that starts their opening
        // story. Unreleased ones still get the sound and press effect but do nothing when clicked.
        if (dto.ChapterStatus == (int)ChapterStatus.Released || dto.ChapterStatus == (int)ChapterStatus.AlreadyRead)
        {
            
            builder.OnClick += delegate
            {
                //テキスト再生
                StoryManager.SelectStoryStart(dto.OpeningStoryId );
            };
        }
        return builder;
    }



    /// <summary>
    /// 彼女の素顔ボタン表示ビルダー
    /// </summary>
    /// <returns>ビルダー</returns>
    static VFGameObjectBuilder CreateHisTrueFaceButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.HisTrueFaceButton,
            Sprite = StoryMapAtlas.HisTrueFaceButton,
            LocalPosition = new VFPosition(192, -193, 0),
            
        };
        builder.SE = ResourceSE.SE_01;

        builder.AddSetting += delegate(GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += delegate
        {
            // Opens the character detail popup, using the current episode's
            // EpisodeDetailButtonFileName as its image.
            StoryMapLovePartCharDetailBuildHelper.Create(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeDetailButtonFileName);
        };

        return builder;
    }



    /// <summary>
    /// 戻るボタン表示ビルダー
    /// </summary>
    /// <returns>ビルダー</returns>
    static VFGameObjectBuilder CreateBackButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.BackButton,
            Sprite = StoryMapAtlas.BackButton,
            LocalPosition = new VFPosition(200, 300, 0),
        };
        // The back button uses SE_02, while the other buttons here use SE_01.
        builder.SE = ResourceSE.SE_02;

        builder.AddSetting += delegate(GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += delegate
        {
            // Same action as the summary button: open the summary screen and close this panel.
            StoryMapLovePartSummaryBuildHelper.Create(0);

            IsDestroy = true;
        };

        return builder;
    }

    /// <summary>
    /// グッドエンド・ハッピーエンドのボタンを作る
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    static VFGameObjectBuilder CreateGoodHappyEndButtonBuilder(StoryMapLoveChapterDto dto)
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.GoodHappyEndButton,

        };

        // Uses the same status-to-icon mapping as the chapter heart buttons.
        switch (dto.ChapterStatus)
        {
            case (int)ChapterStatus.Unreleased:
                builder.Texture = dto.UnreleasedIconFileName;
                break;

            case (int)ChapterStatus.Released:
                builder.Texture = dto.IconFileName;
                break;

            case (int)ChapterStatus.AlreadyRead:
                builder.Texture = dto.ClearIconFileName;
                break;
        }

        // As with the heart buttons, only released or already-read endings can be clicked.
        if (dto.ChapterStatus == (int)ChapterStatus.Released || dto.ChapterStatus == (int)ChapterStatus.AlreadyRead)
        {
            builder.OnClick += delegate
            {
                StoryManager.SelectStoryStart(dto.OpeningStoryId);
            };
        }


        // The good ending sits on the left and the happy ending on the right. Any other type
        // leaves Position unset.
        if (dto.ChapterTypeId == GoodEndingChapterTypeId)
        {
            builder.Position = new VFPosition(-116, -124, 0);
        }else if(dto.ChapterTypeId == HappyEndingChapterTypeId){

            builder.Position = new VFPosition(120, -124, 0);
        }


        builder.SE = ResourceSE.SE_01;

        builder.AddSetting += delegate(GameObject gameObject)
{
    ButtonUtility.PressedScaleUpEffect(gameObject);
};

        return builder;
    }




    static VFGameObjectBuilder CreateScrollViewBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ScrollViewBackground,
            Sprite = StoryMapAtlas.EpisodeScrollBackground,
            LocalPosition = new VFPosition(0, -264, 0),
        };

        return builder;
    }
}

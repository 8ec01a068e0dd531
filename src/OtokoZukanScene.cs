/*
 * Builds and runs a collection screen with three tabs: a grid of file thumbnails with filter and
 * sort controls, a bonus page with a swipeable list of next-level items, rare-bonus labels and a
 * level gauge, and a ranking list chosen through a border pull-down. DaoList fills Dto before Init
 * runs. Init starts a coroutine that sorts the thumbnail lists and attaches textures, and
 * IsInitThumbNailLoadFinished then enables the filter and sort buttons. Every tab switch calls
 * OnZukanTabCommon, which destroys the shared TabBodyObject and stops both build coroutines; the
 * new body is then built and ChangeTab toggles the on/off tab objects kept in TabObjects.
 * Thumbnails and ranking rows are created in coroutines that yield every few items.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using LANNEZO.Core;

public class OtokoZukanScene : AbstractVFScene
{
  /// <summary>
  /// Set by the OtokoZukanDao callback in DaoList; Init reads NextLevelItemDtoList from it, and
  /// every builder below reads labels, textures and lists from it, so it must be filled before Init
  /// and PanelList run.
  /// </summary>
  private OtokoZukanDto Dto;
  /// <summary>
  /// These three texts are both the pull-down items added in CreateSortPullDownBuilder and the case
  /// labels in ConvertSortNameToSortType, so the label shown and the sort chosen stay matched
  /// through the same constants.
  /// </summary>
  const string Number = "No.順";
  const string Rarity = "レア度順";
  const string NewArrival = "新着順";
  /// <summary>
  /// Episode id passed with the temporary script file name when Init deletes that file.
  /// </summary>
  private const int OtokoFileEpisodeId = 999;
  /// <summary>
  /// Width of NextLevelItemBase is PageItemCount * UpdatePagePositionX, so with one item per page
  /// it is 320, one page wide.
  /// </summary>
  private const int PageItemCount = 1;
  /// <summary>
  /// X position of the first next-level item; each later item is placed UpdatePagePositionX further
  /// right, giving -60, 260, 580 and so on.
  /// </summary>
  private const float StartPositionX = -60f;
  /// <summary>
  /// Distance between pages; page n sits at scroll offset n * 320, which flickToLeft and
  /// flickToRight use for CurrentOffset and TargetOffset.
  /// </summary>
  private const float UpdatePagePositionX = 320f;
  /// <summary>
  /// UpdateOffset returns this plus 55, a fixed y of -5, together with the animated x offset.
  /// </summary>
  private const float UpperPositoinY = -60f;
  /// <summary>
  /// Used as the row height of ranking pull-down items and for the list base height, and also as
  /// the y position of the thumbnail scroll view.
  /// </summary>
  private const int ItemHeight = 48; // リストのBOXの縦サイズ
  private const int ItemWidth = 230; // リストのBOXの横サイズ
  private const int HighLightWidth = 209; // 選択部分のサイズ
  /// <summary>
  /// UserFrameHeight + MarginHeight is the 84-unit vertical step between ranking rows.
  /// </summary>
  private const int UserFrameHeight = 77; // ユーザーフレームの高さ
  private const int MarginHeight = 7; // マージンの高さ
  /// <summary>
  /// Reused as the font size of the next and previous five-multiple level labels.
  /// </summary>
  private const int BorderImageHeight = 19;
  private GameObject PanelRoot;
  private GameObject ThumbNailBaseObject;
  /// <summary>
  /// Set at the end of LoadGainedFileImageAsync; the filter buttons and the sort pull-down poll it
  /// through IsEnabled, so they stay disabled until the textures are assigned.
  /// </summary>
  private bool IsInitThumbNailLoadFinished = false;
  private UILabel CurrentSelectedSortTypeLabel;
  /// <summary>
  /// Filled by the filter buttons' AddSetting and read by ChangeFilterButton; Dictionary.Add throws
  /// on a repeated key, so it is cleared before the list body is rebuilt.
  /// </summary>
  private Dictionary<Depth, GameObject> FilterDictionary = new Dictionary<Depth, GameObject>();
  private FilterType CurrentFilterType = FilterType.All;
  /// <summary>
  /// Last sort applied per filter, written inside CreateFileThumbNailScrollViewBuilder and compared
  /// in ReCreateThumNailsBySort to skip rebuilding for the sort already shown.
  /// </summary>
  private SortType GainedCurrentSortType = SortType.NewArrival;
  private SortType AllCurrentSortType = SortType.NewArrival;
  /// <summary>
  /// Handle of the running thumbnail coroutine, kept so StopCreateThumbNailsCoroutine can stop it
  /// before another starts or the tab changes.
  /// </summary>
  private IEnumerator CurrentThumbNailCreateCoroutine;
  /// <summary>
  /// Filled once by CreateTabBuilder for all six tab objects; ChangeTab indexes it directly, so
  /// every key it touches must already be present.
  /// </summary>
  private Dictionary<Depth, GameObject> TabObjects = new Dictionary<Depth, GameObject>();
  private GameObject TabBodyObject;
  /// <summary>
  /// Left or Right while a page change is animating, Center when idle; UpdateOffset only moves the
  /// scroll view while it is not Center.
  /// </summary>
  private Status OffsetChangeStatus = Status.Center;
  IList<NextLevelItemDto> NextLevelItemList;
  private float CurrentOffset;
  private float TargetOffset;
  /// <summary>
  /// Per-update step of the page animation. Moving from page 1 to page 0 under Left, the offset
  /// goes 320, 292, ... 12, -16; at -16 it has passed 0, so JudgeOffset ends the move after 12
  /// steps and the target is returned exactly.
  /// </summary>
  private float OffsetDiff
  {
    get
    {
      if (this.OffsetChangeStatus == Status.Left)
      {
        return -28.0f;
      }
      else if (this.OffsetChangeStatus == Status.Right)
      {
        return 28.0f;
      }
      else
      {
        return 0.0f;
      }
    }
  }
  /// <summary>
  /// Index of the next-level item currently shown, from 0 to NextLevelItemList.Count - 1; it
  /// decides where the arrow buttons appear.
  /// </summary>
  private int LookPageNum = 0;
  /// <summary>
  /// Total star slots in the rare-bonus rarity label; slots above the file's rarity are drawn as
  /// hollow stars.
  /// </summary>
  private int OtokofileRarityMax = 5;
  /// <summary>
  /// The level gauge shows level % GageCount boxes, so it restarts at zero every five levels.
  /// </summary>
  private int GageCount = 5;
  /// <summary>
  /// Polled by each tab body's IsDestroy and reset to false by AfterDestroy; each body builder also
  /// resets it when it creates a body.
  /// </summary>
  private bool IsTabBodyDestroy = false;

  /// <summary>
  /// Next-level scroll view, enabled by a page change and disabled again by LockScrollView after
  /// half a second.
  /// </summary>
  private UnityEngine.GameObject ScrollObject;

  public bool IsMaskEnabled { get; set; }

  /// <summary>
  /// Latest ranking data from OtokoZukanRankingDao; replaced on tab open and on each border
  /// selection.
  /// </summary>
  private OtokoZukanRankingDto RankingDto;
  /// <summary>
  /// Border whose ranking is shown; its BorderBody labels the pull-down and its ScrollPosition
  /// chooses the row layout.
  /// </summary>
  private OtokoZukanRankingBorderDto NowDisplayBorder;
  /// <summary>
  /// Animation state of the ranking pull-down, advanced by the list base's Update and set by the
  /// button, the mask and item taps.
  /// </summary>
  private PullDownStatus PullDownState;
  /// <summary>
  /// Returned by the ranking scroll view's IsDestroy; set true while new ranking data is fetched so
  /// the old rows are removed, then cleared before rebuilding.
  /// </summary>
  private bool IsRankingScrollViewDestroy = false;
  /// <summary>
  /// Parent for the rank rows, assigned when the scroll view is created; CreateRankFrameBuilder
  /// creates every row under it.
  /// </summary>
  private UnityEngine.GameObject RankingScrollView;
  /// <summary>
  /// Handle of the running ranking-row coroutine so a new build or a tab change can stop the old
  /// one.
  /// </summary>
  private IEnumerator CurrentRankingItemCreateCoroutine;

  /// <summary>
  /// Read from a border's ScrollPosition; Mine builds rows outward from the user's own row, and any
  /// other value builds them top to bottom.
  /// </summary>
  public enum BorderPositionType
  {
    Mine = 1,
    Top = 2,
    FocusBorder = 3,
  }

  /// <summary>
  /// Values passed as NameAndDepth for the thumbnail, tab, bonus and sort widgets, and used as keys
  /// of TabObjects and FilterDictionary.
  /// </summary>
  private enum Depth
  {
    Background,
    OtokoZukanExplanationButton,
    FileThumbNailViewBase,
    FileThumbNail,
    NewIcon,
    VoiceIcon,
    StoryIcon,
    CollectedFileLabel,
    GainedFilterOnButton,
    GainedFilterOffButton,
    AllFilterOnButton,
    AllFilterOffButton,
    CollectBonusButton,
    ZukanLevelLabel,
    OtokoFileListBase,
    ZukanBonusBase,
    ZukanRankingBase,
    OffZukanBonusTab,
    OffOtokoFileListTab,
    OffZukanRankingTab,
    OnZukanBonusTab,
    OnOtokoFileListTab,
    OnZukanRankingTab,
    ZukanLevelUpNewMark,
    OtokoFileListBody,
    ZukanBonusBody,
    RequireNextLevelFilePoint,
    NextLevelItem,
    NextLevelItemInfoFrame,
    Explanation,
    NextLevelItemImage,
    LeftButton,
    RightButton,
    NextLevelItemBase,
    RareBonus,
    LevelGage,
    GageBox,
    RareBonusOtokoFile,
    RareBonusOtokoFileRarity,
    RareBonusLabel,
    NextFiveMultiLevel,
    PreviousFiveMultiLevel,
    SortPullDownBase,
    SortPullDown,
    CurrentSelectedSortTypeLabel,
    PullDownHighlight,
  }

  /// <summary>
  /// Values passed as NameAndDepth for the ranking tab's widgets.
  /// </summary>
  private enum RankingDepth
  {
    //  ベース
    CalculatingImage,
    CalculatingLabel,
    UpdateDate,
    MaskButton, // マスクボタン

    //  プルダウンリスト
    PullDownList, //  プルダウンリスト
    PullDownLine, //  プルダウンリスト間のライン
    PullDownItem, //  プルダウンリスト親Item
    PullDownHighLight, //  プルダウンリスト子Item(現在選択のハイライト)
    ItemLabel, //  プルダウンリスト子Item(プルダウンが閉じてる時のラベル)
    PullDown, //  プルダウンボタン
    PullDownLabel, //  プルダウンボタン上のラベル
    PullDownItemCollider, // プルダウンリストをタップする当り判定

    //  ランキング本体
    UserFrame, // ランキングリストの背景
    Border, // ランキングボーダー
    RankImage, // 1~3位のランキング画像
    RankLabel, // 4位以下のランキングラベル
    MyFile, // マイファイル画像
    UserNameLabel, // ユーザ名
    UserFilePointAmountLabel, // ファイルポイントの文字列ラベル
    MyRank, // 自分のランキング

  }

  private enum FilterType
  {
    Gained,
    All,
  }

  private enum SortType
  {
    Number,
    Rarity,
    NewArrival,
  }

  /// <summary>
  /// Direction of the running page animation: Left lowers the offset toward a previous page, Right
  /// raises it toward a next page.
  /// </summary>
  private enum Status
  {
    Right,
    Center,
    Left
  }

  /// <summary>
  /// Cycle of the ranking pull-down: a tap moves Closed or Closing to Opening and Opening or Opened
  /// to Closing; the list base's Update finishes Opening into Opened and Closing into Closed.
  /// </summary>
  private enum PullDownStatus
  {
    Closed,
    Opening,
    Opened,
    Closing,
  }

  /// <summary>
  /// Each read returns a new list with a single DAO whose callback stores the loaded data in Dto.
  /// </summary>
  protected override IList<IVFDao> DaoList
  {
    get
    {
      IList<IVFDao> l = new List<IVFDao>();
      l.Add(new OtokoZukanDao(delegate(OtokoZukanDto dto)
      {
        this.Dto = dto;
      }));
      return l;
    }
  }

  public override IVFResourceBGM BGM
  {
    get
    {
      return ResourceBGM.BGM01;
    }
  }

  /// <summary>
  /// Shows the explanation popup only when the prefs flag is 0 and then sets it to 1. Next it
  /// deletes any temporary script file named in the session and clears that name. It then starts
  /// the thumbnail loading coroutine and caches the next-level item list before clearing story-map
  /// popup and comment-effect session values.
  /// </summary>
  public override void Init()
  {
    if (OtokoZukanPrefs.ShowedInitialPopup == 0)
    {
      OtokoZukanExplainBuildHelper.Create();
      OtokoZukanPrefs.ShowedInitialPopup = 1;
    }

    if (!string.IsNullOrEmpty(SessionManager.Story.TempScriptFileName))
    {
      var task = new FileDeleteTask(new DeleteResource(SessionManager.Story.TempScriptFileName + ".bytes", OtokoZukanScene.OtokoFileEpisodeId));
      task.Execute();
      SessionManager.Story.TempScriptFileName = null;
    }

    // The coroutine runs on the scene controller and finishes over several frames; the filter and
    // sort controls stay disabled until it sets IsInitThumbNailLoadFinished.
    VFSceneManager.SceneController.StartCoroutine(this.LoadGainedFileImageAsync());

    this.NextLevelItemList = this.Dto.NextLevelItemDtoList;

    //  ストーリーマップを最初から表示するように変更
    SessionManager.StoryMap.IsDisplayEndPopup = false;
    //  ダウトツーストーリーマップを最初から表示するように変更
    SessionManager.DoubtTwoStoryMap.IsDisplayEndPopup = false;

    //  ドキドキエフェクトを消し忘れないように
    SessionManager.JudgeStory.JudgeCommentEffectScriptFileName = null;
  }

  /// <summary>
  /// Builds the gained subset from the full list, sorts both lists by NewArrival, and assigns a
  /// DlTexture to each gained entry that has a thumbnail name. As the checks run, no yield happens
  /// for entries 1 to 23; from entry 17 on, the interval is 8, so yields come before entries 24,
  /// 32, 40 and so on.
  /// </summary>
  private IEnumerator LoadGainedFileImageAsync()
  {
    // FindAll returns a separate list, so the gained list can be sorted and filtered without
    // changing the order of the full list.
    Dto.GainedFileThumbNailDtoList = Dto.AllFileThumbNailDtoList.FindAll(elem => elem.OtokoFileDto.IsGained == true);
    this.Dto.AllFileThumbNailDtoList = this.SortBySortType(this.Dto.AllFileThumbNailDtoList, SortType.NewArrival);
    this.Dto.GainedFileThumbNailDtoList = this.SortBySortType(this.Dto.GainedFileThumbNailDtoList, SortType.NewArrival);

    int loadIndex = 1;
    int loadInterval = 17;//初回は17個、2回目以降は8個ずつロードする
    foreach (var ThumbNailDto in Dto.GainedFileThumbNailDtoList)
    {
      if (loadIndex > 16)
      {
        //17個目以降は8個ずつロードする
        loadInterval = 8;
      }

      if (loadIndex % loadInterval == 0)
      {
        //一定間隔ごとにロードタイミングをyieldで後回しにする
        yield return null;
      }
      loadIndex++;

      // Entries with an empty image name get no texture, and CreateFileThumbNailScrollViewBuilder
      // shows those as ungained tiles.
      if (!string.IsNullOrEmpty(ThumbNailDto.ThumbNailImageName))
      {
        var name = ThumbNailDto.ThumbNailImageName;
        ThumbNailDto.OtokoFileDto.OtokoFileThumbnail = new DlTexture(name);
      }
    }

    IsInitThumbNailLoadFinished = true;
  }

  /// <summary>
  /// Header and footer panels come first and the scene's own base panel last, in that order on each
  /// read.
  /// </summary>
  public override IList<IVFPanelBuilder> PanelList
  {
    get
    {
      IList<IVFPanelBuilder> panels = new List<IVFPanelBuilder>();

      panels.Add(HeaderBuildHelper.CreateCommonHeaderPanel());

      panels.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));

      panels.Add(this.CreateBasePanelBuilder());
      return panels;
    }
  }

  /// <summary>
  /// PanelRoot is assigned only when the base panel object is created, in the constructor callback.
  /// The children are a background, the explanation button, two counters, the file list tab and
  /// body, and the ranking and bonus tabs.
  /// </summary>
  private IVFPanelBuilder CreateBasePanelBuilder()
  {
    var builder = new VFPanelBuilder(delegate(GameObject gameobject)
    {
      this.PanelRoot = gameobject;
    });
    builder.NameAndDepth = PanelDepth.Base;
    builder.Children.Add(this.CreateBackgroundBuilder());

    builder.Children.Add(this.CreateOtokoZukanExplanationButtonBuilder());
    builder.Children.Add(this.CreateCollectedFileLabelBuilder());
    builder.Children.Add(this.CreateZukanLevelLabelBuilder());

    builder.Children.Add(this.CreateOtokoFileListBaseBuilder(PanelRoot));
    // The file list body is built with the base panel, and the tab builders start with the file
    // list's on-tab shown, so the list tab is active when the scene opens.
    builder.Children.Add(this.CreateOtokoFileListBodyBuilder());
    builder.Children.Add(this.CreateZukanRankingBaseBuilder(PanelRoot));

    builder.Children.Add(this.CreateZukanBonusBaseBuilder(PanelRoot));

    return builder;
  }

  private IVFGameObjectBuilder CreateBackgroundBuilder()
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.Background;
    builder.Texture = Dto.BackgroundImage;
    return builder;
  }

  /// <summary>
  /// Button in the header area that reopens the same explanation popup Init shows on first visit.
  /// </summary>
  private IVFGameObjectBuilder CreateOtokoZukanExplanationButtonBuilder()
  {
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = Depth.OtokoZukanExplanationButton;
    builder.Texture = OtokoZukanTexture.ZukanExplanationButton;
    builder.Position = new VFPosition(197f, 316f, 0.00f);
    builder.SE = ResourceSE.SE_01;
    builder.AddSetting += delegate(GameObject gameObject)
    {
      ButtonUtility.PressedScaleUpEffect(gameObject);
    };

    builder.OnClick += delegate()
    {
      OtokoZukanExplainBuildHelper.Create();
    };

    return builder;
  }

  /// <summary>
  /// Coroutine that builds the thumbnail scroll view under the given object and fills it with a
  /// 4-column grid. It picks the list for the current filter and records the sort for that filter.
  /// With the grid at x = column * 109 - 164 and y = row * -138, the columns sit at -164, -55, 54
  /// and 163.
  /// </summary>
  private IEnumerator CreateFileThumbNailScrollViewBuilder(GameObject PanelRootObject, SortType sortType)
  {
    // Waits a single frame when the initial load is not finished and then continues either way.
    if (!IsInitThumbNailLoadFinished)
    {
      yield return null;
    }
    var builder = new VFScrollViewBuilder();
    builder.NameAndDepth = PanelDepth.ScrollView;
    builder.LocalPosition = new VFPosition(0.0f, OtokoZukanScene.ItemHeight, 0.0f);
    builder.Width = VFSettingManager.Config.BaseWidth;
    builder.Height = 421;
    builder.Softness = new Vector2(4, 4);
    builder.Offset = new Vector2(0, -76.51f);
    builder.DragEffect = UIScrollView.DragEffect.Momentum;
    builder.AddSetting += delegate(GameObject gameobject)
    {
      ThumbNailBaseObject = gameobject;
    };
    builder.Create(PanelRootObject);

    List<OtokoZukanGainedFileThumbNailDto> targetList = null;
    switch (CurrentFilterType)
    {
    case FilterType.All:
      targetList = Dto.AllFileThumbNailDtoList;
      AllCurrentSortType = sortType;
      break;
    case FilterType.Gained:
      targetList = Dto.GainedFileThumbNailDtoList;
      GainedCurrentSortType = sortType;
      break;
    default:
      targetList = Dto.GainedFileThumbNailDtoList;
      GainedCurrentSortType = sortType;
      break;
    }

    // Stops before any tile is made if the chosen list is null; the empty scroll view created
    // above stays.
    if (targetList == null)
    {
      yield break;
    }

    // SortBySortType sorts the Dto list in place for Number and NewArrival and returns a new list
    // for Rarity, so those first two sorts also change the order stored in Dto.
    if (IsInitThumbNailLoadFinished)
    {
      targetList = SortBySortType(targetList, sortType);
    }

    int index = 1;
    int row = 0;
    int column = 0;
    foreach (var ThumbNailDto in targetList)
    {
      // Interval 17 never divides indices 1 to 16; from index 17 the interval is 4, so yields come
      // before tiles 20, 24, 28 and so on, creating 19 tiles in the first frame and then 4 per
      // frame.
      int createInterval = 17;//初回は17個、2回目以降は4個ずつ生成する
      if (index > 16)
      {
        //17個目以降は4個ずつ生成する
        createInterval = 4;
      }

      if (index % createInterval == 0)
      {
        //一定間隔ごとに生成タイミングをyieldで後回しにする
        yield return null;
      }

      IVFGameObjectBuilder scrollBackground = null;
      // The first tile of each row carries the row's background strip. isLastRow is true when
      // fewer than 4 entries follow; with 10 entries, index 9 gives 10 - 9 = 1, so the third row
      // gets the shorter strip.
      if (index % 4 == 1)
      {
        bool isLastRow = targetList.Count - index < 4;
        scrollBackground = CreateScrollBackground(isLastRow);
      }
      else
      {
        scrollBackground = null;
      }

      VFPosition position = new VFPosition(column * 109.0f - 164.0f, row * -138.0f, 0f);

      // Only gained entries with an image name become clickable buttons; all others get the
      // ungained sprite with no click handler.
      if (!string.IsNullOrEmpty(ThumbNailDto.ThumbNailImageName) && ThumbNailDto.OtokoFileDto.IsGained == true)
      {
        CreateGainedFileThumbNailBuilder(ThumbNailDto, position, scrollBackground);
      }
      else
      {
        CreateUnGainedFileThumbNailBuilder(ThumbNailDto, position, scrollBackground);
      }

      column++;
      // After every fourth tile the column resets and the row advances, matching the index % 4 ==
      // 1 check that attaches the row background.
      if (index % 4 == 0)
      {
        row++;
        column = 0;
      }

      index++;
    }
  }

  /// <summary>
  /// Builds a 106x106 button tile with file number and rarity labels, plus optional new mark, row
  /// background, voice icon, story icon and high-rarity effect. A tap first clears the new mark
  /// through OtokoZukanNewMarkDao when the entry is marked new, and then opens the file popup.
  /// </summary>
  private void CreateGainedFileThumbNailBuilder(OtokoZukanGainedFileThumbNailDto ThumbNailDto, VFPosition position, IVFGameObjectBuilder scrollBackground)
  {
    var gainedFileThumbNailBuilder = new VFButtonBuilder();
    gainedFileThumbNailBuilder.NameAndDepth = Depth.FileThumbNail;
    // Appends the gained flag, file number and rarity to the object name, so each tile's data can
    // be seen in its name.
    gainedFileThumbNailBuilder.Name += "isAquired:" + ThumbNailDto.OtokoFileDto.IsGained + ":" + "Number:" + ThumbNailDto.OtokoFileDto.FileNumber + ":" + "Rarity:" + ThumbNailDto.OtokoFileDto.Rarity;
    gainedFileThumbNailBuilder.LocalPosition = position;
    gainedFileThumbNailBuilder.SE = ResourceSE.SE_01;

    gainedFileThumbNailBuilder.Width = 106;
    gainedFileThumbNailBuilder.Height = 106;

    // The texture is set only when LoadGainedFileImageAsync assigned one.
    if (ThumbNailDto.OtokoFileDto.OtokoFileThumbnail != null)
    {
      gainedFileThumbNailBuilder.Texture = ThumbNailDto.OtokoFileDto.OtokoFileThumbnail;
    }

    gainedFileThumbNailBuilder.OnClick += delegate()
    {
      if (ThumbNailDto.isNew)
      {
        //  New表示状態を解除
        SessionManager.OtokoZukan.OtokoFileId = ThumbNailDto.OtokoFileDto.OtokoFileId;
        new OtokoZukanNewMarkDao(this.OnNewResultCallback(ThumbNailDto)).Execute();
      }

      OtokoFilePopupBuildHelper.Create(ThumbNailDto.OtokoFileDto);
    };

    if (ThumbNailDto.isNew)
    {
      gainedFileThumbNailBuilder.Children.Add(this.CreateNewMarkBuilder(ThumbNailDto));
    }

    gainedFileThumbNailBuilder.Children.Add(OtokoZukanScene.CreateOtokoFileNoLabel(ThumbNailDto.OtokoFileDto.FileNumber));
    gainedFileThumbNailBuilder.Children.Add(OtokoZukanScene.CreateOtokoFileRarityLabel(ThumbNailDto.OtokoFileDto.Rarity));

    if (scrollBackground != null)
    {
      gainedFileThumbNailBuilder.Children.Add(scrollBackground);
    }

    if (!string.IsNullOrEmpty(ThumbNailDto.OtokoFileDto.VoiceFileName))
    {
      gainedFileThumbNailBuilder.Children.Add(OtokoZukanScene.CreateOtokoFileVoiceIcon());
    }

    if (ThumbNailDto.OtokoFileDto.StoryId > 0)
    {
      gainedFileThumbNailBuilder.Children.Add(OtokoZukanScene.CreateOtokoFileStoryIcon());
    }

    // Only rarity above 4 gets the effect prefab as a child.
    if (ThumbNailDto.OtokoFileDto.Rarity > 4)
    {
      //  かっこいいエフェクト用のPrefabをInstantiateするために、new OtokoFileHighRarityEffectPrefab()でクラスのインスタンスを生成して渡します
      gainedFileThumbNailBuilder.Children.Add(this.CreateHighRarityEffectPrefabBuilder());
    }

    // UIDragScrollView forwards drags on the tile to the enclosing scroll view, so scrolling works
    // when starting on a thumbnail.
    gainedFileThumbNailBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
    gainedFileThumbNailBuilder.AddSetting += delegate(GameObject childGameObject)
    {
      childGameObject.AddComponent<UIDragScrollView>();
    };

    gainedFileThumbNailBuilder.Create(ThumbNailBaseObject);
  }

  /// <summary>
  /// The returned callback sets isNew to false only on success; the new mark's IsDestroy polls that
  /// flag and removes the mark.
  /// </summary>
  private Action<bool> OnNewResultCallback(OtokoZukanGainedFileThumbNailDto ThumbNailDto)
  {
    return (isNewUpdateSucess) =>
    {
      ThumbNailDto.isNew = !isNewUpdateSucess;
    };
  }

  /// <summary>
  /// Ungained or image-less entries get a plain sprite tile with the same number and rarity labels
  /// and drag forwarding, but no click handler or sound.
  /// </summary>
  private void CreateUnGainedFileThumbNailBuilder(OtokoZukanGainedFileThumbNailDto ThumbNailDto, VFPosition position, IVFGameObjectBuilder scrollBackground)
  {
    var unGainedFileThumbNailBuilder = new VFButtonBuilder();
    unGainedFileThumbNailBuilder.NameAndDepth = Depth.FileThumbNail;
    unGainedFileThumbNailBuilder.Name += "isAquired:" + ThumbNailDto.OtokoFileDto.IsGained + ":" + "Number:" + ThumbNailDto.OtokoFileDto.FileNumber + ":" + "Rarity:" + ThumbNailDto.OtokoFileDto.Rarity;
    unGainedFileThumbNailBuilder.Sprite = OtokoZukanAtlas.UnGainedThumbNail;
    unGainedFileThumbNailBuilder.LocalPosition = position;

    unGainedFileThumbNailBuilder.AddSetting += delegate(GameObject childGameObject)
    {
      childGameObject.AddComponent<UIDragScrollView>();
    };

    unGainedFileThumbNailBuilder.Children.Add(OtokoZukanScene.CreateOtokoFileNoLabel(ThumbNailDto.OtokoFileDto.FileNumber));
    unGainedFileThumbNailBuilder.Children.Add(OtokoZukanScene.CreateOtokoFileRarityLabel(ThumbNailDto.OtokoFileDto.Rarity));

    if (scrollBackground != null)
    {
      unGainedFileThumbNailBuilder.Children.Add(scrollBackground);
    }

    unGainedFileThumbNailBuilder.Create(ThumbNailBaseObject);
  }

  /// <summary>
  /// IsDestroy is polled and returns true once isNew turns false, so the mark disappears after a
  /// successful OtokoZukanNewMarkDao call.
  /// </summary>
  private IVFGameObjectBuilder CreateNewMarkBuilder(OtokoZukanGainedFileThumbNailDto ThumbNailDto)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.NewIcon;
    builder.Sprite = OtokoZukanAtlas.NewIcon;
    builder.LocalPosition = new VFPosition(-31.0f, 44.0f, 0f);
    builder.HasBoxCollider = false;

    builder.IsDestroy += delegate()
    {
      return !ThumbNailDto.isNew;
    };

    return builder;
  }

  private IVFGameObjectBuilder CreateHighRarityEffectPrefabBuilder()
  {
    //  かっこいいエフェクト用のPrefabをInstantiateするために、new OtokoFileHighRarityEffectPrefab()でクラスのインスタンスを生成して渡します
    VFPrefabBuilder builder = new VFPrefabBuilder();
    OtokoFileHighRarityEffectPrefab prefab = new OtokoFileHighRarityEffectPrefab();
    builder.Name = "OtokoFileHighRarityEffect";
    builder.Prefab = prefab;

    return builder;
  }

  /// <summary>
  /// Builds one filled star per rarity point, so rarity 3 gives three stars and rarity 0 or less
  /// gives an empty label.
  /// </summary>
  private static VFLabelBuilder CreateOtokoFileRarityLabel(int rarityCount)
  {
    var rarityString = new StringBuilder();
    for (int i = 0; i < rarityCount; i++)
    {
      rarityString.Append("★");
    }

    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.FileThumbNail;
    builder.Message = new VFMessage(rarityString.ToString());
    builder.FontSize = 16;
    builder.Height = 20;
    builder.Width = 100;
    builder.FontColor = StringUtil.HexToColor("#d4870a");
    builder.LocalPosition = new VFPosition(-1f, -71f, 0f);
    builder.Alignment = NGUIText.Alignment.Right;
    builder.Overflow = UILabel.Overflow.ClampContent;
    return builder;
  }

  private static VFLabelBuilder CreateOtokoFileNoLabel(int fileNo)
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.FileThumbNail;
    // The "000" format pads to at least three digits: 7 shows as No.007, and 1234 as No.1234.
    builder.Message = new VFMessage("No." + fileNo.ToString("000"));
    builder.FontSize = 14;
    builder.Height = 20;
    builder.Width = 100;
    builder.FontColor = Color.black;
    builder.LocalPosition = new VFPosition(-3f, -57f, 0f);
    builder.Alignment = NGUIText.Alignment.Right;
    builder.Overflow = UILabel.Overflow.ClampContent;
    return builder;
  }

  private static VFGameObjectBuilder CreateOtokoFileVoiceIcon()
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.VoiceIcon;
    builder.LocalPosition = new VFPosition(12.0f, -36.8f, 0f);
    builder.Sprite = OtokoZukanAtlas.VoiceIcon;
    builder.HasBoxCollider = false;
    return builder;
  }

  private static VFGameObjectBuilder CreateOtokoFileStoryIcon()
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.StoryIcon;
    builder.LocalPosition = new VFPosition(37.0f, -36.8f, 0f);
    builder.Sprite = OtokoZukanAtlas.StoryIcon;
    builder.HasBoxCollider = false;
    return builder;
  }

  /// <summary>
  /// Background strip spanning the display width, placed at x 164 relative to the row's first tile
  /// at -164, so it is centered on the grid. The last row uses a height of 124 at y -9 in place of
  /// 140 at -18.
  /// </summary>
  private static IVFGameObjectBuilder CreateScrollBackground(bool isLastRow)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.FileThumbNailViewBase;
    builder.LocalPosition = new VFPosition(164.0f, -18.0f, 0f);
    builder.Height = 140;

    if (isLastRow)
    {
      builder.LocalPosition = new VFPosition(164.0f, -9.0f, 0f);
      builder.Height = 124;
    }

    builder.Width = (int)ScreenUtil.DisplayWidth;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    builder.AddSetting += delegate(GameObject gameobject)
    {
      gameobject.AddComponent<UIDragScrollView>();
    };
    return builder;
  }

  /// <summary>
  /// Number sorts by ascending file number and NewArrival by descending file number, both in place
  /// on the given list. Rarity builds a new list of rarity 5 down to 1, each group by descending
  /// file number, so entries whose rarity is outside 1..5 are not in the returned list. List.Sort
  /// gives no fixed order for equal file numbers.
  /// </summary>
  private List<OtokoZukanGainedFileThumbNailDto> SortBySortType(List<OtokoZukanGainedFileThumbNailDto> targetList, SortType sortType)
  {
    switch (sortType)
    {
    case SortType.Number:
      targetList.Sort((a, b) => a.OtokoFileDto.FileNumber - b.OtokoFileDto.FileNumber);
      break;
    case SortType.Rarity:
      var rarityOrderList = new List<OtokoZukanGainedFileThumbNailDto>();
      for (int i = 5; i >= 1; i--)
      {
        var rarityGroupList = targetList.FindAll(delegate(OtokoZukanGainedFileThumbNailDto elem)
        {
          return elem.OtokoFileDto.Rarity == i;
        });
        rarityGroupList.Sort((a, b) => b.OtokoFileDto.FileNumber - a.OtokoFileDto.FileNumber);
        rarityOrderList.AddRange(rarityGroupList);
      }
      targetList = rarityOrderList;
      break;
    case SortType.NewArrival:
      targetList.Sort((a, b) => b.OtokoFileDto.FileNumber - a.OtokoFileDto.FileNumber);
      break;
    default:
      targetList.Sort((a, b) => a.OtokoFileDto.FileNumber - b.OtokoFileDto.FileNumber);
      break;
    }
    return targetList;
  }

  private IVFGameObjectBuilder CreateCollectedFileLabelBuilder()
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.CollectedFileLabel;
    builder.Message = new VFMessage(StringUtil.FormatNumber(Dto.CurrentFilePt));
    builder.Position = new VFPosition(-56f, 243f, 0f);
    builder.Font = ResourceFont.MainFont;
    builder.FontSize = 24;
    builder.FontColor = Color.gray;
    builder.Width = 96;
    builder.Height = 33;
    builder.Alignment = NGUIText.Alignment.Center;
    builder.MaxLine = 1;
    builder.Overflow = UILabel.Overflow.ShrinkContent;
    return builder;
  }

  private IVFGameObjectBuilder CreateZukanLevelLabelBuilder()
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.ZukanLevelLabel;
    builder.Message = new VFMessage(StringUtil.FormatNumber(Dto.CurrentZukanLevel));
    builder.Position = new VFPosition(174f, 243f, 0f);
    builder.Font = ResourceFont.MainFont;
    builder.FontSize = 24;
    builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
    builder.Width = 72;
    builder.Height = 33;
    builder.Alignment = NGUIText.Alignment.Center;
    builder.MaxLine = 1;
    builder.Overflow = UILabel.Overflow.ShrinkContent;
    return builder;
  }

  /// <summary>
  /// Holds the file list's on and off tabs. A tap on the off tab destroys the current body,
  /// destroys and forgets the filter buttons, builds a new list body under the tab base's parent,
  /// and swaps the tab images.
  /// </summary>
  private IVFGameObjectBuilder CreateOtokoFileListBaseBuilder(GameObject PanelRootObject)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.OtokoFileListBase;
    builder.Children.Add(this.CreateTabBuilder(Depth.OnOtokoFileListTab, OtokoZukanTexture.OtokoFileListOnTab, new VFPosition(-114.2f, 191f, 0f), true));
    Action callback = delegate()
    {
      this.OnZukanTabCommon();
      // The filter buttons are destroyed and the dictionary cleared first, because the new body's
      // buttons add the same keys again and Dictionary.Add would throw on them.
      foreach (var pair in FilterDictionary)
      {
        UnityEngine.GameObject.Destroy(pair.Value);
      }
      FilterDictionary.Clear();

      this.CreateOtokoFileListBodyBuilder().Create(builder.Parent);
      ChangeTab(Depth.OffOtokoFileListTab);
    };
    builder.Children.Add(this.CreateTabBuilder(Depth.OffOtokoFileListTab, OtokoZukanTexture.OtokoFileListOffTab, new VFPosition(-154.5f, 183f, 0f), false, callback));
    return builder;
  }

  /// <summary>
  /// On a successful update the flag is cleared, so later list bodies no longer add the level-up
  /// new mark and effect.
  /// </summary>
  private Action<bool> OnZukanLevelNewResultCallback(OtokoZukanDto dto)
  {
    return (isNewUpdateSucess) =>
      {
        dto.IsLevelUpNew = !isNewUpdateSucess;
      };
  }

  /// <summary>
  /// Holds the ranking tabs, with the on-tab hidden at start. A tap on the off tab clears the
  /// current body, swaps the tabs, resets the border id in the session, and asks
  /// OtokoZukanRankingDao for data; the ranking body is built only in the DAO callback.
  /// </summary>
  private IVFGameObjectBuilder CreateZukanRankingBaseBuilder(GameObject PanelRootObject)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.ZukanRankingBase;
    builder.Children.Add(this.CreateTabBuilder(Depth.OnZukanRankingTab, OtokoZukanTexture.ZukanRankingOnTab, new VFPosition(000f, 191f, 0f), false));
    Action callback = delegate()
    {
      this.OnZukanTabCommon();
      this.ChangeTab(Depth.OffZukanRankingTab);

      SessionManager.OtokoZukan.RankingBorderId = 0;
      var dao = new OtokoZukanRankingDao(delegate(OtokoZukanRankingDto dto)
      {
        RankingDto = dto;
        // The border whose id equals DisplayBorderId becomes the displayed one and its id goes to
        // the session, which CreateRankingBodyBuilder then matches again.
        foreach (var border in dto.BorderList)
        {
          if (border.BorderId == dto.DisplayBorderId)
          {
            SessionManager.OtokoZukan.RankingBorderId = dto.DisplayBorderId;
            NowDisplayBorder = border;
          }
        }
        this.CreateRankingBodyBuilder().Create(builder.Parent);
      });
      dao.Execute();

    };
    builder.Children.Add(this.CreateTabBuilder(Depth.OffZukanRankingTab, OtokoZukanTexture.ZukanRankingOffTab, new VFPosition(42f, 183f, 0f), true, callback));
    return builder;
  }

  /// <summary>
  /// Holds the bonus tabs. A tap on the off tab clears the current body, builds the bonus body,
  /// clears the level-up new flag through ZukanLevelNewMarkDao when it is set, and swaps the tab
  /// images.
  /// </summary>
  private IVFGameObjectBuilder CreateZukanBonusBaseBuilder(GameObject PanelRootObject)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.ZukanBonusBase;
    builder.Children.Add(this.CreateTabBuilder(Depth.OnZukanBonusTab, OtokoZukanTexture.ZukanBonusOnTab, new VFPosition(116.2f, 191f, 0f), false));
    Action callback = delegate()
    {
      this.OnZukanTabCommon();

      this.CreateZukanBonusBodyBuilder().Create(builder.Parent);
      if (this.Dto.IsLevelUpNew)
      {
        new ZukanLevelNewMarkDao(this.OnZukanLevelNewResultCallback(this.Dto)).Execute();
      }

      ChangeTab(Depth.OffZukanBonusTab);
    };
    builder.Children.Add(this.CreateTabBuilder(Depth.OffZukanBonusTab, OtokoZukanTexture.ZukanBonusOffTab, new VFPosition(157.5f, 183f, 0f), true, callback));
    return builder;
  }

  /// <summary>
  /// Shared first step of every tab switch: the body is destroyed and both build coroutines are
  /// stopped, so no coroutine keeps adding thumbnails or rank rows under a body that is gone.
  /// </summary>
  private void OnZukanTabCommon()
  {
    UnityEngine.GameObject.Destroy(this.TabBodyObject);
    this.TabBodyObject = null;
    this.StopCreateThumbNailsCoroutine();
    this.StopRankingScrollViewCreateCoroutine();
  }

  /// <summary>
  /// Builds the list tab's controls: for each filter one of its on/off buttons is visible, set from
  /// CurrentFilterType (All shows the All on-button and Gained off-button), plus the sort
  /// pull-down. The level-up new mark and its effect are added only when IsLevelUpNew is set.
  /// </summary>
  private IVFGameObjectBuilder CreateOtokoFileListBodyBuilder()
  {
    IsTabBodyDestroy = false;

    bool isGainedOn = false;
    bool isGainedOff = false;
    bool isAllOn = false;
    bool isAllOff = false;
    switch (CurrentFilterType)
    {
    case FilterType.All:
      isGainedOn = false;
      isGainedOff = true;
      isAllOn = true;
      isAllOff = false;
      break;
    case FilterType.Gained:
      isGainedOn = true;
      isGainedOff = false;
      isAllOn = false;
      isAllOff = true;
      break;
    default:
      isGainedOn = false;
      isGainedOff = true;
      isAllOn = true;
      isAllOff = false;
      break;
    }

    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.OtokoFileListBody;
    builder.Position = new VFPosition(0f, 0f, 0f);
    builder.Children.Add(this.CreateGainedFilterButtonBuilder(Depth.GainedFilterOnButton, OtokoZukanAtlas.FilterGainedOnButton, isGainedOn));
    builder.Children.Add(this.CreateGainedFilterButtonBuilder(Depth.GainedFilterOffButton, OtokoZukanAtlas.FilterGainedOffButton, isGainedOff));
    builder.Children.Add(this.CreateAllFilterButtonBuilder(Depth.AllFilterOnButton, OtokoZukanAtlas.FilterAllOnButton, isAllOn));
    builder.Children.Add(this.CreateAllFilterButtonBuilder(Depth.AllFilterOffButton, OtokoZukanAtlas.FilterAllOffButton, isAllOff));
    builder.Children.Add(this.CreateSortPullDownBaseBuilder());
    if (this.Dto.IsLevelUpNew)
    {
      builder.Children.Add(this.CreateNewMarkOnBonusTab());
      builder.Children.Add(OtokoZukanScene.CreatePrefabBuilder());
    }

    builder.AddSetting += delegate(GameObject gameobject)
    {
      gameobject.SetActive(true);
    };
    builder.AddSetting += delegate(GameObject gameObject)
    {
      this.TabBodyObject = gameObject;
    };
    builder.IsDestroy += delegate()
    {
      return IsTabBodyDestroy;
    };
    builder.AfterDestroy += delegate()
    {
      IsTabBodyDestroy = false;
    };

    return builder;
  }

  /// <summary>
  /// Builds the bonus page: a background, the points needed for the next level, the next-level item
  /// pager with arrows, the rare-bonus section and the level gauge, and records the page as
  /// TabBodyObject.
  /// </summary>
  private IVFGameObjectBuilder CreateZukanBonusBodyBuilder()
  {
    IsTabBodyDestroy = false;
    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.ZukanBonusBody;

    builder.Texture = new DlTexture("otokozukan_level_base.png");
    builder.Position = new VFPosition(0f, -80f, 0f);
    builder.Children.Add(this.CreateRequireNextLevelFilePointLabelBuilder(Dto.RequireNextLevelFilePt));
    builder.Children.Add(this.CreateNextLevelItemBaseBuilder());
    builder.Children.Add(this.CreateLeftButtonBuilder());
    builder.Children.Add(this.CreateRightButtonBuilder());
    builder.Children.Add(this.CreateRareBonusBuilder(Dto.RareBonusOtokoFileName, Dto.RareBonusOtokoFileRarity, Dto.NextFiveMultiLevel, Dto.PreviousFiveMultiLevel));
    builder.Children.Add(this.CreateZukanLevelGageBuilder(Dto.CurrentZukanLevel));
    builder.AddSetting += delegate(GameObject gameObject)
    {
      this.TabBodyObject = gameObject;
    };
    builder.IsDestroy += delegate()
    {
      return IsTabBodyDestroy;
    };
    builder.AfterDestroy += delegate()
    {
      IsTabBodyDestroy = false;
    };

    return builder;
  }

  /// <summary>
  /// Pager container one page wide; a right flick moves to the previous item and a left flick to
  /// the next, once the 20-unit flick threshold is passed.
  /// </summary>
  private IVFGameObjectBuilder CreateNextLevelItemBaseBuilder()
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.NextLevelItemBase;
    builder.Height = 140;
    builder.Position = new VFPosition(0, -65.0f, 0.00f);

    // 1ページの横幅×ページ数をWidthに設定する
    builder.Width = OtokoZukanScene.PageItemCount * (int)OtokoZukanScene.UpdatePagePositionX;
    builder.Children.Add(this.CreateNextLevelItemScrollViewPanel());
    builder.OnFlick += delegate(VFFlickDirection direction)
    {
      if (direction == VFFlickDirection.Right)
      {
        this.flickToRight();
      }

      if (direction == VFFlickDirection.Left)
      {
        this.flickToLeft();
      }
    };
    builder.FlickType = VFFlickType.LeftRight;
    builder.FlickThreshold = 20.0f;
    return builder;
  }

  /// <summary>
  /// Each tab object registers itself in TabObjects on creation and starts with the given active
  /// state; a second build of the same key would throw in Dictionary.Add.
  /// </summary>
  private IVFGameObjectBuilder CreateTabBuilder(Depth key, IVFTexture texture, VFPosition position, bool isInitActive = true, Action callback = null)
  {
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = key;
    builder.Texture = new DlTexture(texture.FileName);
    builder.Position = position;
    builder.SE = ResourceSE.SE_01;

    if (callback != null)
    {
      builder.OnClick += callback;
    }

    builder.AddSetting += delegate(GameObject gameobject)
    {
      TabObjects.Add(key, gameobject);
      gameobject.SetActive(isInitActive);
    };

    return builder;
  }

  /// <summary>
  /// Takes the off-tab that was tapped: it hides that tab, shows its on-tab, and shows the other
  /// two off-tabs while hiding their on-tabs. The ranking off-tab is moved to x 42 when the list
  /// tab is active and to x -39.5 when the bonus tab is active; while ranking is active it is
  /// hidden and its position is left as it was.
  /// </summary>
  private void ChangeTab(Depth key)
  {
    this.TabObjects[key].SetActive(false);

    if (key == Depth.OffOtokoFileListTab)
    {
      this.TabObjects[Depth.OnOtokoFileListTab].SetActive(true);
      this.TabObjects[Depth.OffZukanRankingTab].SetActive(true);
      this.TabObjects[Depth.OnZukanRankingTab].SetActive(false);
      this.TabObjects[Depth.OffZukanRankingTab].transform.localPosition = new Vector3(42f, 183f);
      this.TabObjects[Depth.OffZukanBonusTab].SetActive(true);
      this.TabObjects[Depth.OnZukanBonusTab].SetActive(false);
    }
    else if (key == Depth.OffZukanBonusTab)
    {
      this.TabObjects[Depth.OnZukanBonusTab].SetActive(true);
      this.TabObjects[Depth.OffOtokoFileListTab].SetActive(true);
      this.TabObjects[Depth.OnOtokoFileListTab].SetActive(false);
      this.TabObjects[Depth.OffZukanRankingTab].SetActive(true);
      this.TabObjects[Depth.OnZukanRankingTab].SetActive(false);
      this.TabObjects[Depth.OffZukanRankingTab].transform.localPosition = new Vector3(-39.5f, 183f);
    }
    else if (key == Depth.OffZukanRankingTab)
    {
      this.TabObjects[Depth.OnZukanRankingTab].SetActive(true);
      this.TabObjects[Depth.OffOtokoFileListTab].SetActive(true);
      this.TabObjects[Depth.OnOtokoFileListTab].SetActive(false);
      this.TabObjects[Depth.OffZukanBonusTab].SetActive(true);
      this.TabObjects[Depth.OnZukanBonusTab].SetActive(false);
    }
  }

  private IVFGameObjectBuilder CreateRequireNextLevelFilePointLabelBuilder(int point)
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.RequireNextLevelFilePoint;
    builder.Message = new VFMessage(StringUtil.FormatNumber(point));
    builder.LocalPosition = new VFPosition(39.8f, 107f, 0f);
    builder.Font = ResourceFont.MainFont;
    builder.FontSize = 24;
    builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
    builder.Width = 119;
    builder.Height = 54;
    builder.Alignment = NGUIText.Alignment.Right;
    builder.MaxLine = 1;
    builder.Overflow = UILabel.Overflow.ShrinkContent;
    return builder;
  }

  /// <summary>
  /// Left arrow, placed offscreen and with its animation stopped on page 0, and shown at x -188
  /// with the animation running on any later page. It calls flickToRight, which goes to the
  /// previous page.
  /// </summary>
  private IVFGameObjectBuilder CreateLeftButtonBuilder()
  {
    UnityEngine.Animation anim = null;
    var builder = new VFButtonBuilder((gameObject) =>
    {
      // The creation callback captures the Animation component so UpdatePosition can switch it on
      // and off.
      anim = gameObject.transform.GetComponent<UnityEngine.Animation>();
      anim.enabled = false;
    });
    builder.NameAndDepth = Depth.LeftButton;
    builder.Texture = new DlTexture("button_otokozukan_arrow_left.png");
    builder.Position = new VFPosition(-10f, 50, 0f);
    builder.Hover = Color.white;
    builder.Normal = Color.white;
    builder.Pressed = Color.white;
    builder.SE = ResourceSE.SE_01;
    builder.AddSetting += delegate(GameObject gameObject)
    {
      ButtonUtility.PressedScaleUpEffect(gameObject);
    };
    builder.OnClick += delegate()
    {
      this.flickToRight();
    };
    builder.Animation = new OtokoZukanLeftArrowAnimation();

    builder.UpdatePosition += delegate()
    {
      if (this.LookPageNum != 0)
      {
        anim.enabled = true;
        return new VFPosition(-188f, 20, 0f);
      }

      anim.enabled = false;
      return ScreenUtil.OffscreenPosition;
    };
    return builder;
  }

  /// <summary>
  /// Right arrow, hidden on the last page and shown at x 190 otherwise; it calls flickToLeft, which
  /// goes to the next page.
  /// </summary>
  private IVFGameObjectBuilder CreateRightButtonBuilder()
  {
    UnityEngine.Animation anim = null;
    var builder = new VFButtonBuilder((gameObject) =>
    {
      anim = gameObject.transform.GetComponent<UnityEngine.Animation>();
      anim.enabled = false;
    });
    builder.NameAndDepth = Depth.RightButton;
    builder.Texture = new DlTexture("button_otokozukan_arrow_right.png");
    builder.Position = new VFPosition(10f, 50, 0f);
    builder.Hover = Color.white;
    builder.Normal = Color.white;
    builder.Pressed = Color.white;
    builder.SE = ResourceSE.SE_01;
    builder.AddSetting += delegate(GameObject gameObject)
    {
      ButtonUtility.PressedScaleUpEffect(gameObject);
    };
    builder.OnClick += delegate()
    {
      this.flickToLeft();
    };
    builder.Animation = new OtokoZukanRightArrowAnimation();

    builder.UpdatePosition += delegate()
    {
      // (Count - 1) / 1 equals Count - 1, the index of the last page.
      if (this.LookPageNum != (NextLevelItemList.Count - 1) / 1)
      {
        anim.enabled = true;
        return new VFPosition(190f, 20, 0);
      }

      anim.enabled = false;
      return ScreenUtil.OffscreenPosition;
    };

    return builder;
  }

  /// <summary>
  /// Waits half a second, longer than the 12 updates a 320-unit page step takes, and then disables
  /// the scroll view again so it only moves during page changes.
  /// </summary>
  System.Collections.IEnumerator LockScrollView()
  {
    yield return new WaitForSeconds(0.5f);
    ScrollObject.GetComponent<UIScrollView>().enabled = false;
  }

  /// <summary>
  /// edgeWidth is the fit width minus 320, so the scroll view width works out to exactly 320, one
  /// page. UpdateOffset returns null while idle; during a page change it advances CurrentOffset by
  /// OffsetDiff and snaps to TargetOffset once it has passed it.
  /// </summary>
  private IVFPanelBuilder CreateNextLevelItemScrollViewPanel()
  {
    int edgeWidth = (int)(VFDisplayFitType.FitWidth.Right - VFDisplayFitType.FitWidth.Left - OtokoZukanScene.UpdatePagePositionX);
    var builder = new VFScrollViewBuilder();
    builder.NameAndDepth = PanelDepth.ScrollView;
    builder.Height = 140;
    builder.Position = new VFPosition(0f, -60f, 0f);
    builder.Width = (int)(VFDisplayFitType.FitWidth.Right - VFDisplayFitType.FitWidth.Left) - edgeWidth;
    builder.Movement = UIScrollView.Movement.Horizontal;
    builder.DisableDragIfFits = false;
    builder.DragEffect = UIScrollView.DragEffect.Momentum;
    builder.Children.AddRange(this.CreateNextLevelItemBuilderList());
    builder.AddSetting += delegate(GameObject gameObject)
    {
      ScrollObject = gameObject;
    };
    builder.UpdateOffset += delegate()
    {
      if (this.OffsetChangeStatus != Status.Center)
      {
        this.CurrentOffset += this.OffsetDiff;
        if (this.JudgeOffset())
        {
          this.OffsetChangeStatus = Status.Center;
          return new Vector2(this.TargetOffset, OtokoZukanScene.UpperPositoinY + 55);
        }

        return new Vector2(this.CurrentOffset, OtokoZukanScene.UpperPositoinY + 55);
      }

      return null;
    };
    return builder;
  }

  /// <summary>
  /// True once the offset has reached or passed the target in the current direction; Center always
  /// gives false.
  /// </summary>
  private bool JudgeOffset()
  {
    if (OffsetChangeStatus == Status.Left)
    {
      return this.CurrentOffset < this.TargetOffset;
    }
    else if (OffsetChangeStatus == Status.Right)
    {
      return this.CurrentOffset > this.TargetOffset;
    }

    return false;
  }

  private IVFGameObjectBuilder CreateItemExplanationBuilder(IVFMessage msg)
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.Explanation;
    builder.Message = msg;
    builder.Font = ResourceFont.MainFont;
    builder.FontSize = 16;
    builder.Height = 100;
    builder.Width = 215;
    builder.Alignment = NGUIText.Alignment.Center;
    builder.FontColor = Color.black;
    builder.LocalPosition = new VFPosition(112.0f, 0f, 0f);
    return builder;
  }

  private IVFGameObjectBuilder CreateItemImageBuilder(string filename)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.NextLevelItemImage;
    builder.Texture = new DlTexture(filename);
    builder.LocalPosition = new VFPosition(-49.0f, 0f, 0f);
    builder.Height = 94;
    builder.Width = 100;
    builder.OnFlick += delegate(VFFlickDirection direction)
    {
      if (direction == VFFlickDirection.Right)
      {
        this.flickToRight();
      }

      if (direction == VFFlickDirection.Left)
      {
        this.flickToLeft();
      }
    };
    builder.FlickType = VFFlickType.LeftRight;
    builder.FlickThreshold = 20.0f;
    return builder;
  }

  /// <summary>
  /// Moves one page back when not already on page 0. From page 2, CurrentOffset is 640, the page
  /// becomes 1 and TargetOffset 320; Left makes the offset fall by 28 per update.
  /// </summary>
  private void flickToRight()
  {
    if (LookPageNum != 0)
    {
      CurrentOffset = LookPageNum * OtokoZukanScene.UpdatePagePositionX;
      LookPageNum -= 1;
      TargetOffset = LookPageNum * OtokoZukanScene.UpdatePagePositionX;

      //  スクロールさせるコンポーネントを有効化
      ScrollObject.GetComponent<UIScrollView>().enabled = true;
      OffsetChangeStatus = Status.Left;

      VFSceneManager.SceneController.StartCoroutine(LockScrollView());
    }
  }

  /// <summary>
  /// Moves one page forward unless already on the last page; from page 0, the offset animates from
  /// 0 up to 320.
  /// </summary>
  private void flickToLeft()
  {
    if (LookPageNum != (NextLevelItemList.Count - 1) / 1)
    {
      CurrentOffset = LookPageNum * OtokoZukanScene.UpdatePagePositionX;

      LookPageNum += 1;

      TargetOffset = LookPageNum * OtokoZukanScene.UpdatePagePositionX;

      //  スクロールさせるコンポーネントを有効化
      ScrollObject.GetComponent<UIScrollView>().enabled = true;
      OffsetChangeStatus = Status.Right;
      VFSceneManager.SceneController.StartCoroutine(LockScrollView());
    }
  }

  /// <summary>
  /// Places each next-level item one page apart, starting at StartPositionX, so item n is at -60 +
  /// 320 * n.
  /// </summary>
  private IList<IVFGameObjectBuilder> CreateNextLevelItemBuilderList()
  {
    List<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
    float sideSpace = StartPositionX;
    foreach (var item in this.NextLevelItemList)
    {
      list.AddRange(this.CreateNextLevelItemList(item, sideSpace));
      sideSpace += UpdatePagePositionX;
    }

    return list;
  }

  private IList<IVFGameObjectBuilder> CreateNextLevelItemList(NextLevelItemDto dto, float positionX)
  {
    IList<IVFGameObjectBuilder> nextLevelItemList = new List<IVFGameObjectBuilder>();
    nextLevelItemList.Add(this.CreateNextLevelItemBuilder(dto, positionX));
    return nextLevelItemList;
  }

  private IVFGameObjectBuilder CreateNextLevelItemBuilder(NextLevelItemDto dto, float positionX)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.NextLevelItem;
    builder.Position = new VFPosition(positionX, -60, 0);
    builder.Children.Add(CreateItemExplanationBuilder(dto.Explanation));
    builder.Children.Add(CreateItemImageBuilder(dto.ImageName));
    builder.AddSetting += delegate(GameObject gameobject)
    {
      gameobject.SetActive(true);
    };
    return builder;
  }

  /// <summary>
  /// The rare file image and its star label are added only when a file name is given; the three
  /// level labels are always added.
  /// </summary>
  private IVFGameObjectBuilder CreateRareBonusBuilder(string otokoFileName, int rarity, int nextFiveMultiLevel, int previousFiveMultiLevel)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.RareBonus;

    if (!string.IsNullOrEmpty(otokoFileName))
    {
      builder.Children.Add(CreateRareBonusOtokoFileBuilder(otokoFileName));
      builder.Children.Add(CreateRareBonusOtokoFileRarityBuilder(rarity));
    }

    builder.Children.Add(this.CreateRareBonusLabelBuilder(nextFiveMultiLevel));
    builder.Children.Add(this.CreateRareBonusNextFiveMultiLevelLabelBuilder(nextFiveMultiLevel));
    builder.Children.Add(this.CreateRareBonusPreviousFiveMultiLevelLabelBuilder(previousFiveMultiLevel));
    return builder;
  }

  private IVFGameObjectBuilder CreateRareBonusOtokoFileBuilder(string otokoFileName)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.RareBonusOtokoFile;
    builder.LocalPosition = new VFPosition(-110.0f, -130.0f, 0f);
    builder.Texture = new DlTexture(otokoFileName);
    builder.Width = 106;
    builder.Height = 106;
    return builder;
  }

  /// <summary>
  /// Shows filled stars for the rarity and hollow stars up to OtokofileRarityMax: rarity 3 gives
  /// three filled and two hollow. A rarity above 5 gives no hollow stars, since the second loop
  /// then does not run.
  /// </summary>
  private IVFGameObjectBuilder CreateRareBonusOtokoFileRarityBuilder(int rarityCount)
  {
    var rarityString = new StringBuilder();
    for (int i = 0; i < rarityCount; i++)
    {
      rarityString.Append("★");
    }

    var maxCount = this.OtokofileRarityMax;
    for (int i = 0; i < maxCount - rarityCount; i++)
    {
      rarityString.Append("☆");
    }

    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.RareBonusOtokoFileRarity;
    builder.Message = new VFMessage(rarityString.ToString());
    builder.FontSize = 20;
    builder.Height = 20;
    builder.Width = 100;
    builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
    builder.LocalPosition = new VFPosition(0, -165f, 0f);
    builder.Alignment = NGUIText.Alignment.Right;
    builder.Overflow = UILabel.Overflow.ClampContent;
    return builder;
  }

  private IVFGameObjectBuilder CreateRareBonusLabelBuilder(int level)
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.RareBonusLabel;
    builder.Message = new VFMessage(StringUtil.FormatNumber(level));
    builder.Position = new VFPosition(5f, -178f, 0f);
    builder.Font = ResourceFont.MainFont;
    builder.FontSize = 30;
    builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
    builder.Width = 56;
    builder.Height = 40;
    builder.Alignment = NGUIText.Alignment.Center;
    builder.MaxLine = 1;
    builder.Overflow = UILabel.Overflow.ShrinkContent;
    return builder;
  }

  private IVFGameObjectBuilder CreateRareBonusNextFiveMultiLevelLabelBuilder(int level)
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.NextFiveMultiLevel;
    builder.Message = new VFMessage(StringUtil.FormatNumber(level));
    builder.LocalPosition = new VFPosition(152.4f, -205.5f, 0.0f);
    builder.Font = ResourceFont.MainFont;
    builder.FontSize = BorderImageHeight;
    builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
    builder.Width = 119;
    builder.Height = 54;
    builder.Alignment = NGUIText.Alignment.Center;
    builder.MaxLine = 1;
    builder.Overflow = UILabel.Overflow.ShrinkContent;
    return builder;
  }

  private IVFGameObjectBuilder CreateRareBonusPreviousFiveMultiLevelLabelBuilder(int level)
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.PreviousFiveMultiLevel;
    builder.Message = new VFMessage(StringUtil.FormatNumber(level));
    builder.LocalPosition = new VFPosition(-135.4f, -205.5f, 0.0f);
    builder.Font = ResourceFont.MainFont;
    builder.FontSize = BorderImageHeight;
    builder.FontColor = Color.gray;
    builder.Width = 119;
    builder.Height = 54;
    builder.Alignment = NGUIText.Alignment.Center;
    builder.MaxLine = 1;
    builder.Overflow = UILabel.Overflow.ShrinkContent;
    return builder;
  }

  // 腐女子ポイントの進捗状況
  private IVFGameObjectBuilder CreateZukanLevelGageBuilder(int level)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.LevelGage;
    builder.Position = new VFPosition(0f, -300f, 0f);
    float posX = -111.8f;
    var filetail = string.Empty;

    int gageResult = level % GageCount;
    for (int i = 0; i < gageResult; i++)
    {
      if (i == 1)
      {
        posX += 55f;
      }
      else if (i > 1)
      {
        posX += 57.87f;
      }

      builder.Children.Add(this.CreateGageBoxBuilder(filetail, posX, i));
    }

    builder.AddSetting += delegate(GameObject gameobject)
    {
      gameobject.SetActive(true);
    };

    return builder;
  }

  /// <summary>
  /// Box sprite is sliced with 25-unit left and right borders so it can be stretched; every box
  /// after the first is set to width 60.
  /// </summary>
  private IVFGameObjectBuilder CreateGageBoxBuilder(string filetail, float posX, int index)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.GageBox;
    builder.Texture = new DlTexture("object_otokozukan_gauge_box.png");
    builder.LocalPosition = new VFPosition(posX, -6.0f, 0f);
    builder.LocalScale = new Vector3(0.99f, 1.0f);
    builder.AddSetting += delegate(GameObject gameobject)
    {
      UITexture uiTexture = gameobject.GetComponent<UITexture>();
      uiTexture.type = UIBasicSprite.Type.Sliced;
      uiTexture.border = new Vector4(25f, 0f, 25f, 0f);
    };

    if (index > 0)
    {
      builder.Width = 60;
    }

    return builder;
  }

  private IVFGameObjectBuilder CreateNewMarkOnBonusTab()
  {
    IsTabBodyDestroy = false;
    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.ZukanLevelUpNewMark;
    builder.Texture = new DlTexture("icon_storymap_new_right.png");
    builder.Position = new VFPosition(112f, 206f, 0f);
    return builder;
  }

  private static IVFGameObjectBuilder CreatePrefabBuilder()
  {
    //  スタンプを押す時に出るエフェクト用のPrefabをInstantiateするために、new OtokoZukanLvEffectPrefab()でクラスのインスタンスを生成して渡します
    VFPrefabBuilder builder = new VFPrefabBuilder();
    OtokoZukanLvEffectPrefab prefab = new OtokoZukanLvEffectPrefab();
    builder.Name = "OtokoZukanLvEffect";
    builder.Prefab = prefab;
    return builder;
  }

  /// <summary>
  /// Only the off-button gets a click handler; the on-button just shows the current filter. A tap
  /// on the off-button ignores a repeat of the current filter, swaps which of the four buttons are
  /// shown, sets the Gained filter, and rebuilds the grid with the NewArrival label and sort.
  /// </summary>
  private IVFGameObjectBuilder CreateGainedFilterButtonBuilder(Depth depth, IVFSprite sprite, bool initState)
  {
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = depth;
    builder.Sprite = sprite;
    builder.SE = ResourceSE.SE_01;
    builder.Position = new VFPosition(-43.0f, 132.0f, 0);
    // Polled enable state, so the button is disabled until the initial thumbnail load finishes;
    // Disabled keeps it white while disabled.
    builder.IsEnabled += delegate()
    {
      return this.IsInitThumbNailLoadFinished;
    };
    builder.Disabled = Color.white;

    if (depth == Depth.GainedFilterOffButton)
    {
      builder.OnClick += delegate()
      {
        if (this.CurrentFilterType == FilterType.Gained)
        {
          return;
        }

        this.ChangeFilterButton(true, false, false, true);
        this.CurrentFilterType = FilterType.Gained;
        this.ReCreateThumNailsByFilter(NewArrival);
      };
    }

    builder.AddSetting += delegate(GameObject gameobject)
    {
      this.FilterDictionary.Add(depth, gameobject);
      gameobject.SetActive(initState);
    };

    return builder;
  }

  /// <summary>
  /// Same as the gained filter builder, for the All filter on the left side.
  /// </summary>
  private IVFGameObjectBuilder CreateAllFilterButtonBuilder(Depth depth, IVFSprite sprite, bool initState)
  {
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = depth;
    builder.Sprite = sprite;
    builder.SE = ResourceSE.SE_01;
    builder.Position = new VFPosition(-161.0f, 132.0f, 0);
    builder.IsEnabled += delegate()
    {
      return this.IsInitThumbNailLoadFinished;
    };
    builder.Disabled = Color.white;

    if (depth == Depth.AllFilterOffButton)
    {
      builder.OnClick += delegate()
      {
        if(CurrentFilterType == FilterType.All)
        {
          return;
        }
        this.ChangeFilterButton(false, true, true, false);
        this.CurrentFilterType = FilterType.All;
        this.ReCreateThumNailsByFilter(NewArrival);
      };
    }

    builder.AddSetting += delegate(GameObject gameobject)
    {
      this.FilterDictionary.Add(depth, gameobject);
      gameobject.SetActive(initState);
    };

    return builder;
  }

  /// <summary>
  /// Indexes all four filter buttons, so it needs the current body's buttons to be registered in
  /// FilterDictionary.
  /// </summary>
  private void ChangeFilterButton(bool gainedOn, bool gainedOff, bool allOn, bool allOff)
  {
    this.FilterDictionary[Depth.GainedFilterOnButton].SetActive(gainedOn);
    this.FilterDictionary[Depth.GainedFilterOffButton].SetActive(gainedOff);
    this.FilterDictionary[Depth.AllFilterOnButton].SetActive(allOn);
    this.FilterDictionary[Depth.AllFilterOffButton].SetActive(allOff);
  }

  /// <summary>
  /// Separate panel so the sort pull-down draws at the Foreground panel depth above the thumbnail
  /// scroll view.
  /// </summary>
  private IVFGameObjectBuilder CreateSortPullDownBaseBuilder()
  {
    VFPanelBuilder builder = new VFPanelBuilder();
    builder.Depth = PanelDepth.Foreground.GetHashCode();
    builder.Name = "SortPullDownBase";
    builder.LocalPosition = new VFPosition(133, 130.5f, 0f);
    builder.Children.Add(this.CreateSortPullDownBuilder());
    return builder;
  }

  /// <summary>
  /// Sort button with an NGUI UIPopupList attached at creation, holding NewArrival, Number and
  /// Rarity in that order. On the first Update after a tap, it restyles the popup's generated
  /// "Drop-down List": it resizes the background, adds a collider if missing, adjusts the open
  /// tweens, spaces the items 44 units apart, and highlights the item that matches the current
  /// label.
  /// </summary>
  private IVFGameObjectBuilder CreateSortPullDownBuilder()
  {
    GameObject pullDownButtonObject = null;
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = Depth.SortPullDown;
    builder.Sprite = OtokoZukanAtlas.PullDownButton;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    builder.Width = 160;
    builder.SE = ResourceSE.SE_01;
    builder.LocalPosition = new VFPosition(0f, 0f, 0f);
    builder.Children.Add(this.CreateCurrentSelectedSortTypeLabelBuilder());

    builder.IsEnabled += delegate()
    {
      return this.IsInitThumbNailLoadFinished;
    };
    builder.Disabled = Color.white;

    int itemCount = 0;

    builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
    builder.AddSetting += delegate(GameObject gameobject)
    {
      pullDownButtonObject = gameobject;
    };
    builder.AddSetting += delegate(GameObject gameobject)
    {
      UIPopupList pullDownComponent = gameobject.AddComponent<UIPopupList>();

      pullDownComponent.ambigiousFont = VFSettingManager.Config.DefaultFont.GetUIFont();
      pullDownComponent.fontSize = 32;
      pullDownComponent.textColor = Color.black;
      pullDownComponent.items.Add(NewArrival);
      pullDownComponent.items.Add(Number);
      pullDownComponent.items.Add(Rarity);

      EventDelegate.Add(pullDownComponent.onChange, OnSortTypeSelected);

      pullDownComponent.atlas = OtokoZukanAtlas.PullDownBackground.Atlas.GetUIAtlas();
      pullDownComponent.backgroundSprite = OtokoZukanAtlas.PullDownBackground.SpriteName;
      pullDownComponent.highlightSprite = OtokoZukanAtlas.PullDownHighlight.SpriteName;
      pullDownComponent.highlightColor = Color.clear;

      // Stored for the Update loop, which finds item children by their names "0", "1", "2".
      itemCount = pullDownComponent.items.Count;
    };

    bool isPullDownButtonClicked = false;
    builder.OnClick += delegate()
    {
      isPullDownButtonClicked = true;
    };

    builder.Update += delegate()
    {
      if (isPullDownButtonClicked)
      {
        var pullDownTransform = pullDownButtonObject.transform;
        var listBaseTransform = pullDownTransform.parent.FindChild("Drop-down List");

        if (listBaseTransform != null)
        {
          listBaseTransform.localPosition = new Vector2(-79, pullDownTransform.localPosition.y - 20.0f);

          foreach (Transform child in listBaseTransform.transform)
          {
            var spriteComponent = child.GetComponent<UISprite>();
            if (spriteComponent != null)
            {
              spriteComponent.transform.localPosition = Vector3.zero;
              spriteComponent.width = 160;
              spriteComponent.height = 133;

              BoxCollider collider = child.GetComponent<BoxCollider>();
              // The collider is added only when missing, so repeated openings do not stack
              // colliders.
              if (collider == null)
              {
                collider = child.gameObject.AddComponent<BoxCollider>();
                collider.center = new Vector3(spriteComponent.width / 2.0f, -67.0f, 0);
                collider.size = new Vector3(spriteComponent.width, spriteComponent.height, 0);
                spriteComponent.autoResizeBoxCollider = true;
              }
            }

            var tweenComponent = child.GetComponent<TweenScale>();
            if (tweenComponent != null)
            {
              tweenComponent.from = new Vector3(1.0f, 0.25F, 1.0F);
              tweenComponent.to = new Vector3(1.0f, 1.0F, 1.0F);
            }
          }

          int moveVeritical = -44;
          for (int index = 0; index < itemCount; index++)
          {
            Transform child = listBaseTransform.FindChild(index.ToString());

            TweenPosition tweenComponent = child.GetComponent<TweenPosition>();
            tweenComponent.from = new Vector3(29f, child.localPosition.y, child.localPosition.z);
            // Each item tweens to y = -12 - 44 * index, giving -12, -56 and -100 for the three
            // sort items.
            tweenComponent.to = new Vector3(29f, -12 + moveVeritical * index, 0);

            BoxCollider collider = child.GetComponent<BoxCollider>();
            collider.size = new Vector3(344, 85, 1);
            collider.center = new Vector3(111f, -23.5f, 0);

            var dispItem = child.GetComponent<UILabel>();
            dispItem.transform.localScale = new Vector3(0.5f, 0.5f);
            if (dispItem.text == CurrentSelectedSortTypeLabel.text)
            {
              CreateHighlitght(child.gameObject);
            }
          }
        }
      }
      // Cleared on every Update whether or not the drop-down was found, so the restyling runs once
      // per tap.
      isPullDownButtonClicked = false;
    };

    return builder;
  }

  /// <summary>
  /// The label starts with the enum name of SortType.Number and is replaced by the item text
  /// whenever a sort is picked or the filter changes.
  /// </summary>
  private IVFGameObjectBuilder CreateCurrentSelectedSortTypeLabelBuilder()
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.CurrentSelectedSortTypeLabel;
    builder.LocalPosition = new VFPosition(-12.2f, 0f, 0f);
    builder.Message = new VFMessage(SortType.Number.ToString());
    builder.Font = ResourceFont.MainFont;
    builder.FontSize = 18;
    builder.FontColor = Color.magenta;
    builder.Width = 285;
    builder.Height = 100;
    builder.Alignment = NGUIText.Alignment.Center;
    builder.MaxLine = 1;
    builder.Overflow = UILabel.Overflow.ClampContent;
    builder.AddSetting += delegate(GameObject gameobject)
    {
      this.CurrentSelectedSortTypeLabel = gameobject.GetComponent<UILabel>();
    };
    return builder;
  }

  /// <summary>
  /// Adds a sliced highlight sprite as a child of the given drop-down item, at x 101.3 and scaled
  /// by 2.2.
  /// </summary>
  private void CreateHighlitght(GameObject parent)
  {
    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.PullDownHighlight;
    builder.Depth = 1;
    builder.Sprite = OtokoZukanAtlas.PullDownHighlight;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    builder.Width = 128;
    builder.Height = 29;
    builder.LocalPosition = new VFPosition(64f + 37.3f, -18f, 0f);
    builder.LocalScale = new Vector3(2.2f, 2.2f, 1);
    builder.Create(parent);
  }

  /// <summary>
  /// UIPopupList.current is the popup firing onChange, so its value is the item text just picked;
  /// the label takes that text and the grid is rebuilt for the matching sort.
  /// </summary>
  private void OnSortTypeSelected()
  {
    CurrentSelectedSortTypeLabel.text = UIPopupList.current.value;
    this.ReCreateThumNailsBySort(ConvertSortNameToSortType(UIPopupList.current.value));
  }

  /// <summary>
  /// Skips the rebuild when a grid exists and the filter's last sort equals the new one. Otherwise
  /// it destroys any existing grid and rebuilds; with no grid present it always rebuilds.
  /// </summary>
  private void ReCreateThumNailsBySort(SortType sortType)
  {
    SortType targetSortType;
    switch(CurrentFilterType)
    {
    case FilterType.All:
      targetSortType = AllCurrentSortType;
      break;
    case FilterType.Gained:
      targetSortType = GainedCurrentSortType;
      break;
    default:
      targetSortType = GainedCurrentSortType;
      break;
    }

    if (ThumbNailBaseObject != null)
    {
      if(targetSortType == sortType)
      {
        return;
      }
      
      GameObject.Destroy(ThumbNailBaseObject);
      ThumbNailBaseObject = null;
    }

    ReCreateThumbNails(sortType);
  }

  /// <summary>
  /// Always destroys the grid and rebuilds with the given label's sort, and puts that text on the
  /// sort label.
  /// </summary>
  private void ReCreateThumNailsByFilter(string selectedValue)
  {
    CurrentSelectedSortTypeLabel.text = selectedValue;
    GameObject.Destroy(ThumbNailBaseObject);
    ThumbNailBaseObject = null;
    SortType targetSortType = ConvertSortNameToSortType(selectedValue);
    ReCreateThumbNails(targetSortType);
  }

  /// <summary>
  /// Stops any older coroutine first so two builds never add tiles at once, then builds the grid
  /// under the current tab body.
  /// </summary>
  private void ReCreateThumbNails(SortType sortType)
  {
    StopCreateThumbNailsCoroutine();
    CurrentThumbNailCreateCoroutine = this.CreateFileThumbNailScrollViewBuilder(this.TabBodyObject, sortType);
    VFSceneManager.SceneController.StartCoroutine(CurrentThumbNailCreateCoroutine);
  }

  private void StopCreateThumbNailsCoroutine()
  {
    if (CurrentThumbNailCreateCoroutine != null)
    {
      VFSceneManager.SceneController.StopCoroutine(CurrentThumbNailCreateCoroutine);
      CurrentThumbNailCreateCoroutine = null;
    }
  }

  /// <summary>
  /// Maps a pull-down text back to its SortType; any text that matches no constant, including the
  /// enum name the label starts with, becomes Number.
  /// </summary>
  private SortType ConvertSortNameToSortType(string sortName)
  {
    SortType sortType = SortType.Number;
    switch (sortName)
    {
      case Number:
        sortType = SortType.Number;
        break;
      case Rarity:
        sortType = SortType.Rarity;
        break;
      case NewArrival:
        sortType = SortType.NewArrival;
        break;
      default:
        sortType = SortType.Number;
        break;
    }
    return sortType;
  }

  /// <summary>
  /// Picks NowDisplayBorder again from the session's border id (the previous border stays if none
  /// matches), and builds a panel with the pull-down and update date. Once created, it becomes
  /// TabBodyObject and starts the row coroutine, which needs TabBodyObject as its parent.
  /// </summary>
  private IVFPanelBuilder CreateRankingBodyBuilder()
  {
    foreach (var border in RankingDto.BorderList)
    {
      if (border.BorderId == SessionManager.OtokoZukan.RankingBorderId)
      {
        NowDisplayBorder = border;
      }
    }
    var builder = new VFPanelBuilder();
    builder.NameAndDepth = PanelDepth.Control;
    builder.Children.Add(CreateRankingPullDownPanelBuilder());
    builder.Children.Add(this.CreateUpdateDateLabelBuilder());
    builder.AddSetting += delegate(GameObject gameObject)
    {
      this.TabBodyObject = gameObject;
      StartCreateScrollViewBuilder();
    };
    builder.IsDestroy += delegate()
    {
      return IsTabBodyDestroy;
    };
    builder.AfterDestroy += delegate()
    {
      IsTabBodyDestroy = false;
    };
    return builder;
  }

  private IVFPanelBuilder CreateRankingPullDownPanelBuilder()
  {
    var builder = new VFPanelBuilder();
    builder.NameAndDepth = PanelDepth.Foreground;
    builder.Children.Add(CreateRankingSortPullDownBuilder());
    return builder;
  }

  /// <summary>
  /// Ranking border button: each tap toggles PullDownState between opening and closing. When
  /// opening and the button has only its label child, it creates the list base and the closing mask
  /// under it; both destroy themselves on closing, so the next open creates them again.
  /// </summary>
  private IVFGameObjectBuilder CreateRankingSortPullDownBuilder()
  {
    GameObject parent = null;
    VFButtonBuilder builder = new VFButtonBuilder(
      (gameObject) =>
      {
        parent = gameObject;
      }
    );
    builder.NameAndDepth = RankingDepth.PullDown;
    builder.Sprite = OtokoZukanAtlas.PullDownButton;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    builder.Width = ItemWidth;
    builder.LocalPosition = new VFPosition(-90.0f, 132.0f, 0);
    builder.SE = ResourceSE.SE_01;

    builder.Children.Add(this.CreateCurrentSelectedRankingSortTypeLabelBuilder());
    builder.OnClick += delegate()
    {
      switch (PullDownState)
      {
      case PullDownStatus.Closed:
      case PullDownStatus.Closing:
        PullDownState = PullDownStatus.Opening;
        break;
      case PullDownStatus.Opening:
      case PullDownStatus.Opened:
        PullDownState = PullDownStatus.Closing;
        break;
      }

      if (PullDownState == PullDownStatus.Opening)
      {
        if (parent.transform.childCount == 1)
        {
          this.CreateListBaseBuildHelper().Create(parent);
          this.CreateMaskButtonBuilder().Create(parent);
        }
      }
    };

    return builder;
  }

  /// <summary>
  /// UpdateText returns null except while Closing, when it returns the selected border's text so
  /// the button shows a new choice as the list closes.
  /// </summary>
  private IVFGameObjectBuilder CreateCurrentSelectedRankingSortTypeLabelBuilder()
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = RankingDepth.PullDownLabel;
    builder.LocalPosition = new VFPosition(-12.2f, 1f, 0f);
    builder.Message = NowDisplayBorder.BorderBody;
    builder.FontSize = 17;
    builder.FontColor = Color.white;
    builder.Width = 185;
    builder.Height = 17;
    builder.Alignment = NGUIText.Alignment.Left;
    builder.MaxLine = 1;
    builder.UpdateText += delegate()
    {
      if (PullDownState != PullDownStatus.Closing )
      {
        return null;
      }
      else
      {
        return NowDisplayBorder.BorderBody;
      }
    };
    return builder;
  }

  /// <summary>
  /// Transparent button over the whole body area while the list is open; tapping anywhere outside
  /// sets Closing, and it destroys itself as soon as the state is Closing.
  /// </summary>
  private IVFGameObjectBuilder CreateMaskButtonBuilder()
  {
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = RankingDepth.MaskButton;
    builder.Width = (int)ScreenUtil.DisplayWidth;
    builder.Height = (int)ScreenUtil.BodyAreaHeight;
    builder.Position = ScreenUtil.BodyAreaPosition;
    builder.OnClick += delegate()
    {
      this.PullDownState = PullDownStatus.Closing;
    };
    builder.IsDestroy += delegate()
    {
      return this.PullDownState == PullDownStatus.Closing;
    };
    return builder;
  }

  private IVFGameObjectBuilder CreateUpdateDateLabelBuilder()
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = RankingDepth.UpdateDate;
    builder.LocalPosition = new VFPosition(123.0f, 129.0f, 0f);
    builder.Message = RankingDto.UpdateDate;
    builder.FontSize = 12;
    builder.Width = 150;
    builder.Height = 24;
    builder.Alignment = NGUIText.Alignment.Right;
    builder.FontColor = new Color(0.35f, 0.35f, 0.35f);
    return builder;
  }

  /// <summary>
  /// List background with top pivot, sized 48 * (borders - 2) + 95, so four borders give 191.
  /// Update moves progress up to 0.1 seconds while Opening and back to 0 while Closing; y scale and
  /// alpha are progress / 0.1, and the list is destroyed once Closed.
  /// </summary>
  private IVFGameObjectBuilder CreateListBaseBuildHelper()
  {
    float progress = 0.0f;

    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = RankingDepth.PullDownList;
    builder.Texture = OtokoZukanTexture.RankingPulldownBase;
    builder.Width = ItemWidth;
    builder.Height = OtokoZukanScene.ItemHeight * (RankingDto.BorderList.Count - 2) + 95;
    builder.LocalPosition = new VFPosition(0f, -18.0f, 0f);
    builder.LocalScale = new Vector3(1, 0);
    if (RankingDto.BorderList != null)
    {
      for (int i = 0; i < RankingDto.BorderList.Count; i++)
      {
        builder.Children.Add(this.CreateItemButtonBuilder(RankingDto.BorderList[i], i == (RankingDto.BorderList.Count - 1)));
      }
    }
    builder.AddSetting += delegate(GameObject gameobject)
    {
      UITexture uiTexture = gameobject.GetComponent<UITexture>();
      uiTexture.type = UIBasicSprite.Type.Sliced;
      uiTexture.border = new Vector4(00.0f, 15.0f, 0f, 15.0f);
      uiTexture.pivot = UIWidget.Pivot.Top;
    };

    builder.Update += delegate()
    {
      switch (PullDownState)
      {
      case PullDownStatus.Closed:
        break;
      case PullDownStatus.Closing:
        progress -= Time.deltaTime;
        if (progress <= 0.0f)
        {
          progress = 0.0f;
          PullDownState = PullDownStatus.Closed;
        }
        break;
      case PullDownStatus.Opened:
        break;
      case PullDownStatus.Opening:
        progress += Time.deltaTime;
        if (progress >= 0.1f)
        {
          progress = 0.1f;
          PullDownState = PullDownStatus.Opened;
        }
        break;
      }
    };

    builder.UpdateScale += delegate()
    {
      return new Vector3(1, progress / 0.1f);
    };
    builder.UpdateAlpha += delegate()
    {
      if (progress < 0.1f)
      {
        return progress / 0.1f;
      }
      else
      {
        return 1.0f;
      }
    };

    builder.IsDestroy += delegate()
    {
      return PullDownState == PullDownStatus.Closed;
    };
    return builder;
  }

  /// <summary>
  /// One row per border at y = -48 * (SortNumber + 1) + 26, so SortNumber 0 sits at -22 and 1 at
  /// -70. Every row but the last gets a divider line, unselectable or current borders get a
  /// highlight, and only selectable ones get a tap collider.
  /// </summary>
  private IVFGameObjectBuilder CreateItemButtonBuilder(OtokoZukanRankingBorderDto dto, bool isLastItem)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = RankingDepth.PullDownItem;
    builder.LocalPosition = new VFPosition(-2, -OtokoZukanScene.ItemHeight * (dto.SortNumber + 1) + 26f, 0f);
    builder.Children.Add(this.CreateItemLabelBuilder(dto.BorderBody));
    if (!isLastItem)
    {
      builder.Children.Add(this.CreatePullDownLineBuilder());
    }

    if (!dto.IsSelectable || dto.BorderId == NowDisplayBorder.BorderId)
    {
      builder.Children.Add(this.CreatePullDownHighLightBuilder(dto.IsSelectable));
    }

    if (dto.IsSelectable)
    {
      builder.Children.Add(this.CreatePullDownItemColliderBuilder(dto));
    }

    return builder;
  }

  private IVFGameObjectBuilder CreateItemLabelBuilder(IVFMessage text)
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = RankingDepth.ItemLabel;
    builder.Message = text;
    builder.FontSize = 16;
    builder.Height = 16;
    builder.Width = 200;
    builder.Alignment = NGUIText.Alignment.Left;
    return builder;
  }

  /// <summary>
  /// Unselectable borders get a grey translucent mask and the current border gets the normal
  /// highlight sprite.
  /// </summary>
  private IVFGameObjectBuilder CreatePullDownHighLightBuilder(bool isSelectable)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = RankingDepth.PullDownHighLight;
    builder.LocalPosition = new VFPosition(0f, 0, 0f);
    builder.HasBoxCollider = false;
    builder.Width = HighLightWidth;
    builder.Height = 34;
    if (!isSelectable)
    {
      builder.Sprite = PopUpAtlas.CommonMaskBackground;
      builder.ChangeColor = new Color(0.5f, 0.5f, 0.5f);
      builder.Alpha = 0.2f;
      builder.SpriteType = UIBasicSprite.Type.Sliced;
    }
    else
    {
      builder.Sprite = OtokoZukanAtlas.PullDownHighlight;
      builder.SpriteType = UIBasicSprite.Type.Sliced;
    }
    return builder;
  }

  private IVFGameObjectBuilder CreatePullDownLineBuilder()
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = RankingDepth.PullDownLine;
    builder.Texture = OtokoZukanTexture.RankingPulldownLine;
    builder.LocalPosition = new VFPosition(0f, -21f - 1f, 0f);
    builder.HasBoxCollider = false;
    return builder;
  }

  /// <summary>
  /// Tapping a border stops the row coroutine, selects the border, closes the list, and flags the
  /// scroll view for destruction. The DAO callback then replaces RankingDto, takes the border
  /// matching DisplayBorderId as the one shown, clears the flag and starts a new row build.
  /// </summary>
  private IVFGameObjectBuilder CreatePullDownItemColliderBuilder(OtokoZukanRankingBorderDto dto)
  {
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = RankingDepth.PullDownItemCollider;
    builder.LocalPosition = new VFPosition(0f, 0f, 0f);
    builder.Width = ItemWidth - 20;
    builder.Height = ItemHeight - 10;
    builder.SE = ResourceSE.SE_01;
    builder.OnClick += delegate()
    {
      // リソースロードコルーチンを止める
      this.StopRankingScrollViewCreateCoroutine();

      this.NowDisplayBorder = dto;
      PullDownState = PullDownStatus.Closing;
      SessionManager.OtokoZukan.RankingBorderId = dto.BorderId;

      // 一旦スクロールビューを削除する
      this.IsRankingScrollViewDestroy = true;

      // スクロールビュー再生成前にデータ更新する
      var dao = new OtokoZukanRankingDao(delegate(OtokoZukanRankingDto ranking)
      {
        this.RankingDto = ranking;
        foreach (var border in ranking.BorderList)
        {
          // 表示対象に設定されているボーダーを取得する
          if (border.BorderId == ranking.DisplayBorderId)
          {
            SessionManager.OtokoZukan.RankingBorderId = ranking.DisplayBorderId;
            this.NowDisplayBorder = border;
          }
        }
        // スクロールビューの削除アクションを解除する
        this.IsRankingScrollViewDestroy = false;
        // スクロールビュー生成コルーチンを開始する
        this.StartCreateScrollViewBuilder();
      });

      dao.Execute();
    };

    return builder;
  }

  /// <summary>
  /// Stopping first keeps a single row coroutine running at a time.
  /// </summary>
  private void StartCreateScrollViewBuilder()
  {
    this.StopRankingScrollViewCreateCoroutine();
    this.CurrentRankingItemCreateCoroutine = this.CreateScrollViewBuilder();
    VFSceneManager.SceneController.StartCoroutine(this.CurrentRankingItemCreateCoroutine);
  }

  private void StopRankingScrollViewCreateCoroutine()
  {
    if (CurrentRankingItemCreateCoroutine != null)
    {
      VFSceneManager.SceneController.StopCoroutine(CurrentRankingItemCreateCoroutine);
      CurrentRankingItemCreateCoroutine = null;
    }
  }

  /// <summary>
  /// Coroutine building the ranking scroll view under TabBodyObject and one frame per user. If the
  /// user list is null or empty it ends before creating the view. Rows go top to bottom 84 units
  /// apart from y 173, or, for a Mine border with more than two users above, outward from the
  /// user's own row at y 0.
  /// </summary>
  private IEnumerator CreateScrollViewBuilder()
  {
    var builder = new VFScrollViewBuilder();
    builder.NameAndDepth = PanelDepth.ScrollView;
    builder.Width = 430;
    builder.Height = 430;
    builder.Position = new VFPosition(0f, -106f, 0f);

    builder.IsDestroy += delegate()
    {
      return IsRankingScrollViewDestroy;
    };
    if (RankingDto.UserRankList == null || RankingDto.UserRankList.Count <= 0)
    {
      yield break;
    }

    builder.AddSetting += delegate(GameObject gameobject)
    {
      RankingScrollView = gameobject;
    };

    builder.Create(TabBodyObject);

    var aboveList = new List<OtokoZukanRankingUserDto>();
    var belowList = new List<OtokoZukanRankingUserDto>();

    // 自分の順位を境に上下のリストへ振り分ける
    if (NowDisplayBorder.ScrollPosition == BorderPositionType.Mine)
    {
      bool isMyRankFound = false;
      foreach (var rankInfo in RankingDto.UserRankList)
      {
        if (rankInfo.IsMyRank)
        {
          isMyRankFound = true;
        }

        if (!isMyRankFound)
        {
          aboveList.Add(rankInfo);
        }
        else
        {
          belowList.Add(rankInfo);
        }
      }
    }

    int index = 1;
    int aboveIndex = 0;
    int belowIndex = 0;
    bool isAboveDirection = false;
    int aboveListCount = aboveList.Count;
    int belowListCount = belowList.Count;
    for (int i = 0; i < RankingDto.UserRankList.Count; i++)
    {
      // Interval 8 never divides indices 1 to 7; from index 8 it is 4, so yields come before rows
      // 8, 12, 16 and so on: 7 rows in the first frame, then 4 per frame.
      int createInterval = 8;//初回は8個、2回目以降は4個ずつ生成する
      if (index > 7)
      {
        //8個目以降は4個ずつ生成する
        createInterval = 4;
      }

      if (index % createInterval == 0)
      {
        //一定間隔ごとに生成タイミングをyieldで後回しにする
        yield return null;
      }

      // Alternates starting below, so the user's row goes to y 0, the row just above to +84, the
      // next below to -84, the next above to +168, and so on. When one side runs out the other
      // continues, so each row is still created once.
      if (NowDisplayBorder.ScrollPosition == BorderPositionType.Mine && aboveListCount > 2)
      {
        if ((isAboveDirection || belowIndex >= belowListCount) && aboveIndex < aboveListCount)
        {
          int reverseIndex = aboveListCount - 1 - aboveIndex;
          CreateRankFrameBuilder(aboveList[reverseIndex], (aboveIndex + 1) * (UserFrameHeight + MarginHeight));
          aboveIndex++;
          isAboveDirection = false;
        }
        else if (belowIndex < belowListCount)
        {
          CreateRankFrameBuilder(belowList[belowIndex], -belowIndex * (UserFrameHeight + MarginHeight));
          belowIndex++;
          isAboveDirection = true;
        }
      }
      else
      {
        // (430 - 84) / 2 gives 173, so the first row sits at the top of the 430-high view and each
        // later row 84 lower.
        float startPos = (builder.Height - (UserFrameHeight + MarginHeight)) / 2.0f;
        CreateRankFrameBuilder(RankingDto.UserRankList[i], startPos - i * (UserFrameHeight + MarginHeight));
      }

      index++;
    }
  }

  /// <summary>
  /// Builds one ranking row: a sliced frame with user name, file points and a rank image (or a
  /// generic image plus number below rank 3), created under RankingScrollView. The user's own row
  /// adds a tappable file image and overlay icons.
  /// </summary>
  private void CreateRankFrameBuilder(OtokoZukanRankingUserDto dto, float positionY)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = RankingDepth.UserFrame;
    builder.Texture = EventRankingTexture.UserFrame;
    builder.Width = 429;
    builder.Height = UserFrameHeight;
    builder.LocalPosition = new VFPosition(0f, positionY, 0f);
    builder.AddSetting += delegate(GameObject gameobject)
    {
      UITexture uiTexture = gameobject.GetComponent<UITexture>();
      uiTexture.type = UIBasicSprite.Type.Sliced;
      uiTexture.border = new Vector4(MarginHeight, MarginHeight, MarginHeight, MarginHeight);
      BoxCollider uiBoxCollier = gameobject.GetComponent<BoxCollider>();
      // The collider grows by the 7-unit margin and shifts down half of it, so touches in the gap
      // between 77-high frames placed 84 apart still hit a draggable collider.
      uiBoxCollier.center = uiBoxCollier.center + new Vector3(0f, -MarginHeight / 2.0f, 0f);
      uiBoxCollier.size = uiBoxCollier.size + new Vector3(0f, MarginHeight);
    };
    builder.AddSetting += delegate(GameObject childGameObject)
    {
      childGameObject.AddComponent<UIDragScrollView>();
    };

    if (dto.IsMyRank)
    {
      builder.Children.Add(this.CreateRankSelfMyFileBuilder(dto.MyFile));
      builder.Children.Add(CreateMyRankBuilder());
      builder.Children.Add(CreateMyRankTapBuilder());
      builder.Children.Add(CreateMyRankLetterBuilder());
    }
    else
    {
      builder.Children.Add(SetRankMyFileInfo(new VFGameObjectBuilder(), dto.MyFile));
    }
    builder.Children.Add(CreateUserNameLabelBuilder(dto.UserName));
    builder.Children.Add(CreateFilePointAmountBuilder());
    builder.Children.Add(CreateFilePointAmountScoreBuilder(dto.FilePointAmount));

    // ランキングに応じた表示
    if (dto.Rank == 1)
    {
      builder.Children.Add(CreateRankImageBuilder(EventRankingTexture.No1));
    }
    else if (dto.Rank == 2)
    {
      builder.Children.Add(CreateRankImageBuilder(EventRankingTexture.No2));
    }
    else if (dto.Rank == 3)
    {
      builder.Children.Add(CreateRankImageBuilder(EventRankingTexture.No3));
    }
    else
    {
      builder.Children.Add(CreateRankImageBuilder(EventRankingTexture.Rank));
      builder.Children.Add(this.CreateRankLabelBuilder(dto.Rank));
    }

    builder.Create(RankingScrollView);
  }

  private IVFGameObjectBuilder CreateUserNameLabelBuilder(IVFMessage text)
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = RankingDepth.UserNameLabel;
    builder.Message = text;
    builder.FontSize = 16;
    builder.Height = 16;
    builder.Width = 200;
    builder.LocalPosition = new VFPosition(-30f, 13f, 0);
    builder.Alignment = NGUIText.Alignment.Left;

    return builder;
  }

  private IVFGameObjectBuilder CreateRankLabelBuilder(int rank)
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = RankingDepth.RankLabel;
    builder.Message = new VFMessage(rank.ToString());
    builder.FontSize = 32;
    builder.Height = 32;
    builder.Width = 150;
    builder.FontColor = new Color(0.9f, 0.9f, 0.9f);
    builder.LocalPosition = new VFPosition(125f, -10f, 0);
    builder.Alignment = NGUIText.Alignment.Right;
    builder.Overflow = UILabel.Overflow.ShrinkContent;

    return builder;
  }

  private IVFGameObjectBuilder CreateFilePointAmountBuilder()
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = RankingDepth.UserFilePointAmountLabel;
    builder.Message = Message.FilePoint;
    builder.FontSize = 16;
    builder.Height = 16;
    builder.Width = 150;
    builder.FontColor = SiteSettings.SiteColorMain;
    builder.LocalPosition = new VFPosition(-55f, -10f, 0);
    builder.Alignment = NGUIText.Alignment.Left;
    return builder;
  }

  private IVFGameObjectBuilder CreateFilePointAmountScoreBuilder(int score)
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = RankingDepth.UserFilePointAmountLabel;
    builder.Message = new VFMessage(score.ToString());
    builder.FontSize = 22;
    builder.Height = 22;
    builder.Width = 180;
    builder.FontColor = SiteSettings.SiteColorMain;
    builder.LocalPosition = new VFPosition(54f, -10f, 0);
    builder.Alignment = NGUIText.Alignment.Left;
    return builder;
  }

  private IVFGameObjectBuilder CreateMyRankBuilder()
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = RankingDepth.MyRank;
    builder.Texture = EventRankingTexture.MyRank;
    builder.Width = 429;
    builder.Height = UserFrameHeight;
    builder.HasBoxCollider = false;
    builder.AddSetting += delegate(GameObject gameobject)
    {
      UITexture uiTexture = gameobject.GetComponent<UITexture>();
      uiTexture.type = UIBasicSprite.Type.Sliced;
      uiTexture.border = new Vector4(5, 5, 44, 37);
    };

    return builder;
  }

  private IVFGameObjectBuilder CreateMyRankTapBuilder()
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = RankingDepth.MyRank;
    builder.Texture = OtokoZukanTexture.RankingMyfileTapIcon;
    builder.HasBoxCollider = false;
    builder.LocalPosition = new VFPosition(-151.5f, -21.5f, 0);

    return builder;
  }

  private IVFGameObjectBuilder CreateMyRankLetterBuilder()
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = RankingDepth.MyRank;
    builder.Texture = OtokoZukanTexture.RankingMyfileIcon;
    builder.HasBoxCollider = false;
    builder.LocalPosition = new VFPosition(-186.5f, 25.5f, 0);
    return builder;
  }

  private IVFGameObjectBuilder CreateRankImageBuilder(IVFTexture texture)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = RankingDepth.RankImage;
    builder.Texture = texture;
    builder.LocalPosition = new VFPosition(175, 1, 0);
    builder.HasBoxCollider = false;
    return builder;
  }

  // 自分のファイル画像
  private IVFGameObjectBuilder CreateRankSelfMyFileBuilder(IVFTexture myFile)
  {
    var builder = new VFButtonBuilder();
    bool isChange = false;
    IVFTexture myfileTexture = null;
    UITexture uiTexture = null;
    builder.Pressed = Color.white;

    builder.AddSetting += delegate(GameObject gameobject)
    {
      uiTexture = gameobject.GetComponent<UITexture>();
      ButtonUtility.PressedScaleUpEffect(gameobject);
    };

    builder.OnClick += delegate()
    {
      MyFilePopupBuildHelper.Create(delegate(string thumbNailName)
      {
        myfileTexture = new DlTexture(thumbNailName);
        isChange = true;
      });
    };

    builder.UpdateTexture += delegate()
    {
      if (!isChange)
      {
        return null;
      }
      else
      {
        isChange = false;
        return myfileTexture;
      }
    };

    builder.Update += delegate()
    {
      if (uiTexture == null)
      {
        return;
      }
      else if (uiTexture.height == 70)
      {
        return;
      }

      uiTexture.height = 70;
      uiTexture.width = 70;
    };

    return SetRankMyFileInfo(builder, myFile);
  }

  /// <summary>
  /// Shared by own and other rows: sets name, texture, 70x70 size and position on the builder
  /// passed in and returns that same builder.
  /// </summary>
  private IVFGameObjectBuilder SetRankMyFileInfo(VFGameObjectBuilder builder, IVFTexture myFile)
  {
    builder.NameAndDepth = RankingDepth.MyFile;
    builder.Texture = myFile;
    builder.Width = 70;
    builder.Height = 70;
    builder.LocalPosition = new VFPosition(-175f, 0f, 0);
    return builder;
  }
}

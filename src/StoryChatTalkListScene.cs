/*
 * Shows the story chat talk list, one tappable row per talk held in
 * SessionManager.StoryChatTalk.TalkList. The Dao fills that list through its callback, and
 * PanelList and the row builders read it, so it must be set before they run. Init clears unread
 * state and resets some session values. Tapping a row hands the talk to the detail scene and sets
 * IsKeepTalkList, so Destroy keeps the list; on any other exit Destroy drops it. On first entry a
 * splash panel is shown, and a coroutine sets IsSplashDestroy after 1.5 seconds, which the splash
 * panel's IsDestroy predicate reports.
 */
using LANNEZO;
using LANNEZO.Core;
using LANNEZO.DebugWindow;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class StoryChatTalkListScene : AbstractVFScene
{
  /// <summary>
  /// Used both as each row's height and as the vertical step between rows, so rows sit edge to
  /// edge.
  /// </summary>
  private const int TalkHeight = 76; //1スレッド当たりの高さ
  /// <summary>
  /// Set only by the DestorySplash coroutine; the splash panel's IsDestroy predicate returns it.
  /// </summary>
  private bool IsSplashDestroy = false;
  /// <summary>
  /// Set when a row is tapped, so Destroy leaves TalkList in session for the scene being opened.
  /// </summary>
  private bool IsKeepTalkList = false;
  /// <summary>
  /// Total height of all rows, for example 5 talks give 5 × 76 = 380.
  /// </summary>
  private int TalkListHeight { get { return TalkHeight * SessionManager.StoryChatTalk.TalkList.Count; } }
  /// <summary>
  /// Half the scroll view height, used as the top reference when rows are placed downward from it.
  /// </summary>
  private float PositionY { get { return ScrollViewHeight / 2f; } }
  /// <summary>
  /// Display height minus the areas reserved above and below. For example, with a header of 100 and
  /// a footer of 110, top is 153, bottom is 200, and a 1136-high display leaves 783.
  /// </summary>
  private int ScrollViewHeight { get { return (int)(ScreenUtil.DisplayHeight - (ScrollViewAreaBottomHeight + ScrollViewAreaTopHeight)); } }
  private bool IsSearch { get { return SessionManager.StoryChatTalk.IsSearch; } }
  /// <summary>
  /// In search mode no footer panel is added, so only the 90-pixel strip is reserved at the bottom.
  /// </summary>
  private int ScrollViewAreaBottomHeight { get { return IsSearch ? 90 : (int)(ScreenUtil.FooterHeight + 90); } }
  private int ScrollViewAreaTopHeight { get { return (int)(ScreenUtil.HeaderHeight + 53); } }
  /// <summary>
  /// Scrolling is switched on only when the rows overflow. With the 783 above, 10 talks (760) leave
  /// it off and 11 talks (836) turn it on.
  /// </summary>
  private bool IsScrollViewEnable { get { return TalkListHeight > ScrollViewHeight; } }

  public override IVFResourceBGM BGM { get { return ResourceBGM.BGM02; } }

  protected override IVFDao Dao
  {
    get
    {
      // Loads talks from the StoryChat SQLite resource and stores the result in session state,
      // where the rest of this scene reads it.
      return new StoryChatTalkListDao(ResourceSqlite.StoryChat, talkList =>
      {
        SessionManager.StoryChatTalk.TalkList = talkList;
      });
    }
  }

  public override IList<IVFPanelBuilder> PanelList
  {
    get
    {
      IList<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();
      panelList.Add(HeaderBuildHelper.CreateStoryHeaderPanel());
      // The splash panel is added only while the session's talk state is not marked initialised.
      if(!SessionManager.StoryChatTalk.IsInit){
        panelList.Add(CreateSplashPanelBuilder());
      }
      // The header shows the total number of talks by formatting the count into the message
      // template.
      IVFMessage totelTalkCountMessage = new VFMessage(string.Format(Message.StoryChatTalkCount.Message, SessionManager.StoryChatTalk.TalkList.Count));
      panelList.Add(StoryChatHeaderBuildHelper.CreateHeaderPanel(totelTalkCountMessage, null));
      panelList.Add(CreatePanelBuilder());
      panelList.Add(CreateScrollViewBuilder());
      panelList.Add(StoryChatCloseBuildHelper.CreatePanelBuilder());
      // The footer is left out in search mode, which matches the smaller bottom area in
      // ScrollViewAreaBottomHeight.
      if(!SessionManager.StoryChatTalk.IsSearch){
        panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.AllButtonsDisableState));
      }
      return panelList;
    }
  }

  public override void Init()
  {
    foreach (StoryChatTalkDto dto in SessionManager.StoryChatTalk.TalkList)
    {
      // In search mode only finished talks have their unread count and flag cleared; outside
      // search mode every talk is cleared.
      if(SessionManager.StoryChatTalk.IsSearch && !StoryChatPrefs.IsFinish(dto.TalkId)) continue;
      
      //メール通知関連
      dto.UnReadNumber = 0;
      dto.HasUnreadPost = false;
    }
    //デフォルト円アセット表示
    SessionManager.Story.LoveMeterStartAngle = 0;

    VFDebugWindowManager.DisplayDataInScene = CreateFieldBuildHelper();

    // At this tutorial registration step both the evidence bar and the story chat preferences are
    // reset.
    if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02){
      EvidenceBarPrefs.ResetPrefs();
      StoryChatPrefs.ResetPrefs();
    }
  }

  public override void Destroy()
  {
    // When a row was tapped, the list is kept for the detail scene; otherwise it is released here.
    if (IsKeepTalkList) return;
    SessionManager.StoryChatTalk.TalkList = null;
  }

  //===

  private IVFPanelBuilder CreatePanelBuilder()
  {
    VFPanelBuilder panelbuilder = new VFPanelBuilder();
    panelbuilder.NameAndDepth = PanelDepth.Background;
    panelbuilder.Children.Add(CreateBackgroundBuilder());
    return panelbuilder;
  }

  private IVFPanelBuilder CreateScrollViewBuilder()
  {
    VFScrollViewBuilder builder = new VFScrollViewBuilder();
    builder.NameAndDepth = PanelDepth.ScrollView;
    builder.Height = ScrollViewHeight;
    builder.Width = (int)ScreenUtil.DisplayWidth;
    // The vertical offset (bottom − top) / 2 moves the view's centre so it fits between the two
    // reserved areas. With top 153 and bottom 200 it is −76.5 + 100 = 23.5, which shifts the view
    // up.
    builder.Position = new VFPosition(0, -ScrollViewAreaTopHeight / 2f + ScrollViewAreaBottomHeight / 2f, 0);
    builder.Children.AddRange(CreateTalkBuilderList());

    // Runs on the created GameObject. It turns off UIScrollView when every row already fits, so
    // the list cannot be dragged.
    builder.AddSetting += (GameObject gameObject) => {
      UIScrollView scrollView = gameObject.GetComponent<UIScrollView>();
      scrollView.enabled = IsScrollViewEnable;
    };

    return builder;
  }

  private IVFGameObjectBuilder CreateBackgroundBuilder()
  {
    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.NameAndDepth = StoryChatDepth.Background;
    builder.Sprite = StoryChatAtlas.BackgroundTalkList;
    builder.Width = VFSettingManager.Config.BaseWidth;
    builder.Height = VFSettingManager.Config.BaseHeight;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    return builder;
  }

  private IList<IVFGameObjectBuilder> CreateTalkBuilderList()
  {
    List<IVFGameObjectBuilder> talkBuilderList = new List<IVFGameObjectBuilder>();
    // Counts each row's position in the list, which sets its vertical placement.
    int indexNum = 0;
    foreach (StoryChatTalkDto talk in SessionManager.StoryChatTalk.TalkList)
    {
      talkBuilderList.Add(CreateFriendBackBuilder(talk, indexNum));
      indexNum += 1;
    }
    return talkBuilderList;
  }

  private IVFGameObjectBuilder CreateFriendBackBuilder(StoryChatTalkDto talk, int indexNum)
  {
    VFButtonBuilder builder = new VFButtonBuilder();
    builder.NameAndDepth = StoryChatDepth.FriendBack;
    builder.Sprite = StoryChatAtlas.List;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    builder.Width = VFSettingManager.Config.BaseWidth;
    builder.Height = TalkHeight;
    builder.Children.Add(CreateFriendNameBuilder(talk.FriendName, indexNum));
    builder.Children.Add(CreateFriendIconBuilder(talk.FriendIcon, indexNum));
    // 38 is half of TalkHeight, so row n's centre sits half a row plus n rows below PositionY.
    // With PositionY 391.5, row 0 is at 353.5 and row 1 at 277.5.
    builder.LocalPosition = new VFPosition(0, PositionY - 38 - indexNum * TalkHeight, 0);
    if(talk.UnReadNumber > 0 && !StoryChatPrefs.IsFinish(talk.TalkId)){ //既読のものはnewマークを外す
      builder.Children.Add(CreateUnreadBadgeBuilder(talk.UnReadNumber));
    }
    // The tapped talk is stored for the detail scene, and the list is kept before the scene
    // changes.
    builder.OnClick = () =>
    {
      SessionManager.StoryChatPost.Talk = talk;
      IsKeepTalkList = true;
      Scene.StoryChatDetail.Move();
    };
    return builder;
  }

  private IVFGameObjectBuilder CreateFriendNameBuilder(string friendName, int indexNum)
  {
    IVFMessage friendNameMessage = new VFMessage(friendName);
    VFLabelBuilder builder = new VFLabelBuilder();
    builder.NameAndDepth = StoryChatDepth.FriendNameLabel;
    builder.Message = friendNameMessage;
    builder.Font = ResourceFont.MainFont;
    builder.FontSize = 20;
    builder.Height = TalkHeight;
    builder.Width = 280;
    builder.FontColor = Color.black;
    builder.Alignment = NGUIText.Alignment.Left;
    builder.LocalPosition = new VFPosition(-10, 0, 0);
    return builder;
  }

  private IVFGameObjectBuilder CreateFriendIconBuilder(IVFTexture friendIcon, int indexNum)
  {
    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.NameAndDepth = StoryChatDepth.FriendIcon;
    builder.Texture = friendIcon;
    builder.HasBoxCollider = false;
    builder.LocalPosition = new VFPosition(-199, 0, 0);
    return builder;
  }

  private IVFGameObjectBuilder CreateUnreadBadgeBuilder(int unreadNum)
  {
    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.NameAndDepth = StoryChatDepth.UnreadMark;
    builder.LocalPosition = new VFPosition(194.5f, 0, 0);
    builder.Sprite = StoryChatAtlas.UnreadBadge;
    builder.Children.Add(CreateUnreadLabelBuilder(unreadNum));
    return builder;
  }

  private IVFGameObjectBuilder CreateUnreadLabelBuilder(int unreadNum)
  {
    IVFMessage unreadNumMessage = new VFMessage(unreadNum.ToString());
    VFLabelBuilder builder = new VFLabelBuilder();
    builder.NameAndDepth = StoryChatDepth.UnreadLabel;
    builder.Message = unreadNumMessage;
    builder.Font = ResourceFont.MainFont;
    builder.FontSize = 16;
    builder.FontColor = Color.white;
    // Shrinks multi-digit counts so they fit inside the 20 × 20 badge label.
    builder.Overflow = UILabel.Overflow.ShrinkContent;
    builder.Width = 20;
    builder.Height = 20;
    builder.Alignment = NGUIText.Alignment.Center;
    return builder;
  }

  // === スプラッシュ関連 ===
  private IVFPanelBuilder CreateSplashPanelBuilder()
  {
    VFPanelBuilder panelbuilder = new VFPanelBuilder();
    panelbuilder.NameAndDepth = PanelDepth.Splash;
    panelbuilder.Children.Add(CreateSplashBuilder());
    panelbuilder.IsDestroy += () => IsSplashDestroy;
    // The coroutine starts when this builder is made, so the 1.5-second delay counts from
    // PanelList evaluation.
    VFSceneManager.SceneController.StartCoroutine(DestorySplash());
    return panelbuilder;
  }

  private IVFGameObjectBuilder CreateSplashBuilder()
  {
    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.NameAndDepth = StoryChatDepth.Splash;
    builder.LocalPosition = new VFPosition(VFPositionType.Center);
    builder.Texture = StoryChatTexture.Splash;
    return builder;
  }

  private IEnumerator DestorySplash()
  {
    // After the delay, the close control is allowed to show and the splash is flagged for removal.
    yield return new WaitForSeconds(1.5f);
    StoryChatCloseBuildHelper.DisplayFlag = true;
    IsSplashDestroy = true;
  }

  //===
  private VFFieldBuildHelper CreateFieldBuildHelper()
  {
    // Each entry is a lambda, so the debug window gets the value at the moment it invokes it
    // rather than a copy taken here.
    IDictionary<string, Func<object>> fieldAndValue = new Dictionary<string, Func<object>>();
    fieldAndValue["未読件数"] = ()=>SessionManager.StoryChatTalk.UnreadNumber;
    fieldAndValue["調査パートフラグ"] = ()=>SessionManager.StoryChatTalk.IsSearch;
    fieldAndValue["オブジェクトの初期座標"] = ()=>this.PositionY;
    return new VFFieldBuildHelper(fieldAndValue);
  }
}

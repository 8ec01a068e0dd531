/*
 * Builds the season-two story chat talk list from the talks the DAO callback stores in the
 * session. The screen has a header, a splash while the session is not IsInit, and a talk-count
 * header. Below those come the background, a scroll view with one button row per talk, a close
 * panel, and a footer outside search mode. Layout is derived from display, header and footer
 * heights and the talk count. Tapping a row puts its talk in the post session and moves to the
 * detail scene, and the list survives that move; any other exit clears it.
 */
using LANNEZO.Core;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 疑わしきは2 ストーリーチャット一覧画面. The group chat talks of the story; a talk opens its detail.
/// </summary>
public class DoubtTwoStoryChatTalkListScene : AbstractVFScene
{
  /// <summary>
  /// Also the row step: row n sits n times 76 below row 0.
  /// </summary>
  private const int TalkHeight = 76; //1スレッド当たりの高さ
  /// <summary>
  /// Set by DestorySplash after 1.5 seconds; the splash panel's IsDestroy check returns it.
  /// </summary>
  private bool IsSplashDestroy = false;
  /// <summary>
  /// Set on a row tap so Destroy keeps the talk list for the detail scene.
  /// </summary>
  private bool IsKeepTalkList = false;
  /// <summary>
  /// Needs a non-null TalkList; 10 talks give 760.
  /// </summary>
  private int TalkListHeight { get { return TalkHeight * SessionManager.DoubtTwoStoryChatTalk.TalkList.Count; } }
  private float PositionY { get { return ScrollViewHeight / 2f; } }
  /// <summary>
  /// Display height minus both areas, e.g. display 1136, header 100, footer 100, no search: 1136 -
  /// (190 + 153) = 793.
  /// </summary>
  private int ScrollViewHeight { get { return (int)(ScreenUtil.DisplayHeight - (ScrollViewAreaBottomHeight + ScrollViewAreaTopHeight)); } }
  private bool IsSearch { get { return SessionManager.DoubtTwoStoryChatTalk.IsSearch; } }
  /// <summary>
  /// Search mode builds no footer panel, so only the fixed 90 is reserved below.
  /// </summary>
  private int ScrollViewAreaBottomHeight { get { return IsSearch ? 90 : (int)(ScreenUtil.FooterHeight + 90); } }
  private int ScrollViewAreaTopHeight { get { return (int)(ScreenUtil.HeaderHeight + 53); } }
  /// <summary>
  /// Scrolling is on only when rows overflow: 10 rows (760) in a 793 view stay fixed, while 11 rows
  /// (836) scroll.
  /// </summary>
  private bool IsScrollViewEnable { get { return TalkListHeight > ScrollViewHeight; } }

  public override IVFResourceBGM BGM { get { return ResourceBGM.BGM02; } }

  /// <summary>
  /// The DAO gives null when there is no talk; the list is then empty.
  /// </summary>
  protected override IVFDao Dao
  {
    get
    {
      // The callback swaps a null list for an empty one, so the count and row loops get an empty
      // list instead of null.
      return new DoubtTwoStoryChatTalkListDao(ResourceSqlite.GroupStoryChat, talkList =>
      {
        SessionManager.DoubtTwoStoryChatTalk.TalkList = talkList ?? new List<DoubtTwoStoryChatTalkDto>();
      });
    }
  }

  public override IList<IVFPanelBuilder> PanelList
  {
    get
    {
      IList<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();
      panelList.Add(HeaderBuildHelper.CreateStoryHeaderPanel());
      // The splash is built only while the session is not marked initialized; this scene does not
      // set IsInit itself.
      if(!SessionManager.DoubtTwoStoryChatTalk.IsInit){
        panelList.Add(CreateSplashPanelBuilder());
      }
      IVFMessage totelTalkCountMessage = new VFMessage(string.Format(Message.StoryChatTalkCount.Message, SessionManager.DoubtTwoStoryChatTalk.TalkList.Count));
      panelList.Add(StoryChatHeaderBuildHelper.CreateHeaderPanel(totelTalkCountMessage, new List<IVFGameObjectBuilder>()));
      panelList.Add(CreatePanelBuilder());
      panelList.Add(CreateScrollViewBuilder());
      panelList.Add(DoubtTwoStoryChatCloseBuildHelper.CreatePanelBuilder());
      if(!SessionManager.DoubtTwoStoryChatTalk.IsSearch){
        panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.AllButtonsDisableState));
      }
      return panelList;
    }
  }

  public override void Init()
  {
    foreach (DoubtTwoStoryChatTalkDto dto in SessionManager.DoubtTwoStoryChatTalk.TalkList)
    {
      // In search mode only talks marked finished in the prefs are reset; outside search every
      // talk's unread count and flag are cleared.
      if(SessionManager.DoubtTwoStoryChatTalk.IsSearch && !DoubtTwoStoryChatPrefs.IsFinish(dto.TalkId)) continue;

      //メール通知関連
      dto.UnReadNumber = 0;
      dto.HasUnreadPost = false;
    }
    //デフォルト円アセット表示
    SessionManager.Story.LoveMeterStartAngle = 0;
  }

  public override void Destroy()
  {
    // After a row tap the list is handed to the detail scene; otherwise it is set to null, so the
    // next entry relies on the DAO callback to fill it.
    if (IsKeepTalkList) return;
    SessionManager.DoubtTwoStoryChatTalk.TalkList = null;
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
    // Centers the view between the two areas: y = (bottom - top) / 2, e.g. (190 - 153) / 2 = 18.5.
    builder.Position = new VFPosition(0, -ScrollViewAreaTopHeight / 2f + ScrollViewAreaBottomHeight / 2f, 0);
    builder.Children.AddRange(CreateTalkBuilderList());

    // Runs on the built GameObject; UIScrollView is disabled when all rows fit, so a short list
    // stays put.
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
    int indexNum = 0;
    foreach (DoubtTwoStoryChatTalkDto talk in SessionManager.DoubtTwoStoryChatTalk.TalkList)
    {
      talkBuilderList.Add(CreateFriendBackBuilder(talk, indexNum));
      indexNum += 1;
    }
    return talkBuilderList;
  }

  private IVFGameObjectBuilder CreateFriendBackBuilder(DoubtTwoStoryChatTalkDto talk, int indexNum)
  {
    VFButtonBuilder builder = new VFButtonBuilder();
    builder.NameAndDepth = StoryChatDepth.FriendBack;
    builder.Sprite = StoryChatAtlas.List;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    builder.Width = VFSettingManager.Config.BaseWidth;
    builder.Height = TalkHeight;
    builder.Children.Add(CreateFriendNameBuilder(talk.FriendName));
    builder.Children.Add(CreateFriendIconBuilder(talk.FriendIcon));
    // 38 equals half of TalkHeight; with a 793 view, PositionY is 396.5, so row 0 is at y 358.5
    // and row 1 at 282.5.
    builder.LocalPosition = new VFPosition(0, PositionY - 38 - indexNum * TalkHeight, 0);
    // Both a positive count and an unfinished talk are needed; a count Init has reset to 0 shows
    // no badge.
    if(talk.UnReadNumber > 0 && !DoubtTwoStoryChatPrefs.IsFinish(talk.TalkId)){ //既読のものはnewマークを外す
      builder.Children.Add(CreateUnreadBadgeBuilder(talk.UnReadNumber));
    }
    // talk is this method's parameter, so each row's click stores its own talk. IsKeepTalkList is
    // set before Move so the list is kept when this scene's Destroy runs.
    builder.OnClick = () =>
    {
      SessionManager.DoubtTwoStoryChatPost.Talk = talk;
      IsKeepTalkList = true;
      Scene.DoubtTwoStoryChatDetail.Move();
    };
    return builder;
  }

  private IVFGameObjectBuilder CreateFriendNameBuilder(string friendName)
  {
    VFLabelBuilder builder = new VFLabelBuilder();
    builder.NameAndDepth = StoryChatDepth.FriendNameLabel;
    builder.Message = new VFMessage(friendName);
    builder.Font = ResourceFont.MainFont;
    builder.FontSize = 20;
    builder.Height = TalkHeight;
    builder.Width = 280;
    builder.FontColor = Color.black;
    builder.Alignment = NGUIText.Alignment.Left;
    builder.LocalPosition = new VFPosition(-10, 0, 0);
    return builder;
  }

  private IVFGameObjectBuilder CreateFriendIconBuilder(IVFTexture friendIcon)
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
    VFLabelBuilder builder = new VFLabelBuilder();
    builder.NameAndDepth = StoryChatDepth.UnreadLabel;
    builder.Message = new VFMessage(unreadNum.ToString());
    builder.Font = ResourceFont.MainFont;
    builder.FontSize = 16;
    builder.FontColor = Color.white;
    // A long count such as 100 shrinks to fit the 20 by 20 label instead of spilling out.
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
    // Side effect: each call starts a 1.5 second timer on the scene controller, the MonoBehaviour
    // the start component registers.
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
    // DisplayFlag is raised on the close panel helper before the splash is marked for removal.
    yield return new WaitForSeconds(1.5f);
    DoubtTwoStoryChatCloseBuildHelper.DisplayFlag = true;
    IsSplashDestroy = true;
  }
}

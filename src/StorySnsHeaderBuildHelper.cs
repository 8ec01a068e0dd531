/*
 * Builds the Story SNS header panel as a tree of builders whose shape depends on the current scene
 * read from SessionManager.StorySns. CreatePanelBuilder is the only entry point: it adds one
 * full-screen background, the header bar, an optional title label, and then either a friend button
 * or a back-and-home pair. Each private factory returns an unbuilt builder, and button clicks hand
 * navigation to StorySnsMoveHelper.
 */
using UnityEngine;
using LANNEZO.Core;

public static class StorySnsHeaderBuildHelper
{
  /// <summary>
  /// Values rise in declaration order from 0 to 6, and each child builder passes its member to
  /// NameAndDepth.
  /// </summary>
  private enum Depth
  {
    DisplayBackground,
    FriendBaseBackground,
    HeaderBackground,
    HeaderFriendButton,
    HeaderBackButton,
    HeaderHomeButton,
    HeaderTitleLabel,
  }

  /// <summary>
  /// With Height 55, this puts the header's lower edge 55 units below BodyAreaTop.
  /// </summary>
  public static readonly float BottomPositionY = ScreenUtil.BodyAreaTop - 55;
  public const float Height = 55;

  public static IVFPanelBuilder CreatePanelBuilder()
  {
    VFPanelBuilder panelBuilder = new VFPanelBuilder();
    panelBuilder.NameAndDepth = PanelDepth.Background;

    // Exactly one background is added: TimelineLink scenes get the friend background, and every
    // other type gets the plain display background.
    if (SessionManager.StorySns.CurrentSceneDto.Type == StorySnsType.TimelineLink)
      panelBuilder.Children.Add(CreateTimelineLinkBackgroundBuilder());
    else
      panelBuilder.Children.Add(CreateDisplayBackgroundBuilder());

    panelBuilder.Children.Add(CreateHeaderBackgroundBuilder());

    // This guard is required because the label factory reads HeaderTitle.Message without checking
    // for null.
    if (SessionManager.StorySns.CurrentSceneDto.HeaderTitle != null)
      panelBuilder.Children.Add(CreateHeaderTitleLabelBuilder());

    // The friend button (x 198) and the home button (x 201) sit at almost the same spot, and this
    // branch keeps them from ever appearing together.
    if (SessionManager.StorySns.CurrentSceneDto.BaseFlag)
    {
      panelBuilder.Children.Add(CreateHeaderFriendButtonBuilder());
    }
    else
    {
      panelBuilder.Children.Add(CreateHeaderBackButtonBuilder());
      panelBuilder.Children.Add(CreateHeaderHomeButtonBuilder());
    }

    return panelBuilder;
  }

  private static IVFGameObjectBuilder CreateDisplayBackgroundBuilder()
  {
    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.DisplayBackground;
    builder.Sprite = StorySnsAtlas.Background;
    builder.Width = (int)ScreenUtil.DisplayWidth;
    builder.Height = (int)ScreenUtil.DisplayHeight;
    return builder;
  }

  private static IVFGameObjectBuilder CreateHeaderBackgroundBuilder()
  {
    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.HeaderBackground;
    builder.Sprite = StorySnsAtlas.HeaderBackground;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    builder.Width = (int)ScreenUtil.DisplayWidth;
    // The y of BodyAreaTop - 26 matches the title label, so the text is centred on this bar.
    builder.LocalPosition = new VFPosition(
        0,
        ScreenUtil.BodyAreaTop - 26,
        0);
    return builder;
  }

  private static IVFGameObjectBuilder CreateHeaderTitleLabelBuilder()
  {
    // The user-name placeholder is replaced before bold tags are added, so the tags wrap the final
    // text.
    string title = StringUtil.ReplaceUserName(SessionManager.StorySns.CurrentSceneDto.HeaderTitle.Message);

    VFLabelBuilder builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.HeaderTitleLabel;
    builder.Message = new VFMessage(StringUtil.AddBoldTags(title));
    builder.Font = ResourceFont.MainFont;
    builder.FontSize = 20;
    builder.FontColor = Color.white;
    builder.Alignment = NGUIText.Alignment.Center;
    builder.MaxLine = 1;
    // Together with MaxLine 1, the label grows to fit its text on a single line instead of
    // wrapping.
    builder.Overflow = UILabel.Overflow.ResizeFreely;
    builder.LocalPosition = new VFPosition(
        0,
        ScreenUtil.BodyAreaTop - 26,
        0);
    return builder;
  }

  private static IVFGameObjectBuilder CreateHeaderFriendButtonBuilder()
  {
    VFButtonBuilder builder = new VFButtonBuilder();
    builder.NameAndDepth = Depth.HeaderFriendButton;
    builder.Sprite = StorySnsAtlas.HeaderButtonFriend;
    // The callback gets the created GameObject and tints the button gray on hover and on press, as
    // the other two buttons do.
    builder.AddSetting += (gameObject) =>
    {
      UIButton button = gameObject.GetComponent<UIButton>();
      button.hover = Color.gray;
      button.pressed = Color.gray;
    };
    builder.LocalPosition = new VFPosition(198, 329, 0);
    builder.OnClick += () =>
    {
      // A click does nothing when the scene has no TimelineId.
      if (SessionManager.StorySns.CurrentSceneDto.TimelineId != null)
      {
        // The new scene has type TimelineLink, so building the header for it takes the
        // friend-background branch in CreatePanelBuilder, and its title is the friend message.
        var sceneDto = new StorySnsSceneDto();
        sceneDto.HeaderTitle = Message.StorySnsFriend;
        sceneDto.Type = StorySnsType.TimelineLink;
        sceneDto.TimelineId = SessionManager.StorySns.CurrentSceneDto.TimelineId;
        StorySnsMoveHelper.ToLink(sceneDto);
      }
    };
    return builder;
  }

  private static IVFGameObjectBuilder CreateHeaderBackButtonBuilder()
  {
    VFButtonBuilder builder = new VFButtonBuilder();
    builder.NameAndDepth = Depth.HeaderBackButton;
    builder.Sprite = StorySnsAtlas.HeaderButtonBack;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    builder.LocalPosition = new VFPosition(-205, 329, 0);
    builder.AddSetting += (gameObject) =>
    {
      UIButton button = gameObject.GetComponent<UIButton>();
      button.hover = Color.gray;
      button.pressed = Color.gray;
    };
    builder.OnClick += () =>
    {
      StorySnsMoveHelper.ToBack();
    };
    return builder;
  }

  private static IVFGameObjectBuilder CreateHeaderHomeButtonBuilder()
  {
    VFButtonBuilder builder = new VFButtonBuilder();
    builder.NameAndDepth = Depth.HeaderHomeButton;
    builder.Sprite = StorySnsAtlas.HeaderButtonHome;
    builder.LocalPosition = new VFPosition(201, 329, 0);
    builder.AddSetting += (gameObject) =>
    {
      UIButton button = gameObject.GetComponent<UIButton>();
      button.hover = Color.gray;
      button.pressed = Color.gray;
    };
    builder.OnClick += () =>
    {
      StorySnsMoveHelper.ToHome();
    };
    return builder;
  }

  private static IVFGameObjectBuilder CreateTimelineLinkBackgroundBuilder()
  {
    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.FriendBaseBackground;
    builder.Sprite = StorySnsAtlas.FrinendBackground;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    builder.Width = (int)ScreenUtil.DisplayWidth;
    builder.Height = (int)ScreenUtil.DisplayHeight;
    builder.LocalPosition = new VFPosition(
        0,
        0,
        0);
    // This is the only builder here that turns off its box collider.
    builder.HasBoxCollider = false;
    return builder;
  }
}

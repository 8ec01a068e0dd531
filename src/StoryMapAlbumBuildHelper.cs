/*
 * Shows a popup album of stills. Create builds a panel with a mask and a background that holds a
 * close button. The same call also starts an AlbumDao, and the Dao's callback lays out thumbnails
 * as children of the background object captured in AddSetting. So the thumbnails rely on that
 * background existing by the time the callback runs. Each thumbnail downloads its icon from the
 * album server in a coroutine. Tapping a cleared entry opens the detail popup. Closing flips a
 * flag that the panel's IsDestroy predicate reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StoryMapAlbumBuildHelper
{
  /// <summary>
  /// X position of the right column; the left column uses the mirrored −86.
  /// </summary>
  private const float ThumbnailXOffset = 86f;

  public static void Create()
  {
    CreatePanel().Create();
  }

  public static void AlbumStillSave(string downloadFileName)
  {
    // Wraps the file name as a still on the album server and passes it to the shared save helper.
    StillSaveHelper.Save(new ResourceStill(downloadFileName, SrcServer.Album));
  }

  private static void AlbumStillSaveCallback()
  {
    PopupBuildHelper.CreateCommonOKPopup(Message.StoryMapAlbumSaveComplete, null, null, PopUpAtlas.CommonMaskBackground);
  }

  private static void AlbumDaoCallback(IList<AlbumStillDto> thumbnailList)
  {
    CreateAlbumThumbnails(thumbnailList);
  }

  private static IVFPanelBuilder CreatePanel()
  {
    // Each CreatePanel call gets its own flag, captured by both the close action and the IsDestroy
    // predicate.
    bool isPanelDestroy = false;
    Action panelCloseAction = () => { isPanelDestroy = true; };

    VFPanelBuilder panelBuilder = new VFPanelBuilder(); /* パネルを宣言 * Declare a panel. */
    panelBuilder.NameAndDepth = PanelDepth.StoryMapAlbum; /* パネル名と深度を指定 * Specify panel name and depth */
    panelBuilder.IsDestroy = () => isPanelDestroy;

    panelBuilder.Children.Add(CreateMaskBuilder()); /* マスク画像を表示 * Showing the mask image. */
    panelBuilder.Children.Add(CreateAlbumBackgroundBuilder(panelCloseAction));

    // The Dao is started before the panel itself is created by Create.
    AlbumDao dao = new AlbumDao(AlbumDaoCallback);
    dao.Execute();

    return panelBuilder;
  }

  private static IVFGameObjectBuilder CreateAlbumBackgroundBuilder(Action panelCloseAction)
  {
    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.Sprite = StoryMapAtlas.AlbumBackground; /* 背景画像を表示 * Display background. */
    builder.LocalPosition = new VFPosition(0, 11, 0);
    builder.NameAndDepth = Depth.Background;
    builder.AddSetting += (GameObject gameObject) => {
      // Stored in a static field and overwritten every time the popup is built. The thumbnails are
      // parented to whichever background was recorded last.
      BackgroundGameObject = gameObject;
    };
    builder.Animation = new PopupAnimation(); /* ポップアップアニメーション * Popup animation. */
    builder.Children.Add(CreateAlbumCloseButtonBuilder(panelCloseAction));
    return builder;
  }

  private static GameObject BackgroundGameObject = null;

  private static IVFGameObjectBuilder CreateAlbumCloseButtonBuilder(Action panelCloseAction)
  {
    VFButtonBuilder builder = new VFButtonBuilder();
    builder.Sprite = PopUpAtlas.ButtonPopupClose;
    builder.LocalPosition = new VFPosition(0, -353, 0); /* 設置座標を指定 * Specifying places. */
    builder.NameAndDepth = Depth.CloseButton;
    builder.SE = ResourceSE.SE_02;
    builder.AddSetting += (GameObject gameObject) => {
      ButtonUtility.PressedScaleUpEffect(gameObject);
    };
    builder.OnClick = () => {
      panelCloseAction();
    };
    return builder;
  }

  private static void CreateAlbumThumbnails(IList<AlbumStillDto> thumbnailList)
  {
    // Thumbnails form two columns. Even indices go left (−86) and odd indices go right (86), and y
    // drops 180 after each odd index. So i=0 is at (−86,173), i=1 at (86,173) and i=2 at (−86,−7).
    float x = 0;
    float y = 173;
    for (int i = 0; i < thumbnailList.Count; i++)
    {
      if (i % 2 == 0)
      {
        x = -86;
      }
      else
      {
        x = ThumbnailXOffset;
      }

      AlbumStillDto dto = thumbnailList[i];

      // An entry with no icon name is skipped, but it still uses its grid slot.
      if (!String.IsNullOrEmpty(dto.IconFileName))
      {
        IVFGameObjectBuilder builder = CreateAlbumThumbnailBuilder(dto, new VFPosition(x, y, 0));
        builder.Create(BackgroundGameObject);
      }

      if (i % 2 == 1)
      {
        y -= 180;
      }

    }
  }

  private static IVFGameObjectBuilder CreateAlbumThumbnailBuilder(AlbumStillDto dto, VFPosition thumbnailPosition)
  {
    VFButtonBuilder builder = new VFButtonBuilder();

    // Only entries with ClearFlag open the detail view; other thumbnails still play the tap sound
    // but do nothing.
    bool isClickable = false;

    if (dto.ClearFlag)
    {
      isClickable = true;
    }

    builder.LocalPosition = thumbnailPosition;
    builder.NameAndDepth = Depth.Thumbnail;
    // A white placeholder texture is shown until the download replaces mainTexture.
    builder.Texture = new VFTexture("whiteBG.png"); /* 仮 * provisional. */
    builder.Width = 125;
    builder.Height = 158;
    builder.AddSetting += (GameObject gameObject) =>
    {
      // The icon URL is the album server base joined with the icon file name.
      string imageUrl = SrcServer.Album + "/" + dto.IconFileName;
      UITexture texture = gameObject.GetComponent<UITexture>();
      VFSceneManager.SceneController.StartCoroutine(DrawWWWImage(imageUrl, texture));
    };
    builder.OnClick += () =>
    {
      /* アルバム詳細へ Go to album detail */
      if (isClickable)
      {
        StoryMapAlbumDetailBuildHelper.Create(dto);
      }
    };
    builder.SE = ResourceSE.SE_01;
    return builder;
  }

  private static IEnumerator DrawWWWImage(string imageUrl, UITexture texture)
  {
    using (WWW www = new WWW(imageUrl))
    {
      // Yields to the WWW request until it finishes, then assigns the downloaded texture; the
      // using block disposes the request afterwards.
      while (!www.isDone)
      {
        yield return www;
      }
      texture.mainTexture = www.texture;
    }
  }

  private static IVFGameObjectBuilder CreateMaskBuilder()
  {
    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.Mask;
    builder.LocalPosition = new VFPosition(0, 0, 0);
    builder.Sprite = PopUpAtlas.CommonMaskBackground;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    builder.Height = ScreenUtil.MaskHeight;
    builder.Width = ScreenUtil.MaskWidth;
    return builder;
  }

  private enum Depth
  {
    Mask = 0,
    Background = 1,
    CloseButton = 2,
    Thumbnail = 3
  }
}

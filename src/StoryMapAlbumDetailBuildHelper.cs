/*
 * Shows a popup detail view for one album still. Create stores the entry in static AlbumDto and
 * builds a panel with a mask, a background holding a close button, and the still image. The
 * still's AddSetting starts a coroutine that waits briefly, downloads the full image, and sets its
 * display size to 333 × 555. Only then does it add a save button under the captured background.
 * The save button asks for confirmation and, on Yes, hands the file name to
 * StoryMapAlbumBuildHelper.AlbumStillSave. Because the state is static, a later Create replaces
 * AlbumDto for every lambda that reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StoryMapAlbumDetailBuildHelper
{
  /// <summary>
  /// Read by lambdas when they run, not when they are built, so the URL and the save action use
  /// whatever entry was stored last.
  /// </summary>
  private static AlbumStillDto AlbumDto;
  /// <summary>
  /// Recorded by the background's AddSetting and used as the parent for the save button after the
  /// image loads.
  /// </summary>
  private static GameObject DetailBackgroundGameObject;

  public static void Create(AlbumStillDto dto)
  {
    // Must be set before CreatePanel, because the still's AddSetting builds its URL from it.
    AlbumDto = dto;
    CreatePanel().Create();
  }

  private static IVFPanelBuilder CreatePanel()
  {
    bool isPanelDestroy = false;
    // The close action and the IsDestroy predicate share this local flag, so each popup closes on
    // its own.
    Action panelCloseAction = () => { isPanelDestroy = true; };

    VFPanelBuilder panelBuilder = new VFPanelBuilder(); /* パネルを宣言 * Declare a panel. */
    panelBuilder.NameAndDepth = PanelDepth.StoryMapAlbumDetail; /* パネル名と深度を指定 * Specify panel name and depth */
    panelBuilder.IsDestroy = () => isPanelDestroy;

    panelBuilder.Children.Add(CreateMaskBuilder()); /* マスク画像を表示 * Showing the mask image. */
    panelBuilder.Children.Add(CreateAlbumBackgroundBuilder(panelCloseAction));
    // The still is a direct child of the panel rather than of the background.
    panelBuilder.Children.Add(CreateAlbumStillBuilder());

    return panelBuilder;
  }

  private static IVFGameObjectBuilder CreateAlbumBackgroundBuilder(Action panelCloseAction)
  {
    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.Texture = StoryMapTexture.AlbumDetailBackground;
    builder.LocalPosition = new VFPosition(0, 11, 0);
    builder.NameAndDepth = Depth.Background;
    builder.AddSetting += (GameObject gameObject) =>
    {
      DetailBackgroundGameObject = gameObject;
    };
    builder.Animation = new PopupAnimation(); /* ポップアップアニメーション * Popup animation. */
    builder.Children.Add(CreateAlbumCloseButtonBuilder(panelCloseAction));
    return builder;
  }

  /// <summary>
  /// Not built with the panel; DrawWWWImage creates it once the image download has finished.
  /// </summary>
  private static IVFGameObjectBuilder CreateSaveStillButtonBuilder()
  {
    VFButtonBuilder builder = new VFButtonBuilder();
    builder.Texture = StoryMapTexture.AlbumSaveIllustButton;
    builder.LocalPosition = new VFPosition(0, -285, 0);
    builder.NameAndDepth = Depth.StillSaveButton;
    builder.SE = ResourceSE.SE_02;
    builder.AddSetting += (GameObject gameObject) =>
    {
      ButtonUtility.PressedScaleUpEffect(gameObject);
    };
    builder.OnClick += () =>
    {
      // The Yes button saves the still through the album helper; No does nothing.
      PopupBuildHelper.CreateCommonYesNoPopup(
        Message.StoryMapAlbumSaveConfirm,
        PopUpAtlas.ButtonPopupYes,
        PopUpAtlas.ButtonPopupNO,
        () => { StoryMapAlbumBuildHelper.AlbumStillSave(AlbumDto.DownloadFileName); },
        null
      );
    };
    return builder;
  }

  private static IVFGameObjectBuilder CreateAlbumCloseButtonBuilder(Action panelCloseAction)
  {
    VFButtonBuilder builder = new VFButtonBuilder();
    builder.Sprite = PopUpAtlas.ButtonPopupClose;
    builder.LocalPosition = new VFPosition(0, -353, 0); /* 設置座標を指定 * Specifying places. */
    builder.NameAndDepth = Depth.CloseButton;
    builder.SE = ResourceSE.SE_02;
    builder.AddSetting += (GameObject gameObject) =>
    {
      ButtonUtility.PressedScaleUpEffect(gameObject);
    };
    builder.OnClick = () =>
    {
      panelCloseAction();
    };
    return builder;
  }

  private static IVFGameObjectBuilder CreateAlbumStillBuilder()
  {
    VFGameObjectBuilder builder = new VFGameObjectBuilder();
    builder.LocalPosition = new VFPosition(0, 39, 0);
    builder.NameAndDepth = Depth.Still;
    builder.Texture = new VFTexture("whiteBG.png"); /* 仮 * provisional. */
    // Zero size keeps the placeholder invisible until the coroutine sets 333 × 555.
    builder.Width = 0;
    builder.Height = 0;
    builder.AddSetting += (GameObject gameObject) =>
    {
      string imageUrl = SrcServer.Album + "/" + AlbumDto.DownloadFileName;
      UITexture texture = gameObject.GetComponent<UITexture>();
      VFSceneManager.SceneController.StartCoroutine(DrawWWWImage(imageUrl, texture));
    };
    return builder;
  }

  private static IEnumerator DrawWWWImage(string imageUrl, UITexture texture)
  {
    // Waits 0.3 seconds before sending the request.
    yield return new WaitForSeconds(0.3f);
    using (WWW www = new WWW(imageUrl))
    {
      while (!www.isDone)
      {
        yield return www;
      }
      texture.mainTexture = www.texture;
      texture.width = 333;
      texture.height = 555;
    }
    // Runs after the download loop ends, so the save button only appears once the image has been
    // assigned.
    CreateSaveStillButtonBuilder().Create(DetailBackgroundGameObject);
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
    Still = 3,
    StillSaveButton = 4
  }
}

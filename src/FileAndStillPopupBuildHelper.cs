/*
 * Builds the save popup used for both stills and files: a mask, a popup base holding a downloaded
 * image, a save button and a close button, all inside one panel. The two public entry points
 * differ only in the save button texture and the image width, 333 for a still and 370 for a file.
 * The close button only sets a flag, and the panel's IsDestroy returns that flag.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// StillPopupとFilePopupの作成を共通化
/// </summary>
public static class FileAndStillPopupBuildHelper {

  private enum Depth
  {
    Mask,
    CloseButton,
    PopupBg,
    MainImage,
    SaveButton,
  }

  public static void CreateStillPopup(string imageName, IVFTexture popupBase)
  {
    CreatePanelBuilder(imageName, OtokofileTexture.StillSave, 333, popupBase).Create();
  }

  public static void CreateFilePopup(string imageName, IVFTexture popupBase)
  {
    CreatePanelBuilder(imageName, OtokofileTexture.FileSave, 370, popupBase).Create();
  }

  private static IVFGameObjectBuilder CreatePanelBuilder(string imageName, IVFTexture saveButton, int width, IVFTexture popupBase)
  {
    // Shared by the close button's action and IsDestroy, which returns true once close has run.
    bool isDestroy = false;
    Action close = () => { isDestroy = true; };
    var builder = new VFPanelBuilder();
    builder.NameAndDepth = PanelDepth.OtokoFileSavePopup;
    builder.Children.Add(CreateMaskBuilder());
    builder.Children.Add(CreatePopupBackgroundBuilder(close, imageName, saveButton, width, popupBase));
    builder.IsDestroy += () => isDestroy;
    return builder;
  }

  private static IVFGameObjectBuilder CreateMaskBuilder()
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.Mask;
    builder.Sprite = PopUpAtlas.CommonMaskBackground;
    builder.SpriteType = UIBasicSprite.Type.Sliced;
    builder.Height = ScreenUtil.MaskHeight;
    builder.Width = ScreenUtil.MaskWidth;
    return builder;
  }

  private static VFGameObjectBuilder CreatePopupBackgroundBuilder(Action close, string imageName, IVFTexture saveButton, int width, IVFTexture popupBase)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.PopupBg;
    builder.Texture = popupBase;
    builder.LocalPosition = new VFPosition(0, 25);
    builder.Animation = new PopupAnimation();
    builder.Children.Add(CreateImageBuilder(imageName, width));
    builder.Children.Add(CreateSaveButtonBuilder(imageName, saveButton));
    builder.Children.Add(CreateCloseButtonBuilder(close));
    return builder;
  }

  private static VFGameObjectBuilder CreateImageBuilder(string imageName, int width)
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.MainImage;
    builder.Position = new VFPosition(0, 40);
    // A white placeholder shows until the download completes.
    builder.Texture = new VFTexture("whiteBG.png");
    builder.Height = 555;
    builder.Width = width;
    builder.AddSetting += gameObject => {
      // The image is fetched from the OtokoFile server path joined to imageName with a slash.
      var path = SrcServer.OtokoFile.Path + "/" + imageName;
      UITexture texture = gameObject.GetComponent<UITexture>();
      VFSceneManager.SceneController.StartCoroutine(DrawWWWImage(path, texture));
    };
    return builder;
  }

  private static System.Collections.IEnumerator DrawWWWImage(string imageUrl, UITexture texture)
  {
    // The loop yields the request itself while it is still loading; the using block disposes the
    // request after its texture has been assigned.
    using (WWW www = new WWW(imageUrl)) {
      while (!www.isDone) {
        yield return www;
      }
      texture.mainTexture = www.texture;
    }
  }

  private static IVFGameObjectBuilder CreateSaveButtonBuilder(string imageName, IVFTexture saveButton)
  {
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = Depth.SaveButton;
    builder.Texture = saveButton;
    builder.Position = new VFPosition(0, -287);
    builder.SE = ResourceSE.SE_01;
    builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
    builder.OnClick += () => {
      // Saves the same image, by name and server, that the popup displays.
      StillSaveHelper.Save(new ResourceStill(imageName, SrcServer.OtokoFile));
    };
    return builder;
  }

  private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action close)
  {
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = Depth.CloseButton;
    builder.Sprite = PopUpAtlas.ButtonPopupClose;
    builder.Position = new VFPosition(5, -374);
    builder.SE = ResourceSE.SE_02;
    builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
    builder.OnClick += close;
    return builder;
  }

}

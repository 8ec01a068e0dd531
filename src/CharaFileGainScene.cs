/*
 * Shows the character files just gained, one card at a time: the card flips in, its thumbnail
 * fades in, a heart stamp lands, and then either the Doutyna prefab plays or a Complete banner
 * wipes in. The Dao callback fills OtokoFileList, and a null or empty list continues the story at
 * once. Every closure reads and advances the shared CurrentStatus, and most finished phases
 * schedule the next one through WaitNextAction. Next raises CurrentIndex and starts the card's
 * exit, after which the frame rebuilds itself for the new file; a pending level-up popup keeps
 * Next disabled until it is closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 男の子図鑑獲得シーン
/// </summary>
public class CharaFileGainScene : AbstractVFScene
{
  //右端―画面端=35 左端＋画面端=-45 合計80だから画面の中心は-5なのだ
  private const float CenterPosX = -5f;

  /// <summary>
  /// Values handed to NameAndDepth for every object in this scene except the panels, which take
  /// PanelDepth values instead.
  /// </summary>
  private enum Depth
  {
    Background,
    Frame,
    UngainCountImage,
    TitleLabel,
    RarityLabel,
    GetConditionLabel,
    UngainCount,
    Doutyna,
    Complete,
    Thumbnail,
    GetHeart,
    NextButton,
  }

  /// <summary>
  /// Phase of the current card: PopupAppear, ThumbnailAppear, GetStamp, then Doutyna when
  /// UnGainCount is non-zero or Complete when it is zero; the Next button moves it to
  /// PopupDisappear, then PopupDestroy, and AfterDestroy restarts at PopupAppear for the next file.
  /// </summary>
  private enum Status
  {
    PopupAppear,
    ThumbnailAppear,
    GetStamp,
    Doutyna,
    PopupDisappear,
    PopupDestroy,
    Complete,
  }

  /// <summary>
  /// Filled by the Dao callback; every builder indexes it with CurrentIndex, so it must hold at
  /// least one entry before PanelList builds anything.
  /// </summary>
  private IList<OtokoFileGainDto> OtokoFileList;

  /// <summary>
  /// Index of the file on screen; only the Next button's click raises it, and that click never
  /// takes it past Count - 1.
  /// </summary>
  private int CurrentIndex;

  /// <summary>
  /// Shared by every Update, UpdateRotation, UpdateAlpha, UpdateScale and IsDestroy closure below;
  /// the closure of each timed phase advances it when its timer runs out.
  /// </summary>
  private Status CurrentStatus;

  /// <summary>
  /// Read by the Next button's IsEnabled; switched off for a file whose ShowZukanLevelUpFlag is set
  /// and switched back on only by the level-up popup's close callback.
  /// </summary>
  private bool IsNextEnabled = true;

  /// <summary>
  /// CurrentIndex at the moment the heart stamp finished; the level-up code copies it and compares
  /// it with CurrentIndex later, so no popup opens for a file the player has already moved past.
  /// </summary>
  private int LevelUpIndex;

  /// <summary>
  /// A new dao is built on each read; its callback stores the list and, when that list is null or
  /// empty, continues the story straight away.
  /// </summary>
  protected override IVFDao Dao
  {
    get { 
      return new CharaFileGainDao(list => {
        OtokoFileList = list;
        if (OtokoFileList == null || OtokoFileList.Count == 0) {
          StoryManager.ContinueStory();
        }
      });
    }
  }

  public override IList<IVFPanelBuilder> PanelList {
    get {
      var list = new List<IVFPanelBuilder>();
      // With no files no panel is built, which also keeps the builders below from indexing an
      // empty list.
      if (OtokoFileList != null && OtokoFileList.Count > 0) {
        list.Add(CreateBackgroundPanelBuilder());
      }
      return list;
    }
  }

  public override IVFResourceBGM BGM {
    get { return ResourceBGM.BGM01; }
  }

  /// <summary>
  /// The Next button is built once here, whereas the frame rebuilds itself for each file.
  /// </summary>
  private IVFPanelBuilder CreateBackgroundPanelBuilder()
  {
    var builder = new VFPanelBuilder();
    builder.NameAndDepth = PanelDepth.Background;
    builder.Children.Add(CreateBackgroundBuilder());
    builder.Children.Add(CreateFrameBuilder());
    builder.Children.Add(CreateNextButton());
    return builder;
  }

  private IVFGameObjectBuilder CreateBackgroundBuilder()
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.Background;
    builder.Texture = CharaFileGainTexture.Background;
    return builder;
  }

  /// <summary>
  /// Builds the card for OtokoFileList[CurrentIndex]. It starts turned 90° about Y; during
  /// PopupAppear it turns -90/0.4 degrees per second while alpha follows progressRate, so after 0.4
  /// s it faces front and is fully opaque, and PopupDisappear turns it a further 90° while it fades
  /// out. timer and progressRate are shared by the three closures and belong to this one card.
  /// </summary>
  private IVFGameObjectBuilder CreateFrameBuilder()
  {
    // Set once the frame object exists, so the thumbnail can be created as its child.
    GameObject popupBase = null;
    var builder = new VFGameObjectBuilder(gameObject => {
      popupBase = gameObject;
    });
    builder.NameAndDepth = Depth.Frame;
    builder.Position = new VFPosition(0, 45);
    builder.LocalEulerAngles = new Vector3(0f, 90f, 0f);
    builder.Texture = CharaFileGainTexture.Frame;

    builder.Children.Add(CreateTitleLabelBuilder());
    builder.Children.Add(CreateRarityLabelBuilder());
    builder.Children.Add(CreateGetConditionLabelBuilder());
    // The unobtained count and its image are added only while some entries are still ungained.
    if (OtokoFileList[CurrentIndex].UnGainCount != 0) {
      builder.Children.Add(CreateUngainCountLabelBuilder());
      builder.Children.Add(CreateUngainImagebuilder());
    }

    float timer = 0f;
    float progressRate = 0f;
    builder.Update += () => {
      switch (CurrentStatus) {
        case Status.PopupAppear:
          // Example: at a deltaTime of 0.02, progressRate rises by 0.05 per frame and passes 1 on
          // the 21st frame, at about 0.42 s.
          timer += Time.deltaTime;
          progressRate = timer / 0.4f;
          if (progressRate > 1f) {
            CurrentStatus = Status.ThumbnailAppear;
            // The thumbnail appears 0.1 s after the card is fully shown.
            VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.1f, () => {
              CreateThumbnailbuilder().Create(popupBase);
            }));
          }
          break;
        case Status.PopupDisappear:
          timer += Time.deltaTime;
          progressRate = timer / 0.4f;
          // The card is destroyed only after its 0.4 s exit has played.
          if (progressRate > 1f && CurrentIndex < OtokoFileList.Count) {
            CurrentStatus = Status.PopupDestroy;
          }
          break;
        default:
          // Any other phase zeroes both counters, so the next timed phase, appear or disappear,
          // starts from zero.
          timer = 0f;
          progressRate = 0f;
          break;
      }
    };

    builder.UpdateRotation += () => {
      switch (CurrentStatus) {
        case Status.PopupAppear:
          if (progressRate > 1f) {
            return Vector3.zero;
          } else {
            // 90 degrees spread over 0.4 s, scaled by this frame's deltaTime.
            return new Vector3(0, -Time.deltaTime * 90 / 0.4f, 0f);
          }
        case Status.PopupDisappear:
          if (progressRate > 1f) {
            return Vector3.zero;
          } else {
            return new Vector3(0, -Time.deltaTime * 90 / 0.4f, 0f);
          }
        default:
          return Vector3.zero;
      }
    };

    builder.UpdateAlpha += () => {
      switch (CurrentStatus) {
        case Status.PopupAppear:
          if (progressRate > 1f) {
            return 1f;
          } else {
            return progressRate;
          }
        case Status.PopupDisappear:
          if (progressRate > 1f) {
            return 0;
          } else {
            return 1f - progressRate;
          }
        default:
          return null;
      }
    };

    builder.IsDestroy += () => {
      return CurrentStatus == Status.PopupDestroy;
    };

    // Resets the phase and, 0.1 s later, builds a fresh frame under the same parent; the Next
    // click has already raised CurrentIndex, so the new card shows the next file.
    builder.AfterDestroy += () => {
      CurrentStatus = Status.PopupAppear;
      VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.1f, () => {
        CreateFrameBuilder().Create(builder.Parent);
      }));
    };

    return builder;
  }

  /// <summary>
  /// 閉じたときの間違い探し画像
  /// </summary>
  /// <returns>The ungainImagebuilder.</returns>
  private IVFGameObjectBuilder CreateUngainImagebuilder()
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.UngainCountImage;
    builder.Texture = CharaFileGainTexture.Ungain;
    builder.Position = new VFPosition(CenterPosX, -105);
    return builder;
  }

  /// <summary>
  /// 画像
  /// </summary>
  /// <returns>The thumbnailbuilder.</returns>
  private IVFGameObjectBuilder CreateThumbnailbuilder()
  {
    // Fades the thumbnail in over 0.25 s while ThumbnailAppear lasts; the step that passes 1 moves
    // on to GetStamp and, 0.1 s later, adds the heart stamp under the frame and plays its sound.
    float alpha = 0f;
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.Thumbnail;
    builder.Texture = OtokoFileList[CurrentIndex].Thumbnail;
    builder.Position = new VFPosition(-2, 127);
    builder.Height = 158;
    builder.Width = 158;
    builder.Alpha = alpha;
    builder.UpdateAlpha += () => {
      if (CurrentStatus == Status.ThumbnailAppear) {
        alpha += Time.deltaTime / 0.25f;
        if (alpha > 1f) {
          CurrentStatus = Status.GetStamp;
          VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.1f, () => {
            CreateGetHeartBuilder().Create(builder.Parent);
            ResourceSE.AchievementAppear.Play();
          }));
          return 1f;
        }
        return alpha;
      } else {
        return null;
      }
    };
    return builder;
  }

  private IVFGameObjectBuilder CreateGetHeartBuilder()
  {
    // The heart shrinks from 4x to 1x in 0.25 s, each frame taking off 3 * deltaTime / 0.25 (about
    // 0.2 at a deltaTime of 0.0167), while alpha rises to 1 over the same time.
    float scale = 4f;
    float alpha = 0f;
    float gapScale = scale - 1;
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.GetHeart;
    builder.Texture = CharaFileGainTexture.Get;
    builder.Position = new VFPosition(93, 68);
    builder.UpdateScale += () => {
      if (CurrentStatus == Status.GetStamp) {
        scale -= gapScale * Time.deltaTime / 0.25f;
        if (scale < 1) {
          // Remembered so that the level-up shown for this stamp can later be matched against the
          // file still on screen.
          LevelUpIndex = CurrentIndex;
          // A file with nothing left ungained gets the Complete banner after 0.3 s; otherwise the
          // Doutyna prefab plays after 0.3 s.
          if (OtokoFileList[CurrentIndex].UnGainCount == 0) {
            CurrentStatus = Status.Complete;
            VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.3f, () => {
              CreateClippingPanelBuilder().Create();
              ResourceSE.SE_05.Play();
            }));
          } else {
            CurrentStatus = Status.Doutyna;
            VFSceneManager.SceneController.StartCoroutine(WaitNextAction(0.3f, () => {
              CreateDoutynaBuilder().Create(builder.Parent);
            }));
          }
          return Vector3.one;
        } else {
          return new Vector3(scale, scale);
        }
      } else {
        return Vector3.one;
      }
    };
    builder.UpdateAlpha += () => {
      if (CurrentStatus == Status.GetStamp) {
        alpha += Time.deltaTime / 0.25f;
        if (alpha > 1f) {
          return 1f;
        } else {
          return alpha;
        }
      } else {
        return null;
      }
    };
    return builder;
  }

  private IVFGameObjectBuilder CreateTitleLabelBuilder()
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.TitleLabel;
    builder.Position = new VFPosition(CenterPosX, 252);
    builder.Message = OtokoFileList[CurrentIndex].FileTitle;
    builder.Alignment = NGUIText.Alignment.Center;
    builder.Width = 240;
    builder.Height = 58;
    builder.FontSize = 24;
    builder.SpacingY = 5;
    builder.FontColor = SiteSettings.SiteColorMain;
    return builder;
  }

  private IVFGameObjectBuilder CreateRarityLabelBuilder()
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.RarityLabel;
    builder.Position = new VFPosition(32, -11);
    builder.Message = new VFMessage(CreateRarityStar(OtokoFileList[CurrentIndex].Rarity));
    builder.Alignment = NGUIText.Alignment.Left;
    builder.Width = 100;
    builder.Height = 20;
    builder.FontSize = 20;
    builder.FontColor = SiteSettings.SiteColorMain;
    return builder;
  }

  private IVFGameObjectBuilder CreateGetConditionLabelBuilder()
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.GetConditionLabel;
    builder.Position = new VFPosition(CenterPosX, -41);
    // NGUI colour markup draws the 条件： prefix in black, and [-] returns the rest of the text to
    // the label's main colour.
    builder.Message = new VFMessage("[000000]条件：[-]" + OtokoFileList[CurrentIndex].GetCondition);
    builder.Alignment = NGUIText.Alignment.Center;
    //基本的にCenterだ
    builder.Width = 360;
    builder.Height = 18;
    builder.FontSize = 18;
    builder.FontColor = SiteSettings.SiteColorMain;
    return builder;
  }

  private IVFGameObjectBuilder CreateUngainCountLabelBuilder()
  {
    var builder = new VFLabelBuilder();
    builder.NameAndDepth = Depth.UngainCount;
    builder.Position = new VFPosition(55, -107);
    // The [b] tag draws the count in bold.
    builder.Message = new VFMessage("[b]" + OtokoFileList[CurrentIndex].UnGainCount);
    builder.Alignment = NGUIText.Alignment.Right;
    builder.Width = 60;
    builder.Height = 40;
    builder.FontSize = 40;
    builder.FontColor = SiteSettings.SiteColorMain;
    builder.Effect = UILabel.Effect.Outline;
    return builder;
  }

  /// <summary>
  /// NEXTボタン 
  /// </summary>
  /// <returns>The nextButton.</returns>
  private IVFGameObjectBuilder CreateNextButton()
  {
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = Depth.NextButton;
    builder.Texture = CharaFileGainTexture.NextButton;
    builder.Position = new VFPosition(CenterPosX, -330);
    builder.SE = ResourceSE.SE_01;
    // Clicks during the exit phases are dropped, so a second click cannot advance again before the
    // card has been rebuilt.
    builder.OnClick += () => {
      if (CurrentStatus == Status.PopupDisappear || CurrentStatus == Status.PopupDestroy) {
        return;
      }
      // With more files left, move to the next one and start the exit; the flag is checked on the
      // new file, so Next stays off until its level-up popup closes. On the last file the click
      // continues the story instead.
      if (CurrentIndex < OtokoFileList.Count - 1) {
        ++CurrentIndex;
        CurrentStatus = Status.PopupDisappear;
        if(OtokoFileList[CurrentIndex].ShowZukanLevelUpFlag){
          IsNextEnabled = false;
        }
      } else {
        StoryManager.ContinueStory();
      }
    };
    builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
    // The button is built only once, so this check covers only the first file shown.
    if (OtokoFileList[CurrentIndex].ShowZukanLevelUpFlag) {
      IsNextEnabled = false;
    }
    builder.IsEnabled += () => {
      return IsNextEnabled;
    };
    return builder;
  }

  /// <summary>
  /// 間違い探し成功時
  /// </summary>
  /// <returns>The doutyna builder.</returns>
  private IVFGameObjectBuilder CreateDoutynaBuilder()
  {
    // Plays the Doutyna prefab centred on screen; its UIPanel depth is set to 83, and once its
    // Animation stops the level-up check runs.
    var builder = new VFPrefabBuilder();
    builder.NameAndDepth = Depth.Doutyna;
    builder.Prefab = new OtokoFileGainEffectPrefab();
    builder.Position = new VFPosition(VFPositionType.Center);
    builder.AddSetting += gameobject => {
      gameobject.GetComponent<UIPanel>().depth = 83;
      VFSceneManager.SceneController.StartCoroutine(ShowLevelUpEffectAfterDoutyna(gameobject.GetComponent<Animation>()));
    };
    return builder;
  }

  /// <summary>
  /// Shows the level up effect after doutyna.
  /// </summary>
  /// <returns>The level up effect after doutyna.</returns>
  /// <param name="anim">Animation.</param>
  private IEnumerator ShowLevelUpEffectAfterDoutyna(Animation anim)
  {
    // Copied before waiting: after the animation ends and 0.2 s more, the popup is shown only if
    // the player is still on the same file.
    int index = LevelUpIndex;
    while (anim.isPlaying) {
      yield return null;
    }
    yield return new WaitForSeconds(0.2f);
    if (index == CurrentIndex) {
      ShowZukanLevelUpEffect();
    }
  }

  /// <summary>
  /// Shows the level up effect after complete.
  /// </summary>
  /// <returns>The level up effect after complete.</returns>
  private IEnumerator ShowLevelUpEffectAfterComplete()
  {
    // Same check as after Doutyna, with only the 0.2 s delay.
    int index = LevelUpIndex;
    yield return new WaitForSeconds(0.2f);
    if (index == CurrentIndex) {
      ShowZukanLevelUpEffect();
    }
  }

  /// <summary>
  /// the completion of 間違い探し
  /// </summary>
  /// <returns>The clippingbuilder.</returns>
  private IVFGameObjectBuilder CreateClippingPanelBuilder()
  {
    // A zero-sized clipping panel whose clip width grows from 0 to 560 (height 103) over 1.5 s,
    // wiping the Complete image in with a softness of 40; at 0.75 s, for example, the region is
    // 280 wide. It is destroyed as soon as the card starts to leave.
    UIPanel uiPanel = null;
    var builder = new VFPanelBuilder(gameObject => {
      uiPanel = gameObject.GetComponent<UIPanel>();
    });
    builder.NameAndDepth = PanelDepth.Control;
    builder.Height = 0;
    builder.Width = 0;
    builder.SoftnessX = 40;
    builder.Position = new VFPosition(-84, -148);
    builder.Children.Add(CreateCompleteBuilder());
    builder.IsDestroy += () => {
      return CurrentStatus == Status.PopupDisappear;
    };
    bool isStop = false;
    float timer = 0;
    // Captured when the panel is created, so the level-up is started only if the file is unchanged
    // when the wipe ends.
    int levelUpIndex = LevelUpIndex;
    Vector4 destination = new Vector4(0, 0, 560, 103);
    builder.Update += () => {
      if (isStop) {
        // After the wipe, the final region is applied again on every frame.
        uiPanel.baseClipRegion = destination;
      } else {
        timer += Time.deltaTime;
        if (timer > 1.5f) {
          isStop = true;
          uiPanel.baseClipRegion = destination;
          if (levelUpIndex == CurrentIndex) {
            VFSceneManager.SceneController.StartCoroutine(ShowLevelUpEffectAfterComplete());
          }
        } else {
          float x = destination.z * timer / 1.5f;
          uiPanel.baseClipRegion = new Vector4(0, 0, x, 103);
        }
      }
    };
    return builder;
  }

  private IVFGameObjectBuilder CreateCompleteBuilder()
  {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.Complete;
    builder.Texture = CharaFileGainTexture.Complete;
    builder.LocalPosition = new VFPosition(128.5f, 0);
    // Fades in over the same 1.5 s as the wipe, then returns null.
    builder.Alpha = 0f;
    bool isStop = false;
    float timer = 0;
    builder.UpdateAlpha += () => {
      if (isStop) {
        return null;
      } else {
        timer += Time.deltaTime;
        if (timer > 1.5f) {
          isStop = true;
          return 1f;
        } else {
          return timer / 1.5f;
        }
      }
    };
    return builder;
  }

  /// <summary>
  /// 待機メソッド
  /// </summary>
  /// <param name="second">Second.</param>
  /// <param name="nextAction">Next action.</param>
  private IEnumerator WaitNextAction(float second, Action nextAction)
  {
    yield return new WaitForSeconds(second);
    nextAction();
  }

  /// <summary>
  /// ★の表示
  /// </summary>
  /// <returns>The rarity star.</returns>
  /// <param name="rarity">Rarity.</param>
  private string CreateRarityStar(int rarity)
  {
    // Rarity 3 gives [b]★★★☆☆; 0 or less gives five hollow stars, 5 or more five filled ones, so
    // there are always five stars after the bold tag.
    var result = new System.Text.StringBuilder("[b]");
    for (int i = 0; i < 5; i++) {
      if (i < rarity) {
        result.Append('★');
      } else {
        result.Append('☆');
      }
    }
    return result.ToString();
  }

  /// <summary>
  /// レベルアップエフェクト
  /// </summary>
  private void ShowZukanLevelUpEffect()
  {
    var otokoFile = OtokoFileList[CurrentIndex];
    // Shown only when the file has a level-up and its card is not already leaving; closing the
    // popup turns Next back on.
    if (otokoFile.ShowZukanLevelUpFlag && CurrentStatus != Status.PopupDisappear) {
      var popup = new MyPageZukanLevelUpPopup();
      popup.BackgroundTexture = otokoFile.ZukanLevelUpBackground;
      popup.CurrentLevel = otokoFile.CurrentLevel;
      popup.PreviousLevel = otokoFile.PreviousLevel;
      popup.Create(() => IsNextEnabled = true);
    }
  }
}

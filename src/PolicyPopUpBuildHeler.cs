/*
 * Builds the terms-of-service agree/disagree popup as a tree of VF builder descriptions, with
 * shared state kept in static fields. CreatePanel resets the flags and returns a panel holding a
 * full-screen mask and a middle-sized background with the title, body text, a charm sprite, a read
 * button and small agree/disagree buttons. Pressing read runs PolicyDao, whose callback stores the
 * policy data, sets IsDetail and attaches a large detail popup to the stored background object.
 * The detail popup has a scroll view with the policy text, a scrollbar wired to it, the title and
 * agree/disagree buttons. Agreeing saves the policy version and sets IsPopupPanelDestroy, which
 * the panel's IsDestroy reads; disagreeing clears IsDetail, which the detail popup's IsDestroy
 * reads, and opens a common OK popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ポップアップのView生成処理.
/// </summary>
public static class PolicyPopupBuildHeler {

  /// <summary>
  /// スクロールビューの高さ.
  /// </summary>
  private const int ScrollViewHeight = 480;

  /// <summary>
  /// スクロールビューのゲームオブジェクト.
  /// </summary>
  private static GameObject ScrollObject;

  /// <summary>
  /// 規約詳細のスクロールバー.
  /// </summary>
  private static GameObject ScrollbarPrefabObject;

  /// <summary>
  /// Policy dto.
  /// </summary>
  private static PolicyDto PolicyDto;

  /// <summary>
  /// ポップアップの背景のゲームオブジェクト.
  /// </summary>
  public static GameObject PopupBackgroundPanelGameObject;

  /// <summary>
  /// 規約詳細を表示中かどうか.
  /// </summary>
  private static bool IsDetail;

  /// <summary>
  /// ポップアップ全体が削除されるかどうか.
  /// </summary>
  public static bool IsPopupPanelDestroy;

  /// <summary>
  /// スクロールビューの横幅.
  /// </summary>
  private static int ScrollViewWidth = 380;

  /// <summary>
  /// ポップアップの深度.
  /// </summary>
  private enum Depth : int {

    /// <summary>
    /// コモンマスク.
    /// </summary>
    Mask = 0,

    /// <summary>
    /// 背景.
    /// </summary>
    Background = 1,

    /// <summary>
    /// ボタン.
    /// </summary>
    Button = 2,

    /// <summary>
    /// 飾り.
    /// </summary>
    Charm = 3,

    /// <summary>
    /// タイトル.
    /// </summary>
    Title = 4,

    /// <summary>
    /// ラベル.
    /// </summary>
    Label = 5,

    /// <summary>
    /// 規約詳細背景.
    /// </summary>
    PolicyDetailBackground = 6,

    /// <summary>
    /// 規約詳細ボタン.
    /// </summary>
    PolicyDetailButton = 7,

    /// <summary>
    /// 規約詳細タイトルラベル.
    /// </summary>
    PolicyDetailTitleLabel = 8,

    /// <summary>
    /// 規約詳細ラベル.
    /// </summary>
    PolicyDetailLabel = 9,

    /// <summary>
    /// 規約詳細スクロールバー.
    /// </summary>
    ScrollbarPrefab = 10,

    /// <summary>
    /// 規約詳細同意しない確認ラベル.
    /// </summary>
    DisagreeLabel = 11,
  }

  /// <summary>
  /// 規約同意・非同意画面を生成する.
  /// </summary>
  public static IVFPanelBuilder CreatePanel() {

    // The static flags outlive any one popup, so they are reset here; a true IsPopupPanelDestroy
    // left over from an earlier agree would make the new panel's IsDestroy return true at once.
    IsDetail = false;
    IsPopupPanelDestroy = false;

    // builderを生成して返却する.
    return new VFPanelBuilder() {
      NameAndDepth = PanelDepth.MaintenancePopup,
      Children = {
        CreateCommonMask(),
        CreatePopupBackground()
      },
      IsDestroy = () => IsPopupPanelDestroy
    };
  }

  /// <summary>
  /// コモンマスクを生成する.
  /// </summary>
  /// <returns>The common mask.</returns>
  private static IVFGameObjectBuilder CreateCommonMask() {

    // コモンマスクを生成する.
    return new VFGameObjectBuilder() {
      NameAndDepth = Depth.Mask,
      Sprite = PopUpAtlas.CommonMaskBackground,
      LocalPosition = new VFPosition(0, 0, 0),
      Height = ScreenUtil.MaskHeight,
      Width = ScreenUtil.MaskWidth,
      SpriteType = UIBasicSprite.Type.Sliced,
    };
  }

  /// <summary>
  /// ポップアップ背景を生成する.
  /// </summary>
  private static IVFGameObjectBuilder CreatePopupBackground() {

    // ポップアップ背景を生成する.
    VFGameObjectBuilder builder =  new VFGameObjectBuilder() {
      NameAndDepth = Depth.Background,
      Sprite = PopUpAtlas.BgPopupMiddle,
      Position = new VFPosition(0, 26, 0),
      Animation = new PopupAnimation(),
      Children = {
        CreateTitleLabel(),
        CreateTextLabel(),
        CreateCharmKnigtLeftBuilder(),
        CreatePolicyReadButtonBuilder(),
        CreatePolicyAgreeSmallButtonBuilder(),
        CreatePolicyDisagreeSmallButtonBuilder()
      },
      AddSetting = gameObject => PopupBackgroundPanelGameObject = gameObject
    };

    builder.Animation = new PopupAnimation();
    return builder;
  }

  /// <summary>
  /// 規約飾りのナイトを作る.
  /// </summary>
  private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder() {

    return new VFGameObjectBuilder(gameObject => {
      UIWidget charm = gameObject.GetComponent<UIWidget>();
      // 飾りを下から生やすのではなく、上から生やす.
      charm.pivot = UIWidget.Pivot.Top;
    }) {
      // Depth.Charm (3) is above Background (1) and Button (2) and below Title and Label.
      NameAndDepth = Depth.Charm,
      Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
      Position = new VFPosition(-146.5f, 238, 0),
      Animation = new CharmLeftAnimation()
    };
  }

  /// <summary>
  /// タイトルの文言を作る.
  /// </summary>
  private static VFLabelBuilder CreateTitleLabel() {
    // Shared by the main popup and the detail popup, so its depth and position depend on IsDetail
    // at the moment it is built.
    VFLabelBuilder builder = new VFLabelBuilder() {
      Message = Message.PolicyTitle,
      Font = ResourceFont.MainFont,
      FontSize = 22,
      MaxLine = 8
    };

    // In the main popup IsDetail is false, giving y = 176; the read-button callback sets IsDetail
    // to true before building the detail popup, giving y = 277 near the top of the large
    // background.
    if (!IsDetail) {
      builder.NameAndDepth = Depth.Label;
      builder.LocalPosition = new VFPosition(0, 176, 0);
    } else {
      builder.NameAndDepth = Depth.PolicyDetailTitleLabel;
      builder.LocalPosition = new VFPosition(0, 277, 0);
    }

    builder.Height = 25;
    builder.Width = 90;
    // Title colour comes from a hex string in SiteSettings, unlike the body text, which is black.
    builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
    return builder;
  }

  /// <summary>
  /// 本文の文言を作る.
  /// </summary>
  private static VFLabelBuilder CreateTextLabel() {

    return new VFLabelBuilder() {
      NameAndDepth = Depth.Label,
      Message = Message.PolicyText,
      Font = ResourceFont.MainFont,
      FontSize = 18,
      LocalPosition = new VFPosition(0, 50, 0),
      Height = 170,
      Width = 325,
      SpacingY = 2,
      FontColor = Color.black
    };
  }

  /// <summary>
  /// 規約確認ボタンを作る.
  /// </summary>
  private static IVFGameObjectBuilder CreatePolicyReadButtonBuilder() {

    // Buttonを生成する.
    return new VFButtonBuilder() {
      NameAndDepth = Depth.Button,
      Sprite = PopUpAtlas.PolicyReadButton,
      SE = ResourceSE.SE_01,
      LocalPosition = new VFPosition(0, -80, 0),
      OnClick = () => {
        // The DAO takes a completion callback; everything in the detail popup that reads PolicyDto
        // runs only from inside this callback.
        PolicyDao policyDao = new PolicyDao(
          (result) => {
          PolicyDto = result;
          // Set before the detail builder is made so CreateTitleLabel takes the detail branch and
          // the detail popup's IsDestroy returns false.
          IsDetail = true;

          // Copied into the session so the agree buttons can later save it to UserPrefs.
          SessionManager.UserStatus.TmpPolicyVersion = PolicyDto.TmpPolicyVersion;

          // The detail popup is attached under the background object stored by
          // CreatePopupBackground's AddSetting, not under the panel itself.
          PolicyPopupBuildHeler.CreatePolicyDetailPopupBuilder().Create(
            PopupBackgroundPanelGameObject, null
          );
        });
        policyDao.Execute(null);
      },
      AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect(gameObject),
    };
  }

  /// <summary>
  /// ポップアップを作る.
  /// </summary>
  private static IVFGameObjectBuilder CreatePolicyDetailPopupBuilder() {
    // IsDestroy follows IsDetail, so the disagree buttons clear that flag rather than touching
    // IsPopupPanelDestroy.
    VFGameObjectBuilder detailBuilder = new VFGameObjectBuilder () {
      Sprite = PopUpAtlas.BgPopupLarge,
      LocalPosition = new VFPosition(0f, 0, 0),
      NameAndDepth = Depth.PolicyDetailBackground,
      Animation = new PopupAnimation(),
      Children = {
        CreateScrollViewBuilder(),
        CreateScrollBarPrefabBuilder(),
        CreateTitleLabel(),
        CreatePolicyAgreeButtonBuilder(),
        CreatePolicyDisagreeButtonBuilder()
      },
      IsDestroy = () => !IsDetail,
    };

    detailBuilder.Animation = new PopupAnimation();
    return detailBuilder;
  }

  /// <summary>
  /// スクロールもしているビューを作る.
  /// </summary>
  private static IVFGameObjectBuilder CreateScrollViewBuilder() {
    // AddSetting saves the created object in ScrollObject, which the scrollbar's setup reads to
    // find the UIScrollView; the scroll view is listed before the scrollbar among the detail
    // popup's children.
    return new VFScrollViewBuilder() {
      NameAndDepth = PanelDepth.PolicyPopup,
      Height = ScrollViewHeight,
      Width = ScrollViewWidth,
      MarginTop = 10000,
      MarginBottom = 10000,
      DisableDragIfFits = true,
      AddSetting = gameObject => ScrollObject = gameObject,
      Children = {
        CreatePolicyDetailLabel()
      }
    };
  }

  /// <summary>
  /// 規約詳細を作る.
  /// </summary>
  private static VFLabelBuilder CreatePolicyDetailLabel() {

    // The text comes from PolicyDto, which is only set once the DAO callback has run; ResizeHeight
    // lets the label grow to fit the text, and width 370 sits inside the 380-wide view.
    VFLabelBuilder builder = new VFLabelBuilder() {
      NameAndDepth = Depth.PolicyDetailLabel,
      Message = new VFMessage(PolicyDto.PolicyText),
      Font = ResourceFont.MainFont,
      FontSize = 16,
      Width = 370,
      FontColor = Color.black,
      Overflow = UILabel.Overflow.ResizeHeight,
      Alignment = NGUIText.Alignment.Left
    };

    builder.AddSetting += gameObject => {
      // Covers the whole label with a collider sized from the builder's width and height, so
      // touches on the text hit it.
      var boxCollider = gameObject.AddComponent<BoxCollider>();
      boxCollider.size = new Vector3(builder.Width, builder.Height, 1f);

      // クリッピングする座標は固定.
      var panel = builder.Parent.GetComponent<UIPanel>();
      // The clip offset moves up and the parent moves down by the same amount so the label's top
      // lines up with the view; for builder.Height 1440, (720 − 480) / 2 = 120, so clipOffset.y
      // rises by 120 and the parent's y changes by −120 + 6 = −114.
      panel.clipOffset += new Vector2(0, (builder.Height/2f - 480f)/2f);

      // 上下のドラッグエリアを適当に設定.
      builder.Parent.transform.localPosition += new Vector3(0, - (builder.Height/2f - 480f)/2f + 6f);
    };
    return builder;
  }

  /// <summary>
  /// スクロールバーを作る.
  /// </summary>
  private static IVFGameObjectBuilder CreateScrollBarPrefabBuilder() {
    // x = 193 places the bar just past the right edge of the 380-wide scroll view, whose
    // half-width is 190.
    var builder = new VFPrefabBuilder() {
      Prefab = new LoadVerticalScrollbarPrefab(),
      LocalPosition = new VFPosition(193, 4, 0),
      NameAndDepth = Depth.ScrollbarPrefab,
    };

    builder.AddSetting += gameObject => {
      // Stored for the other steps of this setup.
      ScrollbarPrefabObject = gameObject;

      var scrollView = ScrollObject.GetComponent<UIScrollView>();

      var sprite = ScrollbarPrefabObject.GetComponent<UISprite>();
      // The bar's sprite is made as tall as the scroll view so it spans the whole visible area.
      sprite.height = ScrollViewHeight;

      var scrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar> ();
      var widget = ScrollbarPrefabObject.GetComponent<UIWidget>();
      // The foreground child gets a depth one higher than the bar itself so it draws over it.
      widget.depth = 72;
      widget = ScrollbarPrefabObject.transform.FindChild("Foreground").gameObject.GetComponent<UIWidget>();
      widget.depth = 73;

      // Links the bar to the scroll view whose object was saved in ScrollObject.
      scrollView.verticalScrollBar = scrollBar;
    };

    return builder;
  }

  /// <summary>
  /// 規約同意する小ボタンを作る.
  /// </summary>
  private static IVFGameObjectBuilder CreatePolicyAgreeSmallButtonBuilder() {
      
    // ボタン.
    return new VFButtonBuilder() {
      Sprite = PopUpAtlas.PolicyAgreeSmallButton,
      SE = ResourceSE.SE_01,
      NameAndDepth = Depth.Button,
      LocalPosition = new VFPosition(-70, -155, 0),
      OnClick = () => {

        // Saves whatever version the session holds; TmpPolicyVersion is only written by the
        // read-button callback.
        UserPrefs.PolicyVersion =
          SessionManager.UserStatus.TmpPolicyVersion.ToString();
       
        // Makes the IsDestroy check of the panel built in CreatePanel return true.
        IsPopupPanelDestroy = true;

        // 引継ぎID確認ポップアップを表示
        if (!UserPrefs.IsTransferIdChecked) {
          // The transfer ID prompt follows agreement only while UserPrefs says the ID has not been
          // checked.
          HelpAndSettingBuildHelper.CreateConfirmTransferIdPopup();
        }
      },
      AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect(gameObject)
    };
  }

  /// <summary>
  /// 規約同意するボタンを作る.
  /// </summary>
  private static IVFGameObjectBuilder CreatePolicyAgreeButtonBuilder() {

    // Buttonを生成する.
    return new VFButtonBuilder() {
      Sprite = PopUpAtlas.PolicyAgreeButton,
      SE = ResourceSE.SE_01,
      NameAndDepth = Depth.PolicyDetailButton,
      LocalPosition = new VFPosition(-88, -277, 0),
      OnClick = () => {
        // Same effect as the small agree button: save the session's version, then close the whole
        // panel.
        UserPrefs.PolicyVersion =
          SessionManager.UserStatus.TmpPolicyVersion.ToString();
        IsPopupPanelDestroy = true;

        if (!UserPrefs.IsTransferIdChecked) {
          HelpAndSettingBuildHelper.CreateConfirmTransferIdPopup();
        }
      },
      AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect(gameObject),
    };
  }

  /// <summary>
  /// 規約同意しないボタンを作る.
  /// </summary>
  private static IVFGameObjectBuilder CreatePolicyDisagreeSmallButtonBuilder() {

    // ボタン.
    return new VFButtonBuilder() {
      Sprite = PopUpAtlas.PolicyDisagreeSmallButton,
      SE = ResourceSE.SE_01,
      NameAndDepth = Depth.Button,
      LocalPosition = new VFPosition(70, -155, 0),
      OnClick = () => {
        // Sets IsDetail to false before showing the confirmation.
        IsDetail = false;

        // A common OK popup with the one-label list from CreatePopupLabelBuilderList explains the
        // refusal; IsPopupPanelDestroy stays false, so the policy panel is not closed.
        PopupBuildHelper.CreateCommonOKPopup(PolicyPopupBuildHeler.CreatePopupLabelBuilderList(), null, null, PopUpAtlas.CommonMaskBackground);
      },
      AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect(gameObject)
    };
  }

  /// <summary>
  /// 規約同意しないボタンを作る.
  /// </summary>
  private static IVFGameObjectBuilder CreatePolicyDisagreeButtonBuilder() {

    // ボタン.
    return new VFButtonBuilder() {
      Sprite = PopUpAtlas.PolicyDisagreeButton,
      SE = ResourceSE.SE_01,
      NameAndDepth = Depth.PolicyDetailButton,
      LocalPosition = new VFPosition(98, -277, 0),
      OnClick = () => {
        // Clearing IsDetail makes the detail popup's IsDestroy return true, returning to the main
        // popup.
        IsDetail = false;

        PopupBuildHelper.CreateCommonOKPopup(PolicyPopupBuildHeler.CreatePopupLabelBuilderList(), null, null, PopUpAtlas.CommonMaskBackground);
      },
      AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect(gameObject)
    };
  }

  /// <summary>
  /// 規約同意しないラベルを作る.
  /// </summary>
  private static VFLabelBuilder CreateDisagreeLabel() {

    // Only used through CreatePopupLabelBuilderList for the disagree confirmation.
    return new VFLabelBuilder() {
      NameAndDepth = Depth.DisagreeLabel,
      Message = Message.PolicyDisagree,
      Font = ResourceFont.MainFont,
      FontSize = 18,
      MaxLine = 8,
      LocalPosition = new VFPosition(-1.5f, 18, 0),
      Height = 55,
      Width = 300
    };
  }

  /// <summary>
  /// ラベル達の配列を返す.
  /// </summary>
  private static IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList() {
    // A new list is made on each call, so each confirmation popup gets its own label builder.
    IList<IVFGameObjectBuilder> childBuilderList = new List<IVFGameObjectBuilder>();

    childBuilderList.Add(CreateDisagreeLabel());
    return childBuilderList;
  }
}

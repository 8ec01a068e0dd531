/*
 * Builds and runs an evidence box panel, either a list for browsing or a selection screen whose
 * confirm button passes the chosen evidence ID back into the story. Create and CreateSelectScene
 * run DAOs whose callbacks call Init to reset shared static state, then build a nested builder
 * tree: a background, a title, an info area for the evidence at LookIndexNum, and a horizontally
 * scrolled grid of 8 icons per page with left and right page buttons. Clicks change static fields
 * (LookIndexNum, LookPageNum, LookPosition, the offsets, NextInfoPanel, IsDestroy) rather than
 * widgets, and the builders' IsDestroy, UpdatePosition and UpdateOffset delegates read those
 * fields back. All state is static, so each new box overwrites the previous box's state, and Init
 * must run before any builder is made.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;


/// <summary>
/// 証拠ボックスを表示するHelper
/// </summary>
public static class EvidenceBoxBuildHelper {

    #region 定数

    /// <summary>
    /// Depth番号
    /// </summary>
    private enum Depth {
        Background,
        EvidenceListBackground,
        TitleBackground,
        TitleLabel,
        LeftButton,
        RightButton,
        NoSelectIcon, //選ばれていない証拠の背景
        SmallIcon, //証拠リストの証拠
        EvidenceSelectFrame, //証拠リストの選択時のフォーカス
        StoryBackButton,
        SelectButton,
        EvidenceInfo,
        Name,
        LargeIcon,
        Caption,
        DetailButton,
        DisableSelect, //閲覧不可の場合に表示される証拠説明
        EvidenceInfoFrame, //証拠説明フレーム
    }

    /// <summary>
    /// Direction of a page scroll in progress; Center means no scroll is animating and the offset
    /// delegate returns null.
    /// </summary>
    enum Status {
        Right,
        Center,
        Left,
    };

    /// <summary>
    /// 1ページの証拠リストに表示できる最大数
    /// </summary>
    private const int PageEvidenceCount = 8;
    /// <summary>
    /// Icons per row. A page is two rows of this many, so PageEvidenceCount must stay twice this
    /// value for IconPositionCalc to place icons correctly.
    /// </summary>
    private const int RowEvidenceCount = 4;
    /// <summary>
    /// X of the first icon on page 0. The first icon of page p sits at StartPositionX +
    /// UpdatePagePositionX * p, e.g. -140 + 360 = 220 on page 1.
    /// </summary>
    private const float StartPositionX = -140f;
    /// <summary>
    /// Horizontal spacing between neighbouring icons in a row.
    /// </summary>
    private const float UpdateEvidencePositionX = 90f;
    /// <summary>
    /// Width of one page in the scroll view; also the scroll offset step per page and the visible
    /// width of the scroll view.
    /// </summary>
    private const float UpdatePagePositionX = 360f;
    private const float UpperPositoinY = 45f;
    private const float LowerPositoinY = -45f;

    #endregion


    #region 宣言

    /// <summary>
    /// 表示判定
    /// </summary>
    public static bool IsDisplay = false;

    /// <summary>
    /// 証拠一覧画面
    /// 証拠選択画面で証拠X詳細表示の表示判定に使用
    /// </summary>
    public static bool IsCheckEvidence = false;

    /// <summary>
    /// Set by Init from the DAO result; the info area, the detail button and the select button
    /// index it with LookIndexNum.
    /// </summary>
    private static IList<EvidenceDto> EvidenceList;

    /// <summary>
    /// タイトル
    /// </summary>
    private static IVFMessage Title;

    /// <summary>
    /// Evidence IDs appended in EvidenceList order while the icons are built, so index LookIndexNum
    /// points to the same evidence in both lists; Init replaces it with an empty list before each
    /// build.
    /// </summary>
    private static List<int> EvidenceIdList = new List<int>();

    /// <summary>
    /// Read by the panel and info-area IsDestroy delegates. Setting it true tears down the whole
    /// box and stops the info area from rebuilding itself.
    /// </summary>
    private static bool IsDestroy = false;
    private static bool IsInfoDestroy = false;

    private static int MaxEvidenceNum;
    private static int LookEvidenceId;
    /// <summary>
    /// Current selection: LookIndexNum is the zero-based position (sort number minus 1),
    /// LookPageNum its page, and LookPosition is where the selection frame is drawn.
    /// </summary>
    private static int LookIndexNum;
    private static int LookPageNum;

    /// <summary>
    /// Scroll animation state: OffsetDiff gives the step per update (-20, +20 or 0) for the current
    /// direction, CurrentOffset is the animated value and TargetOffset is the final offset of the
    /// page.
    /// </summary>
    private static Status OffsetChangeStatus = Status.Center;
    private static float OffsetDiff { get {
                                            if (OffsetChangeStatus == Status.Left) return -20f;
                                            if (OffsetChangeStatus == Status.Right) return 20f;
                                            return 0f;
                                        }
    }
    private static float CurrentOffset = 0f;
    private static float TargetOffset = 0f;

    private static VFPosition LookPosition;

    /// <summary>
    /// Captured by the scroll view's AddSetting. DaoCallback, the page buttons and LockScrollView
    /// toggle its UIScrollView, so they must run only after the panel has been created.
    /// </summary>
    private static GameObject ScrollObject = null;

    /// <summary>
    /// Parent under which the info area is recreated after each refresh.
    /// </summary>
    private static GameObject BackgroundGameObject = null;

    /// <summary>
    /// A non-null value means another evidence or page was chosen; the current info area sees this
    /// in its IsDestroy delegate and is torn down and rebuilt.
    /// </summary>
    private static IVFGameObjectBuilder NextInfoPanel = null;
    #endregion



    #region データ照会



    /// <summary>
    /// 証拠ボックスを作成
    /// </summary>
    public static void Create()
    {
        Title = null;
        // The title label builder reads Title while it is built inside DaoCallback, so Title is
        // set before the DAO runs.
        Title = Message.EvidenceBoxTitleLabel;
        // True marks the browse-only list and false marks the selection screen.
        IsCheckEvidence = true;
        var dao = new EvidenceDao(ResourceSqlite.Evidence, DaoCallback);
        dao.Execute();      
    }

    /// <summary>
    /// 証拠選択画面の証拠ボックスを作成
    /// </summary>
    public static void CreateSelectScene()
    {
        // Title is cleared here and filled by SelectSceneDaoCallback. The label built in
        // SelectSceneDaoCallback2 copies whatever Title holds at that moment, so the title DAO is
        // executed before the list DAO.
        Title = null;
        IsCheckEvidence = false;
        var dao = new EvidenceSelectDao(ResourceSqlite.Evidence, SelectSceneDaoCallback);
        dao.Execute();
  
        var dao2 = new EvidenceDao(ResourceSqlite.Evidence, SelectSceneDaoCallback2);
        dao2.Execute();
    }

    /// <summary>
    /// 全ての証拠ボックスを非表示にする
    /// </summary>
    public static void AllDestroy()
    {
        // Only sets flags; the panels are removed when their IsDestroy delegates next read
        // IsDestroy.
        IsDestroy = true;
        IsDisplay = false;
    }

    /// <summary>
    /// Resets all state for one box. Every builder below reads EvidenceList, LookIndexNum or
    /// LookPosition while it is made, so this must run before building. The frame starts on the
    /// first icon at (-140, 45) on page 0.
    /// </summary>
    private static void Init(IList<EvidenceDto> evidenceList)
    {        
        IsDisplay = true;
        EvidenceList = evidenceList;

        EvidenceIdList = new List<int>();
        IsDestroy = false;
        LookIndexNum = 0;
        LookPageNum = 0;  
        LookPosition = new VFPosition(StartPositionX, UpperPositoinY);
    }

    private static void DaoCallback(IList<EvidenceDto> evidenceList)
    {
        Init(evidenceList);

        // Create assigns ScrollObject through the scroll view's AddSetting, so the view can be
        // disabled only after this call. It then stays disabled except while a page turn animates.
        CreateEvidenceBoxPanel().Create();
        
        //スクロールビューを止める
        ScrollObject.GetComponent<UIScrollView>().enabled = false;
    }

    /// <summary>
    /// Only stores the title of the selection screen from the DTO.
    /// </summary>
    private static void SelectSceneDaoCallback(EvidenceSelectDto dto)
    {
        Title = dto.Title;
    }
    /// <summary>
    /// Does the same as DaoCallback but builds the selection layout, which has a select button in
    /// place of the story back button.
    /// </summary>
    private static void SelectSceneDaoCallback2(IList<EvidenceDto> evidenceList)
    {
        Init(evidenceList);
    
        CreateEvidenceSelectPanel().Create();

        ScrollObject.GetComponent<UIScrollView>().enabled = false;
    }    

    #endregion



    #region レイアウト作成






    /// <summary>
    /// Creates one small icon builder for each evidence, in EvidenceList order; an empty list gives
    /// no icons.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreateEvidenceBuilderList()
    {
        var list = new List<IVFGameObjectBuilder>();
        foreach (EvidenceDto evidence in EvidenceList)
        {
            list.AddRange(CreateEvidenceList(evidence));            
        }
        return list;
    }
    
    private static IList<IVFGameObjectBuilder> CreateEvidenceList(EvidenceDto dto)
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        list.Add(CreateSmallIconButtonBuilder(dto.EvidenceId, dto.SmallIcon, dto.DefaultSmallIcon, dto.SortNumber, dto.Select));
        EvidenceIdList.Add(dto.EvidenceId);
        return list;
    }


    /// <summary>
    /// 証拠一覧画面の証拠ボックスを作成
    /// </summary>
    /// <returns></returns>
    public static IVFPanelBuilder CreateEvidenceBoxPanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.EvidenceBox;        
        builder.Children.Add(CreateBackgroundBuilder());
        // The delegate returns the current value of IsDestroy each time it is read, so later
        // changes by AllDestroy or the back and select buttons remove the panel.
        builder.IsDestroy += () => IsDestroy;
                
        return builder;
    }
    /// <summary>
    /// 証拠選択画面の証拠ボックスを作成
    /// </summary>
    /// <returns></returns>
    public static IVFPanelBuilder CreateEvidenceSelectPanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.EvidenceBox;
        builder.Children.Add(CreateSelectBackgroundBuilder());
        builder.IsDestroy += () => IsDestroy;

        return builder;
    }


    /// <summary>
    /// Background for the browse list, closed with the story back button.
    /// </summary>
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = SetCommonGameObject();
        builder.Children.Add(CreateStoryBackButtonBuilder());
        return builder;
    }


    /// <summary>
    /// Background for the selection screen, closed with the select button.
    /// </summary>
    private static IVFGameObjectBuilder CreateSelectBackgroundBuilder()
    {
        var builder = SetCommonGameObject();
        builder.Children.Add(CreateSelectButtonBuilder());
        return builder;
    }

    


    /// <summary>
    /// Shared full-screen background holding the title, the evidence list strip and the info area;
    /// the two screens differ only in the bottom button their callers add.
    /// </summary>
    private static VFGameObjectBuilder SetCommonGameObject()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Sprite = EvidenceBoxAtlas.BgEvidenceBox;        
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Position = new VFPosition(0, 0);
        builder.Children.Add(CreateTitleBackgroundBuilder());            
        builder.Children.Add(CreateEvidenceListBackgroundBuilder());     
        builder.Children.Add(CreateEvidenceInfoBuilder());
        // Stored so the info area can be recreated under it after each refresh.
        builder.AddSetting += (gameObject) => BackgroundGameObject = gameObject;     

        return builder;
    }

    /// <summary>
    /// Strip at y -160 holding the icon scroll view and the two page buttons.
    /// </summary>
    private static IVFGameObjectBuilder CreateEvidenceListBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.EvidenceListBackground;
        builder.Sprite = EvidenceBoxAtlas.BgEvidenceList;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Height = 188;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Position = new VFPosition(0, -160);
        builder.Children.Add(CreateEvidenceScrollViewPanel());

        builder.Children.Add(CreateLeftButtonBuilder());
        builder.Children.Add(CreateRightButtonBuilder());
        return builder;
    }

    /// <summary>
    /// タイトル背景の作成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateTitleBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.TitleBackground;
        builder.Sprite = EvidenceBoxAtlas.BgTitleBar;
        builder.Width = 480;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Position = new VFPosition(0, 328.5f);
        builder.Children.Add(CreateTitleLabelBuilder());

        return builder;
    }

    private static IVFGameObjectBuilder CreateTitleLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.TitleLabel;
        builder.Message = Title;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.FontColor = Color.white;
        builder.Width = 600;
        builder.Height = 70;
        builder.Alignment = NGUIText.Alignment.Center;
        // Shows up to two centred lines and shrinks text that would not fit 600 by 70.
        builder.MaxLine = 2;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;
    }


    /// <summary>
    /// 証拠説明エリアの作成
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateEvidenceInfoBuilder() {

        // Info area for the evidence at LookIndexNum; with an empty list only the frame is shown.
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.EvidenceInfo;
        builder.Position = new VFPosition(0, 0);

        if (EvidenceList.Count > 0)
        {
            builder.Children.Add(CreateNameBuilder());
            builder.Children.Add(CreateCaptionBuilder());
            builder.Children.Add(CreateLargeIconBuilder());
        }
        builder.Children.Add(CreateEvidenceInfoFrameBuilder());


        // Evidence that can't be selected gets the DisableSelect overlay and no detail button;
        // selectable evidence gets a detail button only when it has an ExpandImage.
        if (EvidenceList.Count > 0 && EvidenceList[LookIndexNum].Select == false)
        {
            builder.Children.Add(CreateDisableSelectBuilder());
        }
        else if (EvidenceList.Count > 0 && EvidenceList[LookIndexNum].ExpandImage != null)
        {
            builder.Children.Add(CreateDetailButton());
        }        

        // Torn down when another evidence or page is chosen (NextInfoPanel is set) or when the
        // whole box closes.
        builder.IsDestroy += () => (NextInfoPanel != null || IsDestroy);
        // NextInfoPanel only acts as a signal. It is cleared here, and a fresh builder that reads
        // the new LookIndexNum is created under BackgroundGameObject; clearing it first keeps the
        // new area's IsDestroy from firing at once.
        builder.AfterDestroy += () =>
        {
            NextInfoPanel = null;
            if(IsDestroy == false) CreateEvidenceInfoBuilder().Create(BackgroundGameObject);
        };

        return builder;
    }

    /// <summary>
    /// 証拠名を表示する
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateNameBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Name;
        builder.Message = new VFMessage(EvidenceList[LookIndexNum].Name);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 17;
        builder.Height = 20;
        builder.Width = 400;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.FontColor = Color.black;
        // The label grows in height to fit one line; the caption below allows up to 10.
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.Position = new VFPosition(0, 255);

        return builder;
    }

    /// <summary>
    /// 証拠の説明文を表示する
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateCaptionBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Caption;
        builder.Message = new VFMessage(EvidenceList[LookIndexNum].Caption);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 17;
        builder.Height = 170;
        builder.Width = 400;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 10;
        builder.FontColor = Color.black;
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.Position = new VFPosition(0, 32f);

        return builder;
    }

    /// <summary>
    /// 大きく表示される証拠ののアイコン表示
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateLargeIconBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.LargeIcon;
        builder.Texture = EvidenceList[LookIndexNum].LargeIcon;
        builder.Position = new VFPosition(0, 146f);
        return builder;
    }

    /// <summary>
    /// 詳細を確認するボタン
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateDetailButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.DetailButton;
        builder.Sprite = EvidenceBoxAtlas.DetailButton;
        builder.Position = new VFPosition(0, -29f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        // Disables all footer buttons before opening the detail view of the current evidence's
        // ExpandImage.
        builder.OnClick += () =>
        {
            FooterBuildHelper.ChangeFooterButtonsState(FooterBuildHelper.AllButtonsDisableState);
            EvidenceDetailBuildHelper.EvidenceDetailCreate(EvidenceList[LookIndexNum].ExpandImage, false);
        };
        return builder;
    }


    /// <summary>
    /// 証拠の説明欄を囲む枠を追加
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateEvidenceInfoFrameBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.EvidenceInfoFrame;
        builder.Sprite = EvidenceBoxAtlas.EvidenceInfoFrame;
        builder.Position = new VFPosition(0, 146f);
        return builder;
    }

    private static IVFGameObjectBuilder CreateDisableSelectBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.DisableSelect;
        builder.Sprite = EvidenceBoxAtlas.DisableSelect;
        builder.Position = new VFPosition(0, 146f);
        return builder;
    }
      

    /// <summary>
    /// Left page button, moved offscreen by UpdatePosition while on page 0.
    /// </summary>
    private static IVFGameObjectBuilder CreateLeftButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.LeftButton;
        builder.Sprite = EvidenceBoxAtlas.LeftButton;
        builder.Position = new VFPosition(-217, 149f);
        builder.Hover = Color.white;
        builder.Normal = Color.white;
        builder.Pressed = Color.white;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += () => {
            // Example, page 1 to page 0: CurrentOffset is 360, TargetOffset is 0 and the direction
            // is Left, so the offset steps 340, 320 and so on until it passes 0.
            CurrentOffset = LookPageNum * UpdatePagePositionX;
            LookPageNum--;
            TargetOffset = LookPageNum * UpdatePagePositionX;

            // Scrolling is enabled only for the animation; LockScrollView disables it again after
            // 0.5 seconds.
            ScrollObject.GetComponent<UIScrollView>().enabled = true;
            OffsetChangeStatus = Status.Left;

            // The selection jumps to the first evidence of the new page, e.g. page 2 selects index
            // 16 with the frame at x = -140 + 720 = 580 in the upper row.
            LookIndexNum = LookPageNum * PageEvidenceCount;
            LookPosition = new VFPosition(StartPositionX + UpdatePagePositionX * LookPageNum, UpperPositoinY);

            // Signals the current info area to rebuild for the new LookIndexNum.
            NextInfoPanel = CreateEvidenceInfoBuilder();
            VFSceneManager.SceneController.StartCoroutine(LockScrollView());
        };
        builder.UpdatePosition += () =>
        {
            return LookPageNum == 0 ? ScreenUtil.OffscreenPosition : new VFPosition(-217, 3f);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateRightButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.RightButton;
        builder.Sprite = EvidenceBoxAtlas.RightButton;
        builder.LocalPosition = new VFPosition(218, 149f);
        builder.Hover = Color.white;
        builder.Normal = Color.white;
        builder.Pressed = Color.white;
        builder.SE = ResourceSE.SE_01;
        
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        // Mirrors the left button with the page number and direction reversed.
        builder.OnClick += () => {
            CurrentOffset = LookPageNum * UpdatePagePositionX;
            LookPageNum++;
            TargetOffset = LookPageNum * UpdatePagePositionX;

            ScrollObject.GetComponent<UIScrollView>().enabled = true;
            OffsetChangeStatus = Status.Right;

            LookIndexNum = LookPageNum * PageEvidenceCount;
            LookPosition = new VFPosition(StartPositionX + UpdatePagePositionX * LookPageNum, UpperPositoinY);

            NextInfoPanel = CreateEvidenceInfoBuilder();
            VFSceneManager.SceneController.StartCoroutine(LockScrollView());
        };

        builder.UpdatePosition += () =>
        {
            // Hidden on the last page, (Count - 1) / 8. With 17 evidence that is page 2; with 0
            // evidence, integer division gives 0, so the button stays hidden.
            return LookPageNum == (EvidenceList.Count - 1) / PageEvidenceCount ? ScreenUtil.OffscreenPosition : new VFPosition(218, 3f);
        };
        return builder;
    }
        

    /// <summary>
    /// 証拠一覧を左右に切り替えた後、スクロールビューをlockする
    /// </summary>
    /// <returns></returns>
    private static IEnumerator LockScrollView()
    {
        // Leaves half a second for the offset animation before the view is locked again.
        yield return new WaitForSeconds(0.5f);
        ScrollObject.GetComponent<UIScrollView>().enabled = false;
    }

    
    //証拠アイコン一覧を表示
    private static IVFPanelBuilder CreateEvidenceScrollViewPanel()
    {

        // v is the fit width minus one page, so the Width below works out to 360, one page, when
        // the fit width exceeds 360.
        var v = (int)(VFDisplayFitType.FitWidth.Right - VFDisplayFitType.FitWidth.Left - UpdatePagePositionX);
        var builder = new VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.EvidenceBoxScrollView;
        builder.Height = 188;
        builder.Position = new VFPosition(0, -160);

        builder.Width = (int)(VFDisplayFitType.FitWidth.Right - VFDisplayFitType.FitWidth.Left) - v;        
        builder.Movement = UIScrollView.Movement.Horizontal;
        //内容が収まる場合もドラッグを許可する
        builder.DisableDragIfFits = false;
        //スクロール時の止まり方（Momentumは慣性）
        builder.DragEffect = UIScrollView.DragEffect.Momentum;

        builder.Children.AddRange(CreateEvidenceBuilderList());
        builder.Children.Add(CreateEvidenceSelectFrameBuilder());

        builder.AddSetting += (gameObject) => ScrollObject = gameObject;
        // While a page turn runs, each call moves CurrentOffset 20 toward TargetOffset. Example, 0
        // to 360: the 18th call reaches 360, which has not passed the target, so it is returned.
        // The 19th call gives 380, JudgeOffset is true, the exact 360 is returned and the status
        // goes back to Center. When idle, the delegate returns null.
        builder.UpdateOffset += () =>
        {
            if (OffsetChangeStatus != Status.Center)
                {
                    CurrentOffset += OffsetDiff;
                    if(JudgeOffset()) {
                        OffsetChangeStatus = Status.Center;
                        return new Vector2(TargetOffset, 0f);
                    } 
                    return new Vector2(CurrentOffset, 0f);
                } 
            else return null;          
        };

        return builder;
    }

    /// <summary>
    /// True once CurrentOffset has passed TargetOffset in the current direction; reaching it
    /// exactly counts as not yet passed.
    /// </summary>
    private static bool JudgeOffset()
    {
        if (OffsetChangeStatus == Status.Left)
        {
            return (CurrentOffset < TargetOffset);
        }
        else if (OffsetChangeStatus == Status.Right)
        {
            return (CurrentOffset > TargetOffset);
        }
        return false;
    }


    /// <summary>
    /// Icon for one evidence, placed by its one-based sort number. Its page is (sort_number - 1) /
    /// 8 in integer division, e.g. sort 10 is on page 1, whose row starts at x 220.
    /// </summary>
    private static IVFGameObjectBuilder CreateSmallIconButtonBuilder(int evidenceId, IVFTexture smallIcon, IVFTexture defaultSmallIcon,int sort_number,bool select)
    {
        var positionX = StartPositionX;
        var PageIndexNum = 0f;

        PageIndexNum = (sort_number - 1) / PageEvidenceCount;
        positionX += UpdatePagePositionX * PageIndexNum;

        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.SmallIcon;
        builder.SE = ResourceSE.SE_01;

        // Evidence that can't be selected shows its default icon and is tinted grey in every
        // button state.
        if (select){
            builder.Texture = smallIcon;
        }else{
            builder.Texture = defaultSmallIcon;
        }
        builder.AddSetting += (gameObject) => {
            UIButton button = gameObject.GetComponent<UIButton>();
            if(select == false)
            {
                button.hover  = Color.grey;
                button.pressed = Color.grey;
                button.defaultColor = Color.grey;
            }                
        };

        builder.Children.Add(CreateNoSelectIconBuilder());

        builder.LocalPosition = IconPositionCalc(sort_number, positionX);

        // The closure keeps this icon's values. A click moves the selection, the page and the
        // frame onto this icon and signals the info area to rebuild.
        builder.OnClick += () =>  {            
                LookEvidenceId = evidenceId;
                LookIndexNum = sort_number - 1;
                LookPageNum = (int)PageIndexNum;
                LookPosition = builder.LocalPosition;
        
                NextInfoPanel = CreateEvidenceInfoBuilder();
        };
        return builder;
    }

    /// <summary>
    /// 1ページ2行4列の表示に合わせて、
    /// 見た目的に自然な表示になるようIconを表示する位置を計算する
    /// </summary>
    /// <param name="indexNum"></param>
    /// <param name="startPosX"></param>
    /// <returns></returns>
    private static VFPosition IconPositionCalc(int indexNum, float startPosX)
    {
        // Makes indexNum zero-based. Rows alternate every 4 indices: even groups form the upper
        // row and odd groups the lower row. Example, sort 6: index 5, 5 / 4 = 1, lower row, column
        // (5 - 4) % 8 = 1, x = -140 + 90 = -50, y = -45. Sort 10: index 9, 9 / 4 = 2, upper row,
        // column 1, x = 220 + 90 = 310.
        indexNum--;
        if ((indexNum / RowEvidenceCount) % 2 == 0)
        {
            VFPosition position = new VFPosition(startPosX + UpdateEvidencePositionX * (indexNum % PageEvidenceCount), UpperPositoinY);
            return position;
        }
        else if ((indexNum / RowEvidenceCount) % 2 == 1)
        {
            VFPosition position = new VFPosition(startPosX + UpdateEvidencePositionX * ((indexNum - RowEvidenceCount) % PageEvidenceCount), LowerPositoinY);
            return position;
        }
        return null;
    }

    private static IVFGameObjectBuilder CreateNoSelectIconBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.NoSelectIcon;
        builder.Width = 84;
        builder.Height = 84;
        return builder;
    }

    private static IVFGameObjectBuilder CreateEvidenceSelectFrameBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.EvidenceSelectFrame;
        builder.Sprite = EvidenceBoxAtlas.EvidenceSelectFrame;
        builder.Width = 84;
        builder.Height = 84;
        builder.LocalPosition = new VFPosition(StartPositionX, UpperPositoinY);

        // Follows LookPosition, so the frame sits on the selected icon.
        builder.UpdatePosition += () =>
        {
            return LookPosition;
        };

        return builder;
    }

    #endregion


    #region ボタンをクリックした時のイベント

    private static IVFGameObjectBuilder CreateStoryBackButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.StoryBackButton;
        builder.Sprite = EvidenceBoxAtlas.StoryBackButton;
        builder.Position = new VFPosition(1.5f, -298.5f);
        
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        // Closes the box and restores the footer button states.
        builder.OnClick += () => {
            IsDestroy = true;
            IsDisplay = false;
            FooterBuildHelper.RevertFooterButtonsState();
        };
        builder.SE = ResourceSE.SE_02;

        return builder;
    }
    private static IVFGameObjectBuilder CreateSelectButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.SelectButton;
        builder.Sprite = EvidenceBoxAtlas.SelectButton;
        builder.Position = new VFPosition(1.5f, -298.5f);
        builder.SE = ResourceSE.SE_01;

        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        // Closes the box, then stores the selected evidence's ID as the story choice if the ID is
        // positive. An ID of 0 or below leaves ChoiceNumber unchanged before the story continues.
        builder.OnClick += () => {
            IsDestroy = true;
            IsDisplay = false;          
           
            //証拠が提示されないIDを弾く
            LookEvidenceId = EvidenceIdList[LookIndexNum];
            if (0 < LookEvidenceId)
            {
                SessionManager.Story.ChoiceNumber = LookEvidenceId;
            }           

            LookEvidenceId = 0;
            StoryManager.ContinueStory(null);
        };
        // Enabled only when there is evidence and the selected one can be selected, so the click
        // handler reads EvidenceIdList only for a selectable entry.
        builder.IsEnabled += () => EvidenceList.Count > 0 && EvidenceList[LookIndexNum].Select == true;
        return builder;
    }
    #endregion



}

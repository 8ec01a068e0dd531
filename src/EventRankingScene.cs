/*
 * Builds the event ranking screen from builder objects and switches between two tabs: a user
 * ranking list and a ranking bonus list. The Dao property's callback stores the downloaded
 * EventRankingDto and picks the border to show. PanelList then builds the header, the footer and a
 * background panel whose four tab images scale to one or zero depending on
 * SessionManager.EventRanking.TabType. Init starts a coroutine that builds the ranking tab. Tab
 * buttons write TabType, run a new Dao and build the matching panel, and each tab panel's
 * IsDestroy callback returns true once TabType no longer matches it. A four-state pull-down
 * (Status) picks which border's ranking is listed, and the IsMyFileChanged and
 * IsScrollMyFileChanged flags push a newly chosen my-file texture to both the header image and the
 * player's own list row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventRankingScene: AbstractVFScene 
{

    /**
     * Depth
     */
    enum Depth {
        /// <summary>
        /// Members are passed to NameAndDepth for the background panel's children built in
        /// CreateBackgroundPanelBuilder.
        /// </summary>
        Background,
        WhatsRanking,
        WithinBonusRange,
        MyRankingLabel,
        MyEventMotedoLabel,
        MyFile,
        RankingBonusTabOff,
        RankingTabOff,
        RankingBonusTabOn,
        RankingTabOn,
    }

    /** プルダウンの状態 */
    private enum PullDownStatus {
        /// <summary>
        /// Cycle of states: a click on the pull-down moves Closed or Closing to Opening, and Opened
        /// or Opening to Closing. The list's Update moves Opening to Opened after 0.1 s and Closing
        /// to Closed when progress falls back to zero. The mask button and item clicks also set
        /// Closing.
        /// </summary>
        Closed,
        Opening,
        Opened,
        Closing,
    }

	/// <summary>
	/// NameAndDepth values for the children of the ranking tab panel, its pull-down, its scroll
	/// view and each user row.
	/// </summary>
	private enum RankingDepth {
        CalculatingImage,
        CalculatingLabel,
        UpdateDate,
        MaskButton,
        PullDownList,
        PullDownLine,
		PullDownHighLight,
        ItemLabel,
        PullDown,
		PullDownLabel,
        UserFrame,
        Border,
		RankImage,
		RankLabel,
        MyFile,
		UserNameLabel,
		UserMotedoLabel,
        MyRank

    }

    /// <summary>
    /// NameAndDepth values for the bonus tab. Frame is reused by the scroll-view frame, the dummy
    /// spacers and every bonus row.
    /// </summary>
    private enum RankingBonusDepth {
        EventOpenTermLabel,
        BonusGiveDateLabel,
        Frame,
        BorderCheckButton,
        Icon,
        RarityLabel,
        BodyLabel,
        RankLabel,
        Doubtyna
    }

    /// <summary>
    /// Stored as an int in SessionManager.EventRanking.TabType, so every check casts these values
    /// before comparing.
    /// </summary>
    enum TabType {
        EventRanking = 1,
        RankingBonus = 2,
    }

    /** ボーナスバナー座標値 */
    private const float BonusHeight = 88;
    /// <summary>
    /// Vertical gap between bonus rows. Row i sits at BonusTopPos - (BonusHeight + BonusMargin) *
    /// i, so row 2 is at 82 - 102 * 2 = -122.
    /// </summary>
    private const float BonusMargin = 14;
    /// <summary>
    /// Local y of the first bonus row's centre inside the bonus scroll view. The top and bottom
    /// spacers are also placed from it.
    /// </summary>
    private const float BonusTopPos = 82;

    /**リストの, 一つのボタンの高さ */
    private const int ItemHeight = 48;

    /**リストの, 一つのボタンの幅 */
    private const int ItemWidth = 230;

    /**ハイライトタイルの横幅 */
    private const int HighLightWidth = 209;

    /** ++ユーザランクフレームの高さ */
    private const int UserFrameHeight = 77;

    /** Pulldownリストの端部分の幅 */
    private const int MarginHeight = 7;

    /** ボーダーの画像の高さ */
    private const int BorderImageHeight = 19;

	/** ランキングDTO */
    private EventRankingDto Dto;

    /** マイファイルが変更されたかどうか */
    private bool IsMyFileChanged;
    /** スクロールビューの中にマイファイルが変更されたかどうか */
    private bool IsScrollMyFileChanged;

    /** 現在表示中のボーダーのDTO */
    private EventRankingBorderDto NowDisplayBorder;

    /** プルダウンの現在の状態 */
    private PullDownStatus Status;


    /** 現在表示中のBonusパネルを消すフラグ */
    private bool IsDestroy = false;


    /** 親 */
    private GameObject Parent;

    public EventRankingScene()
        : base()
    {
    }

    /** 初期ダウンロード・初期化を行うDaoを返す */
    protected override IVFDao Dao
    {
        get
        {
            // Returns a new EventRankingDao each time the property is read. Its callback stores
            // the DTO and chooses the border to display before any panel that reads Dto or
            // NowDisplayBorder is built.
            return new EventRankingDao(
                dto=>{
                    Dto = dto;
                    // The loop does not break, so if several borders share DisplayBorderId, the
                    // last one wins. A match also copies the id into the session, so later
                    // rebuilds pick the same border.
                    foreach(var borderDto in dto.BorderList)
                    {
                        if (borderDto.BorderId == dto.DisplayBorderId)
                        {
                            SessionManager.EventRanking.BorderId = dto.DisplayBorderId;
                            this.NowDisplayBorder = borderDto;
                        }
                    }
                    // When no border id matches, the first border in the list is shown.
                    // SessionManager.EventRanking.BorderId keeps its earlier value in that case.
                    if (this.NowDisplayBorder == null)
                    {
                        this.NowDisplayBorder = dto.BorderList[0];
                    }
                }
                );
        }
    }

    public override IVFResourceBGM BGM
    {
        get {
            return ResourceBGM.BGM01;
        }

    }

	/// <summary>
	/// Panels are listed as header, footer, then background. The background builder reads this.Dto,
	/// so this property needs the Dao callback to have stored the DTO first.
	/// </summary>
	public override IList<IVFPanelBuilder> PanelList {
		get {
			List<IVFPanelBuilder> builders = new List<IVFPanelBuilder> ();
			builders.Add (HeaderBuildHelper.CreateCommonHeaderPanel());
            builders.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
            builders.Add(this.CreateBackgroundPanelBuilder());
			return builders;
		}
	}

    /** シーンの初期化 */
    public override void  Init()
    {
        /** ランキングタブを作る */
        VFSceneManager.SceneController.StartCoroutine(this.CreateRankingTab());
    }

	#region Background &  BG Parts
	/// <summary>
	/// Assembles the background panel. This panel holds the header-area widgets shared by both
	/// tabs: my-file image, rank and score labels, the explanation button, the four tab images and
	/// the optional bonus-range balloon.
	/// </summary>
	private IVFPanelBuilder  CreateBackgroundPanelBuilder()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Background;

        // 背景
        builder.Children.Add(this.CreateBackgroundBuilder());

        //「イベントランキングとは？」
        builder.Children.Add(this.CreateWhatsEventRankingButtonBuilder());

        // ランキング数ラベル
        builder.Children.Add(this.CreateRankingLabelBuilder());
        // モテ度フレーム
        builder.Children.Add(this.CreateEventMotedoLabelBuilder());
        // マイファイル
        builder.Children.Add(this.CreateMyFileBuilder());

        // 「ランキング」タブ上
        builder.Children.Add(this.CreateRankingTabOnBuilder());
        // 「ランキング」タブ下
        builder.Children.Add(this.CreateRankingTabOffBuilder());
        // 「ランキング報酬」タブ上
        builder.Children.Add(this.CreateRankingBonusTabOnBuilder());
        // 「ランキング報酬」タブ下
        builder.Children.Add(this.CreateRankingBonusTabOffBuilder());

        // 特別賞内なら特別賞内バナーを
        if (this.Dto.IsWithinBonusRange)
        {
            // IsWithinBonusRange is read once, when the panel is built. A later Dao refresh does
            // not add or remove this balloon.
            builder.Children.Add(this.CreateWithinBonusRangeBuilder());
        }
        return builder;
    }

    /** 背景を生成するBuilderを返す */
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = EventRankingTexture.Background;
        return builder;
    }

    /** マイファイルを生成するBuilderを返す */
    private IVFGameObjectBuilder CreateMyFileBuilder()
    {
        // Filled by the creation callback so the Update lambda below can resize the created widget
        // later.
        UITexture texture = null;

        VFButtonBuilder builder = new VFButtonBuilder (
            gameObject => {
                texture = gameObject.GetComponent<UITexture>();
        });
        builder.NameAndDepth = Depth.MyFile;

		builder.Texture = this.Dto.MyFile;
        builder.SE = ResourceSE.SE_01;
        // A player without a set my-file gets a 90x90 image, and one with a file gets 106x106.
        if (!this.Dto.IsMyFileSet)
        {
            builder.Width = 90;
            builder.Height = 90;
        }
        else
        {
            builder.Width = 106;
            builder.Height = 106;
        }
        builder.LocalPosition = new VFPosition(-130, 189);

        // The popup callback replaces Dto.MyFile. It sets both change flags so that this header
        // image and the player's own row in the ranking list each pick up the new texture once.
        builder.OnClick += () => {
            // マイファイルボタンがタップされた時の登録ポップアップ
            MyFilePopupBuildHelper.Create(
                thumbNailName=>{
                    this.Dto.MyFile = new DlTexture(thumbNailName);
                    this.IsMyFileChanged = true;
                    this.IsScrollMyFileChanged = true;
        });
        };

        // Returns null while nothing has changed. After a change it returns the new texture once
        // and clears the flag, so the swap happens a single time.
        builder.UpdateTexture += () => {
            if (!this.IsMyFileChanged)
            {
                return null;
            }

            // 状態を元に戻す
            this.IsMyFileChanged = false;
            return this.Dto.MyFile;
        };

        // Once the widget exists, it is forced to 106x106 on every update where it differs. This
        // lets an image first built at 90x90 grow to the set-file size after a file is chosen.
        builder.Update += () => {
            if (texture == null) {
                return;
            }

            if (texture.height == 106) {
                return;
            }

            texture.height = 106;
            texture.width = 106;
        };

        return builder;
    }

    /** 「イベントランキングとは？」ボタンを生成するBuilderを返す */
    private IVFGameObjectBuilder CreateWhatsEventRankingButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder ();
        builder.NameAndDepth = Depth.WhatsRanking;
        builder.Texture = EventRankingTexture.WhatEventRanking;
        builder.Position = new VFPosition (197, 316);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += () => 
        {
            WhatsEventRankingBuildHelper.Create ();
        };
        return builder;
    }

    /** 特別賞内バナーを生成するBuilderを返す */
    private IVFGameObjectBuilder CreateWithinBonusRangeBuilder()
    {
        // The pivot is set to the bottom edge, so the Position and the balloon animation refer to
        // the banner's bottom rather than its centre.
        VFGameObjectBuilder builder = new VFGameObjectBuilder (
            gameObject => {
                UIWidget widget = gameObject.GetComponent<UIWidget> ();
                widget.pivot = UIWidget.Pivot.Bottom;
        });
        builder.NameAndDepth = Depth.WithinBonusRange;
        builder.Texture = EventRankingTexture.WithinBonusRange;
        builder.Animation = new EventRankingBalloonEffectAnimation ();
        builder.Position = new VFPosition(43, 297);

        return builder;
    }
    #endregion // Background &  BG Parts

    #region ランキング数ウィジェットビルダー
    /** 「現在のランキング数」ラベル を返すビルダーを取得する */
    private IVFGameObjectBuilder CreateRankingLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = Depth.MyRankingLabel;
        // A rank of 0 shows Message.NoRank instead of the digit. Any other rank is printed as a
        // number, and ShrinkContent fits long numbers into the 110-wide label.
        builder.Message = this.Dto.Rank == 0 ? Message.NoRank : new VFMessage(this.Dto.Rank.ToString ());
        builder.FontSize = 31;
        builder.Height = 31;
        builder.Width = 110;
        builder.LocalPosition = new VFPosition(78, 213);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ShrinkContent;

        return builder;
    }

    /** 「イベントモテ度数ラベル」 を返すビルダーを取得する */
    private IVFGameObjectBuilder CreateEventMotedoLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = Depth.MyEventMotedoLabel;
        // Shows the player's own event score from the ranking DTO. It is set once, when the
        // background panel is built.
        builder.Message = new VFMessage(this.Dto.EventMotedo.ToString ());
        builder.FontSize = 20;
        builder.Height = 20;
        builder.Width = 80;
        builder.LocalPosition = new VFPosition(159, 167);
        builder.FontColor = new Color(0.35f, 0.35f, 0.35f);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ShrinkContent;

        return builder;
    }

    // ランキングタブ上ボタン
    private IVFGameObjectBuilder CreateRankingTabOnBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = Depth.RankingTabOn;
        builder.Texture = EventRankingTexture.RankingTabOn;
        builder.Position = new VFPosition (-81, 91.5f);
        // Visibility of each tab image is driven by scale: Vector3.zero hides it and Vector3.one
        // shows it. This "on" image shows in every TabType except RankingBonus.
        builder.UpdateScale+= () => {
            if (SessionManager.EventRanking.TabType ==  (int) TabType.RankingBonus) 
            {
                return Vector3.zero;
            }
            return Vector3.one;
        };

        return builder;
    }

    // ランキングタブ下ボタン
    private IVFGameObjectBuilder CreateRankingTabOffBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder ();
        builder.NameAndDepth = Depth.RankingTabOff;
        builder.Texture = EventRankingTexture.RankingTabOff;
        builder.Position = new VFPosition (-125,84);
        builder.SE = ResourceSE.SE_01;
        // Starts hidden at zero scale until the first UpdateScale call decides. It shows only
        // while the bonus tab is active, so it can be tapped to go back.
        builder.LocalScale = new Vector3 (0,0);
        builder.UpdateScale += () => 
        {
            if (SessionManager.EventRanking.TabType == (int) TabType.RankingBonus) {
                return Vector3.one;
            }
            return Vector3.zero;
        };
        builder.OnClick += () => 
        {
            // BorderId is cleared before the fetch. The callback sets it again only if a border
            // matches DisplayBorderId.
            SessionManager.EventRanking.BorderId = 0;
            // Switching TabType here makes the bonus panel's IsDestroy callback return true and
            // the ranking tab images swap scales.
            SessionManager.EventRanking.TabType =  (int) TabType.EventRanking;
            EventRankingDao dao = new EventRankingDao(
                dto =>{
                   
                    Dto = dto;
                    // Unlike the Dao property, there is no fallback to the first border here. If
                    // nothing matches, NowDisplayBorder keeps its previous value.
                    foreach(var borderDto in dto.BorderList)
                    {
                        if (borderDto.BorderId == dto.DisplayBorderId)
                        {
                            SessionManager.EventRanking.BorderId = dto.DisplayBorderId;
                            this.NowDisplayBorder = borderDto;
                        }
                    }

                    // Builds a fresh ranking panel from the refreshed Dto.
                    // CreateRankingTabPanelBuilder re-selects NowDisplayBorder from the session
                    // BorderId.
                    CreateRankingTabPanelBuilder().Create();
                }
                );
            dao.Execute ();
        };
        return builder;
    }

    // ランキング報酬タブ上ボタン
    private IVFGameObjectBuilder CreateRankingBonusTabOnBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = Depth.RankingBonusTabOn;
        builder.Texture = EventRankingTexture.RankingBonusTabOn;
        builder.Position = new VFPosition (84,91.5f);
        // Starts at zero scale. It shows only when TabType is RankingBonus, mirroring the ranking
        // "on" image.
        builder.LocalScale = new Vector3 (0,0);
        builder.UpdateScale += () => 
        {
            if (SessionManager.EventRanking.TabType == (int) TabType.RankingBonus) {
                return Vector3.one;
            }
            return Vector3.zero;
        };

        return builder;
    }

    // ランキング報酬タブ下ボタン
    private IVFGameObjectBuilder CreateRankingBonusTabOffBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder ();
        builder.NameAndDepth = Depth.RankingBonusTabOff;
        builder.Texture = EventRankingTexture.RankingBonusTabOff;
        builder.Position = new VFPosition (128, 84);
        builder.SE = ResourceSE.SE_01;
        builder.UpdateScale += () => 
        {
            if (SessionManager.EventRanking.TabType == (int) TabType.RankingBonus) {
                return Vector3.zero;
            }
            return Vector3.one;
        };
        builder.OnClick += () => 
        {
            // TabType is set before the fetch, so the ranking panel's IsDestroy callback already
            // returns true while the bonus data is loading.
            SessionManager.EventRanking.TabType = (int) TabType.RankingBonus;
            EventRankingBonusDao dao = new EventRankingBonusDao(
                dto=>{
                // ユーザランキング報酬タブを作る
                   CreateRankingBonusTabPanelBuilder(dto).Create();
                }
                );
            dao.Execute ();
        };
        return builder;
    }
    #endregion // ランキング数ウィジェットビルダー

    #region ユーザランキングビルダー
    /** ランキングタブを作る */
    private IEnumerator CreateRankingTab()
    {
        // Waits one frame before building the ranking panel, so Init returns before the panel is
        // created.
        yield return 0;
        // ユーザーランキングパネルビルダーを作る
        CreateRankingTabPanelBuilder().Create();
    }

    /** ユーザランキング報酬タブパネルビルダーを返す */
    private IVFPanelBuilder CreateRankingBonusTabPanelBuilder(EventRankingBonusTabDto dto)
    {
        // The created panel is stored in the shared Parent field. Item clicks in the pull-down
        // later attach a rebuilt scroll view to whichever tab panel set it last.
        VFPanelBuilder builder = new VFPanelBuilder (
            gameObject => {
                Parent = gameObject;
        });
        builder.NameAndDepth = PanelDepth.Control;
        // The panel reports itself for destruction as soon as TabType leaves RankingBonus.
        builder.IsDestroy += () => SessionManager.EventRanking.TabType != (int) TabType.RankingBonus;

        // ボーダーチェックボタン
        builder.Children.Add (this.CreateBorderCheckButtonBuilder ());
        builder.Children.Add (this.CreateForegroundPanelBuilder ());
        builder.Children.Add (this.CreateEventOpenTermLabelBuilder (dto.EventOpenTerm));
        builder.Children.Add (this.CreateBonusGiveDateLabelBuilder (dto.BonusGiveDate));
        builder.Children.Add (this.CreateBonusScrollViewBuilder (dto));
        // The Doubtyna effect is added only on the first bonus-tab build while the session flag is
        // unset. Setting the flag right away skips it on later visits.
        if (!SessionManager.EventRanking.IsHideDoutyna)
        {
            builder.Children.Add(this.CreateDoubtynaEffectBuilder());
            SessionManager.EventRanking.IsHideDoutyna = true;
        }


        return builder;
    }


    /** 前面になるボーナスパネルを返すビルダーを取得する  */
    private IVFGameObjectBuilder CreateForegroundPanelBuilder()
    {
        VFPanelBuilder builder = new VFPanelBuilder ();
        builder.NameAndDepth = PanelDepth.Foreground;
        // Sits at the same y as the bonus scroll view, so the frame texture surrounds the list.
        builder.Position = new VFPosition (0, -117);
        builder.Children.Add (this.CreateScrollViewFrameBuilder ());
        return builder;
    }


    /** スクロールビューフレームを返すビルダーを取得する */
    private IVFGameObjectBuilder CreateScrollViewFrameBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = RankingBonusDepth.Frame;
        builder.Texture = EventRankingTexture.BonusTabScrollView;
        builder.HasBoxCollider = false;
        return builder;
    }

    /** イベント開催期間を返すビルダーを返す */
    private IVFGameObjectBuilder CreateEventOpenTermLabelBuilder(string eventOpenTerm)
    {
        VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = RankingBonusDepth.EventOpenTermLabel;
        builder.Message = new VFMessage ("イベント開催期間：" + eventOpenTerm);
        builder.FontSize = 13;
        builder.Height = 13;
        builder.Width = 400;
        builder.LocalPosition = new VFPosition (0, 44);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.FontColor = new Color (0.4f, 0.4f, 0.4f);
        return builder;
    }

    /** 特典付与日時を返すビルダーを返す */
    private IVFGameObjectBuilder CreateBonusGiveDateLabelBuilder(string bonusGiveDate)
    {
        VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = RankingBonusDepth.BonusGiveDateLabel;
        builder.Message = new VFMessage ("特典付与日時：" + bonusGiveDate);
        builder.FontSize = 13;
        builder.Height = 13;
        builder.Width = 400;
        builder.LocalPosition = new VFPosition (0, 28);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.FontColor = new Color (0.35f, 0.35f, 0.35f);
        return builder;
    }

    /** ボーダーチェックボタンを返すビルダーを取得する */
    private IVFGameObjectBuilder CreateBorderCheckButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder ();
        builder.NameAndDepth = RankingBonusDepth.BorderCheckButton;
        builder.Texture = EventRankingTexture.BorderCheckButton;
        builder.Position = new VFPosition (0, -289);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += () => 
        {
            BorderCheckPopupBuildHelper.Create ();
        };
        // Enabled state comes from the ranking DTO (this.Dto), not the bonus DTO. The border check
        // is unavailable while rankings are being calculated.
        builder.IsEnabled += () => {
            return !this.Dto.IsCalculating;
        };

        return builder;
    }

    /** スクロールビューを返すビルダーを取得する(ユーザランキング報酬) */
    private IVFGameObjectBuilder CreateBonusScrollViewBuilder(EventRankingBonusTabDto dto)
    {
        VFScrollViewBuilder builder = new VFScrollViewBuilder ();
        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Width = 432;
        builder.Height = 264;
        builder.Position = new VFPosition (0, -117);
        // With few rows the list cannot be dragged when it already fits inside the 432x264 view.
        builder.DisableDragIfFits = true;
        // A null or empty bonus list returns an empty scroll view with no spacers and no rows.
        if (dto.BonusList == null || dto.BonusList.Count == 0) {
            return builder;
        }

        // Top spacer at 82 + 3 + 44 = 129, just above the first row's top edge (centre 82, half
        // height 44). The scrollable content therefore starts slightly above the first banner.
        builder.Children.Add (this.CreateDummyBuilder (BonusTopPos + 3 + BonusHeight/2));
        for (int i = 0; i < dto.BonusList.Count; i++) {
            builder.Children.Add (this.CreateBonusBuilder (dto.BonusList [i], i));
        }
        // Bottom spacer half a row-step below the last row. For 3 rows it lands at 82 - 102 * 2.5
        // = -173, while the last row's centre is 82 - 204 = -122.
        builder.Children.Add (this.CreateDummyBuilder ((BonusTopPos - (BonusHeight + BonusMargin)*(dto.BonusList.Count - 0.5f))));
        return builder;
    }

    /** ダミーを返すビルダーを返す */
    private IVFGameObjectBuilder CreateDummyBuilder(float positionY)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = RankingBonusDepth.Frame;
        builder.Width = 432;
        builder.Height = 6;
        builder.LocalPosition = new VFPosition(0, positionY);
        return builder;
    }

    /**通常報酬を返すビルダーを返す */
    private IVFGameObjectBuilder CreateBonusBuilder(EventRankingBonusDto dto, int sortNum)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = RankingBonusDepth.Frame;
        builder.Texture = EventRankingTexture.RankingBonusFrame;
        // Rows are spaced by BonusHeight + BonusMargin = 102, so row index sortNum decides the y
        // and the list order.
        builder.LocalPosition = new VFPosition(0, BonusTopPos - (BonusHeight + BonusMargin) * sortNum);
        builder.AddSetting += gameobject => 
        {
            BoxCollider collider = gameobject.GetComponent<BoxCollider>();
            // Moving the collider centre down 7 while growing it by 14 keeps its top edge fixed
            // and extends it 14 downward. Each row's touch area then covers the gap below it, and
            // drags starting there still hit a row.
            collider.center += new Vector3(0, -7);
            collider.size += new Vector3(0, BonusMargin);
        };

        builder.Children.Add (this.CreateIconBuilder (dto.Icon));
        builder.Children.Add (this.CreateBodyLabelBuilder (dto.Body));
        builder.Children.Add (this.CreateBonusRankLabelBuilder (dto.RankMax));
        builder.Children.Add (this.CreateWithinLabelBuilder ());

        return builder;
    }

    /** アイコンを返すビルダーを返す */
    private IVFGameObjectBuilder CreateIconBuilder(IVFTexture texture)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = RankingBonusDepth.Icon;
        builder.Texture = texture;
        builder.LocalPosition = new VFPosition (-66, -1);
        builder.HasBoxCollider = false;
        builder.AddSetting += gameobject => {
            UITexture uitexture = gameobject.GetComponent<UITexture>();
            // Free aspect lets the width and height be set independently below.
            uitexture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            // Height is derived from the texture's width-to-height ratio so that at width 70 the
            // proportions stay the same. An aspect of 1.4 gives a height of 50.
            uitexture.height = (int) (70 * (1.0f / (float) uitexture.aspectRatio));
            uitexture.width = 70;

        };

        return builder;
    }


    /** ランクを返すビルダーを返す */
    private IVFGameObjectBuilder CreateBonusRankLabelBuilder(int rank)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingBonusDepth.RankLabel;
        // "[b]" is NGUI bold markup, so the rank number is drawn in bold.
        builder.Message = new VFMessage("[b]" + rank);
        builder.FontSize = 23;
        builder.Height = 23;
        builder.FontColor = Color.white;
        builder.LocalPosition = new VFPosition(-178, -4);
        builder.Alignment = NGUIText.Alignment.Center;
        // ResizeFreely lets the label width follow the text instead of a fixed width.
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += gameObject => 
        {
            // Runs after the label exists. It shifts the label left by half of builder.Width as
            // read at this moment, and places the unit label 21 units past that half width as its
            // child, so the number and unit sit side by side.
            gameObject.transform.localPosition += new Vector3(-builder.Width/2f, 0);
            CreateRankUnitLabelBuilder(builder.Width*0.5f + 21).Create(gameObject);
        };
        return builder;
    }

    /** ランキングの「位」のラベルを返すビルダーを返す */
    private static VFLabelBuilder CreateRankUnitLabelBuilder(float positionX)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingBonusDepth.RankLabel;
        builder.Message = Message.RankUnit;
        builder.FontSize = 16;
        builder.Height = 16;
        builder.Width = 16;
        builder.FontColor = Color.white;
        builder.LocalPosition = new VFPosition(positionX, -2);
        builder.Alignment = NGUIText.Alignment.Center;
        // The unit label is drawn at double scale with a 16-point font.
        builder.LocalScale = new Vector3(2,2);
        return builder;
    }

    /** 「位入り」のラベルを返すビルダーを返す */
    private IVFGameObjectBuilder CreateWithinLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = RankingBonusDepth.RankLabel;
        builder.Message = Message.Within;
        builder.FontSize = 16;
        builder.Height = 16;
        builder.Width = 34;
        builder.FontColor = Color.white;
        builder.LocalPosition = new VFPosition(-168, -25);
        builder.Alignment = NGUIText.Alignment.Center;

        return builder;
    }

    /** 報酬テキストを返すビルダーを返す */
    private IVFGameObjectBuilder CreateBodyLabelBuilder(IVFMessage message)
    {
        VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = RankingBonusDepth.BodyLabel;
        builder.Message = message;
        builder.FontSize = 16;
        // Uses the pull-down's ItemHeight of 48 as the label height, giving room for the reward
        // text inside the row.
        builder.Height = ItemHeight;
        builder.Width = 240;
        builder.LocalPosition = new VFPosition (75, 0);
        builder.Alignment = NGUIText.Alignment.Center;

        return builder;
    }

    /** Doubtynaエフェクトを返すビルダーを返す */
    private IVFGameObjectBuilder CreateDoubtynaEffectBuilder()
    {
        VFPrefabBuilder builder = new VFPrefabBuilder();
        builder.NameAndDepth = RankingBonusDepth.Doubtyna;
        builder.Prefab = new EventRankigDoubtynaEffectPrefab();

        return builder;
    }

    /** ユーザーランキングパネルビルダーを返す */
    private IVFPanelBuilder CreateRankingTabPanelBuilder()
    {
        // セッションのボーダーIDに一致するボーダーを表示中にする
        foreach(var dto in this.Dto.BorderList)
        {
            // Re-selects the displayed border from the session id on every rebuild. There is no
            // break, so the last match wins, and with no match NowDisplayBorder stays unchanged.
            if (dto.BorderId == SessionManager.EventRanking.BorderId)
            {
                this.NowDisplayBorder = dto;
            }
        }
        VFPanelBuilder builder = new VFPanelBuilder (
            gameObject => {
                // Stores the panel in the shared Parent field so a border change from the
                // pull-down can attach its new scroll view here.
                Parent = gameObject;
        });
        builder.NameAndDepth = PanelDepth.Control;

        // While IsCalculating is set, the pull-down, list and update date are replaced by a
        // calculating image and the announcement text.
        if (!this.Dto.IsCalculating) {
            // プルダウンメニュー
            builder.Children.Add (this.CreatePullDownPanelBuilder ());
            // スクロールビュー
            builder.Children.Add (this.CreateScrollViewBuilder ());
            // 更新日時テキスト
            builder.Children.Add (this.CreateUpdateDateLabelBuilder ());

        } else {
            // 集計中画像
            builder.Children.Add (this.CreateCalculatingImageBuilder ());
            // 集計中ラベル
            builder.Children.Add (this.CreateCalculatingLabelBuilder ());
        }
        builder.IsDestroy += () => 
        {
            // The panel asks to be destroyed whenever TabType is anything other than EventRanking.
            return SessionManager.EventRanking.TabType !=  (int) TabType.EventRanking;
        };
        return builder;

    }

    /** 集計中画像のビルダーを返す */
    private IVFGameObjectBuilder CreateCalculatingImageBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = RankingDepth.CalculatingImage;
        builder.Texture = EventRankingTexture.CalculatingImage;
        builder.Position = new VFPosition (0, -100);

        return builder;
    }

    /** 「イベントランキングはただいま集計中です」ラベルを返す */
    private IVFGameObjectBuilder CreateCalculatingLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = RankingDepth.CalculatingLabel;
        builder.Position = new VFPosition(0, -225);
        // The message comes straight from Dto.AnnounceDate. It is shown in up to 4 centred lines
        // within a 410 by 77 box.
        builder.Message = this.Dto.AnnounceDate;
        builder.FontSize = 18;
        builder.Width = 410;
        builder.Height = UserFrameHeight;
        builder.MaxLine = 4;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.FontColor = StringUtil.HexToColor("#8294a3");
        return builder;
    }

    /** プルダウンパネルビルダーを返す */
    private IVFPanelBuilder CreatePullDownPanelBuilder()
    {
        VFPanelBuilder builder = new VFPanelBuilder ();
        builder.NameAndDepth = PanelDepth.Foreground;

        // プルダウンメニュー
        builder.Children.Add (this.CreateSortPullDownBuilder ());
        return builder;
    }

    /** プルダウンメニューを返す */
    private IVFGameObjectBuilder CreateSortPullDownBuilder()
    {
        // Filled by the creation callback. The click handler uses it to check and add children
        // under the pull-down button.
        GameObject parent = null;
        VFButtonBuilder builder = new VFButtonBuilder (
            gameObject =>
        {
            parent = gameObject;
        });
        builder.NameAndDepth = RankingDepth.PullDown;
        builder.Texture = EventRankingTexture.PulldownBase;
        builder.Width = ItemWidth;
        builder.LocalPosition = new VFPosition (-90, 31);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameobject => {
            UITexture texture = gameobject.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Sliced;
            // Sliced drawing keeps the 7-pixel left edge and the 35-pixel right part unstretched
            // when the base is widened to ItemWidth.
            texture.border = new Vector4(MarginHeight, 0, 35, 0);
        };

        builder.Children.Add (this.CreateCurrentSelectedSortTypeLabelBuilder ());
        builder.OnClick += () =>
        {
            // Toggles direction even in the middle of an animation. A click while Opening reverses
            // to Closing, and a click while Closing reverses to Opening.
            switch (this.Status)
            {
                case PullDownStatus.Opened:
                    this.Status = PullDownStatus.Closing;
                    break;
                case PullDownStatus.Opening:
                    this.Status = PullDownStatus.Closing;
                    break;
                case PullDownStatus.Closed:
                    this.Status = PullDownStatus.Opening;
                    break;
                case PullDownStatus.Closing:
                    this.Status = PullDownStatus.Opening;
                    break;
            }

            // The button starts with one child, the label added above. A child count of 1 means no
            // list or mask exists yet, so they are created only then. Reopening during Closing
            // reuses the list that is still present.
            if (this.Status == PullDownStatus.Opening && parent.transform.childCount == 1)
            {
                this.CreateListBaseBuildHelper ().Create (parent);
                this.CreateMaskButtonBuilder().Create(parent);
            }

        };

        return builder;
    }

    /** プルダウンに乗っている、イベントランキング条件ラベルを表す */
    private IVFGameObjectBuilder CreateCurrentSelectedSortTypeLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = RankingDepth.PullDownLabel;
        builder.LocalPosition = new VFPosition (-12.2f, 1);

        builder.Message = this.NowDisplayBorder.BorderBody;
        builder.FontSize = 17;
        builder.FontColor = Color.white;
        builder.Width = ItemWidth - 45;
        builder.Height = 17;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.MaxLine = 1;

        // Returns null, leaving the text as is, except while Closing. While Closing it returns the
        // current NowDisplayBorder text, so the label changes to a newly chosen border as the list
        // folds away.
        builder.UpdateText += () => {
            if (this.Status != PullDownStatus.Closing)
            {
                return null;
            }
            return this.NowDisplayBorder.BorderBody;
        };

        return builder;
    }

    /** マスクボタンを返すビルダーを返す */
    private IVFGameObjectBuilder CreateMaskButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder ();
        builder.NameAndDepth = RankingDepth.MaskButton;
        // Covers the whole body area of the screen, so a tap anywhere outside the list hits this
        // button.
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Height = (int)ScreenUtil.BodyAreaHeight;
        builder.Position = ScreenUtil.BodyAreaPosition;
        builder.OnClick += () => 
        {
            Status = PullDownStatus.Closing;
        };

        // The mask asks to be removed as soon as closing starts, whichever control started it.
        builder.IsDestroy += () => this.Status == PullDownStatus.Closing;

        return builder;
    }

    /** 「更新日時」ラベルを返す */
    private IVFGameObjectBuilder CreateUpdateDateLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = RankingDepth.UpdateDate;
        builder.LocalPosition = new VFPosition (123, 28);
        builder.Message = this.Dto.UpdateDate;
        builder.FontSize = 12;
        builder.Width = 150;
        builder.Height = 24;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.FontColor = new Color (0.35f, 0.35f, 0.35f);
        return builder;
    }

    /** プルダウンリスト全体を返すビルダーを返す */
    private IVFGameObjectBuilder CreateListBaseBuildHelper()
    {
        // Animation time for this list instance, kept in a local captured by the lambdas. It runs
        // from 0 to 0.1 seconds, and each newly created list starts at 0.
        float progress = 0;
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = RankingDepth.PullDownList;
        builder.Texture = EventRankingTexture.PulldownList;
        builder.Width = ItemWidth;
        // Height grows by ItemHeight per border beyond two plus fixed edge room. Four borders give
        // 48 * 2 + 95 = 191.
        builder.Height = ItemHeight * (this.Dto.BorderList.Count - 2) + 95;
        builder.LocalPosition = new VFPosition (0, -18);
        // Starts folded at zero height. UpdateScale unfolds it as progress rises.
        builder.LocalScale = new Vector3 (1, 0);

        if (this.Dto.BorderList != null) {
            for (int i = 0; i < this.Dto.BorderList.Count; ++i) {
                // The last item is flagged so it gets no separator line below it.
                builder.Children.Add (this.CreateItemButtonBuilder (
                        this.Dto.BorderList [i], i == this.Dto.BorderList.Count - 1));
            }
        }

        builder.AddSetting += gameobject => 
        {
            UITexture texture = gameobject.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Sliced;
            texture.border = new Vector4(0, 15, 0, 15);
            // Top pivot anchors the list's top edge at its transform, so scaling y unfolds it
            // downward from the pull-down.
            texture.pivot = UIWidget.Pivot.Top;
        };

        builder.Update += () =>
        {
            switch (this.Status)
            {
                case PullDownStatus.Closing:
                    // Time.deltaTime moves progress down while Closing and up while Opening. At 60
                    // fps the 0.1 s animation takes about six frames, and progress is clamped to
                    // the end value when the state flips.
                    progress -= Time.deltaTime;
                    if (progress <= 0)
                    {
                        progress = 0;
                        this.Status = PullDownStatus.Closed;
                    }
                    break;
                case PullDownStatus.Opening:
                    progress += Time.deltaTime;
                    if (progress >= 0.1f)
                    {
                        progress = 0.1f;
                        this.Status = PullDownStatus.Opened;
                    }
                    break;
            }
        };

        builder.UpdateScale += () => 
        {
            // Vertical scale equals progress / 0.1. Halfway, at 0.05 s, the list is drawn at half
            // height.
            return new Vector3(1 , progress / 0.1f);
        };
        builder.UpdateAlpha += () => 
        {
            // Alpha follows the same ratio and is held at 1 once fully open.
            if (progress >= 0.1f)
            {
                return 1;
            }
            return progress / 0.1f;
        };

        // The list asks to be removed only after closing has finished, so it stays visible while
        // it folds.
        builder.IsDestroy += () => this.Status == PullDownStatus.Closed;

        return builder;
    }

    /// <summary>
    /// Builds one row of the pull-down for a border. The row's look depends on whether it is
    /// selectable and whether it is the border currently shown. A click on it closes the list and
    /// reloads the ranking for that border.
    /// </summary>
    private IVFGameObjectBuilder CreateItemButtonBuilder(EventRankingBorderDto dto, bool isLastItem)
    {
        VFButtonBuilder builder = new VFButtonBuilder ();
        builder.NameAndDepth = RankingDepth.PullDownHighLight;
        builder.SE = ResourceSE.SE_01;
        // Unselectable borders use a shared sliced sprite with a 20% alpha disabled color, and
        // IsEnabled below always returns false for them. Otherwise the shown border gets the
        // highlight texture and the rest a transparent one.
        if (!dto.IsSelectable)
        {
            builder.Sprite = PopUpAtlas.CommonMaskBackground;
            builder.Disabled = new Color(1.0f, 1.0f, 1.0f, 0.2f);
            builder.SpriteType = UIBasicSprite.Type.Sliced;
        }
        else if (dto.BorderId == this.NowDisplayBorder.BorderId) {
            builder.Texture = EventRankingTexture.PulldownHighLight;
        } else {
            builder.Texture = EventRankingTexture.Transparent;
        }


        builder.Width = HighLightWidth;
        // Rows are 34 high, 14 less than the 48-unit pitch used for positions.
        builder.Height = ItemHeight-14;
        builder.Pressed = Color.white;
        if (!dto.IsSelectable)
        {
            builder.IsEnabled += () => false;
        }

        // Rows are stepped every 48 units by dto.SortNumber, not by list index, with offsets 23
        // for the first, 31 for the last and 27 between. SortNumber 2 in a list of five gives -48
        // * 3 + 27 = -117.
        if (dto.SortNumber == 0) {
            builder.LocalPosition = new VFPosition (-2, -48 * (dto.SortNumber + 1) + 23);
        } else if (dto.SortNumber == this.Dto.BorderList.Count - 1) {
            builder.LocalPosition = new VFPosition (-2, -48 * (dto.SortNumber + 1) + 31);
        } else {
            builder.LocalPosition = new VFPosition (-2, -48 * (dto.SortNumber + 1) + 27);
        }

        builder.AddSetting += gameobject => 
        {
            UITexture uiTexture = gameobject.GetComponent<UITexture>();
            // Rows built with a sprite rather than a texture may have no UITexture, so slicing is
            // applied only when one exists.
            if (uiTexture != null) {
                uiTexture.type = UIBasicSprite.Type.Sliced;
                uiTexture.border = new Vector4(2,2,2,2);
            }
        };




        builder.OnClick += () => {
            this.NowDisplayBorder = dto;
            this.Status = PullDownStatus.Closing;
            SessionManager.EventRanking.BorderId = dto.BorderId;
            // Setting IsDestroy makes the current ranking scroll view's IsDestroy callback return
            // true so it is removed while the new ranking loads. The callback clears the flag
            // before building the replacement, so the new view is not removed at once.
            this.IsDestroy = true;
            EventRankingDao dao = new EventRankingDao(
                ranking=>{
                    Dto = ranking;
                    foreach(var borderDto in ranking.BorderList)
                    {
                        if (borderDto.BorderId == ranking.DisplayBorderId)
                        {
                            // The server's DisplayBorderId overrides the clicked border when it
                            // matches one. NowDisplayBorder and the session therefore follow the
                            // reply rather than the click.
                            SessionManager.EventRanking.BorderId = ranking.DisplayBorderId;
                            this.NowDisplayBorder = borderDto;
                        }
                    }
                    this.IsDestroy = false;
                    // Only the scroll view is rebuilt, under the shared Parent panel. The
                    // pull-down and update-date label stay as they were.
                    this.CreateScrollViewBuilder().Create(this.Parent);
                }
                );
            dao.Execute ();
        };

        // ラベルを追加
        builder.Children.Add (this.CreateItemLabelBuilder (dto.BorderBody));

        // 外枠
        if (!isLastItem)
        {
            // A separator line is drawn 22 below every row except the last.
            builder.Children.Add (this.CreatePullDownLineBuilder ());
        }
        return builder;
    }

    /** パターンのラベルを返すビルダーを返す */
    private IVFGameObjectBuilder CreateItemLabelBuilder(IVFMessage text)
    {
        VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = RankingDepth.ItemLabel;
        builder.Message = text;
        builder.FontSize = 16;
        builder.Height = 16;
        builder.Width = 200;
        builder.Alignment = NGUIText.Alignment.Left;

        return builder;
    }

    /** プルダウンの外枠線を返す */
    private IVFGameObjectBuilder CreatePullDownLineBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = RankingDepth.PullDownLine;
        builder.LocalPosition = new VFPosition (0, -22);

        builder.Texture = EventRankingTexture.PulldownLine;
        builder.HasBoxCollider = false;

        return builder;
    }

    /**  スクロールビューを返すビルダーを取得する */
    private IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        VFScrollViewBuilder builder = new VFScrollViewBuilder ();
        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Width = 430;
        builder.Height = 320;
        builder.Position = new VFPosition(0, -155);


        // Tied to the scene-wide IsDestroy flag that pull-down item clicks set and clear around a
        // reload.
        builder.IsDestroy += () => IsDestroy;
        // A null or empty user list returns an empty view with no rows or borders.
        if (this.Dto.UserRankList == null || this.Dto.UserRankList.Count <= 0) {
            return builder;
        }
        // height is the y of row 0. Each row i is placed at height - 84 * i, where 84 is
        // UserFrameHeight + MarginHeight, and each border shifts later rows down by 26 (19 + 7).
        // This first value therefore decides where the list starts scrolled.
        float height = 0;
        if (this.NowDisplayBorder.ScrollPosition == BorderPositionType.Mine)
        {
            int myRankPosition = 0;
            for (int i = 0; i < this.Dto.UserRankList.Count; ++i) {
                if (this.Dto.UserRankList [i].IsMyRank) {
                    // Keeps the last row flagged IsMyRank. Every border in the whole list adds 26
                    // to height, whether it lies above or below that row.
                    myRankPosition = i;
                }
                if (this.Dto.UserRankList [i].PrevBorder != 0)
                {
                    height += BorderImageHeight + MarginHeight;
                }
                
            }

            // Own rank at index 0 or 1 puts row 0 at (320 - 84) / 2 = 118, near the top of the
            // view. Otherwise, with own index 5 and one border above it, height = 26 + 420 = 446,
            // and row 5 lands at 446 - 26 - 420 = 0, the centre of the view.
            if (myRankPosition == 0 || myRankPosition == 1) {
                height = (builder.Height - (UserFrameHeight + MarginHeight))/ 2f;
            } else {
                height += myRankPosition * (UserFrameHeight + MarginHeight);

            }
        }
        else if (this.NowDisplayBorder.ScrollPosition == BorderPositionType.Top)
        {
            // Top mode always uses the 118 start, so row 0 sits at the top of the view.
            height = (builder.Height - (UserFrameHeight + MarginHeight)) / 2f;
        }
        else
        {
            int borderOwnTopUser = 0;
            for (int i = 0; i < this.Dto.UserRankList.Count; ++i)
            {
                if (this.Dto.UserRankList [i].PrevBorder != 0)
                {
                    // Keeps the last index whose row has a border before it, so that row is
                    // scrolled toward the centre. If no row has a border, or only row 0 does, the
                    // start falls back to 118.
                    borderOwnTopUser = i;
                }
            }
            height += borderOwnTopUser * (UserFrameHeight + MarginHeight);

            if (height == 0)
            {
                height = (builder.Height - (UserFrameHeight + MarginHeight)) / 2f;
            }
        }

        for (int i = 0; i < this.Dto.UserRankList.Count; ++i) {
            if (this.Dto.UserRankList[i].PrevBorder != 0) {
                // The border is drawn half a row-step above row i, less half its own 26 pitch.
                // With height 118 and i = 2 that is 118 - 126 - 13 = -21, between row 1 at 34 and
                // row 2.
                builder.Children.Add (this.CreateBorderBuilder (height - (i - 0.5f)*(UserFrameHeight + MarginHeight) - (BorderImageHeight + MarginHeight)/2));

                // Lowering height here pushes this row and all later rows down by 26. Row 2 in the
                // example moves to 92 - 168 = -76.
                height -= BorderImageHeight + MarginHeight;

            }
            builder.Children.Add (this.CreateRankFrameBuilder (this.Dto.UserRankList [i], height - i * (UserFrameHeight + MarginHeight)));
        }
        return builder;
    }

    /** 順位枠を返す */
    private IVFGameObjectBuilder CreateRankFrameBuilder(EventRankingUserDto dto, float positionY)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = RankingDepth.UserFrame;
        builder.Texture = EventRankingTexture.UserFrame;
        builder.Width = 429;
        builder.Height = UserFrameHeight;
        builder.LocalPosition = new VFPosition(0, positionY);

        builder.AddSetting += gameobject => 
        {
            UITexture uitexture = gameobject.GetComponent<UITexture>();
            uitexture.type = UIBasicSprite.Type.Sliced;
            // The 7-pixel corners stay unstretched while the frame is sized to 429 by 77.
            uitexture.border = new Vector4(MarginHeight, MarginHeight, MarginHeight, MarginHeight);
            BoxCollider collider = gameobject.GetComponent<BoxCollider>();
            // The collider's centre moves down 3.5 and its size grows by 7, so it reaches the
            // 7-unit gap below each row without moving its top edge.
            collider.center += new Vector3(0, -MarginHeight/2f);
            collider.size += new Vector3(0, MarginHeight);
        };

        // The player's own row gets a tappable my-file image plus highlight and icon overlays.
        // Other rows get a plain 70x70 image through SetRankMyFileInfo on a fresh builder.
        if (dto.IsMyRank) {
            builder.Children.Add (this.CreateRankSelfMyFileBuilder (dto.MyFile));
            builder.Children.Add (this.CreateMyRankBuilder());
            builder.Children.Add (this.CreateMyRankTapBuilder());
            builder.Children.Add (this.CreateMyRankLetterBuilder());
        } else {
            builder.Children.Add (this.SetRankMyFileInfo (new VFGameObjectBuilder(), dto.MyFile));
        }
        builder.Children.Add (this.CreateUserNameLabelBuilder (dto.UserName));
        builder.Children.Add (this.CreateEventMotedoBuilder());
        builder.Children.Add (this.CreateEventMotedoScoreBuilder (dto.EventMotedoScore));

        // Ranks 1 to 3 use their own images with no number. Every other rank shows the generic
        // rank image with the number drawn over it.
        if (dto.Rank == 1) {
            builder.Children.Add (this.CreateRankImageBuilder (EventRankingTexture.No1));
        } else if (dto.Rank == 2) {
            builder.Children.Add (this.CreateRankImageBuilder (EventRankingTexture.No2));
        } else if (dto.Rank == 3) {
            builder.Children.Add (this.CreateRankImageBuilder (EventRankingTexture.No3));
        } else {
            builder.Children.Add (this.CreateRankImageBuilder (EventRankingTexture.Rank));
            builder.Children.Add (this.CreateRankLabelBuilder (dto.Rank));
        }

        return builder;
    }

    /** ユーザパネルのユーザ名を返すビルダーを返す */
    private IVFGameObjectBuilder CreateUserNameLabelBuilder(IVFMessage text)
    {
        VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = RankingDepth.UserNameLabel;
        builder.Message = text;
        builder.FontSize = 16;
        builder.Height = 16;
        builder.Width = 200;
        builder.LocalPosition = new VFPosition (-30, 13);
        builder.Alignment = NGUIText.Alignment.Left;

        return builder;
    }

    /** ランクラベルを返す */
    private IVFGameObjectBuilder CreateRankLabelBuilder(int rank)
    {
        VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = RankingDepth.RankLabel;
        builder.Message = new VFMessage (rank.ToString ());
        builder.FontSize = 32;
        builder.Height = 32;
        builder.Width = 150;
        builder.FontColor = new Color(0.9f, 0.9f, 0.9f);
        builder.LocalPosition = new VFPosition(125, -10);
        builder.Alignment = NGUIText.Alignment.Right;
        // ShrinkContent fits larger rank numbers into the 150-wide right-aligned label.
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;
    }

    /** 「イベントモテ度」 のラベルを返す */
    private IVFGameObjectBuilder CreateEventMotedoBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = RankingDepth.UserMotedoLabel;
        builder.Message = Message.EventMotedo;
        builder.FontSize = 16;
        builder.Height = 16;
        builder.Width = 150;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.LocalPosition = new VFPosition(-55, -10);
        builder.Alignment = NGUIText.Alignment.Left;

        return builder;
    }

    /** 「イベントモテ度」 のスコアを返す */
    private IVFGameObjectBuilder CreateEventMotedoScoreBuilder(int score)
    {
        VFLabelBuilder builder = new VFLabelBuilder ();
        builder.NameAndDepth = RankingDepth.UserMotedoLabel;
        builder.Message = new VFMessage (score.ToString());
        builder.FontSize = 22;
        builder.Height = 22;
        builder.Width = 180;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.LocalPosition = new VFPosition(58, -10);
        builder.Alignment = NGUIText.Alignment.Left;

        return builder;
    }

    /** 自分のランクを表すフレームを返す */
    private IVFGameObjectBuilder CreateMyRankBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = RankingDepth.MyRank;
        builder.Texture = EventRankingTexture.MyRank;
        builder.Width = 429;
        builder.Height = UserFrameHeight;
        builder.HasBoxCollider = false;

        builder.AddSetting += gameobject => 
        {
            UITexture uitexture = gameobject.GetComponent<UITexture>();
            uitexture.type = UIBasicSprite.Type.Sliced;
            // Sliced borders keep the 44- and 37-pixel right and top parts intact when the overlay
            // is stretched over the 429x77 row.
            uitexture.border = new Vector4(5, 5, 44, 37);
        };

        return builder;
    }

    /// <summary>
    /// Adds the tap icon near the own row's my-file image, drawn at the MyRank depth without a
    /// collider so taps still reach the frame.
    /// </summary>
    private IVFGameObjectBuilder CreateMyRankTapBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = RankingDepth.MyRank;
        builder.Texture = OtokoZukanTexture.RankingMyfileTapIcon;
        builder.HasBoxCollider = false;
        builder.LocalPosition = new VFPosition(-151.5f, -21.5f);

        return builder;
    }

    /// <summary>
    /// Adds the second own-row icon at the upper left, also without a collider.
    /// </summary>
    private IVFGameObjectBuilder CreateMyRankLetterBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = RankingDepth.MyRank;
        builder.Texture = OtokoZukanTexture.RankingMyfileIcon;
        builder.HasBoxCollider = false;
        builder.LocalPosition = new VFPosition(-186.5f, 25.5f);

        return builder;
    }

    /** ボーダーを返している */
    private IVFGameObjectBuilder CreateBorderBuilder(float positionY)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = RankingDepth.Border;
        builder.Texture = EventRankingTexture.Border;
        builder.LocalPosition = new VFPosition(0, positionY);

        return builder;
    }

    /** モテランクの順位を表す画像を返す */
    private IVFGameObjectBuilder CreateRankImageBuilder(IVFTexture texture)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = RankingDepth.RankImage;
        builder.Texture = texture;
        builder.LocalPosition = new VFPosition(175, 1);
        builder.HasBoxCollider = false;

        return builder;
    }

    /** 左端にある応援画像を返す */
    private IVFGameObjectBuilder CreateRankSelfMyFileBuilder(IVFTexture myFile)
    {
        VFButtonBuilder builder = new VFButtonBuilder ();
        UITexture texture = null;
        builder.Pressed = Color.white;
        builder.AddSetting += gameobject => 
        {
            texture = gameobject.GetComponent<UITexture>();
            ButtonUtility.PressedScaleUpEffect(gameobject);
        };

        // Same popup flow as the header image: the new file replaces Dto.MyFile and sets both
        // flags, so the header and this row both refresh.
        builder.OnClick += () => 
        {
            // マイファイルボタンがタップされた時の登録ポップアップ
            MyFilePopupBuildHelper.Create(thumbNailName=>
            {
                this.Dto.MyFile = new DlTexture(thumbNailName);
                this.IsScrollMyFileChanged = true;
                IsMyFileChanged = true;
            });
        };
        // Returns null until a new file is chosen, then hands the texture over once and clears the
        // flag.
        builder.UpdateTexture += () => {
            if (!this.IsScrollMyFileChanged)
            {
                return null;
            }

            // 状態を元に戻す
            this.IsScrollMyFileChanged = false;
            return this.Dto.MyFile;
        };

        // Keeps the row image at 70x70 after any texture change, using the UITexture captured by
        // AddSetting.
        builder.Update += () => {
            if (texture == null) {
                return;
            }

            if (texture.height == 70) {
                return;
            }
            texture.height = 70;
            texture.width = 70;
        };

        // Shared placement, size and texture are applied last by SetRankMyFileInfo, which returns
        // the same builder.
        return this.SetRankMyFileInfo (builder, myFile);
    }

    /** その他ユーザ達の応援ファイルを貼る */
    private IVFGameObjectBuilder SetRankMyFileInfo(VFGameObjectBuilder builder, IVFTexture myFile)
    {
        // Applies the same depth, texture, 70x70 size and left position to any builder it is
        // given. Both the player's tappable row image and other users' plain images use it.
        builder.NameAndDepth = RankingDepth.MyFile;
        builder.Texture = myFile;
        builder.Width = 70;
        builder.Height = 70;
        builder.LocalPosition = new VFPosition(-175, 0);

        return builder;
    }

    #endregion // ユーザランキングビルダー
}   

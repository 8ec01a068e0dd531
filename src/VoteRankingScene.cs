/*
 * Builds a vote ranking screen: a background panel with the player's rank, vote count, avatar
 * image and two tab pairs, and a control panel that holds either the ranking list or the bonus
 * list. Ranking data comes through VoteRankingDao callbacks that store the response in Dto and
 * pick NowDisplayBorder from its border list. The builders read those fields when they run. The
 * selected tab is kept as an int in SessionManager.VoteRanking.TabType. Per-frame UpdateScale and
 * IsDestroy delegates compare that value, so one write swaps which tab images show and which
 * control panel reports itself for destruction. A pull-down of borders runs a small open/close
 * state machine in Status, and picking a border refetches data and rebuilds only the scroll view
 * under Parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class VoteRankingScene : AbstractVFScene
{
    /// <summary>
    /// The callback replaces Dto, then scans every border and adopts the one whose BorderId equals
    /// DisplayBorderId, also storing that id in the session. If several match, the last one wins.
    /// When nothing matches and no border was chosen before, the first border is used, which
    /// requires BorderList to hold at least one entry. The later refetch callbacks repeat the scan
    /// but have no such fallback.
    /// </summary>
    protected override IVFDao Dao
    {
        get
        {
            return new VoteRankingDao(dto =>
            {
                Dto = dto;
                foreach (VoteRankingBorderDto border in dto.BorderList)
                {
                    if (border.BorderId == dto.DisplayBorderId)
                    {
                        SessionManager.VoteRanking.BorderId = dto.DisplayBorderId;
                        NowDisplayBorder = border;
                    }
                }
                if (NowDisplayBorder == null)
                {
                    NowDisplayBorder = dto.BorderList[0];
                }
            });
        }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM01; }
    }

    /// <summary>
    /// The background panel reads Dto while it is built, so the Dao response must already be stored
    /// by then.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            List<IVFPanelBuilder> builderList = new List<IVFPanelBuilder>();
            builderList.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            builderList.Add(FooterBuildHelper.CreateFooterPanel(
                FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
            builderList.Add(CreateBackgroundPanelBuilder());
            return builderList;
        }
    }

    /// <summary>
    /// Layout constants in UI units. ItemHeight is the row pitch of the pull-down list and
    /// MarginHeight is the gap between ranking rows. MarginHeight also sets slice borders and how
    /// far colliders are stretched.
    /// </summary>
    private const int ItemHeight = 48;
    private const int ItemWidth = 230;
    private const int HighLightWidth = 209;
    private const int UserFrameHeight = 77;
    private const int MarginHeight = 7;
    private const int BorderImageHeight = 19;
    /// <summary>
    /// Bonus entries sit at BonusTopPos − (BonusHeight + BonusMargin) × index, a pitch of 102, so
    /// entry 0 is at 82 and entry 2 at −122.
    /// </summary>
    private const float BonusHeight = 88f;
    private const float BonusMargin = 14f;
    private const float BonusTopPos = 82f;

    /// <summary>
    /// Replaced as a whole by every ranking response. The bonus tab's response is never stored
    /// here, so it keeps the last ranking data while the bonus tab is shown.
    /// </summary>
    private VoteRankingDto Dto;
    /// <summary>
    /// Name-and-depth keys for the background panel's children. Each tab has an On and an Off
    /// element, and which one shows is chosen by scale rather than by rebuilding.
    /// </summary>
    private enum Depth
    {
        Background,
        WhatsRanking,
        WithinBonusRange,
        MyRankingLabel,
        MyVoteCountLabel,
        MyFile,
        RankingBonusTabOff,
        RankingTabOff,
        RankingBonusTabOn,
        RankingTabOn,
    }

    /// <summary>
    /// Two flags for one change: the header avatar consumes IsMyFileChanged and the ranking-row
    /// avatar consumes IsScrollMyFileChanged. Each UpdateTexture clears only its own flag, so both
    /// images pick up a new picture no matter which one opened the popup.
    /// </summary>
    private bool IsMyFileChanged;
    private bool IsScrollMyFileChanged;

    public override void Init()
    {
        // The ranking panel is built from a coroutine that yields one frame first, so it is
        // created after the scene's own panels.
        VFSceneManager.SceneController.StartCoroutine(CreateRankingTab());
    }

    /**
     * ------------------------------------------------
     * Background
     * ------------------------------------------------
     */
    private IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Background;
        panelBuilder.Children.Add(CreateBackgroundBuilder());
        panelBuilder.Children.Add(CreateWhatsVoteRankingButtonBuilder());
        panelBuilder.Children.Add(CreateRankingLabelBuilder());
        panelBuilder.Children.Add(CreateVoteCountLabelBuilder());
        panelBuilder.Children.Add(CreateMyFileBuilder());
        panelBuilder.Children.Add(CreateRankingTabOnBuilder());
        panelBuilder.Children.Add(CreateRankingTabOffBuilder());
        panelBuilder.Children.Add(CreateRankingBonusTabOnBuilder());
        panelBuilder.Children.Add(CreateRankingBonusTabOffBuilder());
        if (Dto.IsWithinBonusRange)
        {
            panelBuilder.Children.Add(CreateWithinBonusRangeBuilder());
        }
        return panelBuilder;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = VoteRankingTexture.Background;
        return builder;
    }

    /// <summary>
    /// The avatar is 90 square when no picture is set and 106 when one is. The UITexture is
    /// captured in the constructor callback so that Update can resize it. Tapping opens the picture
    /// popup, and its callback swaps Dto.MyFile and raises both change flags.
    /// </summary>
    private IVFGameObjectBuilder CreateMyFileBuilder()
    {
        UITexture image = null;
        VFButtonBuilder builder = new VFButtonBuilder(gameobject =>
        {
            image = gameobject.GetComponent<UITexture>();
        });

        builder.NameAndDepth = Depth.MyFile;
        builder.Texture = Dto.MyFile;
        builder.SE = ResourceSE.SE_01;
        
        if (!Dto.IsMyFileSet)
        {
            builder.Width = 90;
            builder.Height = 90;
        }
        else
        {
            builder.Width = 106;
            builder.Height = 106;
        }
        builder.LocalPosition = new VFPosition(-130f, 189f, 0f);

        builder.OnClick += () =>
        {
            MyFilePopupBuildHelper.Create(thumbNailName =>
            {
                Dto.MyFile = new DlTexture(thumbNailName);
                IsMyFileChanged = true;
                IsScrollMyFileChanged = true;
            });
        };

        // Returning null leaves the texture as it is, so a new texture is handed over exactly once
        // per change.
        builder.UpdateTexture += () =>
        {
            if (!IsMyFileChanged)
            {
                return null;
            }
            IsMyFileChanged = false;
            return Dto.MyFile;
        };

        // サイズが変わらないので、常時実行(テクスチャの変化時だけでよい)
        builder.Update += () =>
        {
            // Until the constructor callback has run there is no widget to resize. After that, any
            // height other than 106, including the initial 90 or a size taken from a newly loaded
            // texture, is set back to 106 × 106 on the next Update.
            if (image == null)
            {
                return;
            }
            if (image.height == 106)
            {
                return;
            }
            image.height = 106;
            image.width = 106;
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateWhatsVoteRankingButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.WhatsRanking;
        builder.Texture = VoteRankingTexture.WhatsVoteRanking;
        builder.Position = new VFPosition(197f, 316f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // Opens the explanatory popup about vote ranking. The button scales up while pressed
        // through PressedScaleUpEffect.
        builder.OnClick += () => WhatsVoteRankingBuildHelper.Create();
        return builder;
    }

    private IVFGameObjectBuilder CreateWithinBonusRangeBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(gameobject =>
        {
            UIWidget widget = gameobject.GetComponent<UIWidget>();
            // With a bottom pivot, the position (43, 297) refers to the balloon's bottom edge, and
            // the animation works around that point.
            widget.pivot = UIWidget.Pivot.Bottom;
        });
        builder.NameAndDepth = Depth.WithinBonusRange;
        builder.Texture = VoteRankingTexture.WithinBonusRange;
        builder.Animation = new EventRankingBalloonEffectAnimation();
        builder.Position = new VFPosition(43f, 297f, 0f);
        return builder;
    }

    /**
     * 「My]3」の部分
     */
    private IVFGameObjectBuilder CreateRankingLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.MyRankingLabel;
        // A rank of 0 shows the NoRank message instead of a number. ShrinkContent makes long text
        // smaller to fit the 110 width.
        builder.Message = Dto.Rank == 0 ? Message.NoRank : new VFMessage(Dto.Rank.ToString());
        builder.FontSize = 31;
        builder.Height = 31;
        builder.Width = 110;
        builder.LocalPosition = new VFPosition(78f, 213f, 0f);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;
    }

    /**
     * 「1492票」の部分
     */
    private IVFGameObjectBuilder CreateVoteCountLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.MyVoteCountLabel;
        // Only the number is shown here, with no unit appended.
        builder.Message = new VFMessage(Dto.VoteCount.ToString());
        builder.FontSize = 20;
        builder.Height = 20;
        builder.Width = 80;
        builder.LocalPosition = new VFPosition(159f, 167f, 0f);
        builder.FontColor = new Color(0.35f, 0.35f, 0.35f);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;
    }

    /**
     * 投票タブ(選択中)
     */
    private IVFGameObjectBuilder CreateRankingTabOnBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.RankingTabOn;
        builder.Texture = VoteRankingTexture.RankingTabOn;
        builder.Position = new VFPosition(-81f, 91.5f, 0f);
        // Visible whenever TabType is anything other than RankingBonus, including 0 before any tab
        // was picked. RankingBonusTabOff uses the same test and the other two tab elements use the
        // opposite one, so exactly one element of each pair has scale one.
        builder.UpdateScale += () =>
        {
            return SessionManager.VoteRanking.TabType != (int)TabType.RankingBonus ? Vector3.one : Vector3.zero;
        };
        return builder;
    }

    /**
     * 投票タブ(非選択)
     */
    private IVFGameObjectBuilder CreateRankingTabOffBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.RankingTabOff;
        builder.Texture = VoteRankingTexture.RankingTabOff;
        builder.Position = new VFPosition(-125f, 84f, 0);
        builder.SE = ResourceSE.SE_01;
        // Starts at zero scale, so it stays hidden until UpdateScale runs.
        builder.LocalScale = new Vector3(0, 0);
        builder.UpdateScale += () =>
        {
            return SessionManager.VoteRanking.TabType != (int)TabType.RankingBonus ? Vector3.zero : Vector3.one;
        };
        builder.OnClick += delegate()
        {
            // The stored border id is cleared before the request. Setting TabType to VoteRanking
            // makes the bonus panel's IsDestroy delegate report true on its next check.
            SessionManager.VoteRanking.BorderId = 0;
            SessionManager.VoteRanking.TabType = (int)TabType.VoteRanking;
            // Same border scan as the scene's Dao, but with no first-entry fallback: if no border
            // matches DisplayBorderId, NowDisplayBorder keeps its previous value. The ranking
            // panel is then rebuilt from the new Dto.
            IVFDao dao = new VoteRankingDao(delegate(VoteRankingDto dto)
            {
                Dto = dto;
                foreach (VoteRankingBorderDto border in dto.BorderList)
                {
                    if (border.BorderId == dto.DisplayBorderId)
                    {
                        SessionManager.VoteRanking.BorderId = dto.DisplayBorderId;
                        NowDisplayBorder = border;
                    }
                }
                CreateRankingTabPanelBuilder().Create();
            });
            dao.Execute();
        };
        return builder;
    }

    /**
     * ファンボタン(選択中)
     */
    private IVFGameObjectBuilder CreateRankingBonusTabOnBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.RankingBonusTabOn;
        builder.Texture = VoteRankingTexture.RankingBonusTabOn;
        builder.Position = new VFPosition(84f, 91.5f, 0f);
        // Hidden at creation like RankingTabOff. It appears only while TabType is RankingBonus.
        builder.LocalScale = new Vector3(0, 0);
        builder.UpdateScale += () =>
        {
            return SessionManager.VoteRanking.TabType != (int)TabType.RankingBonus ? Vector3.zero : Vector3.one;
        };
        return builder;
    }

    /**
     * ファンボタン(非選択)
     */
    private IVFGameObjectBuilder CreateRankingBonusTabOffBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.RankingBonusTabOff;
        builder.Texture = VoteRankingTexture.RankingBonusTabOff;
        builder.Position = new VFPosition(128f, 84f, 0);
        builder.SE = ResourceSE.SE_01;
        builder.UpdateScale += () =>
        {
            return SessionManager.VoteRanking.TabType != (int)TabType.RankingBonus ? Vector3.one : Vector3.zero;
        };
        builder.OnClick += delegate()
        {
            // Writing TabType first makes the ranking panel's IsDestroy delegate report true. The
            // bonus panel is built only once the bonus data arrives, and that data is passed
            // straight to the builder rather than stored in Dto.
            SessionManager.VoteRanking.TabType = (int)TabType.RankingBonus;
            IVFDao dao = new VoteRankingBonusDao(delegate(VoteRankingBonusTabDto dto)
            {
                CreateRankingBonusTabPanelBuilder(dto).Create();
            });
            dao.Execute();
        };
        return builder;
    }

    /**
     * ------------------------------------------------
     * ListView
     * ------------------------------------------------
     */
    private enum TabType
    {
        VoteRanking = 1,
        RankingBonus = 2
    }

    private IEnumerator CreateRankingTab()
    {
        // Waits one frame before building the ranking panel.
        yield return 0;
        CreateRankingTabPanelBuilder().Create();
    }

    /// <summary>
    /// Root of whichever control panel was created last, ranking or bonus. An item click builds its
    /// replacement scroll view under this object.
    /// </summary>
    private GameObject Parent;

    /// <summary>
    /// Re-selects NowDisplayBorder from the session's BorderId, keeping the current border when
    /// none matches. While the ranking is being calculated, the pull-down, list and update date are
    /// replaced by a calculating image and label.
    /// </summary>
    private IVFPanelBuilder CreateRankingTabPanelBuilder()
    {
        foreach (VoteRankingBorderDto border in Dto.BorderList)
        {
            if (border.BorderId == SessionManager.VoteRanking.BorderId)
            {
                NowDisplayBorder = border;
            }
        }

        VFPanelBuilder builder = new VFPanelBuilder(gameObject =>
        {
            Parent = gameObject;
        });
        builder.NameAndDepth = PanelDepth.Control;
        // 集計中でなかったら[CreatePullDownPanelBuilder, CreateScrollViewBuilder, CreateUpdateDateLabelBuilder]
        // 集計中だったら[CreateCalculatingImageBuilder, CreateCalculatingLabelBuilder]
        if (!Dto.IsCalculating)
        {
            builder.Children.Add(CreatePullDownPanelBuilder());
            builder.Children.Add(CreateScrollViewBuilder());
            builder.Children.Add(CreateUpdateDateLabelBuilder());
        }
        else
        {
            builder.Children.Add(CreateCalculatingImageBuilder());
            builder.Children.Add(CreateCalculatingLabelBuilder());
        }
        // Reports true once the bonus tab is chosen. The bonus panel's own delegate uses the
        // inverse test.
        builder.IsDestroy += () => SessionManager.VoteRanking.TabType == (int)TabType.RankingBonus;
        return builder;
    }

    private enum RankingDepth
    {
        CalculatingImage,
        CalculatingLabel,
        UpdateDate,
        MaskButton,

        // Pulldown
        PullDownList,
        PullDownLine,
        PullDownHighLight,
        ItemLabel,
        PullDown,
        PullDownLabel,

        // Scrollview
        UserFrame,
        Border,
        RankImage,
        RankLabel,
        MyFile,
        UserNameLabel,
        UserGradeLabel,
        UserVoteCountLabel,
        MyRank
    }

    private IVFGameObjectBuilder CreateCalculatingImageBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = RankingDepth.CalculatingImage;
        builder.Texture = VoteRankingTexture.CalculatingImage;
        builder.Position = new VFPosition(0f, -100f, 0f);
        return builder;
    }

    private IVFGameObjectBuilder CreateCalculatingLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingDepth.CalculatingLabel;
        builder.Position = new VFPosition(0f, -225f, 0f);
        // Shows Dto.AnnounceDate in up to four centred lines inside a 410 × 77 box.
        builder.Message = Dto.AnnounceDate;
        builder.FontSize = 18;
        builder.Width = 410;
        builder.Height = UserFrameHeight;
        builder.MaxLine = 4;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.FontColor = StringUtil.HexToColor("#8294a3");
        return builder;
    }

    /// <summary>
    /// The pull-down's state machine. A button click moves Closed or Closing to Opening, and
    /// Opening or Opened to Closing. The list's Update finishes Opening → Opened and Closing →
    /// Closed after 0.1 s. The mask and the item buttons only ever set Closing.
    /// </summary>
    private enum PullDownStatus
    {
        Closed, Opening, Opened, Closing
    }
    /// <summary>
    /// Shared by the pull-down button, its label, the list, the mask and every item button, so only
    /// one pull-down can be driven at a time.
    /// </summary>
    private PullDownStatus Status;
    /// <summary>
    /// True from an item click until its ranking response arrives. The ranking scroll view returns
    /// this from its IsDestroy delegate.
    /// </summary>
    private bool IsDestroy;

    private IVFPanelBuilder CreatePullDownPanelBuilder()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Foreground;
        builder.Children.Add(CreateSortPullDownBuilder());
        return builder;
    }

    /// <summary>
    /// The captured parent receives the list and the mask as extra children when the pull-down
    /// opens.
    /// </summary>
    private IVFGameObjectBuilder CreateSortPullDownBuilder()
    {
        GameObject parent = null;
        VFButtonBuilder builder = new VFButtonBuilder(gameObject =>
        {
            parent = gameObject;
        });
        builder.NameAndDepth = RankingDepth.PullDown;
        builder.Texture = VoteRankingTexture.PulldownBase;
        builder.Width = ItemWidth;
        builder.LocalPosition = new VFPosition(-90f, 31f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameobject =>
        {
            UITexture uiTexture = gameobject.GetComponent<UITexture>();
            uiTexture.type = UIBasicSprite.Type.Sliced;
            // NGUI borders are left, bottom, right, top. Stretching the base to 230 wide keeps the
            // left 7 and right 35 units unscaled.
            uiTexture.border = new Vector4(MarginHeight, 0, 35f, 0);
        };
        builder.Children.Add(CreateCurrentSelectedSortTypeLabelBuilder());
        builder.OnClick += () =>
        {
            switch (Status)
            {
                case PullDownStatus.Closed:
                case PullDownStatus.Closing:
                    Status = PullDownStatus.Opening;
                    break;
                case PullDownStatus.Opening:
                case PullDownStatus.Opened:
                    Status = PullDownStatus.Closing;
                    break;
            }
            // A child count of 1 means only the label is attached, because the list and mask from
            // an earlier open have been destroyed. When the pull-down is reopened during Closing,
            // the old list is still a child, so nothing new is created and the existing list
            // animates back open.
            if (Status == PullDownStatus.Opening && parent.transform.childCount == 1)
            {
                CreateListBaseBuildHelper().Create(parent);
                CreateMaskButtonBuilder().Create(parent);
            }
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateCurrentSelectedSortTypeLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingDepth.PullDownLabel;
        builder.LocalPosition = new VFPosition(-12f - 0.2f, 1f, 0f);
        builder.Message = NowDisplayBorder.BorderBody;
        builder.FontSize = 17;
        builder.FontColor = Color.white;
        builder.Width = 185;
        builder.Height = 17;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.MaxLine = 1;
        // Returns null, which leaves the text unchanged, except while Closing. Closing is when an
        // item click has just replaced NowDisplayBorder, so the label picks up the new border's
        // text.
        builder.UpdateText += () =>
        {
            if (Status != PullDownStatus.Closing)
            {
                return null;
            }
            return NowDisplayBorder.BorderBody;
        };
        return builder;
    }

    /// <summary>
    /// A full body-area button behind the open list: tapping anywhere outside the list closes it.
    /// Its IsDestroy fires as soon as Status is Closing, whatever set it.
    /// </summary>
    private IVFGameObjectBuilder CreateMaskButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = RankingDepth.MaskButton;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Height = (int)ScreenUtil.BodyAreaHeight;
        builder.Position = ScreenUtil.BodyAreaPosition;
        builder.OnClick += () =>
        {
            Status = PullDownStatus.Closing;
        };
        builder.IsDestroy += () => Status == PullDownStatus.Closing;
        return builder;
    }

    private IVFGameObjectBuilder CreateUpdateDateLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingDepth.UpdateDate;
        builder.LocalPosition = new VFPosition(123f, 28f, 0f);
        builder.Message = Dto.UpdateDate;
        builder.FontSize = 12;
        builder.Width = 150;
        builder.Height = 24;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.FontColor = new Color(0.35f, 0.35f, 0.35f);
        return builder;
    }

    private IVFGameObjectBuilder CreateListBaseBuildHelper()
    {
        // Animation time in seconds, kept per list instance from 0 to 0.1. It drives both the
        // vertical scale and the alpha of the list.
        float progress = 0f;

        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = RankingDepth.PullDownList;
        builder.Texture = VoteRankingTexture.PulldownList;
        builder.Width = ItemWidth;
        // For n borders the list is 48 × (n − 2) + 95 tall, so 4 borders give 48 × 2 + 95 = 191.
        builder.Height = ItemHeight * (Dto.BorderList.Count - 2) + 95;
        builder.LocalPosition = new VFPosition(0f, -18f, 0f);
        // Created flattened to zero height and grown by UpdateScale. The top pivot set below makes
        // it unfold downward from its top edge.
        builder.LocalScale = new Vector3(1f, 0f);
        if (Dto.BorderList != null)
        {
            for (int i = 0; i < Dto.BorderList.Count; i++)
            {
                builder.Children.Add(CreateItemButtonBuilder(Dto.BorderList[i], i == Dto.BorderList.Count - 1));
            }
        }
        builder.AddSetting += gameobject =>
        {
            UITexture uiTexture = gameobject.GetComponent<UITexture>();
            uiTexture.type = UIBasicSprite.Type.Sliced;
            uiTexture.border = new Vector4(0f, 15f, 0f, 15f);
            uiTexture.pivot = UIWidget.Pivot.Top;
        };
        // Each frame moves progress by deltaTime in the direction of Status and clamps it. For
        // example, 0.05 s into Opening, scale y and alpha are both 0.5, and at 0.1 the state
        // becomes Opened.
        builder.Update += () =>
        {
            switch (Status)
            {
                case PullDownStatus.Closed:
                    break;
                case PullDownStatus.Closing:
                    progress -= Time.deltaTime;
                    if (progress <= 0)
                    {
                        progress = 0f;
                        Status = PullDownStatus.Closed;
                    }
                    break;
                case PullDownStatus.Opened:
                    break;
                case PullDownStatus.Opening:
                    progress += Time.deltaTime;
                    if (progress >= 0.1f)
                    {
                        progress = 0.1f;
                        Status = PullDownStatus.Opened;
                    }
                    break;
            }
        };
        builder.UpdateScale += () =>
        {
            return new Vector3(1, progress / 0.1f);
        };
        builder.UpdateAlpha += () =>
        {
            if (progress >= 0.1f)
            {
                return 1f;
            }
            return progress / 0.1f;
        };
        // The list exists only after a click has set Status to Opening, so this does not fire at
        // creation. It removes the list once a close animation ends.
        builder.IsDestroy += () => Status == PullDownStatus.Closed;
        return builder;
    }

    /// <summary>
    /// The border currently chosen. It supplies the pull-down label text, decides which item is
    /// highlighted and, through ScrollPosition, sets the scroll view's starting offset.
    /// </summary>
    private VoteRankingBorderDto NowDisplayBorder;

    /// <summary>
    /// An item that cannot be selected gets a faded mask sprite and an IsEnabled that always
    /// returns false. Only the selectable item matching NowDisplayBorder gets the highlight
    /// texture. Each item is 48 − 2 × 7 = 34 high.
    /// </summary>
    private IVFGameObjectBuilder CreateItemButtonBuilder(VoteRankingBorderDto dto, bool isLastItem)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = RankingDepth.PullDownHighLight;
        builder.SE = ResourceSE.SE_01;
        if (!dto.IsSelectable)
        {
            builder.Sprite = PopUpAtlas.CommonMaskBackground;
            builder.Disabled = new Color(1f, 1f, 1f, 0.2f);
            builder.SpriteType = UIBasicSprite.Type.Sliced;
        }
        else
        {
            if (dto.BorderId == NowDisplayBorder.BorderId)
            {
                builder.Texture = VoteRankingTexture.PulldownHighLight;
            }
        }
        builder.Width = HighLightWidth;
        builder.Height = ItemHeight - MarginHeight * 2;
        builder.Pressed = Color.white;
        if (!dto.IsSelectable)
        {
            builder.IsEnabled += () =>
            {
                return false;
            };
        }
        // The y position comes from dto.SortNumber, not from the loop index, as −48 × (SortNumber
        // + 1) plus 23 for the first, 31 for the last and 27 otherwise. With 4 borders, SortNumber
        // 0 sits at −25, 2 at −117 and 3 at −161.
        if (dto.SortNumber == 0)
        {
            builder.LocalPosition = new VFPosition(-2f, -ItemHeight * (dto.SortNumber + 1) + 23f, 0f);
        }
        else if (dto.SortNumber == Dto.BorderList.Count - 1)
        {
            builder.LocalPosition = new VFPosition(-2f, -ItemHeight * (dto.SortNumber + 1) + 31f, 0f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(-2f, -ItemHeight * (dto.SortNumber + 1) + 27f, 0f);
        }
        builder.AddSetting += gameobject =>
        {
            UITexture uiTexture = gameobject.GetComponent<UITexture>();
            // Skipped when the object has no UITexture component.
            if (uiTexture != null)
            {
                uiTexture.type = UIBasicSprite.Type.Sliced;
                uiTexture.border = new Vector4(2f, 2f, 2f, 2f);
            }
        };

        // Setting Status to Closing starts the close animation, removes the mask and lets the
        // label show the new border. IsDestroy is raised so the current scroll view reports itself
        // for destruction while the request runs.
        builder.OnClick += () =>
        {
            NowDisplayBorder = dto;
            Status = PullDownStatus.Closing;
            SessionManager.VoteRanking.BorderId = dto.BorderId;

            IsDestroy = true;
            IVFDao dao = new VoteRankingDao(ranking =>
            {
                Dto = ranking;
                foreach (VoteRankingBorderDto border in ranking.BorderList)
                {
                    if (border.BorderId == ranking.DisplayBorderId)
                    {
                        SessionManager.VoteRanking.BorderId = ranking.DisplayBorderId;
                        NowDisplayBorder = border;
                    }
                }
                // Must be cleared before Create: the new scroll view's IsDestroy delegate reads
                // this same field and would report true at once.
                IsDestroy = false;
                CreateScrollViewBuilder().Create(Parent);
            });
            dao.Execute();
        };
        builder.Children.Add(CreateItemLabelBuilder(dto.BorderBody));
        // No separator line is drawn after the bottom item.
        if (!isLastItem)
        {
            builder.Children.Add(CreatePullDownLineBuilder());
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateItemLabelBuilder(IVFMessage text)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingDepth.ItemLabel;
        builder.Message = text;
        builder.FontSize = 16;
        builder.Height = 16;
        builder.Width = 200;
        builder.Alignment = NGUIText.Alignment.Left;
        return builder;
    }

    private IVFGameObjectBuilder CreatePullDownLineBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = RankingDepth.PullDownLine;
        builder.Texture = VoteRankingTexture.PulldownLine;
        builder.LocalPosition = new VFPosition(0, -22f, 0);
        builder.HasBoxCollider = false;
        return builder;
    }

    private IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        const int ScrollViewWidth = 430;
        const int ScrollViewHeight = 320;
        VFScrollViewBuilder builder = new VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Width = ScrollViewWidth;
        builder.Height = ScrollViewHeight;
        builder.Position = new VFPosition(0f, -155f, 0f);
        // Returns the shared IsDestroy field, so every ranking scroll view built so far reports
        // together.
        builder.IsDestroy += () => IsDestroy;

        // With no user ranks, an empty scroll view is returned.
        if (Dto.UserRankList == null || Dto.UserRankList.Count <= 0)
        {
            return builder;
        }
        // Rows sit at positionY − i × 84, the row pitch being 77 + 7. Each border marker before a
        // row pushes that row and all later rows down by 26, so positionY is the y of row 0 plus
        // the room needed for the markers, chosen to bring a target row into view.
        float positionY = 0f;
        if (NowDisplayBorder.ScrollPosition == BorderPositionType.Mine)
        {
            // For Mine, the target is the last row marked IsMyRank, and every marker in the list
            // adds 26. If the own row is at index 5 with one marker before it, positionY = 26 + 5
            // × 84 = 446, which puts row 5 at 446 − 26 − 420 = 0, the centre of the view.
            int scrollPos = 0;
            for (int i = 0; i < Dto.UserRankList.Count; i++)
            {
                if (Dto.UserRankList[i].IsMyRank)
                {
                    scrollPos = i;
                }
                if (Dto.UserRankList[i].PrevBorder != 0)
                {
                    positionY += 26f;
                }
            }
            // Rows 0 and 1 are already visible, so the list starts at the top: (320 − 77 − 7) / 2
            // = 118.
            if (scrollPos == 0 || scrollPos == 1)
            {
                positionY = (builder.Height - UserFrameHeight - MarginHeight) / 2f;
            }
            else
            {
                positionY += (scrollPos * (UserFrameHeight + MarginHeight));
            }
        }
        else if (NowDisplayBorder.ScrollPosition == BorderPositionType.Top)
        {
            positionY = (builder.Height - UserFrameHeight - MarginHeight) / 2f;
        }
        else
        {
            // For other ScrollPosition values, the target is the last row that has a marker before
            // it. A marker at index 3 gives positionY = 252, so the marker is drawn at 252 − 2.5 ×
            // 84 − 13 = 29 and row 3 at 252 − 26 − 252 = −26. A result of 0 falls back to the top
            // offset of 118.
            int scrollPos = 0;
            for(int i = 0; i < Dto.UserRankList.Count; i++)
            {
                if (Dto.UserRankList[i].PrevBorder != 0)
                {
                    scrollPos = i;
                }
            }
            positionY += (scrollPos * (UserFrameHeight + MarginHeight));
            if (positionY == 0)
            {
                positionY = (builder.Height - UserFrameHeight - MarginHeight) / 2f;
            }
        }
        // Rankingの作成
        for (int i = 0; i < Dto.UserRankList.Count; i++)
        {
            // 境目の表示
            if (Dto.UserRankList[i].PrevBorder != 0)
            {
                // Each marker's y is taken from positionY before the 26 shift, half a pitch above
                // row i and 13 lower.
                builder.Children.Add(CreateBorderBuilder(positionY - (i - 0.5f) * (UserFrameHeight + MarginHeight) - 13f));
                positionY -= 26f;
            }
            // ランキング
            builder.Children.Add(CreateRankFrameBuilder(Dto.UserRankList[i], positionY - i * (UserFrameHeight + MarginHeight)));
        }


        return builder;
    }

    /// <summary>
    /// The collider is extended by 7 downward (centre −3.5, size +7) so that the gap under each row
    /// still belongs to a frame. The player's own row gets a tappable avatar, a highlight overlay
    /// and two icons, while other rows get a plain 70 × 70 avatar. The grade label is added only
    /// when Grade is not null.
    /// </summary>
    private IVFGameObjectBuilder CreateRankFrameBuilder(VoteRankingUserDto dto, float positionY)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = RankingDepth.UserFrame;
        builder.Texture = VoteRankingTexture.UserFrame;
        builder.Width = 429;
        builder.Height = UserFrameHeight;
        builder.LocalPosition = new VFPosition(0f, positionY, 0f);
        builder.AddSetting += gameobject =>
        {
            UITexture uiTexture = gameobject.GetComponent<UITexture>();
            uiTexture.type = UIBasicSprite.Type.Sliced;
            uiTexture.border = new Vector4(MarginHeight, MarginHeight, MarginHeight, MarginHeight);
            BoxCollider collider = gameobject.GetComponent<BoxCollider>();
            collider.center += new Vector3(0, - MarginHeight / 2f);
            collider.size += new Vector3(0, MarginHeight);
        };

        if (dto.IsMyRank)
        {
            builder.Children.Add(CreateRankSelfMyFileBuilder(dto.MyFile));
            builder.Children.Add(CreateMyRankBuilder());
            builder.Children.Add(CreateMyRankTapBuilder());
            builder.Children.Add(CreateMyRankLetterBuilder());
        }
        else
        {
            builder.Children.Add(SetRankMyFileInfo(new VFGameObjectBuilder(), dto.MyFile));
        }
        builder.Children.Add(CreateUserNameLabelBuilder(dto.UserName));
        builder.Children.Add(CreateVoteCountBuilder());
        if (dto.Grade != null)
        {
            builder.Children.Add(CreateUserGradeLabelBuilder(dto.Grade));
        }
        builder.Children.Add(CreateVoteCountScoreBuilder(dto.VoteCount));
        // Rankには1位、2位、3位のimage、ないときは数字のテクスチャがあてはまる
        if (dto.Rank == 1)
        {
            builder.Children.Add(CreateRankImageBuilder(VoteRankingTexture.No1));
        }
        else if (dto.Rank == 2)
        {
            builder.Children.Add(CreateRankImageBuilder(VoteRankingTexture.No2));
        }
        else if (dto.Rank == 3)
        {
            builder.Children.Add(CreateRankImageBuilder(VoteRankingTexture.No3));
        }
        else
        {
            builder.Children.Add(CreateRankImageBuilder(VoteRankingTexture.Rank));
            builder.Children.Add(CreateRankLabelBuilder(dto.Rank));
        }
        return builder;
    }

    private IVFGameObjectBuilder CreateUserNameLabelBuilder(IVFMessage text)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingDepth.UserNameLabel;
        builder.Message = text;
        builder.FontSize = 15;
        builder.Height = 15;
        builder.Width = 200;
        builder.LocalPosition = new VFPosition(-30, 1, 0);
        builder.Alignment = NGUIText.Alignment.Left;
        return builder;
    }

    private IVFGameObjectBuilder CreateUserGradeLabelBuilder(IVFMessage grade)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingDepth.UserGradeLabel;
        builder.Message = grade;
        builder.FontSize = 15;
        builder.Height = 15;
        builder.Width = 300;
        builder.LocalPosition = new VFPosition(20f, 21f, 0f);
        builder.Alignment = NGUIText.Alignment.Left;
        builder.FontColor = StringUtil.HexToColor("#ff75c0");
        return builder;
    }

    private IVFGameObjectBuilder CreateRankLabelBuilder(int rank)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingDepth.RankLabel;
        builder.Message = new VFMessage(rank.ToString());
        builder.FontSize = 32;
        builder.Height = 32;
        builder.Width = 150;
        builder.FontColor = new Color(0.9f, 0.9f, 0.9f);
        builder.LocalPosition = new VFPosition(125f, -10f, 0f);
        builder.Alignment = NGUIText.Alignment.Right;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;
    }

    private IVFGameObjectBuilder CreateVoteCountBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingDepth.UserVoteCountLabel;
        // A fixed caption left of the score. It shares the UserVoteCountLabel key with the score
        // label.
        builder.Message = Message.VoteCountAmount;
        builder.FontSize = 16;
        builder.Height = 16;
        builder.Width = 150;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.LocalPosition = new VFPosition(-55, -20, 0);
        builder.Alignment = NGUIText.Alignment.Left;
        return builder;
    }

    private IVFGameObjectBuilder CreateVoteCountScoreBuilder(int score)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingDepth.UserVoteCountLabel;
        // The score is printed followed by the vote unit character.
        builder.Message = new VFMessage(score + "票");
        builder.FontSize = 22;
        builder.Height = 22;
        builder.Width = 180;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.LocalPosition = new VFPosition(45f, -20f, 0f);
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;
    }

    private IVFGameObjectBuilder CreateMyRankBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = RankingDepth.MyRank;
        builder.Texture = VoteRankingTexture.MyRank;
        builder.Width = 429;
        builder.Height = 77;
        builder.HasBoxCollider = false;
        builder.AddSetting += gameobject =>
        {
            UITexture uiTexture = gameobject.GetComponent<UITexture>();
            uiTexture.type = UIBasicSprite.Type.Sliced;
            // Border order is left, bottom, right, top. The right 44 and top 37 stay unstretched
            // when the overlay is sized to the full 429 × 77 frame.
            uiTexture.border = new Vector4(5f, 5f, 44f, 37f);
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateMyRankTapBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = RankingDepth.MyRank;
        builder.Texture = OtokoZukanTexture.RankingMyfileTapIcon;
        // Neither icon has a collider, so taps reach the avatar button they sit on.
        builder.HasBoxCollider = false;
        builder.LocalPosition = new VFPosition(-151.5f, -21.5f, 0f);
        return builder;
    }

    private IVFGameObjectBuilder CreateMyRankLetterBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = RankingDepth.MyRank;
        builder.Texture = OtokoZukanTexture.RankingMyfileIcon;
        builder.HasBoxCollider = false;
        builder.LocalPosition = new VFPosition(-186.5f, 25.5f, 0f);
        return builder;
    }

    private IVFGameObjectBuilder CreateBorderBuilder(float positionY)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = RankingDepth.Border;
        builder.Texture = VoteRankingTexture.Border;
        builder.LocalPosition = new VFPosition(0f, positionY, 0f);
        return builder;
    }

    private IVFGameObjectBuilder CreateRankImageBuilder(IVFTexture texture)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = RankingDepth.RankImage;
        builder.Texture = texture;
        builder.LocalPosition = new VFPosition(175f, 1f, 0f);
        builder.HasBoxCollider = false;
        return builder;
    }

    /// <summary>
    /// Opens the same picture popup as the header avatar and raises both flags. Its UpdateTexture
    /// consumes only IsScrollMyFileChanged. The widget is captured in AddSetting, and Update holds
    /// it at 70 × 70 when a new texture changes its size.
    /// </summary>
    private IVFGameObjectBuilder CreateRankSelfMyFileBuilder(IVFTexture myFile)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        UITexture image = null;

        builder.Pressed = Color.white;
        builder.AddSetting += gameobject =>
        {
            image = gameobject.GetComponent<UITexture>();
            ButtonUtility.PressedScaleUpEffect(gameobject);
        };

        builder.OnClick += () =>
        {
            MyFilePopupBuildHelper.Create(thumbNailName =>
            {
                Dto.MyFile = new DlTexture(thumbNailName);
                IsScrollMyFileChanged = true;
                IsMyFileChanged = true;
            });
        };

        builder.UpdateTexture += () =>
        {
            if (!IsScrollMyFileChanged)
            {
                return null;
            }
            IsScrollMyFileChanged = false;
            return Dto.MyFile;
        };

        builder.Update += () =>
        {
            if (image == null)
            {
                return;
            }
            if (image.height == 70)
            {
                return;
            }
            image.height = 70;
            image.width = 70;
        };

        return SetRankMyFileInfo(builder, myFile);
    }

    /// <summary>
    /// Applies the row-avatar key, texture, 70 × 70 size and left-side position. Both the plain
    /// avatar and the player's button avatar use it.
    /// </summary>
    private IVFGameObjectBuilder SetRankMyFileInfo(VFGameObjectBuilder builder, IVFTexture myFile)
    {
        builder.NameAndDepth = RankingDepth.MyFile;
        builder.Texture = myFile;
        builder.Width = 70;
        builder.Height = 70;
        builder.LocalPosition = new VFPosition(-175f, 0f, 0f);
        return builder;
    }

    private enum RankingBonusDepth
    {
        VoteOpenTermLabel,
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
    /// Also overwrites Parent. The panel reports itself for destruction as soon as TabType leaves
    /// RankingBonus.
    /// </summary>
    private IVFPanelBuilder CreateRankingBonusTabPanelBuilder(VoteRankingBonusTabDto dto)
    {
        VFPanelBuilder builder = new VFPanelBuilder(gameObject =>
        {
            Parent = gameObject;
        });
        builder.NameAndDepth = PanelDepth.Control;
        builder.IsDestroy += () =>
        {
            return SessionManager.VoteRanking.TabType != (int)TabType.RankingBonus;
        };
        builder.Children.Add(CreateBorderCheckButtonBuilder());
        builder.Children.Add(CreateForegroundPanelBuilder());
        builder.Children.Add(CreateVoteOpenTermLabelBuilder(dto.JudgeOpenTerm));
        builder.Children.Add(CreateBonusGiveDateLabelBuilder(dto.BonusGiveDate));
        builder.Children.Add(CreateBonusScrollViewBuilder(dto));

        // ドウティナ暫定対応 #HACK
        if (!SessionManager.VoteRanking.IsHideDoutyna)
        {
            builder.Children.Add(CreateDoubtynaEffectBuilder());
            SessionManager.VoteRanking.IsHideDoutyna = true;
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateForegroundPanelBuilder()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Foreground;
        // Placed at the same y (−117) as the bonus scroll view, so the frame lines up over the
        // list.
        builder.Position = new VFPosition(0f, -117f, 0f);
        builder.Children.Add(CreateScrollViewFrameBuilder());
        return builder;
    }

    private IVFGameObjectBuilder CreateScrollViewFrameBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = RankingBonusDepth.Frame;
        builder.Texture = VoteRankingTexture.BonusTabScrollView;
        builder.HasBoxCollider = false;
        return builder;
    }

    private IVFGameObjectBuilder CreateVoteOpenTermLabelBuilder(string judgeOpenTerm)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingBonusDepth.VoteOpenTermLabel;
        builder.Message = new VFMessage("イケメンジャッジ開催期間：" + judgeOpenTerm);
        builder.FontSize = 13;
        builder.Height = 13;
        builder.Width = 400;
        builder.LocalPosition = new VFPosition(0f, 44f, 0f);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.FontColor = new Color(0.4f, 0.4f, 0.4f);
        return builder;

    }
    private IVFGameObjectBuilder CreateBonusGiveDateLabelBuilder(string bonusGiveDate)
    {

        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingBonusDepth.BonusGiveDateLabel;
        builder.Message = new VFMessage("特典付与日時：" + bonusGiveDate);
        builder.FontSize = 13;
        builder.Height = 13;
        builder.Width = 400;
        builder.LocalPosition = new VFPosition(0f, 28f, 0f);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.FontColor = new Color(0.35f, 0.35f, 0.35f);
        return builder;
    }

    private IVFGameObjectBuilder CreateBorderCheckButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = RankingBonusDepth.BorderCheckButton;
        builder.Texture = VoteRankingTexture.BorderCheckButton;
        builder.Position = new VFPosition(0f, -289f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += () =>
    {
            VoteRankingBorderPopupBuildHelper.Create();
        };
        // Reads the ranking Dto, not the bonus data: the button is disabled while the last ranking
        // response said it was calculating.
        builder.IsEnabled += () => !Dto.IsCalculating;
        return builder;
    }

    private IVFGameObjectBuilder CreateBonusScrollViewBuilder(VoteRankingBonusTabDto dto)
    {
        VFScrollViewBuilder builder = new VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Width = 432;
        builder.Height = 264;
        builder.Position = new VFPosition(0f, -117f, 0f);
        // With DisableDragIfFits, dragging is off when the content fits in the 264 height. The
        // dummies added below widen the content bounds.
        builder.DisableDragIfFits = true;

        // ５つ入った場合は上に空白を空けないとスクロールができないため暫定対応
        if (dto.BonusList == null || dto.BonusList.Count == 0)
        {
            return builder;
        }
        // The top dummy at 129 lies just above the first entry's frame at 82. The bottom one sits
        // half a pitch past the last entry: for 5 entries, the entries are at 82 down to −326 and
        // the dummy at 82 − 102 × 4.5 = −377.
        builder.Children.Add(CreateDummyBuilder(129f));
        for (int i = 0; i < dto.BonusList.Count; i ++)
        {
            builder.Children.Add(CreateBonusBuilder(dto.BonusList[i], i));
        }
        builder.Children.Add(CreateDummyBuilder(BonusTopPos - (BonusHeight + BonusMargin) * (dto.BonusList.Count - 0.5f)));

        return builder;
    }

    /// <summary>
    /// A 432 × 6 object with no texture that only marks a content edge. It reuses the Frame key.
    /// </summary>
    private IVFGameObjectBuilder CreateDummyBuilder(float positionY)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = RankingBonusDepth.Frame;
        builder.Width = 432;
        builder.Height = 6;
        builder.LocalPosition = new VFPosition(0f, positionY, 0f);
        return builder;
    }
    private IVFGameObjectBuilder CreateBonusBuilder(VoteRankingBonusDto dto, int sortNum)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = RankingBonusDepth.Frame;
        builder.Texture = VoteRankingTexture.RankingBonusFrame;
        builder.LocalPosition = new VFPosition(0f, BonusTopPos - (BonusHeight + BonusMargin) * sortNum, 0f);
        // As with the ranking rows, the collider grows 14 downward (centre −7) to cover the margin
        // to the next entry.
        builder.AddSetting += gameobject =>
        {
            BoxCollider collider = gameobject.GetComponent<BoxCollider>();
            collider.center += new Vector3(0, -BonusMargin / 2);
            collider.size += new Vector3(0, BonusMargin);
        };
        builder.Children.Add(CreateIconBuilder(dto.Icon));
        builder.Children.Add(CreateBodyLabelBuilder(dto.Body));
        builder.Children.Add(CreateBonusRankLabelBuilder(dto.RankMax));
        builder.Children.Add(CreateWithinLabelBuilder());
        return builder;
    }

    private IVFGameObjectBuilder CreateIconBuilder(IVFTexture texture)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = RankingBonusDepth.Icon;
        builder.Texture = texture;
        builder.LocalPosition = new VFPosition(-66f, -1f, 0f);
        builder.HasBoxCollider = false;
        builder.AddSetting += gameobject =>
        {
            UITexture uiTexture = gameobject.GetComponent<UITexture>();
            // Aspect-ratio locking is switched off so both sides can be set. The icon is 70 wide
            // and 70 / aspectRatio high, so an image twice as wide as it is tall becomes 70 × 35.
            uiTexture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            uiTexture.height = (int)(70 * (1 / uiTexture.aspectRatio));
            uiTexture.width = 70;
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateBonusRankLabelBuilder(int rank)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingBonusDepth.RankLabel;
        // The "[b]" prefix is NGUI markup for bold. With ResizeFreely, the label's size follows
        // the number's text.
        builder.Message = new VFMessage("[b]" + rank);
        builder.FontSize = 23;
        builder.Height = 23;
        builder.FontColor = Color.white;
            builder.LocalPosition = new VFPosition(-178f, -4f, 0f);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += gameObject =>
        {
            // When the object is set up, the label is shifted left by half of builder.Width. A
            // unit label is then created as its child at half that width plus 21, so the unit
            // follows the number.
            gameObject.transform.localPosition += new Vector3(- builder.Width / 2f, 0);
            CreateRankUnitLabelBuilder(builder.Width * 0.5f + 21f).Create(gameObject);
        };
        return builder;
    }

    private static VFLabelBuilder CreateRankUnitLabelBuilder(float positionX)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingBonusDepth.RankLabel;
        builder.Message = Message.RankUnit;
        builder.FontSize = 16;
        builder.Height = 16;
        builder.Width = 16;
        builder.FontColor = Color.white;
        builder.LocalPosition = new VFPosition(positionX, -2f, 0f);
        builder.Alignment = NGUIText.Alignment.Center;
        // Scale 2 doubles the 16-point label. Because it is a child of the rank label, its
        // position is relative to the number.
        builder.LocalScale = new Vector3(2f, 2f);
        return builder;
    }

    private IVFGameObjectBuilder CreateWithinLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingBonusDepth.RankLabel;
        // Drawn under the rank number of each bonus entry.
        builder.Message = Message.Within;
        builder.FontSize = 16;
        builder.Height = 16;
        builder.Width = 34;
        builder.FontColor = Color.white;
        builder.LocalPosition = new VFPosition(-168f, -25f, 0f);
        builder.Alignment = NGUIText.Alignment.Center;
        return builder;
    }

    private IVFGameObjectBuilder CreateBodyLabelBuilder(IVFMessage message)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingBonusDepth.BodyLabel;
        builder.Message = message;
        builder.FontSize = 16;
        // At a height of 48 with font size 16, the centred body text has room for more than one
        // line.
        builder.Height = 48;
        builder.Width = 240;
        builder.LocalPosition = new VFPosition(85, 0, 0);
        builder.Alignment = NGUIText.Alignment.Center;
        return builder;
    }

    private IVFGameObjectBuilder CreateDoubtynaEffectBuilder()
    {
        // Instantiates the effect prefab. The bonus panel adds it only while the session's
        // IsHideDoutyna flag is false.
        VFPrefabBuilder builder = new VFPrefabBuilder();
        builder.NameAndDepth = RankingBonusDepth.Doubtyna;
        builder.Prefab = new JudgeVoteRankingDoubtynaEffectPrefab();
        return builder;
    }

}

/*
 * Builds a judge-vote screen with two switchable tabs: a vote tab with four approach buttons, and
 * a rank-bonus tab inside a scroll view. The Dao callback and each tab click store a fresh
 * JudgeVoteDto in Dto, and the builders read Dto when they run. SessionManager.Judge.VoteTabType
 * holds the selected tab, and the tab images, their depths from SetTabDepth and each tab panel's
 * IsDestroy predicate all read it. A click must therefore set it before calling SetTabDepth and
 * before building the new panel. Per-frame UpdateScale, UpdateText and UpdateTexture lambdas poll
 * that value and IsAfterStoryDisplay, swapping images and text without rebuilding the objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LANNEZO.Core;

public class JudgeVoteScene : AbstractVFScene
{
    /// <summary>
    /// Latest response, replaced wholesale by each Dao callback; every builder that reads it sees
    /// whatever was stored last when that builder runs.
    /// </summary>
    private JudgeVoteDto Dto;
    /// <summary>
    /// Depth given to the vote tab images each frame by their Update lambdas; SetTabDepth sets it
    /// to 103 when that tab is selected and 101 otherwise.
    /// </summary>
    private int Tab1Depth;
    /// <summary>
    /// Depth polled by the rank-bonus "on" image; SetTabDepth gives it 102 for the vote and
    /// rank-bonus selections and 103 for EarlyBonus.
    /// </summary>
    private int Tab2Depth;
    /// <summary>
    /// Depth polled by the rank-bonus "off" button; SetTabDepth gives it 103 when RankBonus is
    /// selected, 102 for EarlyBonus and 101 for Vote.
    /// </summary>
    private int Tab3Depth;
    /// <summary>
    /// Set to true by both story-toggle buttons; nothing in this class reads it back.
    /// </summary>
    private bool IsBonusListDestory;
    /// <summary>
    /// Returned by the rank-bonus scroll view's IsDestroy predicate; it turns true only when the
    /// player confirms the coin-shop alert from an approach button.
    /// </summary>
    private bool IsDestroy;
    /// <summary>
    /// Chooses between the after-story and approach views of the rank-bonus list; it starts true,
    /// and each polling lambda re-reads it every frame.
    /// </summary>
    private bool IsAfterStoryDisplay = true;

    /// <summary>
    /// Enum members get ascending values from 0 in the order listed, and those values are passed to
    /// NameAndDepth for the top-level scene objects.
    /// </summary>
    private enum Depth
    {
        Background,
        WhatsJudgeCard,
        MyJudgeCardLabel,
        RankBonusTabOff,
        EarlyBonusTabOff,
        VoteTabOff,
        RankBonusTabOn,
        EarlyBonusTabOn,
        VoteTabOn,
        HappyHourBalloon,
        FeverOff,
        FeverOn,
        TabAreaDecorateBar,
        Rarity
    }

    /// <summary>
    /// Explicit values 1 to 3 are stored as plain ints in SessionManager.Judge.VoteTabType, so
    /// every comparison casts these members to int.
    /// </summary>
    private enum TabType
    {
        Vote = 1,
        EarlyBonus = 2,
        RankBonus = 3
    }

    private enum VoteDepth
    {
        Background,
        ApproachButton,
        CharaLineup
    }

    /// <summary>
    /// Names and depth slots for children of the rank-bonus scroll content; some slots, such as
    /// ButtonBounsDetail, are shared by two alternative objects.
    /// </summary>
    private enum RankBonusDepth
    {
        Background,
        BonusListBackground,
        NextBonusRankBase,
        VoteCountLabel,
        UserVoteAmount,
        NeedForNextRnakVoteAmount,
        ButtonBounsDetail,
        GetIcon,
        VoteLimitLabel,
        AfterStoryDisplayButton,
        ApproachStoryDisplayButton,
        ApproachIcon,
        ApproachComment,
        GetConditionLabel,
        Rarity,
        BonusFileLabel,
        BonusDetailButton
    }

    protected override IVFDao Dao
    {
        get
        {
            // A new Dao is created on every read of this property; its callback only stores the
            // response, and building happens separately.
            return new JudgeVoteDao((dto) =>
            {
                Dto = dto;
            });
        }
    }

    public override IVFResourceBGM BGM { get { return ResourceBGM.BGM01; } }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // The scene-level panels are the header, footer, background with tabs, and foreground
            // decoration bars; tab content panels are created later, outside this list.
            var list = new List<IVFPanelBuilder>();
            list.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            list.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
            list.Add(CreateBackgroundPanelBuilder());
            list.Add(CreateTabAreaDecoratePanelBuilder());
            return list;
        }
    }

    public override void Init()
    {
        // The vote tab is forced as the selection on every entry, so SetTabDepth and the
        // UpdateScale lambdas start from the vote layout.
        SessionManager.Judge.VoteTabType = (int)TabType.Vote;
        // The vote panel is built in a coroutine instead of inline, so it is created at least one
        // frame after Init returns.
        VFSceneManager.SceneController.StartCoroutine(CreateTab());
    }

    private IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        var builder = new VFPanelBuilder { NameAndDepth = PanelDepth.Background };
        builder.Children.Add(CreateBackgroundBuilder());
        builder.Children.Add(CreateWhatsJudgeCardButtonBuilder());
        builder.Children.Add(CreateJudgeCardLabelBuilder());

        // Depths must be computed before the tab builders are added, because their Update lambdas
        // copy the Tab fields onto the textures every frame.
        SetTabDepth();
        builder.Children.Add(CreateVoteTabOnBuilder());
        builder.Children.Add(CreateVoteTabOffBuilder());
        builder.Children.Add(CreateRankBonusTabOnBuilder());
        builder.Children.Add(CreateRankingBonusTabOffBuilder());

        return builder;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = JudgeVoteTexture.Background
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateWhatsJudgeCardButtonBuilder()
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.WhatsJudgeCard,
            Texture = JudgeVoteTexture.ExplainButton,
            Position = new VFPosition(197, 316, 0),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            OnClick = () => new WebViewBuilder(WebViewType.WithoutSideMenu)
            {
                Url = Dto.JudgeCardGetInfoUrl
            }.Create()
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateJudgeCardLabelBuilder()
    {
        // Captured by the UpdateText closure below as the last shown value; the closure compares
        // against it each frame.
        var cardCount = SessionManager.Judge.JudgeCardCount;
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.MyJudgeCardLabel,
            Message = StringUtil.AddBoldTags(new VFMessage(cardCount.ToString())),
            FontSize = 30,
            Height = 31,
            Width = 80,
            LocalPosition = new VFPosition(71, 211, 0),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ShrinkContent,
            UpdateText = () =>
            {
                if (cardCount != SessionManager.Judge.JudgeCardCount)
                {
                    cardCount = SessionManager.Judge.JudgeCardCount;
                    return new VFMessage(cardCount.ToString());
                }
                else return null;
            }
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateVoteTabOnBuilder()
    {
        UITexture texture = null;
        var builder = new VFGameObjectBuilder
        {
            Name = Depth.VoteTabOn.ToString(),
            Texture = JudgeVoteTexture.VoteTabOn,
            LocalPosition = new VFPosition(-89.4f, 133f, 0),
            UpdateScale = () => SessionManager.Judge.VoteTabType == (int)TabType.Vote ? Vector3.one : Vector3.zero,
            AddSetting = (gameObject) => texture = gameObject.GetComponent<UITexture>(),
            Update = () => texture.depth = Tab1Depth
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateVoteTabOffBuilder()
    {
        UITexture texture = null;
        var builder = new VFButtonBuilder 
        {
            Name = Depth.VoteTabOff.ToString(),
            Texture = JudgeVoteTexture.VoteTabOff,
            LocalPosition = new VFPosition(-132.8f, 125f, 0),
            SE = ResourceSE.SE_01,
            LocalScale = new Vector3(0, 0),
            UpdateScale = () => SessionManager.Judge.VoteTabType == (int)TabType.Vote ? Vector3.zero : Vector3.one,
            OnClick = () =>
            {
                // The order matters: the selection is set first, so that SetTabDepth reorders the
                // tab depths and the other tab panel's IsDestroy predicate becomes true.
                SessionManager.Judge.VoteTabType = (int)TabType.Vote;
                SetTabDepth();
                // The data is fetched again before the vote panel is built, so the button handlers
                // read the new Dto rather than the one from the earlier tab.
                var dao = new JudgeVoteDao((dto) =>
                {
                    Dto = dto;
                    CreateVoteTabPanelBuilder().Create();
                });
                dao.Execute();
            },
            AddSetting = (gameObject) => texture = gameObject.GetComponent<UITexture>(),
            Update = () => texture.depth = Tab1Depth
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateRankBonusTabOnBuilder()
    {
        UITexture texture = null;
        var builder = new VFGameObjectBuilder
        {
            Name = Depth.RankBonusTabOn.ToString(),
            Texture = JudgeVoteTexture.RankBonusTabOn,
            LocalPosition = new VFPosition(93.1f, 133f, 0),
            LocalScale = new Vector3(0, 0),
            UpdateScale = () => SessionManager.Judge.VoteTabType == (int)TabType.RankBonus ? Vector3.one : Vector3.zero,
            AddSetting = (gameObject) => texture = gameObject.GetComponent<UITexture>(),
            Update = () => texture.depth = Tab2Depth
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateRankingBonusTabOffBuilder()
    {
        UITexture texture = null;
        var builder = new VFButtonBuilder
        {
            Name = Depth.RankBonusTabOff.ToString(),
            Texture = JudgeVoteTexture.RankBonusTabOff,
            LocalPosition = new VFPosition(131, 125, 0),
            SE = ResourceSE.SE_01,
            UpdateScale = () => SessionManager.Judge.VoteTabType == (int)TabType.RankBonus ? Vector3.zero : Vector3.one,
            OnClick = () =>
            {
                //① 「ランキングボーナスタブボタン」を押す
                
                //②「現在選択しているタブ」を更新、動的にオブジェクトを生成したため、UCSのdepthをもう一度処理するメソッドを実行する
                SessionManager.Judge.VoteTabType = (int)TabType.RankBonus;
                // The depths are recomputed immediately, so on the next frame this tab's textures
                // go to the front (103) and the vote tab images go behind (101).
                SetTabDepth();
                
                //③情報を更新した上でタブパネルを構築する
                var dao = new JudgeVoteDao((dto) =>
                {
                    Dto = dto;
                    CreateRankBonusTabPanelBuilder().Create();
                });
                dao.Execute();
            },
            AddSetting = (gameObject) => texture = gameObject.GetComponent<UITexture>(),
            Update = () => texture.depth = Tab3Depth
        };
        return builder;
    }

    /// <summary>
    /// Builds one rarity label per bonus row, holding star strings for both the after-story and
    /// approach entries. For example, counts of 3 and 5 give "★★★" and "★★★★★", and zero or
    /// negative counts give an empty string.
    /// </summary>
    private VFLabelBuilder CreateOtokoFileRarityLabelBuilder(VFPosition position, int afterStoryRarityCount, int approachRarityCount)
    {
        var afterStoryRarityText = new StringBuilder();
        // Both strings are built once here; the UpdateText closure below only chooses between
        // them.
        for (var i = 0; i < afterStoryRarityCount; i++)
        {
            afterStoryRarityText.Append("★");
        }

        var approachStoryRarityText = new StringBuilder();
        for (var i = 0; i < approachRarityCount; i++)
        {
            approachStoryRarityText.Append("★");
        }

        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Rarity,
            Message = new VFMessage(afterStoryRarityText.ToString()),
            UpdateText = () =>
            {
                if (IsAfterStoryDisplay)
                {
                    return new VFMessage(afterStoryRarityText.ToString());
                }
                return new VFMessage(approachStoryRarityText.ToString());
            },
            FontSize = 16,
            Height = 20,
            Width = 100,
            FontColor = "#d4870a".HexToColor(),
            LocalPosition = position,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent
        };
    }

    /// <summary>
    /// Static happy-hour badge; it carries the animated second image as a child, so the two are
    /// placed together.
    /// </summary>
    private static IVFGameObjectBuilder CreateFeverIconBadgeOffBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FeverOff,
            LocalPosition = new VFPosition(154f, 168f, 0),
            Texture = JudgeMypageTexture.HappyHour1,
            HasBoxCollider = false,
            Children =
            {
                CreateFeverIconBadgeOnBuilder()
            }
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateFeverIconBadgeOnBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FeverOn,
            Texture = JudgeMypageTexture.HappyHour2,
            HasBoxCollider = false,
            AddSetting = (gameObject) =>
            {
                // Alpha ping-pongs between 1 and 0, each half-cycle lasting 0.8 seconds, so this
                // image fades in and out over the static parent image.
                TweenAlpha tween = gameObject.AddComponent<TweenAlpha>();
                tween.duration = 0.8f;
                tween.from = 1.0f;
                tween.to = 0.0f;
                tween.style = UITweener.Style.PingPong;
            }
        };
        return builder;
    }

    private IVFPanelBuilder CreateTabAreaDecoratePanelBuilder()
    {
        var builder = new VFPanelBuilder { NameAndDepth = PanelDepth.Foreground };
        // Two identical bars on the foreground panel, at y=110 and y=-325, with the tab content
        // drawn between them.
        builder.Children.Add(CreateTabAreaDecorateBarBuilder(new VFPosition(0f, 110f, 0f)));
        builder.Children.Add(CreateTabAreaDecorateBarBuilder(new VFPosition(0f, -325f, 0f)));
        return builder;
    }

    private IVFGameObjectBuilder CreateTabAreaDecorateBarBuilder(VFPosition position)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.TabAreaDecorateBar,
            Texture = JudgeVoteTexture.TabAreaDecorateBar,
            LocalPosition = position
        };
        return builder;
    }

    /// <summary>
    /// Gives depth 103 to the selected tab and lower values to the others. For example, with
    /// RankBonus selected, Tab1Depth, Tab2Depth and Tab3Depth become 101, 102 and 103. Any other
    /// stored value leaves the three fields as they were.
    /// </summary>
    private void SetTabDepth()
    {
        switch (SessionManager.Judge.VoteTabType)
        {
            case (int)TabType.Vote:
                Tab1Depth = 103;
                Tab2Depth = 102;
                Tab3Depth = 101;
                break;
            case (int)TabType.EarlyBonus:
                Tab1Depth = 101;
                Tab2Depth = 103;
                Tab3Depth = 102;
                break;
            case (int)TabType.RankBonus:
                Tab1Depth = 101;
                Tab2Depth = 102;
                Tab3Depth = 103;
                break;
            default:
                break;
        }
    }

    private IEnumerator CreateTab()
    {
        // Waits one frame before building; the vote panel then reads Dto, which the Dao callback
        // sets.
        yield return 0;
        CreateVoteTabPanelBuilder().Create();
    }

    private IVFPanelBuilder CreateRankBonusTabPanelBuilder()
    {
        var builder = new VFPanelBuilder { NameAndDepth = PanelDepth.Control };
        builder.Children.Add(CreateRankBonusScrollViewBuilder());
        // The predicate turns true as soon as VoteTabType changes away from RankBonus, which a
        // click on the vote tab button does.
        builder.IsDestroy = () => SessionManager.Judge.VoteTabType != (int)TabType.RankBonus;
        return builder;
    }

    private IVFGameObjectBuilder CreateRankBonusScrollViewBuilder()
    {
        // The setup callback resets the UIScrollView position on the created object, so the list
        // is placed at its start.
        var builder = new VFScrollViewBuilder((gameobject) =>
        {
            gameobject.GetComponent<UIScrollView>().ResetPosition();
        })
        {
            NameAndDepth = PanelDepth.ScrollView,
            Width = 450,
            Height = 433,
            Position = new VFPosition(0, -108f, 0),
            DragEffect = UIScrollView.DragEffect.Momentum,
            IsDestroy = () => IsDestroy,
            Children =
            {
                CreateRankBonusBackgroundBuilder()
            }
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateRankBonusBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = RankBonusDepth.Background,
            Texture = new DlTexture("bg_judge_vote_rank_body_00.png"),
            LocalPosition = new VFPosition(0, 0, 0),
        };

        // 背景下地
        builder.Children.Add(CreateScrollViewUpperHalfBuilder());

        // 「投票集計を問わず実施されている投票数」表示
        builder.Children.Add(CreateUserVoteAmountLabelBuilder());

        // ランキングボーナス（次のボーナスランクのコメントが入った「特大バナー」の上に表示されているやつ）
        if (Dto.VoteRankingCalculating)
        {
            // 集計中であることを通知するラベル
            builder.Children.Add(CreateRankCalculatingBuilder());
        }
        else
        {
            // ボタン「集計結果はこちら」
            builder.Children.Add(CreateRankBounsDetailButtonBuilder());
        }

        // 次のランクの達成条件、アイコンを表示
        switch (Dto.NextRankBonus)
        {
            // Case 0 shows the banner and all eight get-icons but no needed-vote label. For each
            // value n from 1 to 7, the label is added and 8-n icons are shown, dropping them from
            // the top-left first. For example, n=3 keeps the rightmost top icon and all four
            // bottom icons. Values of 8 or any other number show only the label and banner.
            case 0:
                builder.Children.Add(CreateCreateNeedForNextRankBounsVoteAmountLabelBuilderBaseBuilder());
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(-139.8f, 404f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(-52.8f, 404f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(35.3f, 404f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(123.4f, 404f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(-120.9f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(-32.5f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(56.8f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(143.2f, 316f, 0)));
                break;

            case 1:
                builder.Children.Add(CreateNeedForNextRankBounsVoteAmountLabelBuilder());
                builder.Children.Add(CreateCreateNeedForNextRankBounsVoteAmountLabelBuilderBaseBuilder());
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(-52.8f, 404f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(35.3f, 404f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(123.4f, 404f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(-120.9f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(-32.5f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(56.8f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(143.2f, 316f, 0)));
                break;

            case 2:
                builder.Children.Add(CreateNeedForNextRankBounsVoteAmountLabelBuilder());
                builder.Children.Add(CreateCreateNeedForNextRankBounsVoteAmountLabelBuilderBaseBuilder());
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(35.3f, 404f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(123.4f, 404f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(-120.9f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(-32.5f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(56.8f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(143.2f, 316f, 0)));
                break;

            case 3:
                builder.Children.Add(CreateNeedForNextRankBounsVoteAmountLabelBuilder());
                builder.Children.Add(CreateCreateNeedForNextRankBounsVoteAmountLabelBuilderBaseBuilder());
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(123.4f, 404f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(-120.9f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(-32.5f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(56.8f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(143.2f, 316f, 0)));
                break;

            case 4:
                builder.Children.Add(CreateNeedForNextRankBounsVoteAmountLabelBuilder());
                builder.Children.Add(CreateCreateNeedForNextRankBounsVoteAmountLabelBuilderBaseBuilder());
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(-120.9f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(-32.5f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(56.8f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(143.2f, 316f, 0)));
                break;

            case 5:
                builder.Children.Add(CreateNeedForNextRankBounsVoteAmountLabelBuilder());
                builder.Children.Add(CreateCreateNeedForNextRankBounsVoteAmountLabelBuilderBaseBuilder());
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(-32.5f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(56.8f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(143.2f, 316f, 0)));
                break;

            case 6:
                builder.Children.Add(CreateNeedForNextRankBounsVoteAmountLabelBuilder());
                builder.Children.Add(CreateCreateNeedForNextRankBounsVoteAmountLabelBuilderBaseBuilder());
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(56.8f, 316f, 0)));
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(143.2f, 316f, 0)));
                break;

            case 7:
                builder.Children.Add(CreateNeedForNextRankBounsVoteAmountLabelBuilder());
                builder.Children.Add(CreateCreateNeedForNextRankBounsVoteAmountLabelBuilderBaseBuilder());
                builder.Children.Add(CreateRankBounsGetIconBuilder(new VFPosition(143.2f, 316f, 0)));
                break;

            case 8:
                builder.Children.Add(CreateNeedForNextRankBounsVoteAmountLabelBuilder());
                builder.Children.Add(CreateCreateNeedForNextRankBounsVoteAmountLabelBuilderBaseBuilder());
                break;
            default:
                builder.Children.Add(CreateNeedForNextRankBounsVoteAmountLabelBuilder());
                builder.Children.Add(CreateCreateNeedForNextRankBounsVoteAmountLabelBuilderBaseBuilder());
                break;
        }
        
        // 「投票終了日」「ランキングボーナス付与日」を表示
        builder.Children.Add(CreateRankBonusVoteLimitLabelBuilder(new VFPosition(158f, 106f, 0),
            DateTime.Parse(SessionManager.Judge.VoteEndDate).ToString("M/d H:mm")));
        builder.Children.Add(CreateRankBonusVoteLimitLabelBuilder(new VFPosition(158f, 75f, 0),
            DateTime.Parse(SessionManager.Judge.VoteRankingBonusGiveDate).ToString("M/d H:mm")));

        // 「後日談ボーナス」「接近ボーナス」の表示ボタン
        builder.Children.Add(CreateAfterStoryButtonBuilder());
        // The two toggle buttons share IsAfterStoryDisplay, so exactly one of them shows its "on"
        // texture at any time.
        builder.Children.Add(CreateApproachStoryButtonBuilder());

        // 後日談・接近下地
        builder.Children.Add(CreateScrollViewUnderHalfBuilder());

        // 「達成条件」の表示処理
        builder.Children.Add(CreateRankBonusApproachGetConditionLabelBuilder(new VFPosition(83.4f, -103f, 0), Dto.RankBonusDtoList[0], Dto.RankBonusDtoList[4]));
        // Each row pairs RankBonusDtoList[i] (after-story) with [i+4] (approach) for i from 0 to
        // 3, so the list needs at least eight entries, or the indexing throws. The rows are spaced
        // 187 units apart vertically.
        builder.Children.Add(CreateRankBonusApproachGetConditionLabelBuilder(new VFPosition(83.4f, -290f, 0), Dto.RankBonusDtoList[1], Dto.RankBonusDtoList[5]));
        builder.Children.Add(CreateRankBonusApproachGetConditionLabelBuilder(new VFPosition(83.4f, -477f, 0), Dto.RankBonusDtoList[2], Dto.RankBonusDtoList[6]));
        builder.Children.Add(CreateRankBonusApproachGetConditionLabelBuilder(new VFPosition(83.4f, -664f, 0), Dto.RankBonusDtoList[3], Dto.RankBonusDtoList[7]));

        // レア度の生成処理
        builder.Children.Add(CreateOtokoFileRarityLabelBuilder(new VFPosition(-125f, -187f , 0f), Dto.RankBonusDtoList[0].Rarity, Dto.RankBonusDtoList[4].Rarity));
        // The rarity rows use the same i and i+4 pairing as the condition labels above, each
        // placed about 84 units below its condition row.
        builder.Children.Add(CreateOtokoFileRarityLabelBuilder(new VFPosition(-125f, -372f , 0f), Dto.RankBonusDtoList[1].Rarity, Dto.RankBonusDtoList[5].Rarity));
        builder.Children.Add(CreateOtokoFileRarityLabelBuilder(new VFPosition(-125f, -559f , 0f), Dto.RankBonusDtoList[2].Rarity, Dto.RankBonusDtoList[6].Rarity));
        builder.Children.Add(CreateOtokoFileRarityLabelBuilder(new VFPosition(-125f, -746f , 0f), Dto.RankBonusDtoList[3].Rarity, Dto.RankBonusDtoList[7].Rarity));
        
        return builder;
    }

    private IVFGameObjectBuilder CreateCreateNeedForNextRankBounsVoteAmountLabelBuilderBaseBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = RankBonusDepth.NextBonusRankBase,
            Texture = new DlTexture("vote_bonus_" + Dto.NextRankBonus + ".png"),
            LocalPosition = new VFPosition(0, 247.4f, 0),
            HasBoxCollider = false
        };
        
        return builder;
    }

    private IVFGameObjectBuilder CreateRankBounsGetIconBuilder(VFPosition position)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = RankBonusDepth.GetIcon,
            LocalScale = new Vector3(0.65f, 0.65f, 0.65f),
            Texture = new DlTexture("object_judge_bouns_get_icon.png"),
            HasBoxCollider = false,
            LocalPosition = position
        };
        
        return builder;
    }

    private IVFGameObjectBuilder CreateUserVoteAmountLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = RankBonusDepth.UserVoteAmount,
            LocalPosition = new VFPosition(-54.6f, 637.3f, 0),
            Message = new VFMessage(Dto.Amount.ToString()),
            FontSize = 26,
            Width = 300,
            Height = 77,
            Alignment = NGUIText.Alignment.Right,
            FontColor = "#000000".HexToColor()
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateNeedForNextRankBounsVoteAmountLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = RankBonusDepth.NeedForNextRnakVoteAmount,
            LocalPosition = new VFPosition(-75f, 245.6f, 0),
            Message = new VFMessage(Dto.NeedVoteCountForNextBonus.ToString()),
            FontSize = 40,
            Width = 300,
            Height = 77,
            Alignment = NGUIText.Alignment.Right,
            FontColor = SiteSettings.SiteColorMain
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateRankBounsDetailButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = RankBonusDepth.ButtonBounsDetail,
            Texture = new DlTexture("bg_judge_vote_rank_button.png"),
            LocalPosition = new VFPosition(0, 181.6f, 0),
            OnClick = () => new WebViewBuilder(WebViewType.WithSideMenu)
            {
                Url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode("judge_dairy_vote_ranking"),
            }.Create()
        };
        return builder;
    }
    
    /// <summary>
    /// Takes the detail button's place while rankings are being calculated. It is a plain image
    /// with the same depth name and position, but it has no click handler.
    /// </summary>
    private IVFGameObjectBuilder CreateRankCalculatingBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = RankBonusDepth.ButtonBounsDetail,
            Texture = new DlTexture("bg_judge_vote_rank_button_g.png"),
            LocalPosition = new VFPosition(0, 181.6f, 0),
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateRankBonusVoteLimitLabelBuilder(VFPosition position, string dateText)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = RankBonusDepth.VoteLimitLabel,
            LocalPosition = position,
            Message = new VFMessage(dateText),
            FontSize = 24,
            Width = 300,
            Height = 77,
            Alignment = NGUIText.Alignment.Left,
            FontColor = "#000000".HexToColor()
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateAfterStoryButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = RankBonusDepth.AfterStoryDisplayButton,
            Texture = new DlTexture("button_after_story_on.png"),
            LocalPosition = new VFPosition(-90.3f, 7.8f, 0),
            UpdateTexture = () =>
            {
                // Polled every frame, so the on/off image follows IsAfterStoryDisplay after either
                // toggle button is pressed.
                if (IsAfterStoryDisplay)
                {
                    return new DlTexture("button_after_story_on.png");
                }

                return new DlTexture("button_after_story_off.png");
            },
            OnClick = () =>
            {
                // Selects the after-story view; the polling lambdas for text, stars, background
                // and button images pick up the change on the next frame.
                IsAfterStoryDisplay = true;
                IsBonusListDestory = true;
            }
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateApproachStoryButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = RankBonusDepth.ApproachStoryDisplayButton,
            LocalPosition = new VFPosition(98.2f, 7.8f, 0),
            Texture = new DlTexture("button_approach_off.png"),
            UpdateTexture = () =>
            {
                if (IsAfterStoryDisplay)
                {
                    return new DlTexture("button_approach_off.png");
                }

                return new DlTexture("button_approach_on.png");
            },
            OnClick = () =>
            {
                // Switches every polling lambda on this tab to the approach entries (list indices
                // 4 to 7) and the approach background.
                IsAfterStoryDisplay = false;
                IsBonusListDestory = true;
            },
            Width = 300,
            Height = 77
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateScrollViewUnderHalfBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = RankBonusDepth.BonusListBackground,
            LocalPosition = new VFPosition(0, -447f, 0),
            Texture = new DlTexture("bg_after_story_half.png"),
            HasBoxCollider = false,
            UpdateTexture = () =>
            {
                if (IsAfterStoryDisplay)
                {
                    return new DlTexture("bg_after_story_half.png");
                }

                return new DlTexture("bg_approach_story_half.png");
            }
        };

        // The detail button is a child of the lower background, so its (0, -367) position is
        // relative to that image at y=-447.
        builder.Children.Add(CreateRankBonusApproachDetailButtonBuilder());

        return builder;
    }

    private IVFGameObjectBuilder CreateScrollViewUpperHalfBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = RankBonusDepth.BonusListBackground,
            LocalPosition = new VFPosition(0, 355.8f, 0),
            Texture = new DlTexture("bg_vote_bunus_up.png"),
            HasBoxCollider = false,
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateRankBonusApproachGetConditionLabelBuilder(VFPosition position, JudgeVoteRankBonusDto afterStoryDto, JudgeVoteRankBonusDto approachStoryDto)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = RankBonusDepth.GetConditionLabel,
            LocalPosition = position,
            Message = new VFMessage(afterStoryDto.GetConditionComment),
            FontSize = 14,
            Width = 302,
            Height = 77,
            MaxLine = 3,
            Alignment = NGUIText.Alignment.Left,
            UpdateText = () =>
            {
                if (IsAfterStoryDisplay)
                {
                    return new VFMessage(afterStoryDto.GetConditionComment);
                }
                else
                {
                    return new VFMessage(approachStoryDto.GetConditionComment);
                }
            }
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateRankBonusApproachDetailButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = RankBonusDepth.BonusDetailButton,
            Texture = JudgeVoteTexture.CheckDetailBonusButton,
            LocalPosition = new VFPosition(0, -367f, 0),
            OnClick = () => new WebViewBuilder(WebViewType.WithSideMenu)
            {
                Url = IsAfterStoryDisplay ? WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode("judge_vote_bonus_gojitsu_popup")
                    : WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode("judge_vote_bonus_approach_popup"),
            }.Create()
        };
        return builder;
    }

    private IVFPanelBuilder CreateVoteTabPanelBuilder()
    {
        var builder = new VFPanelBuilder { NameAndDepth = PanelDepth.Control };
        builder.Children.Add(CreateVoteBackgroundBuilder());
        // Mirrors the rank-bonus panel: the predicate becomes true once any tab other than Vote is
        // selected.
        builder.IsDestroy = () => SessionManager.Judge.VoteTabType != (int)TabType.Vote;
        return builder;
    }

    private IVFGameObjectBuilder CreateVoteBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = VoteDepth.Background,
            Texture = JudgeVoteTexture.VoteBackground,
            LocalPosition = new VFPosition(-2, -109, 0),
        };
        // A 2×2 grid of buttons with indices 1 to 4; each button's index is forwarded to the vote
        // popup.
        builder.Children.Add(CreateApproachButtonBuilder(new VFPosition(-109, 39, 0), JudgeVoteTexture.ApproachButtonA, 1));
        builder.Children.Add(CreateApproachButtonBuilder(new VFPosition(109, 39, 0), JudgeVoteTexture.ApproachButtonB, 2));
        builder.Children.Add(CreateApproachButtonBuilder(new VFPosition(-109, -50, 0), JudgeVoteTexture.ApproachButtonC, 3));
        builder.Children.Add(CreateApproachButtonBuilder(new VFPosition(109, -50, 0), JudgeVoteTexture.ApproachButtonD, 4));
        builder.Children.Add(CreateCharaLineupImageBuilder());
        builder.Children.Add(CreateHappyHourGetRateLabelBuilder());
        // The happy-hour badge is included only if the session flag is set when this panel is
        // built; it is not added or removed later.
        if (SessionManager.Judge.IsHappyHour)
        {
            builder.Children.Add(CreateFeverIconBadgeOffBuilder());
        }
        return builder;
    }

    private IVFGameObjectBuilder CreateApproachButtonBuilder(VFPosition position, IVFTexture texture, int index)
    {
        // The index is copied to a local, and the OnClick closure captures that copy.
        var buttonIndex = index;
        var builder = new VFButtonBuilder
        {
            NameAndDepth = VoteDepth.ApproachButton,
            Texture = texture,
            LocalPosition = position,
            LocalScale = new Vector3(0.95f, 0.95f),
            AddSetting = (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject),
            OnClick = () =>
            {
                // Any positive UseType opens the vote popup with the current Dto. Zero or negative
                // UseType shows a shortage alert, filled with the judge-card and coin costs per
                // vote in that order.
                if (Dto.UseType > 0)
                {
                    JudgeVotePopupBuildHelper.Create(buttonIndex, Dto);
                }
                else
                {
                    ShopPopupBuildHelper.CreateAlertPopup(
                        Message.ShortageCoinAndJudgeCard1,
                        new VFMessage(string.Format(Message.ShortageCoinAndJudgeCard2.Message, Dto.NeedJudgeCardPerVote, Dto.NeedCoinPerVote)),
                        ShopAtlas.PopupButtonGoCoinShop,
                        () =>
                        {
                            // Raised before the shop opens, which makes the rank-bonus scroll
                            // view's IsDestroy predicate return true.
                            IsDestroy = true;
                            var builderShop = new ShopBuildHelper();
                            // A player who has not finished the age choice is sent to it first,
                            // with the shop base flagged for destruction; otherwise the coin shop
                            // opens directly.
                            if (!ShopScene.IsAgeChoiceDone)
                            {
                                ShopBaseBuildHelper.IsBaseDestroy = true;
                                builderShop.CreateAgeChoice(false, 2);
                            }
                            else
                            {
                                builderShop.CreateCoinShop(false);
                            }
                        },
                        null
                    );
                }
            }
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateCharaLineupImageBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = VoteDepth.CharaLineup,
            Texture = JudgeVoteTexture.VoteCharaLineup,
            LocalPosition = new VFPosition(0, -159, 0),
            HasBoxCollider = false,
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateHappyHourGetRateLabelBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.MyJudgeCardLabel,
            Texture = new DlTexture("object_judge_vote_vote_verup.png"),
            LocalPosition = new VFPosition(0f, 152f, 0f),
        };
        return builder;
    }
}

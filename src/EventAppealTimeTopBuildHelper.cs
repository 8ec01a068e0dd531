/*
 * Builds the event appeal-time top screen as a tree of builders: a display-sized background
 * holding the character and its comment, the start button with a row of stamina icons, score
 * frames, shop and explanation buttons, and optional item-fever and fever-banner parts. Most
 * branches are chosen once at build time from SessionManager.EventAppealTime flags, while labels
 * keep a captured value and rebuild their text only when the session value changes. Two static
 * flags are shared by all of it. IsDestroy is polled by the panel to tear itself down. IsShrink is
 * set by the start button and makes the current stamina icon shrink; when the shrink completes,
 * AfterShrinkFinished clears the flag and moves to the event scene. Create should run before the
 * panel is built, and the panel resets both flags after it is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// イベント戦闘ヘルパー
/// </summary>
public class EventAppealTimeTopBuildHelper
{
    /// <summary>
    /// 描画順
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// The member order fixes each member's underlying value, which is passed as NameAndDepth;
        /// inserting or reordering members changes the value of every later member.
        /// </summary>
        Background,
        DoubtynaObjects,
        CommentObjects,
        Frame,
        CurrentMotedoLabel,
        MissionClearMotedoLabel,
        FeverCommentLabelBottom,
        FeverCommentLabelTop,
        FeverMask,
        ItemFeverHeader,
        ItemFeverLeftTimeLabel,
        ItemFeverCheckLetter,
        Base,
        OffIcon,
        OnIcon,
        StaminaCountBase,
        Button,
        FeverIconBadgeOn,   //フィーバー矢印バッジ
        FeverIconBadgeOff,  //フィーバー矢印バッジ
        Label,
        FeverBanner,
    }

    /// <summary>
    /// 削除フラグ
    /// </summary>
    public static bool IsDestroy { get; set; }

    /// <summary>
    /// 縮絵中フラグ
    /// </summary>
    private static bool IsShrink { get; set; }

    /// <summary>
    /// 生成する前に１度だけ行う処理
    /// </summary>
    public static void Create()
    {
        // Resets the flag so that a true value left from an earlier screen is not read by the new
        // panel's IsDestroy check, which would tear the panel down at once.
        IsDestroy = false;

        // Clears any shrink left over from an earlier screen, so no stamina icon starts shrinking
        // as soon as it is shown.
        IsShrink = false;

        // Runs before any builder is made; the builders below read SessionManager.EventAppealTime
        // when they are constructed.
        EventAppealTimeHelper.GetEventAppealInfo(true);
    }

    /// <summary>
    /// イベント戦闘トップ画面を表示する
    /// </summary>
    public static IVFPanelBuilder CreateEventAppealTimeTopPanel()
    {
        // Must run before the children are built, because CreateStartButtonBuilder registers click
        // actions with the tutorial helper while it builds.
        EventAppealTimeTutorialHelper.Create();

        // IsDestroy is a lambda, so the panel reads the static flag each time it checks rather
        // than keeping a copy; setting IsDestroy to true elsewhere asks the panel to close. In
        // tutorial mode, AddSetting moves the tutorial to step Popup1_1 once the game object
        // exists.
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.AppealTimeTop,
            Children =
            {
                CreateEventAppealTimeTopBuilder(),
            },
            IsDestroy = () => IsDestroy,
            AfterDestroy = () =>
            {
                // Both flags go back to false after teardown, so the next panel starts with no
                // pending destroy and no shrink in progress.
                IsDestroy = false;

                IsShrink = false;
            },
            AddSetting = gameobject =>
            {
                if (SessionManager.EventAppealTime.TutorialFlag)
                {
                    EventAppealTimeTutorialHelper.SetTutorialNumber(EventAppealTimeTutorialHelper.TutorialEventAppealTime.Popup1_1);
                }
            },
        };

        return builder;
    }

    /// <summary>
    /// イベント戦闘トップ画面ビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateEventAppealTimeTopBuilder()
    {
        // The background is stretched to the display size and centred. All later parts are its
        // children, so their positions are relative to the screen centre.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = new DlTexture(SessionManager.EventAppealTime.EventTopBackGroundFileName),
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Children =
            {
                 CreateDoubtynaBodyBuilder(),
                 CreateStartButtonBaseBuilder(),
                 CreateCurrentEventMotedoScoreFrameBuilder(),
                 CreateGapToGoalEventMotedoScoreFrameBuilder(),
                 CreateCoinShopButtonBuilder(),
                 CreateExplanationButtonBuilder(),

            },
        };

        // Enum.IsDefined admits only values that are members of EventFeverRate. Any other value,
        // such as an undefined integer, leaves out the header, check letter and mask together.
        if (Enum.IsDefined(typeof(EventAppealTimeHelper.EventFeverRate), SessionManager.EventAppealTime.ItemFeverRateTop))
        {
            builder.Children.Add(CreateItemFeverHeaderBuilder());

            builder.Children.Add(CreateItemFeverCheckLetterBuilder());

            builder.Children.Add(CreateFeverMask());
        }

        // The same flag picks the fever comment on the character and adds the badges on the start
        // button.
        if (SessionManager.EventAppealTime.EventFeverStartFlag)
        {
            builder.Children.Add(CreateFeverBannerAreaBuilder());
        }

        return builder;
    }

    /// <summary>
    /// どぅーちゃんの体のビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtynaBodyBuilder()
    {
        // Exactly one comment child is attached: the fever comment when EventFeverStartFlag is
        // set, otherwise the plain comment texture.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.DoubtynaObjects,
            Texture = EventAppealTimeTexture.TopDoubtyna,
            Position = new VFPosition(-132, +200),
        };

        if (SessionManager.EventAppealTime.EventFeverStartFlag)
        {
            builder.Children.Add(CreateDoubtynaFeverCommentBuilder());
        }
        else
        {
            builder.Children.Add(CreateDoubtynaUsualCommentBuilder());
        }

        return builder;
    }

    /// <summary>
    /// どぅーちゃんの通常コメントビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtynaUsualCommentBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CommentObjects,
            Texture = EventAppealTimeTexture.TopDoubtynaComment,
            Position = new VFPosition(50, 193),
        };

        return builder;
    }

    /// <summary>
    /// どぅーちゃんのフィーバーコメントビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtynaFeverCommentBuilder()
    {
        // The sliced base is 285 wide and 100 tall, so it can hold the two 250-wide labels stacked
        // at y 18 and -13.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CommentObjects,
            Sprite = EventAppealTimeAtlas.EventRandomCommentBase,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 100,
            Width = 285,
            Position = new VFPosition(55, 193),
            Children =
            {
                 CreateEventFeverCommentLabelTopBuilder(),
                 CreateEventFeverCommentLabelBottomBuilder(),
            }
        };

        return builder;
    }

    /// <summary>
    /// イベントフィーバー文言上部ビルダー
    /// </summary>
    private static IVFGameObjectBuilder CreateEventFeverCommentLabelTopBuilder()
    {
        // Shows EventFeverEndDate on a single line. There is no UpdateText, so the text stays as
        // it was when the screen was built.
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.FeverCommentLabelTop,
            Message = new VFMessage(SessionManager.EventAppealTime.EventFeverEndDate),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 40,
            Width = 250,
            Alignment = NGUIText.Alignment.Left,
            MaxLine = 1,
            FontColor = Color.black,
            LocalPosition = new VFPosition(0, 18),
        };

        return builder;
    }

    /// <summary>
    /// イベントフィーバー文言下部ビルダー
    /// </summary>
    private static IVFGameObjectBuilder CreateEventFeverCommentLabelBottomBuilder()
    {
        // EventFeverText gets up to two lines and twice the height of the top label. Like the top
        // label, it is fixed at build time.
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.FeverCommentLabelBottom,
            Message = new VFMessage(SessionManager.EventAppealTime.EventFeverText),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 80,
            Width = 250,
            Alignment = NGUIText.Alignment.Left,
            MaxLine = 2,
            FontColor = Color.black,
            LocalPosition = new VFPosition(0, -13),
        };

        return builder;
    }

    /// <summary>
    /// スタートボタンのベースを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateStartButtonBaseBuilder()
    {
        // A sliced texture with left and right borders of 72 and 75 and none top or bottom:
        // stretching it to 480 wide widens only the middle and keeps the end caps intact.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Base,
            Texture = EventAppealTimeTexture.EventAppealTimeStartBase,
            Height = 132,
            Width = 480,
            Children =
            {
                CreateStartButtonBuilder(),
            },
            AddSetting = gameObject =>
            {
                var texture = gameObject.GetComponent<UITexture>();
                texture.type = UIBasicSprite.Type.Sliced;
                texture.border = new Vector4(72, 0, 75, 0);
            }
        };

        // With a mission, the base sits lower (-55 rather than -38). The score frame and shop
        // button shift the same way, which leaves room for the gap-to-goal frame at y 50.
        if (SessionManager.EventAppealTime.EventMissionFlag)
        {
            builder.Position = new VFPosition(0, -55);
        }
        else
        {
            builder.Position = new VFPosition(0, -38);
        }

        //いったんのオフアイコンを表示する
        builder.Children.AddRange(CreateOffIconsBuilderList());

        //フリースタミナの表示枠
        if (SessionManager.UserStatus.FreeStamina > 0)
        {
            // Added only when free stamina is positive at build time; if it becomes positive
            // later, the frame does not appear until the screen is rebuilt.
            builder.Children.Add(CreateFreeStaminaCountFrameBuilder());
        }

        return builder;
    }

    /// <summary>
    /// スタートボタンのビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateStartButtonBuilder()
    {
        // Click order: in tutorial mode, the stamina checks are skipped and the scene moves at
        // once. With enough stamina, IsShrink starts the icon shrink. Otherwise the popup depends
        // on coins: with enough coins, the stamina-shortage popup appears; without them, the popup
        // for both stamina and coins.
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.Button,
            Texture = EventAppealTimeTexture.EventAppealTimeStart,
            LocalPosition = new VFPosition(3, 15),
            SE = ResourceSE.SE_01,
            AddSetting = gameObject =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
            {
                if (SessionManager.EventAppealTime.TutorialFlag)
                {
                    AfterShrinkFinished();
                }
                else if (EventAppealTimeHelper.CheckEventStaminaEnough())
                {
                    IsShrink = true;

                    // Icon indices start at 1, so with zero stamina no on icon matches Stamina and
                    // none would ever shrink. Instead, one free stamina is spent and the scene
                    // moves directly. For example, FreeStamina 2 becomes 1 and the free-stamina
                    // label changes from "+2" to "+1".
                    if (SessionManager.UserStatus.Stamina == 0)
                    {
                        SessionManager.UserStatus.FreeStamina -= 1;
                        AfterShrinkFinished();
                    }
                }
                else if (EventAppealTimeHelper.CheckEventCoinEnough())
                {
                    EventAppealTimePopupBuildHelper.CreateEventStaminaShortagePopup();
                }
                else
                {
                    EventAppealTimePopupBuildHelper.CreateEventStaminaAndCoinShortagePopup();
                }
            },
        };

        // The on and off badges sit at the same spot, (-103, 39). They are shown only when either
        // fever flag is set.
        if (SessionManager.EventAppealTime.EventFeverStartFlag || SessionManager.EventAppealTime.EventEntryFeverStartFlag)
        {
            //バッジ矢印ビルダーを作成
            builder.Children.Add(EventAppealTimeHelper.CreateEventFeverIconBadgeOn(Depth.FeverIconBadgeOn, new VFPosition(-103, 39)));
            builder.Children.Add(EventAppealTimeHelper.CreateEventFeverIconBadgeOff(Depth.FeverIconBadgeOff, new VFPosition(-103, 39)));
        }

        // Two actions are registered for tutorial step Arrow1: the button's own click handler,
        // then a move to step WaitNext1. builder.OnClick is read here, so assigning OnClick after
        // this point would not reach the tutorial.
        EventAppealTimeTutorialHelper.SetOnClickAction(
            EventAppealTimeTutorialHelper.TutorialEventAppealTime.Arrow1, builder.OnClick);

        EventAppealTimeTutorialHelper.SetOnClickAction(
            EventAppealTimeTutorialHelper.TutorialEventAppealTime.Arrow1,
            () => EventAppealTimeTutorialHelper.SetTutorialNumber(EventAppealTimeTutorialHelper.TutorialEventAppealTime.WaitNext1));

        return builder;
    }

    /// <summary>
    /// いったんのオフアイコンをリストで取得
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreateOffIconsBuilderList()
    {
        // Builds one off icon per point of EventMaxStamina, with a 1-based index. A maximum of
        // zero or less gives an empty list and no icons.
        var builders = new List<IVFGameObjectBuilder>();

        for (var i = 1; i <= SessionManager.EventAppealTime.EventMaxStamina; i++)
        {
            builders.Add(CreateOffIconBuilder(i));
        }

        return builders;
    }

    /// <summary>
    /// いったんのオフアイコンビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateOffIconBuilder(int index)
    {
        // Lays the icons out in a row, each 32 wide with a 7 gap, centred on x 4. For example,
        // with a maximum of 5: barLength = 160 + 28 = 188, startX = -94 + 16 + 4 = -74, and icons
        // fall at -74, -35, 4, 43 and 82.
        var spriteSize = 32f;
        var padding = 7f;

        var fullIconSize = spriteSize + padding;
        var barLength = spriteSize * SessionManager.EventAppealTime.EventMaxStamina + padding * (SessionManager.EventAppealTime.EventMaxStamina - 1);

        var startX = -(barLength / 2) + spriteSize / 2 + 4f;

        // Places the row below the start button's centre, inside the 132-tall base.
        var y = -43f;

        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.OffIcon,
            Texture = EventAppealTimeTexture.StaminaOffIcon,
            LocalPosition = new VFPosition(startX + fullIconSize * (index - 1), y),
            Children = { CreateStaminaOnIconBuilder(index) }
        };

        return builder;
    }

    /// <summary>
    /// いったんのオンアイコンビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateStaminaOnIconBuilder(int iconIndex)
    {
        // scale is captured by the UpdateScale lambda and reassigned there, so the shrink progress
        // carries over between updates of this icon.
        var scale = Vector3.one;

        // The on icon is visible while Stamina >= iconIndex. For example, with Stamina 3, icons 1
        // to 3 show and icons 4 and 5 leave only their off icons. Only the icon whose index equals
        // Stamina, the last lit one, shrinks while IsShrink is set.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.OnIcon,
            Texture = EventAppealTimeTexture.StaminaOnIcon,
            LocalScale = scale,
            LocalPosition = new VFPosition(0, 0),
            UpdateAlpha = () => new float?(SessionManager.UserStatus.Stamina < iconIndex ? 0f : 1f),
            UpdateScale = () =>
            {
                if (SessionManager.UserStatus.Stamina == iconIndex && IsShrink)
                {
                    // AfterShrinkFinished is passed as the callback, and it is what clears
                    // IsShrink and moves the scene.
                    scale = EventAppealTimeHelper.ShrinkEventStaminaOnIcon(scale, AfterShrinkFinished);
                }

                return scale;
            }
        };

        return builder;
    }

    /// <summary>
    /// いったんのオンアイコン縮絵完了後の処理
    /// </summary>
    private static void AfterShrinkFinished()
    {
        // IsShrink is cleared first, so no icon keeps shrinking. This method is reached from the
        // tutorial click, the zero-stamina click and the shrink callback.
        IsShrink = false;

        SessionManager.EventAppealTime.IsEventStartAnimation = true;

        // The start-animation flag is set before the scene move, so it is already set when Move is
        // called.
        Scene.EventAppealTime.Move();
    }

    /// <summary>
    /// イベントもてどスコア枠のビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentEventMotedoScoreFrameBuilder()
    {
        // The frame sits at y 90 with a mission and at y 80 without one.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Frame,
            Sprite = EventAppealTimeAtlas.EventTopCurrentMotedoScoreFrame,
            Children =
            {
                CreateCurrentEventMotedoScoreLabelBuilder(),
            }
        };

        if (SessionManager.EventAppealTime.EventMissionFlag)
        {
            builder.Position = new VFPosition(-3, 90);
        }
        else
        {
            builder.Position = new VFPosition(-3, 80);
        }

        return builder;
    }

    /// <summary>
    /// 現在のイベントもてどスコアラベルのビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentEventMotedoScoreLabelBuilder()
    {
        // score is captured by UpdateText. It returns null while the session score is unchanged,
        // and otherwise stores the new score and returns a freshly formatted message.
        var score = SessionManager.UserStatus.EventMotedoScore;

        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.CurrentMotedoLabel,
            Message = new VFMessage(StringUtil.FormatNumber(score)),
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Height = 40,
            Width = 150,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition(68, 0),
            UpdateText = () =>
            {
                if (score == SessionManager.UserStatus.EventMotedoScore)
                {
                    return null;
                }

                score = SessionManager.UserStatus.EventMotedoScore;

                return new VFMessage(StringUtil.FormatNumber(score));
            },
        };

        return builder;
    }

    /// <summary>
    /// 目標までのイベントもてどスコア枠のビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateGapToGoalEventMotedoScoreFrameBuilder()
    {
        // The frame is always added, and its IsVisible lambda follows the mission flag. The number
        // label is attached only if the flag is set at build time, so a flag that turns on later
        // shows the frame without a number.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Frame,
            Sprite = EventAppealTimeAtlas.EventGapToGoalmotedoScoreFrame,
            Position = new VFPosition(-1, 50),
            IsVisible = () => SessionManager.EventAppealTime.EventMissionFlag,
        };

        if (SessionManager.EventAppealTime.EventMissionFlag)
        {
            builder.Children.Add(CreateGapToGoalEventMotedoScoreLabelBuilder());
        }

        return builder;
    }

    /// <summary>
    /// ミッションクリアまでのイベントもてどスコアラベルのビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateGapToGoalEventMotedoScoreLabelBuilder()
    {
        // Points still needed to reach the hurdle, clamped at zero. For example, a hurdle of 1000
        // with a score of 1200 gives -200, which is shown as 0.
        var diffScore = SessionManager.EventAppealTime.EventMotedoHurdle - SessionManager.UserStatus.EventMotedoScore;

        if (diffScore < 0)
        {
            diffScore = 0;
        }

        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.MissionClearMotedoLabel,
            Message = new VFMessage(StringUtil.FormatNumber(diffScore)),
            Font = ResourceFont.MainFont,
            FontSize = 23,
            Height = 40,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition(-85, 0),
            UpdateText = () =>
            {
                // Compares the stored value with a freshly computed difference. When they differ,
                // the difference is recomputed, clamped again and formatted.
                if (diffScore == SessionManager.EventAppealTime.EventMotedoHurdle - SessionManager.UserStatus.EventMotedoScore)
                {
                    return null;
                }

                diffScore = SessionManager.EventAppealTime.EventMotedoHurdle - SessionManager.UserStatus.EventMotedoScore;

                if (diffScore < 0)
                {
                    diffScore = 0;
                }

                return new VFMessage(StringUtil.FormatNumber(diffScore));
            },
        };

        return builder;
    }

    /// <summary>
    /// イベントもてどショップボタンのビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateCoinShopButtonBuilder()
    {
        // Sits at y -196 with a mission and at y -182 without one.
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.Button,
            Sprite = EventAppealTimeAtlas.EventCoinShopButton,
            SE = ResourceSE.SE_01,
            AddSetting = gameObject =>
            {
                //ボタン押下時のエフェクトを実装
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
            {
                // The event tab flag is set before CreateMotedoShop is called, so it is already
                // set while the shop is built.
                var shopHelper = new ShopBuildHelper();

                //イベントもてどタブを表示状態にする
                SessionManager.Shop.IsEventMotedoTabSelect = true;

                shopHelper.CreateMotedoShop(false); //ショップを表示
            },
        };

        if (SessionManager.EventAppealTime.EventMissionFlag)
        {
            builder.Position = new VFPosition(15, -196);
        }
        else
        {
            builder.Position = new VFPosition(15, -182);
        }

        return builder;
    }

    /// <summary>
    /// フリースタミナの枠のビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateFreeStaminaCountFrameBuilder()
    {
        // Placed at the right end of the start button base, beside the stamina row.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.StaminaCountBase,
            Sprite = EventAppealTimeAtlas.EventStaminaCountBase,
            LocalPosition = new VFPosition(139, -42),
            Children =
            {
                CreateFreeStaminaCountLabelBuilder()
            }
        };

        return builder;
    }

    /// <summary>
    /// フリースタミナのビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateFreeStaminaCountLabelBuilder()
    {

        //フリースタミナを取得
        var freeStamina = SessionManager.UserStatus.FreeStamina;

        // The label is built only through the frame, which is added only when FreeStamina is
        // positive, so the initial text is normally "+N". A value of zero or less gives a single
        // space instead.
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Height = 30,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition(0, 0),
            Message = freeStamina > 0 ? new VFMessage("+" + StringUtil.FormatNumber(freeStamina)) : new VFMessage(" "),
            UpdateText = () =>
            {
                // Returns null until FreeStamina changes. After a change, the text is rebuilt as
                // "+N" even if the value has dropped to 0.
                if (freeStamina == SessionManager.UserStatus.FreeStamina)
                {
                    return null;
                }

                freeStamina = SessionManager.UserStatus.FreeStamina;

                return new VFMessage("+" + StringUtil.FormatNumber(freeStamina));
            },
        };

        return builder;
    }

    /// <summary>
    /// 説明ボタンのビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateExplanationButtonBuilder()
    {
        // Placed at the top right of the screen, at (196, 317).
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.Button,
            Texture = EventAppealTimeTexture.EventAppealTimeExplanationButton,
            Position = new VFPosition(196, 317),
            SE = ResourceSE.SE_01,
            AddSetting = gameObject =>
            {
                //ボタン押下時のエフェクトを実装
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
            {
                //説明ポップアップを表示
                EventAppealTimePopupBuildHelper.CreateEventExplanationPopup();
            },
        };

        return builder;
    }

    /// <summary>
    /// フィーバー範囲表示ヘッダーのビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateItemFeverHeaderBuilder()
    {
        // Holds the countdown label. The header texture is chosen below.
        var baseBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ItemFeverHeader,
            LocalPosition = new VFPosition(0, 233),
            Children =
            {
                CreateCurrentItemFeverLeftTimeLabelBuilder(),
            },
        };

        // The three-times header is the default. Only FeverFiveTimes switches to the five-times
        // header, so every other defined rate shows the three-times header.
        IVFTexture itemFever = EventAppealTimeTexture.FeverThreeTimesHeaderTop;

        if (SessionManager.EventAppealTime.ItemFeverRateTop == EventAppealTimeHelper.EventFeverRate.FeverFiveTimes)
        {
            itemFever = EventAppealTimeTexture.FeverFiveTimesHeaderTop;
        }

        baseBuilder.Texture = itemFever;

        return baseBuilder;
    }

    /// <summary>
    /// 現在のアイテムフィーバー残り時間ラベルビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentItemFeverLeftTimeLabelBuilder()
    {
        // Starts empty. UpdateText supplies the countdown on every update.
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.ItemFeverLeftTimeLabel,
            Message = new VFMessage(string.Empty),
            Font = ResourceFont.MainFont,
            FontSize = 25,
            Height = 40,
            Width = 100,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = SiteSettings.SiteColorMain,
            LocalPosition = new VFPosition(185, -81),
        };

        // Both values are captured by UpdateText. timer adds up Time.deltaTime in seconds, and
        // isCounting stops the countdown after it ends.
        var timer = 0f;
        var isCounting = true;

        builder.UpdateText = () =>
        {
            if (isCounting == false)
            {
                return new VFMessage("00:00");
            }

            timer += Time.deltaTime;

            // ItemFeverLeftTopTime is read on each update, less the whole seconds counted so far.
            // For example, 125 with timer at 5.7 gives 120, which is shown as "02:00".
            int leftTime = SessionManager.EventAppealTime.ItemFeverLeftTopTime - Mathf.FloorToInt(timer);

            // At zero, the end popup is created once. Its OK action reloads the event scene, and
            // clearing isCounting makes later updates return "00:00" without raising the popup
            // again.
            if (leftTime <= 0)
            {
                //フィーバー終了のポップアップを表示して、終了したら元に戻る
                PopupBuildHelper.CreateCommonOKPopup(
                    new VFMessage("フィーバーが終了しましたので、\nトップに戻ります！"),
                    null,
                    Scene.EventAppealTime.Move,
                    PopUpAtlas.CommonMaskBackground
                );

                isCounting = false;
            }

            var minutes = (leftTime / 60);
            var seconds = (leftTime) % 60;

            // The [b] prefix is NGUI bold markup, and {0:00} pads minutes and seconds to two
            // digits.
            return new VFMessage(string.Format("[b]{0:00}:{1:00}", minutes, seconds));
        };

        return builder;
    }

    /// <summary>
    /// フィーバーマスクのビルダーを作成する
    /// </summary>
    private static VFGameObjectBuilder CreateFeverMask()
    {
        // A centred, sliced dark mask sized by ScreenUtil's mask dimensions. It is added only
        // together with the item-fever header.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FeverMask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };

        return builder;
    }

    /// <summary>
    /// アイテムフィーバー表示のためのチェックレタービルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateItemFeverCheckLetterBuilder()
    {
        // Added only in the same defined-rate case as the header and mask.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ItemFeverCheckLetter,
            Texture = EventAppealTimeTexture.FeverCheckLetter,
            LocalPosition = new VFPosition(10, -191),
        };

        return builder;
    }

    /// <summary>
    /// フィーバー説明バナーエリアのビルダーを作成する
    /// </summary>
    private static IVFGameObjectBuilder CreateFeverBannerAreaBuilder()
    {
        // Placed at y -300 near the bottom, and added only when EventFeverStartFlag is set.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FeverBanner,
            Texture = EventAppealTimeTexture.FeverBannerAreaTop,
            LocalPosition = new VFPosition(0, -300),
        };

        return builder;
    }
}

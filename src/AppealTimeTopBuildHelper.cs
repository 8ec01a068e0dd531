/*
 * Builds the appeal-time top screen as a tree of declarative builders. The panel wraps a
 * full-screen background whose children are the character, the start-button area with stamina
 * icons, the score frames and the buttons. SessionManager.AppealTime.FeverStartFlag and
 * MissionFlag, read once at build time, choose which children are added and where they sit. Two
 * static flags link the pieces: the panel polls IsDestroy to decide when to tear down, and the
 * start button sets IsShrink so the lit stamina icon shrinks before AfterShrinkFinished moves to
 * the appeal scene. Create and the panel's AfterDestroy both reset these flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
using MyBool = System.Boolean;

public class AppealTimeTopBuildHelper
{
    /// <summary>
    /// Each child builder passes one of these members as NameAndDepth; several builders share a
    /// member, e.g. all three buttons use Button and every text label uses Label.
    /// </summary>
    private enum Depth
    {
        Background,
        DoubtynaObjects,
        CommentObjects,
        Base,
        Frame,
        OffIcon,
        OnIcon,
        StaminaCountBase,
        Button,
        FeverIconBadgeOn,
        FeverIconBadgeOff,
        Label,
        FeverBanner,
    }

    /// <summary>
    /// The panel reads this through its IsDestroy callback, so setting it to true from outside
    /// signals the panel; Create and AfterDestroy put it back to false.
    /// </summary>
    public static MyBool IsDestroy { get; set; }

    /// <summary>
    /// The start button sets this to true, the UpdateScale callback of the stamina icon whose index
    /// equals the current stamina reads it, and AfterShrinkFinished clears it.
    /// </summary>
    private static MyBool IsShrink { get; set; }

    /// <summary>
    /// Resets both static flags so a new top screen does not inherit a pending destroy or shrink
    /// from an earlier one, then reloads appeal info with the cache-overwrite argument.
    /// </summary>
    public static void Create()
    {
        IsDestroy = false;
        IsShrink = false;

        //apキャッシュ上書き
        AppealTimeHelper.GetAppealInfo(true);
    }

    /// <summary>
    /// Returns the outer panel builder; the whole screen content hangs under the single background
    /// child added here.
    /// </summary>
    public static IVFPanelBuilder CreateAppealTimeTopPanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.AppealTimeTop;
        builder.Children.Add(CreateAppealTimeTopBuilder());
        // A lambda is registered instead of the current value, so the flag is read each time the
        // panel checks it.
        builder.IsDestroy += () => IsDestroy;
        // Clearing both flags after teardown keeps a later panel from starting with a stale shrink
        // or destroy request.
        builder.AfterDestroy += () =>
        {
            IsDestroy = false;
            IsShrink = false;
        };
        return builder;
    }

    /// <summary>
    /// AppealTimeTopパネルのビルダーを作成します。
    /// </summary>
    /// <returns>AppealTimeTopパネルのビルダー</returns>
    private static IVFGameObjectBuilder CreateAppealTimeTopBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = AppealTimeTexture.TopBackground;
        // The background is sized to the full display, so the other children are positioned
        // relative to a screen-sized parent.
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.LocalPosition = new VFPosition(VFPositionType.Center);
        builder.Children.Add(CreateDoubtynaBodyBuilder());
        builder.Children.Add(CreateStartButtonBaseBuilder());
        builder.Children.Add(CreateCurrentMotedoScoreFrameBuilder());
        builder.Children.Add(CreateGapToGoalMotedoScoreFrameBuilder());
        builder.Children.Add(CreateCoinShopButtonBuilder());
        builder.Children.Add(CreateExplanationButtonBuilder());
        // The banner is added only when fever is active while the tree is being built; a later
        // change to the flag does not add it.
        if (SessionManager.AppealTime.FeverStartFlag)
        {
            builder.Children.Add(CreateFeverBannerAreaBuilder());
        }
        return builder;
    }

    /// <summary>
    /// どうティナの体・頭部部分のビルダーを作成します。
    /// </summary>
    /// <returns>どうティナの体・頭部部分のビルダー</returns>
    private static IVFGameObjectBuilder CreateDoubtynaBodyBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.DoubtynaObjects;
        builder.Sprite = AppealTimeAtlas.DoubtynaIcon;
        builder.Position = new VFPosition(-132, 200);
        // Exactly one comment variant is attached: a sliced balloon with two labels during fever,
        // otherwise a fixed comment sprite.
        if (SessionManager.AppealTime.FeverStartFlag)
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
    /// どうティナのコメントを表示する背景のビルダーを作成します。
    /// </summary>
    /// <returns>どうティナのコメントを表示する背景のビルダー</returns>
    private static IVFGameObjectBuilder CreateDoubtynaUsualCommentBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.CommentObjects;
        builder.Sprite = AppealTimeAtlas.DoubtynaComment;
        builder.Position = new VFPosition(50, 193);
        return builder;
    }

    /// <summary>
    /// どうティナのフィーバーコメントを表示する背景のビルダーを作成します。
    /// </summary>
    /// <returns>どうティナのフィーバーコメントを表示する背景のビルダー</returns>
    private static IVFGameObjectBuilder CreateDoubtynaFeverCommentBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.CommentObjects;
        builder.Sprite = AppealTimeAtlas.RandomCommentBase;
        // Sliced mode lets the balloon sprite stretch to the explicit 285 by 100 size set below
        // without distorting its borders.
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = 100;
        builder.Width = 285;
        builder.Position = new VFPosition(55, 193);
        builder.Children.Add(CreateFeverCommentLabelTopBuilder());
        builder.Children.Add(CreateFeverCommentLabelBottomBuilder());
        return builder;
    }

    /// <summary>
    /// どうティナのフィーバーコメント(上)を表示するラベルのビルダーを作成します。
    /// </summary>
    /// <returns>どうティナのフィーバーコメント(上)を表示するラベルのビルダー</returns>
    private static IVFGameObjectBuilder CreateFeverCommentLabelTopBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        // The upper label shows the fever end date on one line, and the lower label shows the
        // fever text on up to two lines in a taller 80-pixel box.
        builder.Message = new VFMessage(SessionManager.AppealTime.FeverEndDate);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 16;
        builder.Height = 40;
        builder.Width = 250;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.MaxLine = 1;
        builder.FontColor = Color.black;
        builder.LocalPosition = new VFPosition(0, 18);
        return builder;
    }

    /// <summary>
    /// どうティナのフィーバーコメント(下)を表示するラベルのビルダーを作成します。
    /// </summary>
    /// <returns>どうティナのフィーバーコメント(下)を表示するラベルのビルダー</returns>
    private static IVFGameObjectBuilder CreateFeverCommentLabelBottomBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(SessionManager.AppealTime.FeverText);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 16;
        builder.Height = 80;
        builder.Width = 250;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.MaxLine = 2;
        builder.FontColor = Color.black;
        builder.LocalPosition = new VFPosition(0, -13);
        return builder;
    }

    /// <summary>
    /// スタートボタンの下地部分のビルダーを作成します。
    /// </summary>
    /// <returns>スタートボタンの下地部分のビルダー</returns>
    private static IVFGameObjectBuilder CreateStartButtonBaseBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Base;
        builder.Sprite = AppealTimeAtlas.StartButtonBase;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = 132;
        builder.Width = 480;
        // With a mission the base sits lower (-55 instead of -38); the current-score frame and the
        // coin shop button also shift with the same flag, which leaves room for the gap-to-goal
        // frame.
        if (SessionManager.AppealTime.MissionFlag)
        {
            builder.Position = new VFPosition(0, -55);
        }
        else
        {
            builder.Position = new VFPosition(0, -38);
        }
        builder.Children.Add(CreateStartButtonBuilder());
        builder.Children.Add(CreateButtonKiraBuilder());
        // One dimmed stamina slot is added per point of MaxStamina; each slot carries its own lit
        // icon as a child.
        builder.Children.AddRange(CreateOffIconsBuilderList());
        // The free-stamina counter frame exists only if the user had free stamina when the screen
        // was built.
        if (SessionManager.UserStatus.FreeStamina > 0)
        {
            builder.Children.Add(CreateFreeStaminaCountFrameBuilder());
        }
        return builder;
    }

    private static IVFGameObjectBuilder CreateStartButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = AppealTimeAtlas.StartButton;
        builder.LocalPosition = new VFPosition(3, 15);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        // On click: with enough stamina the icon shrink is requested; otherwise the shortage popup
        // depends on whether coins are enough. Either way, tutorial step TD12 is advanced
        // afterwards.
        builder.OnClick += () =>
        {
            if (AppealTimeHelper.CheckStaminaEnough())
            {
                //スタミナが足りているか。
                IsShrink = true;
                // Stamina icons are numbered from 1 and only the icon whose index equals Stamina
                // shrinks, so at 0 no icon would ever finish the animation; this branch spends one
                // free stamina and calls AfterShrinkFinished directly instead.
                if (SessionManager.UserStatus.Stamina == 0)
                {
                    //スタミナ不足で、フリースタミナがあるならば、フリースタミナからスタミナに振り替えて使う。
                    SessionManager.UserStatus.FreeStamina--;
                    AfterShrinkFinished();
                }
            }
            else
            {
                if (AppealTimeHelper.CheckCoinEnough())
                {
                    //スタミナが足りていないが、コインが足りているか
                    AppealTimePopupBuildHelper.CreateStaminaShortagePopup();
                }
                else
                {
                    //スタミナ、コイン共に足りていない
                    AppealTimePopupBuildHelper.CreateStaminaAndCoinShortagePopup();
                }
            }
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
            {
                //チュートリアル中はタップしたらチュートリアルを進める
                MotedoMissionTutorialHelper.SetTutorialNumber(
                    MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTriggerAppealStart);
            }
        };

        // During fever, both the on and off badges are placed at the same offset (-103, 39) on
        // separate depth layers.
        if (SessionManager.AppealTime.FeverStartFlag)
        {
            //フィーバー時はフィーバー中アイコンを表示する
            builder.Children.Add(AppealTimeHelper.CreateFeverIconBadgeOn(Depth.FeverIconBadgeOn, new VFPosition(-103, 39)));
            builder.Children.Add(AppealTimeHelper.CreateFeverIconBadgeOff(Depth.FeverIconBadgeOff, new VFPosition(-103, 39)));
        }

        //チュートリアル
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
        {
            //アピール開始ボタンギミック登録
            MotedoMissionTutorialHelper.SetOnClickAction(
                MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow2,
                builder.OnClick);
            //アピュチュート登場演出、手こぎスタートはアピタの演出でやっているので、ここでは飛ばす。

            AppealTimePopupBuildHelper.CreateExplanationPopup();
        }
        // In tutorial step TD12, each build of this button registers its click handler with the
        // tutorial helper and opens the explanation popup. Delegates are immutable, so the
        // registration takes the handler list as it was after the OnClick assignment above.
        return builder;
    }

    /// <summary>
    /// The effect prefab uses the same local offset (3, 15) as the start button so it overlays the
    /// button inside the start base.
    /// </summary>
    private static IVFGameObjectBuilder CreateButtonKiraBuilder()
    {
        var builder = new VFPrefabBuilder();
        var kira = new AppealTimeStartButtonEffectPrefab();
        builder.Name = "AppealTimeStartButtonEffect";
        builder.Prefab = kira;
        builder.LocalPosition = new VFPosition(3, 15);
        return builder;
    }

    /// <summary>
    /// Indices run from 1 to MaxStamina inclusive, matching the 1-based Stamina &gt;= index
    /// visibility test; a MaxStamina of 0 or less yields an empty list.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreateOffIconsBuilderList()
    {
        var builders = new List<IVFGameObjectBuilder>();
        for (int index = 1; index <= SessionManager.AppealTime.MaxStamina; index++)
        {
            builders.Add(CreateOffIconBuilder(index));
        }
        return builders;
    }

    /// <summary>
    /// スタミナの下地部分のビルダーを作成します。
    /// </summary>
    /// <param name="index">スタミナの番号</param>
    /// <returns>スタミナの下地部分のビルダー</returns>
    private static IVFGameObjectBuilder CreateOffIconBuilder(int index)
    {
        //スタミナの表示領域の配置に制御するための設定
        float iconSize = 32.0f; //スタミナのサイズ
        float space = 7.0f; //スタミナのスペース
        float oneIconArea = iconSize + space; //一個当たりが占める面積
        // Example with MaxStamina 5: the row width is 5*32 + 4*7 = 188.
        float sumIconArea = (iconSize * SessionManager.AppealTime.MaxStamina) +
                            (space * (SessionManager.AppealTime.MaxStamina - 1));
        // Continuing the example: the first centre is -94 + 16 + 4 = -74, and each next icon is 39
        // further right, giving -74, -35, 4, 43, 82. The row is centred on x = 4, not 0.
        float initX = -(sumIconArea / 2f) + (iconSize / 2f) + 4; //一番左の座標
        float y = -43; //横の高さ

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.OffIcon;
        builder.Sprite = AppealTimeAtlas.StaminaOffIcon;
        // The index is 1-based, so (index - 1) places icon 1 at initX.
        builder.LocalPosition = new VFPosition(initX + (oneIconArea * (index - 1)), y);
        builder.Children.Add(CreateStaminaOnIconBuilder(index));
        return builder;
    }

    /// <summary>
    /// スタミナの本体部分のビルダーを作成します。
    /// </summary>
    /// <param name="iconIndex">スタミナの番号</param>
    /// <returns>スタミナの本体部分のビルダー</returns>
    private static IVFGameObjectBuilder CreateStaminaOnIconBuilder(int iconIndex)
    {
        // The captured local keeps the scale between frames; each UpdateScale call feeds the
        // previous value to ShrinkStaminaOnIcon and stores its result.
        Vector3 scale = Vector3.one;

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.OnIcon;
        builder.Sprite = AppealTimeAtlas.StaminaOnIcon;
        builder.LocalScale = scale;
        builder.LocalPosition = new VFPosition(0, 0);
        // With Stamina 3, icons 1 to 3 are lit and the rest show only their dimmed slot.
        builder.IsVisible += () => SessionManager.UserStatus.Stamina >= iconIndex;
        builder.UpdateScale += () =>
        {
            // Only the rightmost lit icon, whose index equals current stamina, animates, and only
            // while IsShrink is set. ShrinkStaminaOnIcon receives AfterShrinkFinished to call when
            // the shrink ends.
            if (SessionManager.UserStatus.Stamina == iconIndex && IsShrink)
            {
                scale = AppealTimeHelper.ShrinkStaminaOnIcon(scale, AfterShrinkFinished);
            }
            return scale;
        };
        return builder;
    }

    /// <summary>
    /// スタミナバーの演出完了後処理
    /// </summary>
    private static void AfterShrinkFinished()
    {
        // IsShrink is cleared first so the icon's UpdateScale stops asking for further shrink
        // steps. The start-animation flag is then set, and the appeal scene is entered. This runs
        // from the icon animation or directly from the zero-stamina click path.
        IsShrink = false;
        SessionManager.AppealTime.IsStartAnimation = true;
        Scene.AppealTime.Move();
    }

    /// <summary>
    /// 現在のMotedoスコアを表示する背景のビルダーを作成します。
    /// </summary>
    /// <returns>現在のMotedoスコアを表示する背景のビルダー</returns>
    private static IVFGameObjectBuilder CreateCurrentMotedoScoreFrameBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Frame;
        builder.Sprite = AppealTimeAtlas.TopCurrentMotedoScoreFrame;
        // With a mission the frame sits higher (92 instead of 80), above the gap-to-goal frame at
        // 50.
        if (SessionManager.AppealTime.MissionFlag)
        {
            builder.Position = new VFPosition(-2, 92);
        }
        else
        {
            builder.Position = new VFPosition(-2, 80);
        }
        builder.Children.Add(CreateCurrentMotedoScoreLabelBuilder());
        return builder;
    }

    /// <summary>
    ///  現在のMotedoスコアを表示する背景のビルダーを作成します。
    /// </summary>
    /// <returns>今回の獲得Motedoスコアを表示するラベルのビルダー</returns>
    private static IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder()
    {
        // Holds the last displayed score so UpdateText can detect a change without rebuilding the
        // label.
        int currentMotedoScore = SessionManager.UserStatus.MotedoScore;

        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 25;
        builder.Height = 40;
        builder.Width = 150;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        // The label colour is parsed from the site colour hex string; the other score and stamina
        // labels use the same colour.
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        builder.LocalPosition = new VFPosition(55, 0);
        // Returns null while the session score equals the cached one. When the score differs, the
        // cache is updated and a newly formatted message is returned.
        builder.UpdateText += () =>
        {
            if (currentMotedoScore == SessionManager.UserStatus.MotedoScore)
            {
                return null;
            }
            else
            {
                currentMotedoScore = SessionManager.UserStatus.MotedoScore;
                return new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
            }
        };
        return builder;
    }

    /// <summary>
    /// 今回の獲得ノルマまで のMotedoスコアを表示する背景のビルダーを作成します。
    /// </summary>
    /// <returns>今回の獲得ノルマまで のMotedoスコアを表示する背景のビルダー</returns>
    private static IVFGameObjectBuilder CreateGapToGoalMotedoScoreFrameBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Frame;
        builder.Sprite = AppealTimeAtlas.GapToGoalmotedoScoreFrame;
        builder.Position = new VFPosition(-1, 50);
        // Visibility follows MissionFlag on every check, but the label child is attached only if
        // the flag was already set at build time.
        builder.IsVisible += () => SessionManager.AppealTime.MissionFlag;
        if (SessionManager.AppealTime.MissionFlag)
        {
            builder.Children.Add(CreateGapToGoalMotedoScoreLabelBuilder());
        }
        return builder;
    }

    /// <summary>
    ///  今回の獲得ノルマまで のMotedoスコアを表示する背景のビルダーを作成します。
    /// </summary>
    /// <returns>今回の獲得ノルマまでのMotedoスコアを表示するラベルのビルダー</returns>
    private static IVFGameObjectBuilder CreateGapToGoalMotedoScoreLabelBuilder()
    {
        // Remaining points to the hurdle, never shown as negative. For example, with hurdle 5000
        // and score 5300 the result is -300, clamped to 0.
        int diffScore = SessionManager.AppealTime.MotedoHurdle - SessionManager.UserStatus.MotedoScore;
        if (diffScore < 0) { diffScore = 0; }

        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(StringUtil.FormatNumber(diffScore));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 23;
        builder.Height = 40;
        builder.Width = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        builder.LocalPosition = new VFPosition(-85, 0);
        // A new message is produced only when the cached difference no longer matches the freshly
        // computed one, and the clamp to 0 is applied again.
        builder.UpdateText += () =>
        {
            if (diffScore == (SessionManager.AppealTime.MotedoHurdle - SessionManager.UserStatus.MotedoScore))
            {
                return null;
            }
            else
            {
                diffScore = SessionManager.AppealTime.MotedoHurdle - SessionManager.UserStatus.MotedoScore;
                if (diffScore < 0) { diffScore = 0; }
                return new VFMessage(StringUtil.FormatNumber(diffScore));
            }
        };
        return builder;
    }

    /// <summary>
    /// 「スピードアップチケットにコイン交換する」ボタンのビルダーを作成します。
    /// </summary>
    /// <returns>スピードアップチケットにコイン交換するボタンのビルダー </returns>
    private static IVFGameObjectBuilder CreateCoinShopButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = AppealTimeAtlas.CoinShopButton;
        if (SessionManager.AppealTime.MissionFlag)
        {
            builder.Position = new VFPosition(15, -196);
        }
        else
        {
            builder.Position = new VFPosition(15, -182);
        }

        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += () =>
        {
            // A new ShopBuildHelper is created on every click, and the shop opens with the
            // argument false.
            ShopBuildHelper mattt = new ShopBuildHelper();
            mattt.CreateMotedoShop(false);
        };
        return builder;
    }

    /// <summary>
    /// フリースタミナ数を表示する背景のビルダーを作成します。
    /// </summary>
    /// <returns>フリースタミナ数を表示する背景のビルダー</returns>
    private static IVFGameObjectBuilder CreateFreeStaminaCountFrameBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.StaminaCountBase;
        builder.Sprite = AppealTimeAtlas.StaminaCountBase;
        // Positioned relative to the start-button base, to the right of the stamina row at the
        // same height.
        builder.LocalPosition = new VFPosition(139, -42);
        builder.Children.Add(CreateFreeStaminaCountLabelBuilder());
        return builder;
    }

    /// <summary>
    ///  フリースタミナ数を表示するラベルのビルダーを作成します。
    /// </summary>
    /// <returns>フリースタミナ数を表示するラベルのビルダー</returns>
    private static IVFGameObjectBuilder CreateFreeStaminaCountLabelBuilder()
    {
        // Caches the free stamina shown at build time; UpdateText compares against it in the same
        // way as the score labels.
        int userFreeStamina = SessionManager.UserStatus.FreeStamina;

        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.Height = 30;
        builder.Width = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        builder.LocalPosition = new VFPosition(0, 0);
        // A positive count is prefixed with "+"; otherwise a single space is shown as the message.
        if (userFreeStamina > 0)
        {
            builder.Message = new VFMessage("+" + StringUtil.FormatNumber(userFreeStamina));
        }
        else
        {
            builder.Message = new VFMessage(" ");
        }

        builder.UpdateText += () =>
        {
            if (userFreeStamina == SessionManager.UserStatus.FreeStamina)
            {
                return null;
            }
            else
            {
                userFreeStamina = SessionManager.UserStatus.FreeStamina;
                return new VFMessage("+" + StringUtil.FormatNumber(userFreeStamina));
            }
        };
        return builder;
    }

    /// <summary>
    /// 右上の解説ボタンのビルダーを作成します。
    /// </summary>
    /// <returns>右上の解説ボタンのビルダー</returns>
    private static IVFGameObjectBuilder CreateExplanationButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = AppealTimeAtlas.ExplanationButton;
        // Fixed top-right position, independent of the mission and fever flags.
        builder.Position = new VFPosition(196, 317);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.OnClick += () =>
        {
            // Opens the same explanation popup that tutorial step TD12 opens automatically while
            // building the start button.
            AppealTimePopupBuildHelper.CreateExplanationPopup();
        };
        return builder;
    }

    /// <summary>
    /// フィーバー中バナーを表示する領域のビルダーを作成します。
    /// </summary>
    /// <returns>フィーバー中バナービルダー</returns>
    private static IVFGameObjectBuilder CreateFeverBannerAreaBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.FeverBanner;
        builder.Texture = AppealTimeTexture.FeverBannerAreaTop;
        // The banner is the last child added to the background and sits at the bottom, 300 units
        // below centre.
        builder.LocalPosition = new VFPosition(0, -300);
        return builder;
    }
}

/*
 * Builds the top header panel and slides it out of view and back in. CreateCommonHeaderPanel or
 * CreateStoryHeaderPanel sets which buttons to create, then the background builder's AddSetting
 * adds the fixed parts and an update-parts group of labels and lit gages. Static state is shared
 * by all calls: Status drives the per-frame UpdatePosition slide. ParentGameObject is captured at
 * build time so that Update() can rebuild the update-parts group under it. Update() therefore
 * works only after a header has been built.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public static class HeaderBuildHelper
{
    /// <summary>
    /// Each builder takes one of these members through NameAndDepth. GageOn is used both by the
    /// gage group and by every lit gage sprite.
    /// </summary>
    public enum Depth
    {
        Background,
        GageOff,
        ValueBase,
        Ticket,
        Coin,
        Button,
        UpdateParts,
        GageOn,
        PlayerNameLabel,
        NowPlayEpisodeLabel,
        TicketNumLabel,
        CoinNumLabel
    };

    /// <summary>
    /// Only Hide() and Show() change this, apart from panel creation (which resets it) and the
    /// slide reaching its end. Waiting has no branch in UpdatePosition, so the header stays parked.
    /// </summary>
    enum HeaderStatus
    {
        /**
       * 通常のHeaderの表示状態
       */
        Apparent,

        /**
         * Headerが非表示になるためにスライド中の状態
         */
        SlideOut,

        /**
         * 非表示中
         */
        Waiting,

        /**
         * Headerが表示状態になるためにスライド中の状態
         */
        SlideIn,
    }

    #region Property
    /// <summary>
    /// CreateCommonHeader resets this to true on every build, so an earlier false does not carry
    /// over to a new header.
    /// </summary>
    public static bool IsShopButtonEnabled
    {
        get;
        set;
    }

    /// <summary>
    /// Also reset to true on every build. The status button's IsEnabled delegate reads it each time
    /// it is evaluated.
    /// </summary>
    public static bool IsStatusButtonEnabled
    {
        get;
        set;
    }

    static HeaderStatus Status
    {
        get;
        set;
    }

    #endregion Property

    #region Field
    /**
     * 1ゲージの増加量（px)
     */
    private const int GageInterval = 17;

    /**
     * ポジションのデフォルト値
     */
    private const float PositionDefaultZero = 0;

    /**
     * Headerのスライド速度
     */
    private const float SlideSpeed = 130.0f;

    /// <summary>
    /// Shared with UpdatePosition, which changes its Y in place and returns it every frame.
    /// </summary>
    static VFPosition Position;

    static float DisplayPositionY;

    /// <summary>
    /// One header height above DisplayPositionY, which puts the header fully above its shown
    /// position.
    /// </summary>
    static float WaitingPositionY;

    /// <summary>
    /// Read only inside the background's AddSetting, so it must be set before the panel is created.
    /// </summary>
    static bool ShopButtonCreate = true;

    static bool StatusButtonCreate = true;

    /// <summary>
    /// Polled by the update-parts group's IsDestroy. Update() raises it and that group's
    /// AfterDestroy lowers it.
    /// </summary>
    static bool IsUpdatePartsDestroy;

    // HeaderのGameObject
    static GameObject ParentGameObject;

    #endregion Field
    #region Parent

    /**
     * Header作成(タイトルアニメーションと、サービスアンアバイラブル以外で使用）
     */
    public static IVFPanelBuilder CreateStoryHeaderPanel()
    {
        // Story headers create neither the shop button nor the status button.
        IsUpdatePartsDestroy = false;
        ShopButtonCreate = false;
        StatusButtonCreate = false;
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Header;
        panelBuilder.Children.Add(CreateCommonHeader());
        Status = HeaderStatus.Apparent;

        return panelBuilder;
    }

    /**
     * Header作成（通常）
     */
    public static IVFPanelBuilder CreateCommonHeaderPanel()
    {
        IsUpdatePartsDestroy = false;
        ShopButtonCreate = true;
        // The shop button is always created here, but the status button is left out during the
        // event season or while the judge result scene is displayed.
        if (SessionManager.Story.SeasonId == SeasonId.Event || SessionManager.Judge.IsJudgeResultSceneDisplay)
        {
            StatusButtonCreate = false;
        }
        else
        {
            StatusButtonCreate = true;
        }
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Header;
        panelBuilder.Children.Add(CreateCommonHeader());
        Status = HeaderStatus.Apparent;

        return panelBuilder;
    }

    /**
     * Headerを隠す
     */
    public static void Hide()
    {
        // Only changes state. The movement itself happens in the background's UpdatePosition, at
        // SlideSpeed per second.
        Status = HeaderStatus.SlideOut;
    }

    /**
     * Headerを表示
     */
    public static void Show()
    {
        Status = HeaderStatus.SlideIn;
    }

    /**
     * 更新系のパーツの描きなおし
     */
    public static void Update()
    {
        // Raising the flag first lets the existing update-parts group see IsDestroy as true, so
        // its labels and gages are replaced by values freshly read from SessionManager.
        // ParentGameObject is set only once a header has been built.
        IsUpdatePartsDestroy = true;
        CreateUpdatePartsBuilder().Create(ParentGameObject);
    }
    #endregion Parent

    #region Common

    #region BaseBuilder

    /**
     * 共通HeaderのBuilder
     */

    static IVFGameObjectBuilder CreateCommonHeader()
    {
        IsShopButtonEnabled = true;
        IsStatusButtonEnabled = true;
        // The header is centred half its height below the display top. Its resting position and
        // its hidden position are recomputed on every build.
        DisplayPositionY = ScreenUtil.DisplayTop - ScreenUtil.HeaderHeight / 2;
        WaitingPositionY = DisplayPositionY + ScreenUtil.HeaderHeight;
        Position = new VFPosition(PositionDefaultZero, DisplayPositionY, PositionDefaultZero);

        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        if (SessionManager.Story.IsDoubtTwoSeason)
        {
            builder.Texture = HeaderTexture.DoubtTwoHeaderBg;
            // The Doubt-two texture is sliced with a 69-pixel border on each horizontal edge. Its
            // ends stay unstretched when the width is set to the full display width.
            builder.AddSetting += delegate(GameObject gameObject)
            {
                UITexture texture = gameObject.GetComponent<UITexture>();

                texture.type = UIBasicSprite.Type.Sliced;
                texture.border = new Vector4(69, 0, 69, 0);
            };
        }
        else
        {
            builder.Sprite = HeaderAtlas.HeaderBackground;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
        }

        builder.Height = (int)ScreenUtil.HeaderHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Position = Position;

        builder.AddSetting += delegate(GameObject gameObject)
        {
            // Stored so that Update() can later attach a rebuilt update-parts group to this same
            // background.
            ParentGameObject = gameObject;
            CreateTicketBuilder().Create(gameObject);
            CreateCoinBuilder().Create(gameObject);
            if (ShopButtonCreate)
            {
                CreateShopButtonBuilder().Create(gameObject);
            }

            // Five unlit gage slots are always drawn. Lit gages from the update-parts group sit
            // above them at the same positions.
            for (int index = 0; index < 5; index++)
            {
                CreateGageOffBuilder(index).Create(gameObject);
            }

            if (StatusButtonCreate)
            {
                // When status buttons are allowed, the judge scene gets a button that opens the
                // judge popup instead of the story status popup.
                if (SessionManager.Judge.IsJudgeSceneDisplay)
                {
                    CreateJudgeStatusButtonBuilder().Create(gameObject);
                }
                else
                {
                    CreateStatusButtonBuilder().Create(gameObject);
                }
            }

            CreateValueBaseBuilder(new VFPosition(12.0f, -15.0f, 0.0f), 63).Create(gameObject);        // チケットラベル（偶数はXが0.5の小数になるのできれいに見えないため、63pxにしてます）
            CreateValueBaseBuilder(new VFPosition(118.0f, -15.0f, 0.0f), 87).Create(gameObject);       // コインラベル
            // Built last so that its labels, with their higher Depth values, are layered over the
            // value bases.
            CreateUpdatePartsBuilder().Create(gameObject);
        };

        builder.UpdatePosition = () =>
        {
            switch (Status)
            {
                case HeaderStatus.SlideOut:
                    // The position moves up by deltaTime × 130 each frame until it reaches or
                    // passes WaitingPositionY. For example, at deltaTime 0.02 it moves 2.6 per
                    // frame. On the next frame it snaps to the exact target and switches to
                    // Waiting.
                    if (Position.Y < WaitingPositionY)
                    {
                        Position.Y += Time.deltaTime * SlideSpeed;
                    }
                    else
                    {
                        Position.Y = WaitingPositionY;
                        Status = HeaderStatus.Waiting;
                    }
                    break;

                case HeaderStatus.SlideIn:
                    // This mirrors SlideOut but moves down to DisplayPositionY and then returns to
                    // Apparent.
                    if (DisplayPositionY < Position.Y)
                    {
                        Position.Y -= Time.deltaTime * SlideSpeed;
                    }
                    else
                    {
                        Position.Y = DisplayPositionY;
                        Status = HeaderStatus.Apparent;
                    }
                    break;

                case HeaderStatus.Apparent:
                    break;
            }
            return Position;
        };

        return builder;
    }
    #endregion BaseBuilder
    /**
     * チケットBuilder
     */
    static IVFGameObjectBuilder CreateTicketBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Ticket;
        builder.Sprite = HeaderAtlas.Ticket;
        // Background-relative position to the left of the ticket value base, which sits at X 12.
        builder.Position = new VFPosition(-135.0f, -16.0f, 0.0f);
        return builder;
    }

    /**
     * コインBuilder
     */
    static IVFGameObjectBuilder CreateCoinBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Coin;
        builder.Sprite = HeaderAtlas.Coin;
        builder.Position = new VFPosition(61.0f, -16.0f, 0.0f);
        return builder;
    }

    /**
     * ゲージ（オン）Builder
     */
    static IVFGameObjectBuilder CreateGageOnBuilder(int gageCount)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.GageOn;
        builder.Sprite = HeaderAtlas.GagetOn;
        // Each slot is offset by GageInterval from -98. Index 0 is at -98 and index 4 is at -98 +
        // 4 × 17 = -30, matching the unlit slot with the same index.
        builder.LocalPosition = new VFPosition(-98.0f + gageCount * GageInterval, -15.0f, 0.0f);
        return builder;
    }

    /**
     * ゲージ（オフ）Builder
     */
    static IVFGameObjectBuilder CreateGageOffBuilder(int gageCount)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.GageOff;
        builder.Sprite = HeaderAtlas.GageOff;
        builder.LocalPosition = new VFPosition(-98.0f + gageCount * GageInterval, -15.0f, 0.0f);
        return builder;
    }

    /**
     * バリューベースBuilder
     */
    static IVFGameObjectBuilder CreateValueBaseBuilder(VFPosition position, int width)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ValueBase;
        builder.Sprite = HeaderAtlas.ValueBase;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Position = position;
        builder.Width = width;
        return builder;
    }

    /**
     * 更新系Builderをまとめたもの
     */
    static IVFGameObjectBuilder CreateUpdatePartsBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.UpdateParts;
        // Placed at the parent's origin so that each child's local position is measured from the
        // header background.
        builder.LocalPosition = new VFPosition(PositionDefaultZero, PositionDefaultZero, PositionDefaultZero);
        builder.Children.Add(CreateTicketNumLabelBuilder());
        builder.Children.Add(CreateCoinNumLabelBuilder());
        builder.Children.Add(CreatePlayerNameLabelBuilder());
        builder.Children.Add(CreateGageBuilder());
        builder.Children.Add(CreateNowPlayEpisodeLabelBuilder());
        // The same closures are attached to every group built here, including the one built by
        // Update().
        builder.IsDestroy += () => { return IsUpdatePartsDestroy; };
        builder.AfterDestroy += () => { IsUpdatePartsDestroy = false; };
        return builder;
    }

    /**
     * チケット数ラベルBuilder
     */
    static IVFGameObjectBuilder CreateTicketNumLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.TicketNumLabel;
        // The ticket count is read at build time, formatted and prefixed with "+". It only changes
        // on screen when Update() rebuilds the group.
        builder.Message = new VFMessage(StringUtil.AddBoldTags("+" + StringUtil.FormatNumber(SessionManager.UserStatus.TicketCount)));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 15;
        builder.FontColor = Color.black;
        builder.Width = 63;
        builder.Height = 20;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        // ShrinkContent keeps large numbers inside the 63-pixel single line instead of overflowing
        // it.
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        builder.LocalPosition = new VFPosition(12.0f, -16.0f, 0.0f);
        return builder;
    }

    /**
     * コイン数ラベルBuilder
     */
    static IVFGameObjectBuilder CreateCoinNumLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.CoinNumLabel;
        builder.Message = new VFMessage(StringUtil.AddBoldTags(StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount)));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 15;
        builder.FontColor = Color.black;
        builder.Width = 87;
        builder.Height = 20;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        builder.LocalPosition = new VFPosition(117.0f, -16.0f, 0.0f);
        return builder;
    }

    /**
     * ゲージBuilderをまとめたもの
     */
    static IVFGameObjectBuilder CreateGageBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.GageOn;
        builder.AddSetting += delegate(GameObject gameObject)
        {
            // DailyFreeTicket is read when the group's object is set up, and one lit gage is added
            // per ticket. Zero adds none, so only the unlit slots show.
            for (int index = 0; index < SessionManager.UserStatus.DailyFreeTicket; index++)
            {
                builder.Children.Add(CreateGageOnBuilder(index));
            }
        };
        return builder;
    }

    /**
     * ユーザー名ラベルBuilder
     */
    static IVFGameObjectBuilder CreatePlayerNameLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.PlayerNameLabel;
        // Both name parts must be non-empty, or the label is left blank. The name is built last
        // name first, then first name, then the honorific suffix.
        var text = !string.IsNullOrEmpty(SessionManager.UserStatus.UserLastName) && !string.IsNullOrEmpty(SessionManager.UserStatus.UserFirstName)
            ? StringUtil.AddBoldTags(SessionManager.UserStatus.UserLastName + SessionManager.UserStatus.UserFirstName + "さん")
            : string.Empty;
        builder.Message = new VFMessage(text);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 17;
        builder.FontColor = Color.white;
        builder.Width = 126;
        builder.Height = 20;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        builder.LocalPosition = new VFPosition(-98.0f, 13.0f, 0.0f);
        return builder;
    }

    /**
     * プレイ中のエピソードのラベルBuilder
     */
    static IVFGameObjectBuilder CreateNowPlayEpisodeLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.NowPlayEpisodeLabel;
        // A null episode name shows an empty label. Unlike the other labels, ResizeHeight lets
        // long names grow the label instead of shrinking the text.
        builder.Message = new VFMessage(SessionManager.Story.EpisodeName == null ? string.Empty : StringUtil.AddBoldTags(SessionManager.Story.EpisodeName));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 17;
        builder.FontColor = Color.white;
        builder.Width = 180;
        builder.Height = 20;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.LocalPosition = new VFPosition(65.0f, 13.0f, 0.0f);
        return builder;
    }

    /**
     * ステータスボタンBuilder
     */
    static IVFGameObjectBuilder CreateStatusButtonBuilder()
    {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.Button;
        if (SessionManager.Story.IsDoubtTwoSeason)
        {
            buttonBuilder.Texture = HeaderTexture.DoubtTwoStatus;
        }
        else
        {
            buttonBuilder.Sprite = HeaderAtlas.StatusButton;
        }
        buttonBuilder.Position = new VFPosition(-206.0f, 2.0f, 0.0f);
        buttonBuilder.SE = ResourceSE.SE_01;
        buttonBuilder.AddSetting += delegate(GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        buttonBuilder.OnClick += () =>
        {
            // Any fast-forward or auto-forward is stopped before a popup opens. Players at RegStep
            // ReturnCall or earlier get the original status popup, and later players get the
            // Doubt-two one.
            StoryManager.CheckFastOrAutoForwardAndStop();
            if (SessionManager.UserStatus.RegStep <= RegStep.ReturnCall)
            {
                StatusPopupBuildHelper.Create();
            }
            else
            {
                DoubtTwoStatusPopupBuildHelper.Create();
            }
        };
        buttonBuilder.IsEnabled = () => { return IsStatusButtonEnabled; };
        return buttonBuilder;
    }

    static IVFGameObjectBuilder CreateJudgeStatusButtonBuilder()
    {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.Button;
        buttonBuilder.Sprite = HeaderAtlas.StatusButton;
        buttonBuilder.Position = new VFPosition(-206.0f, 2.0f, 0.0f);
        buttonBuilder.SE = ResourceSE.SE_01;
        // The method group is subscribed directly, with the same effect as the lambda used by the
        // other buttons.
        buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        buttonBuilder.OnClick += () =>
        {
            JudgeStatusPopupBuildHelper.Create();
        };
        buttonBuilder.IsEnabled = () => { return IsStatusButtonEnabled; };
        return buttonBuilder;
    }
    /**
     * ショップボタンBuilder
     */
    static IVFGameObjectBuilder CreateShopButtonBuilder()
    {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.Button;
        buttonBuilder.Sprite = HeaderAtlas.ShopButton;
        buttonBuilder.Position = new VFPosition(206.0f, 2.0f, 0.0f);
        buttonBuilder.SE = ResourceSE.SE_01;
        buttonBuilder.AddSetting += delegate(GameObject gameObject)
        {
            // Animates the shop button using sprites whose names start with the given prefix, at
            // two frames per second. This is added on top of the press-scale effect.
            SpriteAnimation animation = gameObject.AddComponent<SpriteAnimation>();
            animation.namePrefix = "button_header_shop_";
            animation.framesPerSecond = 2f;
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        buttonBuilder.OnClick += () =>
        {
            // The between-story flag is cleared before leaving for the shop scene.
            if (SessionManager.Story.IsFromBetweenStory)
            {
                SessionManager.Story.IsFromBetweenStory = false;
            }
            Scene.Shop.Move();
        };
        // The shop button is enabled only while IsShopButtonEnabled holds and the player has
        // reached the ShopFirstLesson registration step.
        buttonBuilder.IsEnabled = () => { return IsShopButtonEnabled && SessionManager.UserStatus.RegStep >= RegStep.ShopFirstLesson; };
        return buttonBuilder;
    }
    #endregion Common
}

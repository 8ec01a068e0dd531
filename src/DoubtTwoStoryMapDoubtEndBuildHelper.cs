/*
 * Builds and shows a scrollable popup for one entry of DoubtTwoStoryMap.DoubtDtoList. The popup
 * lists each ending with a summary image and a button, and adds an optional set purchase section
 * and a bad end button. Create stores the entry's IsEndSetPurchased flag in a static field before
 * building, and the layout methods read that flag to choose between two sets of positions. Ending
 * and set buttons either start an owned story or run a coin check and an exchange confirmation.
 * The panel closes when its close button or a completed exchange fires, but only the exchange path
 * sets a refresh flag, after which Create runs again and rebuilds with the current purchase state.
 */
using System;
using LANNEZO.Core;

public static class DoubtTwoStoryMapDoubtEndBuildHelper
{
    /// <summary>
    /// Layout switch shared by all builder methods. Only Create sets it, so it must be assigned
    /// before CreatePanel runs, or the positions follow the value left by the previous popup.
    /// </summary>
    private static bool IsEndSetPurchased;

    public static void Create(int doubtIndex, Action callback = null)
    {
        // The index is not range checked here, so an index outside DoubtDtoList fails at this read
        // before anything is built.
        IsEndSetPurchased = SessionManager.DoubtTwoStoryMap.DoubtDtoList[doubtIndex].IsEndSetPurchased;
        // The rebuild from AfterDestroy also comes through here, so the flag is read again after a
        // purchase.
        CreatePanel(doubtIndex, callback).Create();
    }

    private static IVFGameObjectBuilder CreatePanel(int doubtIndex, Action callback)
    {
        // isExist and isRefresh are locals captured by the lambdas below, so each built panel has
        // its own pair. IsDestroy polls isExist, and AfterDestroy reads isRefresh.
        var isExist = true;
        Action action = () =>
        {
            isExist = false;
        };
        var isRefresh = false;
        Action refresh = () =>
        {
            isRefresh = true;
        };

        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.StoryMapPopup;
        panel.Children.Add(CreateMask());
        panel.Children.Add(CreateBackground());
        // Delegate combination runs action first and then callback. Closing never sets isRefresh,
        // so the close button destroys the popup without rebuilding it.
        panel.Children.Add(CreateCloseButton(callback != null ? action + callback : action));
        // Every purchase path in the scroll view receives action + refresh, so one completed
        // exchange both closes the panel and marks it for rebuilding.
        panel.Children.Add(CreateScrollView(SessionManager.DoubtTwoStoryMap.DoubtDtoList[doubtIndex], action + refresh));
        panel.IsDestroy += () => !isExist;
        panel.AfterDestroy += () =>
        {
            // Rebuilds with the same index and callback. Create reads IsEndSetPurchased again, so
            // a bought set switches the new panel to the other layout.
            if (isRefresh) Create(doubtIndex, callback);
        };
        panel.Animation = new PopupAnimation();

        return panel;
    }

    private static VFGameObjectBuilder CreateMask()
    {
        var mask = new VFGameObjectBuilder();
        mask.NameAndDepth = PopupDepth.Mask;
        mask.Sprite = StoryMapDoubtEndExplainAtlas.Mask;
        mask.LocalPosition = new VFPosition(0, 0, 0);
        // The mask is 100 units larger than the configured base size on each axis, so it covers
        // past the screen edges.
        mask.Height = VFSettingManager.Config.BaseHeight + 100;
        mask.Width = VFSettingManager.Config.BaseWidth + 100;
        return mask;
    }

    private static VFGameObjectBuilder CreateBackground()
    {
        var background = new VFGameObjectBuilder();
        background.NameAndDepth = PopupDepth.Background;
        background.Sprite = PopUpAtlas.BgPopupLarge;
        background.LocalPosition = new VFPosition(0, 11, 0);
        return background;
    }

    private static VFButtonBuilder CreateCloseButton(Action action)
    {
        var closeButton = new VFButtonBuilder();
        closeButton.NameAndDepth = PopupDepth.CloseButton;
        closeButton.Sprite = PopUpAtlas.ButtonPopupClose;
        closeButton.LocalPosition = new VFPosition(5, -352, 0);
        closeButton.AddSetting += ButtonUtility.PressedScaleUpEffect;
        closeButton.SE = ResourceSE.SE_02;
        closeButton.OnClick = action;
        return closeButton;
    }

    private static IVFGameObjectBuilder CreateScrollView(StoryMapDoubtDto doubtDto, Action refresh)
    {
        var builder = new VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.StoryMapPopupScrollView;
        // Dragging stays enabled even when the content fits inside the 400 by 623 view.
        builder.DisableDragIfFits = false;
        builder.Width = 400;
        builder.Height = 623;
        builder.LocalPosition = new VFPosition(0, 11, 0);
        builder.DragEffect = UIScrollView.DragEffect.Momentum;
        builder.Children.Add(CreateHeaderBarBuilder(doubtDto.EndPopupHeader));

        // The link button and set section are added only while the set is unbought. In that layout
        // the ending rows sit 93 units lower to make room.
        if (IsEndSetPurchased == false)
        {
            // The sale price is prefixed with [b], NGUI's bold markup, while the regular price
            // stays plain text.
            builder.Children.Add(CreateButtonEndSetLinkBuilder(new VFMessage(doubtDto.EndSetRegularPrice.ToString()), new VFMessage("[b]" + doubtDto.EndSetPrice.ToString())));
            builder.Children.Add(CreateEndSetBgBuilder(doubtDto, refresh));
        }

        // Adds one summary image and one button per ending. An empty EndDtoList leaves only the
        // header, the optional set section and the bad end section.
        for (var i = 0; i < doubtDto.EndDtoList.Count; i++)
        {
            builder.Children.Add(CreateSummaryBuilder(i, doubtDto.EndDtoList[i].Summary));
            builder.Children.Add(CreateEndButtonBuilder(i, doubtDto.EndDtoList[i], refresh));
        }

        // The bad end section is added in both layouts and never has a price attached.
        builder.Children.Add(CreateBadEndBgBuilder(doubtDto, refresh));


        return builder;
    }

    private static IVFGameObjectBuilder CreateHeaderBarBuilder(IVFTexture texture)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ScrollViewDepth.HeaderBar;
        builder.LocalPosition = new VFPosition(0, 268, 0);
        builder.Texture = texture;
        return builder;
    }

    private static IVFGameObjectBuilder CreateButtonEndSetLinkBuilder(IVFMessage regularPrice, IVFMessage price)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ScrollViewDepth.ButtonEndSetLink;
        builder.LocalPosition = new VFPosition(0, 169, 0);
        builder.Sprite = StoryMapDoubtEndPurchaseAtlas.ButtonEndSetLink;
        builder.Hover = UnityEngine.Color.white;
        builder.Pressed = UnityEngine.Color.white;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.Children.Add(CreateRegularPriceLabelBuilder(regularPrice));
        builder.Children.Add(CreatePriceLabelBuilder(price));
        builder.SE = ResourceSE.SE_01;
        // Parent is read at click time from the built button, and the UIScrollView found there is
        // scrolled by -10.
        builder.OnClick += () =>
        {
            var uiScrollView = builder.Parent.GetComponent<UIScrollView>();
            uiScrollView.Scroll(-10);
        };
        return builder;
    }

    private static VFLabelBuilder CreateRegularPriceLabelBuilder(IVFMessage regularPrice)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = ScrollViewDepth.LabelEndSetPrice;
        builder.Message = regularPrice;
        builder.Height = 19;
        builder.Width = 50;
        builder.FontSize = 19;
        builder.FontColor = UnityEngine.Color.white;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ClampContent;
        builder.LocalPosition = new VFPosition(-133, -8, 0);
        return builder;
    }

    private static VFLabelBuilder CreatePriceLabelBuilder(IVFMessage price)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = ScrollViewDepth.LabelEndSetPrice;
        builder.Message = price;
        builder.Height = 39;
        builder.Width = 90;
        builder.FontSize = 39;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ClampContent;
        builder.LocalPosition = new VFPosition(5, -1, 0);
        return builder;
    }

    private static IVFGameObjectBuilder CreateSummaryBuilder(int index, IVFTexture texture)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ScrollViewDepth.Summary;
        if (IsEndSetPurchased == false)
        {
            // Rows are 197 units apart. For example, index 2 sits at 50 - 394 = -344 without the
            // set and at 143 - 394 = -251 with it.
            builder.LocalPosition = new VFPosition(0f, 50 - index * 197f, 0);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0f, 143 - index * 197f, 0);
        }
        builder.Texture = texture;
        return builder;
    }

    private static IVFGameObjectBuilder CreateEndButtonBuilder(int index, StoryMapDoubtEndDto dto, Action refresh)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ScrollViewDepth.ButtonEnd;
        if (IsEndSetPurchased == false)
        {
            // Each button sits 80 units below its summary in both layouts. For index 0 that is -30
            // against 50, or 63 against 143.
            builder.LocalPosition = new VFPosition(-0.5f, -30 - index * 197, 0);
        }
        else
        {
            builder.LocalPosition = new VFPosition(-0.5f, 63 - index * 197, 0);
        }
        builder.Sprite = dto.Button;
        // IsEnabled is a delegate that reads dto.IsAvailable, whereas the label colour is fixed
        // from the value at build time.
        builder.IsEnabled = () => dto.IsAvailable;
        builder.Hover = UnityEngine.Color.white;
        builder.Pressed = UnityEngine.Color.white;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.Children.Add(CreateButtonLabelBuilder(dto.ButtonLabel, dto.IsAvailable));
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            string endName = null;
            // An owned ending starts its story directly, with no coin check.
            if (dto.IsPurchased)
            {
                StoryManager.SelectStoryStart(dto.StoryId);
            }
            else
            {
                // The comparison is strict, so a coin count equal to the price goes on to the
                // confirmation.
                if (SessionManager.UserStatus.CoinCount < dto.Price)
                {
                    CreateCoinShortagePopUp(dto.Price);
                    return;
                }

                // EpilogueRateId and endName are set, and the confirmation is opened, only after
                // the coin check passes. The confirmation's completion callback shows the finished
                // popup, which carries refresh.
                SessionManager.Shop.EpilogueRateId = dto.EpilogueRateId;
                endName = dto.EndName;
                ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(endName, dto.Price, SessionManager.UserStatus.CoinCount, Message.StoryExchangeCompleteEpisode1, 0, 4, () =>
                {
                    CreateCompleteExchangeStoryPopUp(refresh);
                });
            }

        };
        return builder;
    }

    private static VFLabelBuilder CreateButtonLabelBuilder(IVFMessage buttonMessage, bool isAvailable)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = ScrollViewDepth.LabelEndButton;
        builder.Message = buttonMessage;
        builder.Height = 60;
        builder.Width = 299;
        builder.FontSize = 21;
        // Unavailable endings get the configured pressed colour instead of white.
        builder.FontColor = isAvailable ? UnityEngine.Color.white : VFSettingManager.Config.ButtonPressedColor.Value;
        builder.Effect = UILabel.Effect.Shadow;
        builder.LocalPosition = new VFPosition(15, 0);
        builder.EffectColor = new UnityEngine.Color(0, 0, 0, 0.5f);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ClampContent;
        return builder;
    }

    private static IVFGameObjectBuilder CreateEndSetBgBuilder(StoryMapDoubtDto dto, Action refresh)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ScrollViewDepth.BgEndSet;
        builder.LocalPosition = new VFPosition(0, -820, 0);
        builder.Texture = DoubtTwoStoryMapDoubtPartTexture.BgEndSet;

        builder.Children.Add(CreateEndSetButtonBuilder(dto, refresh));

        return builder;
    }

    private static IVFGameObjectBuilder CreateEndSetButtonBuilder(StoryMapDoubtDto dto, Action refresh)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ScrollViewDepth.ButtonEndSet;
        builder.LocalPosition = new VFPosition(-3, -108);
        builder.Sprite = StoryMapDoubtEndPurchaseAtlas.ButtonEndSet;
        builder.Hover = UnityEngine.Color.white;
        builder.Pressed = UnityEngine.Color.white;
        // Same pattern as an ending button, but gated by dto.IsEndSetAvailable and priced by
        // EndSetPrice.
        builder.IsEnabled = () => dto.IsEndSetAvailable;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // UIDragScrollView lets a drag that starts on this button scroll the view.
        builder.AddSetting += (gameObject) => gameObject.AddComponent<UIDragScrollView>();
        builder.Children.Add(CreateEndSetLabelBuilder(dto.EndSetButtonLabel, dto.IsEndSetAvailable));
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            // Equal coins pass. Fewer coins show the shortage popup with the set price and stop
            // there.
            if (SessionManager.UserStatus.CoinCount < dto.EndSetPrice)
            {
                CreateCoinShortagePopUp(dto.EndSetPrice);
                return;
            }

            // The set's rate id goes to SessionManager.StoryMap rather than SessionManager.Shop as
            // for single endings, and the confirmation gets 6 where ending buttons pass 4.
            SessionManager.StoryMap.PurchaseEpilogueSetRateId = dto.EpilogueSetRateId;
            ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(dto.EndSetName, dto.EndSetPrice, SessionManager.UserStatus.CoinCount, 
            Message.StoryExchangeCompleteEpisode1,
            0, 6, () =>
            {
                CreateCompleteExchangeStoryPopUp(refresh);
            });

        };
        return builder;
    }

    private static VFLabelBuilder CreateEndSetLabelBuilder(IVFMessage buttonMessage, bool isAvailable)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = ScrollViewDepth.LabelEndSetButton;
        builder.Message = buttonMessage;
        builder.Height = 60;
        builder.Width = 299;
        builder.FontSize = 21;
        builder.FontColor = isAvailable ? UnityEngine.Color.white : VFSettingManager.Config.ButtonPressedColor.Value;
        builder.Effect = UILabel.Effect.Shadow;
        builder.LocalPosition = new VFPosition(30, 0);
        builder.EffectColor = new UnityEngine.Color(0, 0, 0, 0.5f);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ClampContent;
        return builder;
    }

    private static IVFGameObjectBuilder CreateBadEndBgBuilder(StoryMapDoubtDto dto, Action refresh)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ScrollViewDepth.BgBadEnd;
        if (IsEndSetPurchased == false)
        {
            // Without the set, the bad end section sits 393 units lower (-1077 against -684),
            // below the set background at -820.
            builder.LocalPosition = new VFPosition(0, -1077, 0);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0, -684, 0);
        }
        builder.Sprite = StoryMapDoubtEndPurchaseAtlas.BgBadEnd;

        builder.Children.Add(CreateBadEndButtonBuilder(dto));

        return builder;
    }

    private static IVFGameObjectBuilder CreateBadEndButtonBuilder(StoryMapDoubtDto dto)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ScrollViewDepth.ButtonBadEnd;
        builder.LocalPosition = new VFPosition(-0.5f, -43);
        builder.Sprite = StoryMapDoubtEndPurchaseAtlas.ButtonBadEnd;
        builder.Hover = UnityEngine.Color.white;
        builder.Pressed = UnityEngine.Color.white;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.AddSetting += (gameObject) => gameObject.AddComponent<UIDragScrollView>();
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            // Starts the bad end story with no availability, ownership or coin check.
            StoryManager.SelectStoryStart(dto.BadEndStoryId);
        };
        return builder;
    }

    private static void CreateCompleteExchangeStoryPopUp(Action refresh)
    {
        // refresh here is action + refresh from CreatePanel, so invoking it closes this popup and
        // triggers the rebuild.
        ShopPopupBuildHelper.CreateEpilogueExchangeCompletePopupForDoubtMap(refresh);
    }

    private static void CreateCoinShortagePopUp(int price)
    {
        // The body text formats the required price and the current coin count into
        // RequireAndNowCoin, both passed through StringUtil.FormatNumber.
        ShopPopupBuildHelper.CreateAlertPopup(Message.CoinShortage, 
                                                new VFMessage(string.Format(
                                                    Message.RequireAndNowCoin.Message, 
                                                    StringUtil.FormatNumber(price), 
                                                    StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))),
                                        ShopAtlas.PopupButtonGoCoinShop,
                                        () =>
                                        {
                                            var ShopBuildHelper = new ShopBuildHelper();
                                            
                                            // If the age choice is not done, the base is flagged
                                            // for destruction and the age choice screen opens
                                            // instead of the coin shop.
                                            if (!ShopScene.IsAgeChoiceDone)
                                            {
                                                ShopBaseBuildHelper.IsBaseDestroy = true;
                                                ShopBuildHelper.CreateAgeChoice(true, 2);
                                                return;
                                            }
                                            ShopBuildHelper.CreateCoinShop(true);
                                        }, null);
    }

    /// <summary>
    /// Names and depths of the panel's three direct children, in ascending order from the mask to
    /// the close button.
    /// </summary>
    private enum PopupDepth
    {
        Mask = 0,
        Background = 1,
        CloseButton = 2,
    }
    private enum ScrollViewDepth
    {
        Background = 0,
        BgEndSet = 1,
        BgBadEnd = 2,
        ButtonEndSetLink = 3,
        ButtonEndSet = 4,
        ButtonBadEnd = 5,
        ButtonEnd = 6,
        HeaderBar = 7,
        Summary = 8,
        LabelEndSetPrice = 9,
        LabelEndSetButton = 10,
        LabelEndButton = 11,
    }
}

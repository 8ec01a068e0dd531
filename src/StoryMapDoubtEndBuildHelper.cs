/*
 * Builds a popup listing the ends of one entry in SessionManager.StoryMap.DoubtDtoList. The popup
 * holds a mask, a background, a close button and a scroll view; the scroll view holds a header, an
 * end-set purchase section when the set is unbought, a summary bar and button for each end, and a
 * bad-end card. Create stores the entry's end-set purchased flag in a static field that the
 * position helpers read during the build. The scroll view's refresh action closes the panel and
 * marks it for rebuild, and AfterDestroy then calls Create again with the same index. Purchase
 * buttons check coins, then open a confirmation popup through ShopPopupBuildHelper or an alert
 * that leads to the coin shop.
 */
using UnityEngine;

/// <summary>
/// エンドカード構築ヘルパ
/// </summary>
public static class StoryMapDoubtEndBuildHelper
{
    #region Field

    /// <summary>エンドセット購入済みフラグ</summary>
    private static bool IsEndSetPurchased;

    #endregion
    
    #region Public Method

    /// <summary>
    /// パネルを作成する
    /// </summary>
    /// <param name="doubtIndex">疑問のインデックス</param>
    /// <param name="callback">アクション</param>
    public static void Create(int doubtIndex, System.Action callback = null)
    {
        // The flag is read before any builder is made because CreateSummaryBuilder,
        // CreateEndButtonBuilder and CreateBadEndBgBuilder read it to pick their positions. It is
        // static, so each call to Create overwrites the value that the previous panel was built
        // with.
        IsEndSetPurchased = SessionManager.StoryMap.DoubtDtoList[doubtIndex].IsEndSetPurchased;
        // CreatePanel only describes the panel; calling Create on the returned builder is what
        // makes the objects.
        CreatePanel(doubtIndex, callback).Create();
    }

    #endregion

    #region Private Method

    /// <summary>
    /// パネル作成
    /// </summary>
    /// <param name="doubtIndex">疑問のインデックス</param>
    /// <param name="callback">アクション</param>
    /// <returns>作成されたパネル</returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreatePanel(int doubtIndex, System.Action callback)
    {
        // The panel polls IsDestroy, so setting this captured flag to false is how every close
        // path removes the panel.
        bool isExist = true;
        System.Action close = () => isExist = false;
        // Only the refresh path sets this flag, so a plain close never rebuilds the panel.
        bool isRefresh = false;
        System.Action refresh = () => isRefresh = true;
        // The close button gets close, plus callback when one is given; delegate combination runs
        // close first. The scroll view gets close + refresh, so each purchase refresh both closes
        // the panel and marks it for rebuild.
        LANNEZO.Core.VFPanelBuilder builder = new LANNEZO.Core.VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StoryMapPopup,
            Children =
            {
                CreateMask(),
                CreateBackground(),
                CreateCloseButton(callback != null ? close + callback : close),
                CreateScrollView(SessionManager.StoryMap.DoubtDtoList[doubtIndex], close + refresh),
            },
            IsDestroy = () => !isExist,
            AfterDestroy = () =>
            {
                // This runs after destruction. The rebuild therefore happens only once the old
                // panel is gone, and never after a plain close.
                if (isRefresh)
                {
                    // The rebuild reads DoubtDtoList and IsEndSetPurchased again, so the new panel
                    // reflects any purchase made. The same callback is passed on, so the rebuilt
                    // panel's close button still runs it.
                    Create(doubtIndex, callback);
                }
            },
            Animation = new PopupAnimation(),
        };
        return builder;
    }

    /// <summary>
    /// マスク作成
    /// </summary>
    /// <returns>作成されたマスク</returns>
    private static LANNEZO.Core.VFGameObjectBuilder CreateMask()
    {
        // The mask is 100 units larger than the configured base width and height, so it extends
        // past the base screen area on every side.
        LANNEZO.Core.VFGameObjectBuilder builder = new LANNEZO.Core.VFGameObjectBuilder
        {
            NameAndDepth = PopupDepth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 0, 0),
            Height = LANNEZO.Core.VFSettingManager.Config.BaseHeight + 100,
            Width = LANNEZO.Core.VFSettingManager.Config.BaseWidth + 100
        };
        return builder;
    }

    /// <summary>
    /// 背景作成
    /// </summary>
    /// <returns>作成された背景</returns>
    private static LANNEZO.Core.VFGameObjectBuilder CreateBackground()
    {
        // The y offset of 11 matches the scroll view's offset, so the list lines up with the
        // background.
        LANNEZO.Core.VFGameObjectBuilder builder = new LANNEZO.Core.VFGameObjectBuilder
        {
            NameAndDepth = PopupDepth.Background,
            Sprite = PopUpAtlas.BgPopupLarge,
            LocalPosition = new LANNEZO.Core.VFPosition(0f, 11f, 0f)
        };
        return builder;
    }

    /// <summary>
    /// 閉じるボタン作成
    /// </summary>
    /// <param name="action">閉じる時に呼ばれるアクション</param>
    /// <returns>作成された閉じるボタン</returns>
    private static LANNEZO.Core.VFButtonBuilder CreateCloseButton(System.Action action)
    {
        // This button uses SE_02 while every button inside the scroll view uses SE_01. Its OnClick
        // is the combined close action built in CreatePanel.
        LANNEZO.Core.VFButtonBuilder builder = new LANNEZO.Core.VFButtonBuilder
        {
            NameAndDepth = PopupDepth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            LocalPosition = new LANNEZO.Core.VFPosition(5, -352, 0),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_02,
            OnClick = action
        };
        return builder;
    }

    /// <summary>
    /// スクロールビュー作成
    /// </summary>
    /// <param name="doubtDto">疑問ごとの情報</param>
    /// <param name="refresh">ページ更新</param>
    /// <returns>作成されたスクロールビュー</returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateScrollView(StoryMapDoubtDto doubtDto, System.Action refresh)
    {
        // Because DisableDragIfFits is false, the 400 by 623 view can still be dragged when its
        // content fits.
        LANNEZO.Core.VFScrollViewBuilder builder = new LANNEZO.Core.VFScrollViewBuilder
        {
            NameAndDepth = PanelDepth.StoryMapPopupScrollView,
            DisableDragIfFits = false,
            Width = 400,
            Height = 623,
            LocalPosition = new LANNEZO.Core.VFPosition(0f, 11f, 0f),
            DragEffect = UIScrollView.DragEffect.Momentum,
            Children =
            {
                CreateHeaderBarBuilder(doubtDto.EndPopupHeader)
            }
        };

        // The link button and the end-set card are added only while the set is unbought. Without
        // them the end rows move up, which is why the row helpers read the same flag.
        if (!IsEndSetPurchased)
        {
            // The regular price is shown as plain text. The sale price gets the NGUI BBCode bold
            // tag, so it renders bold.
            builder.Children.Add(CreateButtonEndSetLinkBuilder(new LANNEZO.Core.VFMessage(doubtDto.EndSetRegularPrice.ToString()),
                new LANNEZO.Core.VFMessage("[b]" + doubtDto.EndSetPrice.ToString())));
            builder.Children.Add(CreateEndSetBgBuilder(doubtDto, refresh));
        }

        // Each end adds two children, a summary bar and a button, both placed by their index. An
        // empty EndDtoList leaves only the header, the end-set parts and the bad-end card.
        for (int i = 0; i < doubtDto.EndDtoList.Count; i++)
        {
            builder.Children.Add(CreateSummaryBuilder(i, doubtDto.EndDtoList[i].Summary));
            builder.Children.Add(CreateEndButtonBuilder(i, doubtDto.EndDtoList[i], refresh));
        }
        // The bad-end card is always added last, whatever the purchase state or the number of
        // ends.
        builder.Children.Add(CreateBadEndBgBuilder(doubtDto, refresh));

        return builder;
    }

    /// <summary>
    /// ヘッダーバー作成
    /// </summary>
    /// <param name="texture">テクスチャ</param>
    /// <returns>ヘッダーバー</returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateHeaderBarBuilder(LANNEZO.Core.IVFTexture texture)
    {
        // The header's texture comes from the entry's EndPopupHeader. Its y of 268 places it near
        // the top of the 623-high view.
        LANNEZO.Core.VFGameObjectBuilder builder = new LANNEZO.Core.VFGameObjectBuilder
        {
            NameAndDepth = ScrollViewDepth.HeaderBar,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 268, 0),
            Texture = texture
        };
        return builder;
    }

    /// <summary>
    /// エンドセット購入リンクボタン作成
    /// </summary>
    /// <param name="regularPrice">元値メッセージ</param>
    /// <param name="price">値段メッセージ</param>
    /// <returns>エンドセット購入リンクボタン</returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateButtonEndSetLinkBuilder(LANNEZO.Core.IVFMessage regularPrice, LANNEZO.Core.IVFMessage price)
    {
        LANNEZO.Core.VFButtonBuilder builder = new LANNEZO.Core.VFButtonBuilder
        {
            NameAndDepth = ScrollViewDepth.ButtonEndSetLink,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 169, 0),
            Sprite = StoryMapDoubtEndPurchaseAtlas.ButtonEndSetLink,
            Hover = Color.white,
            Pressed = Color.white,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            Children =
            {
                CreateRegularPriceLabelBuilder(regularPrice),
                CreatePriceLabelBuilder(price)
            },
            SE = ResourceSE.SE_01
        };
        // OnClick is set after the initializer because the lambda uses builder itself, which is
        // not yet assigned inside its own initializer. At click time it finds the UIScrollView on
        // the button's parent and passes -10 to Scroll.
        builder.OnClick = () =>
        {
            UIScrollView scrollView = builder.Parent.GetComponent<UIScrollView>();
            scrollView.Scroll(-10);
        };
        return builder;
    }

    /// <summary>
    /// 元値ラベル作成
    /// </summary>
    /// <param name="regularPrice">元値メッセージ</param>
    /// <returns>元値ラベル</returns>
    private static LANNEZO.Core.VFLabelBuilder CreateRegularPriceLabelBuilder(LANNEZO.Core.IVFMessage regularPrice)
    {
        // The regular price uses a white 19-point font in a 50-wide box at (-133, -8).
        // ClampContent cuts off text that does not fit.
        LANNEZO.Core.VFLabelBuilder builder = new LANNEZO.Core.VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.LabelEndSetPrice,
            Message = regularPrice,
            Height = 19,
            Width = 50,
            FontSize = 19,
            FontColor = Color.white,
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
            LocalPosition = new LANNEZO.Core.VFPosition(-133, -8, 0)
        };
        return builder;
    }

    /// <summary>
    /// 値段ラベル作成
    /// </summary>
    /// <param name="price">値段メッセージ</param>
    /// <returns>値段ラベル</returns>
    private static LANNEZO.Core.VFLabelBuilder CreatePriceLabelBuilder(LANNEZO.Core.IVFMessage price)
    {
        // The sale price label sets no FontColor, so it keeps the builder's default. It shares
        // LabelEndSetPrice depth with the regular price label.
        LANNEZO.Core.VFLabelBuilder builder = new LANNEZO.Core.VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.LabelEndSetPrice,
            Message = price,
            Height = 39,
            Width = 90,
            FontSize = 39,
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
            LocalPosition = new LANNEZO.Core.VFPosition(5, -1, 0),
        };
        return builder;
    }

    /// <summary>
    /// 概略バー作成
    /// </summary>
    /// <param name="index">バーの位置を調整する変数</param>
    /// <param name="texture">テクスチャ</param>
    /// <returns>概略バー</returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateSummaryBuilder(int index, LANNEZO.Core.IVFTexture texture)
    {
        // Rows step down by 197 per index. When the set is purchased, index 0 sits at y 143 and
        // index 1 at -54. When it is not, index 0 sits at 50 and index 1 at -147, which is 93
        // lower to make room for the end-set section.
        LANNEZO.Core.VFGameObjectBuilder builder = new LANNEZO.Core.VFGameObjectBuilder
        {
            NameAndDepth = ScrollViewDepth.Summary,
            LocalPosition = IsEndSetPurchased ? new LANNEZO.Core.VFPosition(0, 143 - index * 197, 0) : new LANNEZO.Core.VFPosition(0, 50 - index * 197, 0),
            Texture = texture
        };
        return builder;
    }

    /// <summary>
    /// エンドボタン作成
    /// </summary>
    /// <param name="index">ボタンの位置を調整する変数</param>
    /// <param name="dto">エンドごとの情報</param>
    /// <param name="refresh">画面更新メソッド</param>
    /// <returns>作成されたエンドボタン</returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateEndButtonBuilder(int index, StoryMapDoubtEndDto dto, System.Action refresh)
    {
        // In both states the button sits 80 below its summary bar: 63 against 143, or -30 against
        // 50. IsEnabled is a lambda, so dto.IsAvailable is read each time it is checked, but the
        // label colour below is fixed when the panel is built.
        LANNEZO.Core.VFButtonBuilder builder = new LANNEZO.Core.VFButtonBuilder
        {
            NameAndDepth = ScrollViewDepth.ButtonEnd,
            LocalPosition = IsEndSetPurchased ? new LANNEZO.Core.VFPosition(-0.5f, 63 - index * 197, 0) : new LANNEZO.Core.VFPosition(-0.5f, -30 - index * 197, 0),
            Sprite = dto.Button,
            IsEnabled = () => dto.IsAvailable,
            Hover = Color.white,
            Pressed = Color.white,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            Children =
            {
                CreateButtonLabelBuilder(dto.ButtonLabel, dto.IsAvailable)
            },
            SE = ResourceSE.SE_01,
            OnClick =  () =>
            {
                // An end already bought starts its story at once, with no coin check or
                // confirmation.
                if (dto.IsPurchased)
                {
                    StoryManager.SelectStoryStart(dto.StoryId);
                    return;
                }

                // Only a strictly smaller coin count blocks the purchase. For example, 100 coins
                // against a price of 100 goes on to the confirmation popup.
                if (SessionManager.UserStatus.CoinCount < dto.Price)
                {
                    CreateCoinShortagePopUp(dto.Price);
                    return;
                }

                // The end's rate id is written to shared session state before the confirmation
                // popup opens. Any step after confirmation that reads
                // SessionManager.Shop.EpilogueRateId sees this end.
                SessionManager.Shop.EpilogueRateId = dto.EpilogueRateId;

                string endName = dto.EndName;

                // The arguments are the end name, its price, the current coin count, a completion
                // message, and the values 0 and 4. The last action opens the completion popup with
                // this panel's refresh action.
                ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(endName, dto.Price,
                    SessionManager.UserStatus.CoinCount, Message.StoryExchangeCompleteEpisode1,
                    0, 4, () =>
                    {
                        CreateCompleteExchangeStoryPopUp(refresh);
                    });
            }
        };
        return builder;
    }

    /// <summary>
    /// ボタン名ラベル作成
    /// </summary>
    /// <param name="buttonMessage">ボタン名メッセージ</param>
    /// <param name="isAvailable">ボタンが押せるかどうかのフラグ</param>
    /// <returns>ボタン名ラベル</returns>
    private static LANNEZO.Core.VFLabelBuilder CreateButtonLabelBuilder(LANNEZO.Core.IVFMessage buttonMessage, bool isAvailable)
    {
        // When the end is not available, the label uses the configured pressed-button colour
        // instead of white. The 15 x offset shifts the text right on the button.
        LANNEZO.Core.VFLabelBuilder label = new LANNEZO.Core.VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.LabelEndButton,
            Message = buttonMessage,
            Height = 60,
            Width = 299,
            FontSize = 21,
            FontColor = isAvailable ? Color.white : LANNEZO.Core.VFSettingManager.Config.ButtonPressedColor.Value,
            Effect = UILabel.Effect.Shadow,
            LocalPosition = new LANNEZO.Core.VFPosition(15, 0, 0),
            EffectColor = new Color(0, 0, 0, 0.5f),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent
        };
        return label;
    }

    /// <summary>
    /// エンドセットカードの背景作成
    /// </summary>
    /// <param name="dto">疑問ごとの情報</param>
    /// <param name="refresh">画面更新</param>
    /// <returns>エンドセットカードの背景</returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateEndSetBgBuilder(StoryMapDoubtDto dto, System.Action refresh)
    {
        // The card sits at y -820, below the end rows. It is built only when the set is unbought.
        LANNEZO.Core.VFGameObjectBuilder builder = new LANNEZO.Core.VFGameObjectBuilder
        {
            NameAndDepth = ScrollViewDepth.BgEndSet,
            LocalPosition = new LANNEZO.Core.VFPosition(0f, -820f, 0f),
            Sprite = StoryMapDoubtEndPurchaseAtlas.BgEndSet,
            Children =
            {
                CreateEndSetButtonBuilder(dto, refresh)
            }
        };
        return builder;
    }

    /// <summary>
    /// エンドセット購入ボタン作成
    /// </summary>
    /// <param name="dto">疑問ごとの情報</param>
    /// <param name="refresh">画面更新</param>
    /// <returns>作成されたエンドセット購入ボタン</returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateEndSetButtonBuilder(StoryMapDoubtDto dto, System.Action refresh)
    {
        // This button checks no purchased flag because its card exists only while the set is
        // unbought. Availability comes from IsEndSetAvailable.
        LANNEZO.Core.VFButtonBuilder builder = new LANNEZO.Core.VFButtonBuilder
        {
            NameAndDepth = ScrollViewDepth.ButtonEndSet,
            LocalPosition = new LANNEZO.Core.VFPosition(-3f, -108f, 0),
            Sprite = StoryMapDoubtEndPurchaseAtlas.ButtonEndSet,
            Hover = Color.white,
            Pressed = Color.white,
            IsEnabled = () => dto.IsEndSetAvailable,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            Children =
            {
                CreateEndSetLabelBuilder(dto.EndSetButtonLabel, dto.IsEndSetAvailable)
            },
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                // The coin check uses EndSetPrice and works like the per-end check: an equal count
                // passes.
                if (SessionManager.UserStatus.CoinCount < dto.EndSetPrice)
                {
                    CreateCoinShortagePopUp(dto.EndSetPrice);
                    return;
                }

                // The set's rate id goes into SessionManager.StoryMap, not into
                // SessionManager.Shop as the per-end id does.
                SessionManager.StoryMap.PurchaseEpilogueSetRateId = dto.EpilogueSetRateId;

                // This call matches the per-end purchase except for the set name and price and the
                // value 6 in place of 4.
                ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(dto.EndSetName, dto.EndSetPrice,
                    SessionManager.UserStatus.CoinCount, Message.StoryExchangeCompleteEpisode1,
                    0, 6, () =>
                    {
                        CreateCompleteExchangeStoryPopUp(refresh);
                    });
            }
        };
        // The += adds UIDragScrollView after the scale-up effect, so drags that start on this
        // button still scroll the view. The per-end buttons and the link button do not get it.
        builder.AddSetting += (nowObject) => nowObject.AddComponent<UIDragScrollView>();
        return builder;
    }

    /// <summary>
    /// エンドセットボタン名ラベル作成
    /// </summary>
    /// <param name="buttonMessage">ボタン名メッセージ</param>
    /// <param name="isAvailable">ボタンが押せるかどうかのフラグ</param>
    /// <returns>エンドセットボタン名ラベル</returns>
    private static LANNEZO.Core.VFLabelBuilder CreateEndSetLabelBuilder(LANNEZO.Core.IVFMessage buttonMessage, bool isAvailable)
    {
        LANNEZO.Core.VFLabelBuilder label = new LANNEZO.Core.VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.LabelEndSetButton,
            Message = buttonMessage,
            Height = 60,
            Width = 299,
            FontSize = 21,
            FontColor = isAvailable ? Color.white : LANNEZO.Core.VFSettingManager.Config.ButtonPressedColor.Value,
            Effect = UILabel.Effect.Shadow,
            LocalPosition = new LANNEZO.Core.VFPosition(30, 0, 0),
            EffectColor = new Color(0, 0, 0, 0.5f),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent
        };
        return label;
    }

    /// <summary>
    /// 鬱ENDの背景作成
    /// </summary>
    /// <param name="dto">疑問ごとの情報</param>
    /// <param name="refresh">画面更新</param>
    /// <returns>鬱ENDの背景</returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateBadEndBgBuilder(StoryMapDoubtDto dto, System.Action refresh)
    {
        // The card's y depends on the purchase state: -684 when the set is bought, -1077 when it
        // is not. That is 393 lower when the end-set card is shown above it.
        LANNEZO.Core.VFGameObjectBuilder builder = new LANNEZO.Core.VFGameObjectBuilder
        {
            NameAndDepth = ScrollViewDepth.BgBadEnd,
            LocalPosition = IsEndSetPurchased ? new LANNEZO.Core.VFPosition(0f, -684f, 0f) : new LANNEZO.Core.VFPosition(0f, -1077f, 0f),
            Sprite = StoryMapDoubtEndPurchaseAtlas.BgBadEnd,
            Children =
            {
                CreateBadEndButtonBuilder(dto)
            }
        };
        return builder;
    }

    /// <summary>
    /// 鬱ENDボタンの作成
    /// </summary>
    /// <param name="dto">疑問ごとの情報</param>
    /// <returns>鬱ENDボタン</returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateBadEndButtonBuilder(StoryMapDoubtDto dto)
    {
        // Like the end-set button, this button gets UIDragScrollView so drags on it scroll the
        // list.
        LANNEZO.Core.VFButtonBuilder builder = new LANNEZO.Core.VFButtonBuilder
        {
            NameAndDepth = ScrollViewDepth.ButtonBadEnd,
            LocalPosition = new LANNEZO.Core.VFPosition(-0.5f, -43, 0),
            Sprite = StoryMapDoubtEndPurchaseAtlas.ButtonBadEnd,
            Hover = Color.white,
            Pressed = Color.white,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                // The bad end has no price, purchased or availability check here. A click always
                // starts BadEndStoryId.
                StoryManager.SelectStoryStart(dto.BadEndStoryId);
            }
        };
        builder.AddSetting += (nowObject) => nowObject.AddComponent<UIDragScrollView>();
        return builder;
    }



    /// <summary>
    /// エンド交換完了ポップアップ作成
    /// </summary>
    /// <param name="refresh">画面更新メソッド</param>
    private static void CreateCompleteExchangeStoryPopUp(System.Action refresh)
    {
        // The refresh action is handed to the shop helper. The rebuild happens only if that popup
        // invokes it.
        ShopPopupBuildHelper.CreateEpilogueExchangeCompletePopupForDoubtMap(refresh);
    }


    /// <summary>
    /// コイン不足作成
    /// </summary>
    /// <param name="price">値段</param>
    private static void CreateCoinShortagePopUp(int price)
    {
        // The alert shows the required and the current coin counts through
        // StringUtil.FormatNumber. Its button either opens the coin shop directly or goes through
        // the age choice first.
        ShopPopupBuildHelper.CreateAlertPopup(Message.CoinShortage, 
            new LANNEZO.Core.VFMessage(string.Format(Message.RequireAndNowCoin.Message,
            StringUtil.FormatNumber(price), StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))),
            ShopAtlas.PopupButtonGoCoinShop, () =>
            {
                ShopBuildHelper builder = new ShopBuildHelper();
                // If the age choice is not done yet, it is shown first. IsBaseDestroy is set
                // before CreateAgeChoice is called.
                if (!ShopScene.IsAgeChoiceDone)
                {
                    ShopBaseBuildHelper.IsBaseDestroy = true;
                    builder.CreateAgeChoice(true, 2);
                }
                else
                {
                    builder.CreateCoinShop(true);
                }
            });
    }

    #endregion

    #region Enum

    /// <summary>
    /// These values are passed as NameAndDepth to the popup's top-level objects. Reordering the
    /// members changes the value each one passes.
    /// </summary>
    private enum PopupDepth
    {
        Mask,
        Background,
        CloseButton,
    }

    /// <summary>
    /// These values are the NameAndDepth of every child built inside the scroll view. Both price
    /// labels share LabelEndSetPrice.
    /// </summary>
    private enum ScrollViewDepth
    {
        Background,
        BgEndSet,
        BgBadEnd,
        ButtonEndSetLink,
        ButtonEndSet,
        ButtonBadEnd,
        ButtonEnd,
        HeaderBar,
        Summary,
        LabelEndSetPrice,
        LabelEndSetButton,
        LabelEndButton,
    }

    #endregion
}

/*
 * Builds the shop's modal popups: the age-based payment-limit choice, purchase and exchange
 * confirmations, exchange results, and a few message-only dialogs. Each public method assembles a
 * full-screen mask, a background and child widgets through the private Create* builders, then
 * passes them to CreatePanel. CreatePanel makes every button close the panel and returns a builder
 * that is shown by calling Create(null). Exchange confirmations run a DAO whose callback checks
 * the returned status, refreshes the header, and then opens either a result popup or an OK error
 * popup. Outcomes carry forward through static state, namely SessionManager fields and
 * ShopBaseBuildHelper.IsBaseDestroy, which later popups and scene moves read.
 */
using System; 
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// A stateless static helper: each public method builds one popup and shows it immediately, and the
/// only state it touches lives in SessionManager and ShopBaseBuildHelper.
/// </summary>
public static class ShopPopupBuildHelper
{
    /// <summary>
    /// The age popups compare the shop category only against Ticket; every other value, Coin
    /// included, opens the coin shop.
    /// </summary>
    public const int ShopCategory_Ticket = 1;
    public const int ShopCategory_Coin = 2;
    public const int ShopCategory_Motedo = 3;
    public const int ShopCategory_Story = 4;
    public const int ShopCategory_Bargain = 5;

    /// <summary>
    /// These values select which DAO branch CreateStoryEpisodeExchangeComfirmPopup runs. None
    /// matches no branch, so the exchange button then only closes the popup.
    /// </summary>
    public const int ExchangeItemType_None = 0;
    /// <summary>
    /// Each kind of item comes as a shop variant and a story-map variant. Only the shop variant, or
    /// for episodes the current story-map place, decides which completion popup follows a success.
    /// </summary>
    public const int ExchangeItemType_Episode_Shop = 1;
    public const int ExchangeItemType_Episode_Storymap = 2;
    public const int ExchangeItemType_Epilogue_Shop = 3;
    public const int ExchangeItemType_Epilogue_Storymap = 4;
    public const int ExchangeItemType_EndSet = 5;
    public const int ExchangeItemType_EndSet_StoryMap = 6;

    /// <summary>
    /// Each builder in this file takes one of these members as its NameAndDepth. CreateCommonLabel
    /// and CreateCommonLabel2 share Label, while the movie and purchase-invalid labels use
    /// PopupDepth.Label instead.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Charm,
        Title,
        Label,
        OKButton,
        NGButton,
        OtherButton,
        ButtonLabel,
        IconCaution,
        CloseButton,
    }

    #region ポップアップ生成処理（遷移先が複数ある場合）

    /// <summary>
    /// The three buttons map to payment-limit types 1, 2 and 3. Types 1 and 2 go through
    /// CreateAgeConfirmPopup, where the limit is only stored after the user agrees. Type 3 is
    /// stored at once and opens the shop directly, with no confirmation step.
    /// </summary>
    public static void CreateAgeChoicePopup(bool hasTabs, int shopCategory)
    {
        // Arguments are positional against CreatePanel's signature: the ninth, which is null here,
        // is the after-destroy callback, and the close button therefore fills the tenth slot,
        // closeButton.
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground), 
            CreateMiddleBackground(), 
            CreateCharmMiddleObjectBuilder(), 
            CreateTitleLabel(new VFPosition(0f, 233f, 0f), Message.AgeSelectinTitle, StringUtil.HexToColor(SiteSettings.SiteColor), 20), 
            CreateCommonLabel(new VFPosition(0f, 161f, 0f), Message.AgeSelectionBody, StringUtil.HexToColor("#000000"), 18), 
            CreateCommonOKButton(new VFPosition(0f, 57f, 0f), null, 
                delegate {
                    CreateAgeConfirmPopup(hasTabs, 1, shopCategory);
                }, ShopAtlas.ButtonAgeUnder16, 293, 50), 
            CreateCommonNGButton(new VFPosition(0f, -33f, 0f), null, 
                delegate {
                    CreateAgeConfirmPopup(hasTabs, 2, shopCategory);
                }, ShopAtlas.ButtonAgeBetween16_19, 293, 50), 
            CreateCommonOtherButton(new VFPosition(0f, -123f, 0f), null, 
                delegate {
                    // Only this button writes the payment limit without confirmation, and unlike
                    // the confirm popup it leaves IsBaseDestroy unchanged.
                    SessionManager.Shop.PaymentLimitType = 3;
                    ShopBuildHelper helper = new ShopBuildHelper();
                    if (shopCategory == ShopCategory_Ticket)
                    {
                        helper.CreateTicketShop(hasTabs);
                    }
                    else
                    {
                        helper.CreateCoinShop(hasTabs);
                    }
                }, ShopAtlas.ButtonAgeOver20, 293, 50), 
            null, 
            CreateCloseButton(new VFPosition(0f, -252f, 0f), PopUpAtlas.ButtonPopupClose, 
                delegate {
                    // When the shop was opened from between story scenes, closing without choosing
                    // returns the user to the ticket-use question. Otherwise the popup just
                    // disappears.
                    if (SessionManager.Story.IsFromBetweenStory)
                    {
                        StoryPopupBuildHelper.CreateAskUsingTicketPopup();
                    }
                }), 
            null, 
            null).Create(null);
    }

    /// <summary>
    /// The paymentLimitType argument is stored in SessionManager.Shop only when the user presses
    /// agree. Declining stores nothing and shows an error popup instead.
    /// </summary>
    public static void CreateAgeConfirmPopup(bool hasTabs, int paymentLimitType, int shopCategory)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground), 
            CreateCommonBackground(272, 400), 
            CreateCharmSmallObjectBuilder(), 
            CreateTitleLabel(new VFPosition(0f, 85f, 0f), Message.ConfirmAttensionTitle, StringUtil.HexToColor(SiteSettings.SiteColor), 20), 
            CreateCommonLabel(new VFPosition(0f, 28f, 0f), Message.ConfirmAttension, StringUtil.HexToColor("#000000"), 18), 
            CreateCommonOKButton(new VFPosition(-0f, -50f, 0f), null, 
                delegate {
                    // Agreeing clears IsBaseDestroy before the shop is built, so whatever reads
                    // that flag sees that the shop base should stay.
                    ShopBaseBuildHelper.IsBaseDestroy = false;
                    SessionManager.Shop.PaymentLimitType = paymentLimitType;
                    ShopBuildHelper helper = new ShopBuildHelper();
                    if (shopCategory == ShopCategory_Ticket)
                    {
                        helper.CreateTicketShop(hasTabs);
                    }
                    else
                    {
                        helper.CreateCoinShop(hasTabs);
                    }
                }, ShopAtlas.ButtonAgeAgreement, 240, 58),
            CreateCommonNGButton(new VFPosition(0f, -160f, 0f), null, 
                delegate {
                    // Declining sets IsBaseDestroy before the error popup appears. The error
                    // popup's closing delegate may then reopen the ticket question for users who
                    // came from between story scenes.
                    ShopBaseBuildHelper.IsBaseDestroy = true;
                    PopupBuildHelper.CreateCommonOKPopup(Message.ConfirmError, 
                                                         PopUpAtlas.ButtonPopupOK, 
                                                         delegate {
                                                             if (SessionManager.Story.IsFromBetweenStory)
                                                             {
                                                                 StoryPopupBuildHelper.CreateAskUsingTicketPopup();
                                                             }
                                                         }, 
                                                         PopUpAtlas.CommonMaskBackground);
                }, PopUpAtlas.ButtonPopupClose, 130, 50), 
            null, 
            null, 
            null, 
            null, 
            null).Create(null);
    }

    #endregion

    #region ポップアップ生成処理（メッセージ表示のみ）

    /// <summary>
    /// Shows only a bold title and a close button. The close button fills CreatePanel's okButton
    /// slot, so it is wired to close the panel in the same way, and the caller's callback runs when
    /// it is clicked.
    /// </summary>
    public static void CreateCoinPurchaseCompletePopup(Action callback)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground), 
            CreateCommonBackground(272, 400), 
            CreateCharmSmallObjectBuilder(), 
            CreateTitleLabel(new VFPosition(0f, 5f, 0f), new VFMessage(StringUtil.AddBoldTags(Message.PurchaseComplete.Message)), StringUtil.HexToColor(SiteSettings.SiteColor), 20), 
            null, 
            CreateCloseButton(new VFPosition(0f, -158f, 0f), PopUpAtlas.ButtonPopupClose, callback), 
            null, 
            null, 
            null, 
            null, 
            null, 
            null).Create(null);
    }

    /// <summary>
    /// Identical in layout and behaviour to CreateCoinPurchaseCompletePopup, down to the message it
    /// shows.
    /// </summary>
    public static void CreateTicketPurchaseCompletePopup(Action callback)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground), 
            CreateCommonBackground(272, 400), 
            CreateCharmSmallObjectBuilder(), 
            CreateTitleLabel(new VFPosition(0f, 5f, 0f), new VFMessage(StringUtil.AddBoldTags(Message.PurchaseComplete.Message)), StringUtil.HexToColor(SiteSettings.SiteColor), 20), 
            null, 
            CreateCloseButton(new VFPosition(0f, -158f, 0f), PopUpAtlas.ButtonPopupClose, callback), 
            null, 
            null, 
            null, 
            null, 
            null, 
            null).Create(null);
    }

    /// <summary>
    /// motedo fills the title's placeholder, and requireCoin and nowCoin fill the body's two
    /// placeholders, each passed through StringUtil.FormatNumber. For example, motedo 100,
    /// requireCoin 50 and nowCoin 1200 format three numbers into the text. The close button sits in
    /// the ngButton slot and has no action of its own.
    /// </summary>
    public static void CreateMotedoExchangeComfirmPopup(int requireCoin, int motedo, int nowCoin)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground), 
            CreateCommonBackground(272, 400), 
            CreateCharmSmallObjectBuilder(), 
            CreateTitleLabel(new VFPosition(0f, 71f, 0f), new VFMessage(StringUtil.AddBoldTags(string.Format(Message.MotedoExchangeConfirmTitle.Message, StringUtil.FormatNumber(motedo)))), StringUtil.HexToColor(SiteSettings.SiteColor), 20), 
            CreateCommonLabel(new VFPosition(0f, 0f, 0f), new VFMessage(string.Format(Message.MotedoExchangeConfirmBody.Message, StringUtil.FormatNumber(requireCoin), StringUtil.FormatNumber(nowCoin))), StringUtil.HexToColor("#000000"), 18), 
            CreateCommonOKButton(new VFPosition(0f, -69f, 0f), null, delegate {
                             // The callback runs when the server responds, after this popup has
                             // already closed, because CreatePanel's close action runs on the same
                             // click. A null response therefore leaves the user with no popup and
                             // no message.
                             MotedoExchangeDao dao = new MotedoExchangeDao(delegate (MotedoExchangeDto dto) {
                                 if (dto == null)
                                 {
                                     return;
                                 }
                                 // The selected rate is cleared on every non-null response,
                                 // whatever its status, so a retry needs a fresh rate selection.
                                 SessionManager.Shop.MotedoRateId = 0;
                                 switch (dto.Status)
                                 {
                                     case MotedoExchangeDto.StatusCode.SUCCEED:
                                         // Success, limit and shortage all refresh the header
                                         // because the coin or motedo balance may have changed.
                                         // The generic failure in the default case does not
                                         // refresh it.
                                         HeaderBuildHelper.Update();
                                         // 成功時：交換完了ポップアップ
                                         CreateMotedoExchangeCompletePopup(dto);
                                         break;
                                     case MotedoExchangeDto.StatusCode.EXCEED_LIMIT:
                                         HeaderBuildHelper.Update();
                                         // 失敗時：上限エラー
                                         PopupBuildHelper.CreateCommonOKPopup(Message.MotedoExchangeMaxOver, null, null, PopUpAtlas.CommonMaskBackground);
                                         break;
                                     case MotedoExchangeDto.StatusCode.COIN_SHORTAGE:
                                         HeaderBuildHelper.Update();
                                         // 失敗時：通貨不足エラー
                                         PopupBuildHelper.CreateCommonOKPopup(Message.MotedoExchangeCoinShortage, null, null, PopUpAtlas.CommonMaskBackground);
                                         break;
                                     default:
                                         // 失敗時：汎用エラー
                                         PopupBuildHelper.CreateCommonOKPopup(Message.MotedoExchangeFailed, null, null, PopUpAtlas.CommonMaskBackground);
                                         break;
                                 }
                             });
                             // Execute is called on the click and is not awaited here, so
                             // everything after a response happens inside the delegate above.
                             dao.Execute(null);

                         }, ShopAtlas.PopupButtonExchange, 240, 58), 
            CreateCloseButton(new VFPosition(0f, -158f, 0f), PopUpAtlas.ButtonPopupClose, null), 
            null, 
            null, 
            null, 
            null, 
            null).Create(null);
    }

    /// <summary>
    /// The body shows dto.MotedoCount and dto.CoinCount, both formatted. The mission check is
    /// deferred to the close button, so the clear animation only starts after the user dismisses
    /// this result.
    /// </summary>
    public static void CreateMotedoExchangeCompletePopup(MotedoExchangeDto dto)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground), 
            CreateCommonBackground(272, 400), 
            CreateCharmSmallObjectBuilder(), 
            CreateTitleLabel(new VFPosition(0f, 35f, 0f), new VFMessage(StringUtil.AddBoldTags(Message.MotedoExchangeCompleteTitle.Message)), StringUtil.HexToColor(SiteSettings.SiteColor), 20), 
            CreateCommonLabel(new VFPosition(0f, -20f, 0f), 
                new VFMessage(string.Format(Message.MotedoExchangeCompleteBody.Message, StringUtil.FormatNumber(dto.MotedoCount), StringUtil.FormatNumber(dto.CoinCount))), StringUtil.HexToColor("#000000"), 18), 
            CreateCloseButton(new VFPosition(0f, -158f, 0f), PopUpAtlas.ButtonPopupClose, delegate {
                    // This path covers only exchanges made outside the event scene; the event
                    // variant checks the opposite condition. The flag is written from the DTO even
                    // when the mission was not cleared, so a false value also overwrites any
                    // earlier true.
                    if (!SessionManager.Event.IsEventSceneDisplay && dto.IsMotedoMissionOccurring)
                    {
                        // Seasons other than DoubtPart, LovePart and DoubtTwo fall through with no
                        // mission handling.
                        switch (SessionManager.Story.SeasonId)
                        {
                            case SeasonId.DoubtPart:
                            case SeasonId.LovePart:
                                SessionManager.AppealTime.HurdleClearFlag = dto.IsMotedoMissionCleared;
                                if (SessionManager.AppealTime.HurdleClearFlag)
                                {
                                    // IsBaseDestroy is set before the clear popup opens, so that
                                    // popup and anything after it see that the shop base should be
                                    // torn down.
                                    ShopBaseBuildHelper.IsBaseDestroy = true;
                                    MotedoMissionBuildHelper.CreateMotedoMissionClearPopup(false);
                                }
                                break;
                            case SeasonId.DoubtTwo:
                                SessionManager.DoubtTwoAppealTime.HurdleClearFlag = dto.IsMotedoMissionCleared;
                                if (SessionManager.DoubtTwoAppealTime.HurdleClearFlag)
                                {
                                    ShopBaseBuildHelper.IsBaseDestroy = true;
                                    DoubtTwoMotedoMissionBuildHelper.CreateDoubtTwoMotedoMissionClearPopup(false);
                                }
                                break;
                        }
                    }
                }), 
            null, 
            null, 
            null, 
            null, 
            null, 
            null).Create(null);
    }

    /// <summary>
    /// Behaves like CreateMotedoExchangeComfirmPopup but calls the event DAO and clears
    /// EventMotedoRateId. It reuses the non-event body text and coin-shortage message, and it also
    /// handles an event-period-over status. redrawAction is passed through to the completion popup
    /// unchanged.
    /// </summary>
    public static void CreateEventMotedoExchangeComfirmPopup(int requireCoin, int motedo, int nowCoin,
                                                             Action redrawAction)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            CreateCommonBackground(272, 400),
            CreateCharmSmallObjectBuilder(),
            CreateTitleLabel(new VFPosition(0f, 71f, 0f),
                             new VFMessage(StringUtil.AddBoldTags(
                                 string.Format(Message.EventMotedoExchangeConfirmTitle.Message, StringUtil.FormatNumber(motedo)))),
                             StringUtil.HexToColor(SiteSettings.SiteColor), 20),
            CreateCommonLabel(new VFPosition(0f, 0f, 0f),
                              new VFMessage(string.Format(Message.MotedoExchangeConfirmBody.Message, StringUtil.FormatNumber(requireCoin),
                                            StringUtil.FormatNumber(nowCoin))), StringUtil.HexToColor("#000000"), 18),
            CreateCommonOKButton(new VFPosition(0f, -69f, 0f), null, delegate {
                EventMotedoExchangeDao dao = new EventMotedoExchangeDao(delegate (MotedoExchangeDto dto) {
                    if (dto == null)
                    {
                        return;
                    }

                    // As in the non-event flow, the stored rate is reset on every non-null
                    // response, before the status is checked.
                    SessionManager.Shop.EventMotedoRateId = 0;
                    switch (dto.Status)
                    {
                        case MotedoExchangeDto.StatusCode.SUCCEED: // 成功時
                            HeaderBuildHelper.Update();
                            CreateEventMotedoExchangeCompletePopup(dto, redrawAction);
                            break;
                        case MotedoExchangeDto.StatusCode.EXCEED_LIMIT: // 失敗時：上限到達
                            HeaderBuildHelper.Update();
                            PopupBuildHelper.CreateCommonOKPopup(Message.EventMotedoExchangeMaxOver, null, null,
                                                                 PopUpAtlas.CommonMaskBackground);
                            break;
                        case MotedoExchangeDto.StatusCode.COIN_SHORTAGE: // 失敗時：花貨不足
                            HeaderBuildHelper.Update();
                            PopupBuildHelper.CreateCommonOKPopup(Message.MotedoExchangeCoinShortage, null, null,
                                                                 PopUpAtlas.CommonMaskBackground);
                            break;
                        case MotedoExchangeDto.StatusCode.EVENT_TERM_OVER: // 失敗時：イベント期間外
                            HeaderBuildHelper.Update();
                            // The delegate passed to the OK popup moves the user from the event to
                            // the my-page scene once they acknowledge the message, because the
                            // exchange can no longer continue.
                            PopupBuildHelper.CreateCommonOKPopup(Message.EventMotedoExchangeTermOver, null,
                                                                 delegate {
                                                                     SceneMoveUtil.MyPageSceneMoveFromEvent();
                                                                 },
                                                                 PopUpAtlas.CommonMaskBackground);
                            break;
                        default: // 失敗時：その他
                            PopupBuildHelper.CreateCommonOKPopup(Message.EventMotedoExchangeFailed, null, null,
                                                                 PopUpAtlas.CommonMaskBackground);
                            break;
                    }
                });

                dao.Execute(null);
            }, ShopAtlas.PopupButtonExchange, width: 240, height: 58),
            CreateCloseButton(new VFPosition(0f, -158f, 0f), PopUpAtlas.ButtonPopupClose, null),
            null,
            null,
            null,
            null,
            null).Create(null);
    }

    /// <summary>
    /// On close, the mission clear is checked first, then the shop view is redrawn through
    /// redrawAction only if IsBaseDestroy is still false. redrawAction must therefore be non-null
    /// whenever the flag is false at that moment, and because the flag is static, a value set
    /// elsewhere earlier also suppresses the redraw.
    /// </summary>
    public static void CreateEventMotedoExchangeCompletePopup(MotedoExchangeDto dto, Action redrawAction)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground), CreateCommonBackground(272, 400),
            CreateCharmSmallObjectBuilder(),
            CreateTitleLabel(new VFPosition(0f, 35f, 0f), new VFMessage(StringUtil.AddBoldTags(Message.MotedoExchangeCompleteTitle.Message)),
                             StringUtil.HexToColor(SiteSettings.SiteColor), 20),
            CreateCommonLabel(new VFPosition(0f, -20f, 0f),
                              new VFMessage(string.Format(Message.EventMotedoExchangeCompleteBody.Message,
                                            StringUtil.FormatNumber(dto.MotedoCount),
                                            StringUtil.FormatNumber(dto.CoinCount))), StringUtil.HexToColor("#000000"),
                              18),
            CreateCloseButton(new VFPosition(0f, -158f, 0f), PopUpAtlas.ButtonPopupClose, () => {
                // 交換に合わせてイベントストーリーのミッションをクリアした場合のクリア演出表示
                if (SessionManager.Event.IsEventSceneDisplay && dto.IsMotedoMissionOccurring)
                {
                    // Writes the event hurdle flag from the DTO even when it is false, and only
                    // for exchanges made while the event scene is displayed.
                    SessionManager.EventAppealTime.EventHurdleClearFlag = dto.IsMotedoMissionCleared;
                    if (SessionManager.EventAppealTime.EventHurdleClearFlag)
                    {
                        ShopBaseBuildHelper.IsBaseDestroy = true;
                        EventMotedoMissionBuildHelper.CreateEventMotedoMissionClearPopup(false);
                    }
                }

                // BaseDestroy判定はポップアップ表示前に行っている為、ポップアップ表示後でここで判定を行う
                // [true] ポップアップ表示後に消す必要があったのでDestroyに設定してある
                if (!ShopBaseBuildHelper.IsBaseDestroy)
                {
                    redrawAction();
                }
            }), null, null, null, null, null, null).Create(null);
    }

    /// <summary>
    /// exchangeStoryName appears in the extra label at y 41, just below the title at 71 and above
    /// the body at 0. requireCoin and nowCoin fill the body's placeholders. itemType decides which
    /// of the three DAO blocks the exchange button runs. guidanceChapter and
    /// loveSummaryEpisodeIndex are only forwarded to the completion popups, and successCallback
    /// runs on success before any completion popup opens.
    /// </summary>
    public static void CreateStoryEpisodeExchangeComfirmPopup(string exchangeStoryName, int requireCoin, int nowCoin, IVFMessage guidanceChapter, int loveSummaryEpisodeIndex = 0, int itemType = ExchangeItemType_None, Action successCallback = null)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            CreateCommonBackground(272, 400),
            CreateCharmSmallObjectBuilder(),
            CreateTitleLabel(new VFPosition(0f, 71f, 0f),
                             new VFMessage(StringUtil.AddBoldTags(Message.StoryExchangeConfirmTitle.Message)),
                             StringUtil.HexToColor(SiteSettings.SiteColor), 18),
            CreateCommonLabel(new VFPosition(0f, 0f, 0f),
                              new VFMessage(string.Format(Message.StoryExchangeConfirmBody.Message, StringUtil.FormatNumber(requireCoin),
                                            StringUtil.FormatNumber(nowCoin))), StringUtil.HexToColor("#000000"), 18),
            CreateCommonOKButton(new VFPosition(0f, -69f, 0f), null, delegate {
                // エピソード開放
                if (itemType == ExchangeItemType_Episode_Shop || itemType == ExchangeItemType_Episode_Storymap)
                {
                    // Episode unlock. On success, the shop variant always gets the plain
                    // completion popup. The story-map variant chooses by
                    // SessionManager.StoryMap.NowPlace: Summary and Chapter get their own popups,
                    // and any other place gets none.
                    StoryEpisodeExchangeDao storyEpisodeExchangeDao = new StoryEpisodeExchangeDao(delegate (StoryEpisodeExchangeDto dto) {
                        if (dto == null)
                        {
                            return;
                        }
                        switch (dto.Status)
                        {
                            case StoryEpisodeExchangeDto.StatusCode.SUCCEED:
                                HeaderBuildHelper.Update();
                                // successCallback runs before the completion popup is built, so
                                // caller-side updates are in place before that popup's buttons
                                // move to the story map.
                                if (successCallback != null) successCallback();
                                if (itemType == ExchangeItemType_Episode_Shop)
                                {
                                    CreateEpisodeExchangeCompletePopup(dto.CoinCount, guidanceChapter, loveSummaryEpisodeIndex);
                                } else if (SessionManager.StoryMap.NowPlace == StorymapNowPlace.Summary)
                                {
                                    CreateEpisodeExchangeCompletePopupForLoveSummaryPart(dto.CoinCount, guidanceChapter, loveSummaryEpisodeIndex);
                                } else if (SessionManager.StoryMap.NowPlace == StorymapNowPlace.Chapter)
                                {
                                    CreateEpisodeExchangeCompletePopupForLoveChapterPart(dto.CoinCount, guidanceChapter, loveSummaryEpisodeIndex);
                                }
                                break;
                            case StoryEpisodeExchangeDto.StatusCode.COIN_SHORTAGE:
                                HeaderBuildHelper.Update();
                                PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangeCoinShortage, null, null, PopUpAtlas.CommonMaskBackground);
                                break;
                            // FAILED shows a different message from the default case and refreshes
                            // the header; any unlisted status shows the generic exchange failure
                            // without a refresh.
                            case StoryEpisodeExchangeDto.StatusCode.FAILED:
                                HeaderBuildHelper.Update();
                                PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangePurchased, null, null, PopUpAtlas.CommonMaskBackground);
                                break;
                            default:
                                PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangeFailed, null, null, PopUpAtlas.CommonMaskBackground);
                                break;
                        }
                    });
                    storyEpisodeExchangeDao.Execute(null);
                }

                // エピローグ開放（ショップに戻る）
                if (itemType == ExchangeItemType_Epilogue_Shop || itemType == ExchangeItemType_Epilogue_Storymap)
                {
                    // Epilogue unlock. There is no FAILED case here, so FAILED falls to the
                    // default and shows the generic failure without a header refresh. On success,
                    // only the shop variant shows a completion popup; the story-map variant relies
                    // on successCallback alone.
                    StoryEpilogueExchangeDao dao = new StoryEpilogueExchangeDao(delegate (StoryEpisodeExchangeDto dto) {
                    if (dto == null)
                    {
                        return;
                    }
                        
                        switch (dto.Status)
                        {
                            case StoryEpisodeExchangeDto.StatusCode.SUCCEED:
                                HeaderBuildHelper.Update();
                                if (successCallback != null) successCallback();
                                if (itemType == ExchangeItemType_Epilogue_Shop)
                                {
                                    CreateEpilogueExchangeCompletePopup(dto, guidanceChapter);
                                }

                                break;
                            case StoryEpisodeExchangeDto.StatusCode.COIN_SHORTAGE:
                                HeaderBuildHelper.Update();
                                PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangeCoinShortage, null, null, PopUpAtlas.CommonMaskBackground);
                                break;
                            default:
                                PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangeFailed, null, null, PopUpAtlas.CommonMaskBackground);
                                break;
                        }
                    });
                    dao.Execute(null);
                }

                // EndSet開放
                if (itemType == ExchangeItemType_EndSet || itemType == ExchangeItemType_EndSet_StoryMap)
                {
                    // EndSet unlock uses the same response type as the episode and epilogue flows.
                    // Its status handling matches the episode branch, and its success handling
                    // matches the epilogue branch, reusing CreateEpilogueExchangeCompletePopup for
                    // the non-story-map variant.
                    StoryMapDoubtEndSetPurchaseDao dao = new StoryMapDoubtEndSetPurchaseDao(delegate (StoryEpisodeExchangeDto dto) {
                        if (dto == null)
                        {
                            return;
                        }

                        switch (dto.Status)
                        {
                            case StoryEpisodeExchangeDto.StatusCode.SUCCEED:
                                HeaderBuildHelper.Update();
                                if (successCallback != null) successCallback();
                                if (itemType == ExchangeItemType_EndSet)
                                {
                                    CreateEpilogueExchangeCompletePopup(dto, guidanceChapter);
                                }

                                break;
                            case StoryEpisodeExchangeDto.StatusCode.COIN_SHORTAGE:
                                HeaderBuildHelper.Update();
                                PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangeCoinShortage, null, null, PopUpAtlas.CommonMaskBackground);
                                break;
                            case StoryEpisodeExchangeDto.StatusCode.FAILED:
                                HeaderBuildHelper.Update();
                                PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangePurchased, null, null, PopUpAtlas.CommonMaskBackground);
                                break;
                            default:
                                PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangeFailed, null, null, PopUpAtlas.CommonMaskBackground);
                                break;
                        }
                    });
                    dao.Execute(null);
                }
            }, ShopAtlas.PopupButtonExchange, width: 240, height: 58),
            CreateCloseButton(new VFPosition(0f, -158f, 0f), PopUpAtlas.ButtonPopupClose, null), 
            null, 
            null, 
            null, 
            null, 
            CreateCommonLabel2(new VFPosition(0f, 41f, 0f), new VFMessage(exchangeStoryName), StringUtil.HexToColor(SiteSettings.SiteColor), 16)).Create(null);
    }

    /// <summary>
    /// Shows the balance from dto.CoinCount together with the guidance text at y -8, between the
    /// body at 38 and the go-to-story-map button at -69. The close button, in the ngButton slot,
    /// dismisses the popup without changing scene.
    /// </summary>
    public static void CreateEpilogueExchangeCompletePopup(StoryEpisodeExchangeDto dto, IVFMessage guidanceChapter)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            CreateCommonBackground(272, 400),
            CreateCharmSmallObjectBuilder(),
            CreateTitleLabel(new VFPosition(0f, 71f, 0f), new VFMessage(StringUtil.AddBoldTags(Message.StoryExchangeCompleteTitle.Message)), StringUtil.HexToColor(SiteSettings.SiteColor), 20),
            CreateCommonLabel(new VFPosition(0f, 38f, 0f),
                              new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(dto.CoinCount))),
                              StringUtil.HexToColor("#000000"), 18),
            CreateCommonOKButton(new VFPosition(0f, -69f, 0f), null, delegate{
                // Picks which season the story map opens on. From LovePart it opens DoubtPart.
                // From an event, both the map and the story season switch to the season named by
                // the exchange response. Otherwise the map follows the current story season.
                switch (SessionManager.Story.SeasonId)
                {
                    case SeasonId.LovePart:
                        SessionManager.StoryMap.SeasonId = SeasonId.DoubtPart;
                        break;
                    case SeasonId.Event:
                        SessionManager.StoryMap.SeasonId = dto.ExchangeSeasonId;
                        SessionManager.Story.SeasonId = dto.ExchangeSeasonId;
                        break;
                    default:
                        SessionManager.StoryMap.SeasonId = SessionManager.Story.SeasonId;
                        break;
                }

                // Resetting the episode type to 0 before the scene move keeps the map from opening
                // on a type left over from an earlier visit.
                SessionManager.StoryMap.EpisodeTypeId = 0;
                SceneMoveUtil.StoryMapSceneMove();
            }, ShopAtlas.PopupButtonGoStoryMap, width: 240, height: 58),
            CreateCloseButton(new VFPosition(0f, -158f, 0f), PopUpAtlas.ButtonPopupClose, null), 
            null, 
            null, 
            null, 
            null, 
            CreateCommonLabel2(new VFPosition(0f, -8f, 0f), guidanceChapter, StringUtil.HexToColor(SiteSettings.SiteColor), 16)).Create(null);
    }

    /// <summary>
    /// Reads the balance from SessionManager.UserStatus.CoinCount instead of a DTO, so it shows
    /// whatever value the session already holds. No close button is added, so OK is the only
    /// control that dismisses this popup. refresh must be non-null, because it is invoked once the
    /// map data arrives.
    /// </summary>
    public static void CreateEpilogueExchangeCompletePopupForDoubtMap(Action refresh)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground), 
            CreateCommonBackground(272, 400), 
            CreateCharmSmallObjectBuilder(), 
            CreateTitleLabel(new VFPosition(0f, 71f, 0f), new VFMessage(StringUtil.AddBoldTags(Message.StoryExchangeCompleteTitle.Message)), StringUtil.HexToColor(SiteSettings.SiteColor), 20), 
            CreateCommonLabel(new VFPosition(0f, 15f, 0f),
                              new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))),
                              StringUtil.HexToColor("#000000"), 18), 
            CreateCommonOKButton(new VFPosition(0f, -69f, 0f), null, delegate {
                // Reloads the story-map data for the current season into the matching
                // SessionManager store, then asks the caller to redraw. DoubtPart and LovePart
                // share the first store. DoubtTwo has its own DAO and store.
                switch (SessionManager.Story.SeasonId)
                {
                    case SeasonId.DoubtPart:
                    case SeasonId.LovePart:
                    {
                        var storyMapDto = new StoryMapDoubtDao(delegate(StoryMapDto<IList<StoryMapDoubtDto>> ret)
                        {
                            SessionManager.StoryMap.CommonDto = ret.CommonDto;
                            SessionManager.StoryMap.DoubtDtoList = ret.TabDataContainer;
                            // 呼び出し元のシーンを再描画する
                            refresh();
                        });
                        storyMapDto.Execute(null);
                        break;
                    }
                    case SeasonId.DoubtTwo:
                    {
                        var storyMapDto = new DoubtTwoStoryMapDoubtDao(delegate(StoryMapDto<IList<StoryMapDoubtDto>> ret)
                        {
                            SessionManager.DoubtTwoStoryMap.CommonDto = ret.CommonDto;
                            SessionManager.DoubtTwoStoryMap.DoubtDtoList = ret.TabDataContainer;
                            // 呼び出し元のシーンを再描画する
                            refresh();
                        });
                        storyMapDto.Execute(null);
                        break;
                    }
                    default:
                        // Any other season only logs and never calls refresh, so the calling scene
                        // is not redrawn in that case.
                        Debug.Log("ShopPopupBuildHelper CreateEpilogueExchangeCompletePopupForDoubtMap:Error:SeasonIdが不正 : SeasonId = " + SessionManager.Story.SeasonId);
                        break;
                }
            }, PopUpAtlas.ButtonPopupOK, 150, 50),
            null, 
            null, 
            null, 
            null, 
            null, 
            null).Create(null);
    }

    /// <summary>
    /// Shows the balance from dtoNowCoin. The go-to-chapter button copies the episode chosen in the
    /// shop into the story-map state and opens the map on the LovePart chapter view. The close
    /// button, with no action, leaves the user in the current scene.
    /// </summary>
    public static void CreateEpisodeExchangeCompletePopup(int dtoNowCoin, IVFMessage guidanceChapter, int loveSummaryEpisodeIndex = 0)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground), 
            CreateCommonBackground(272, 400), 
            CreateCharmSmallObjectBuilder(), 
            CreateTitleLabel(new VFPosition(0f, 71f, 0f), new VFMessage(StringUtil.AddBoldTags(Message.StoryExchangeCompleteTitle.Message)), StringUtil.HexToColor(SiteSettings.SiteColor), 20), 
            CreateCommonLabel(new VFPosition(0f, 38f, 0f),
                              new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(dtoNowCoin))),
                              StringUtil.HexToColor("#000000"), 18), 
            CreateCommonOKButton(new VFPosition(0f, -69f, 0f), null, delegate{
                            StringUtil.HexToColor("#000000");
                            // Every StoryMap field here must be set before Move, because the
                            // story-map scene reads them on entry. loveSummaryEpisodeIndex
                            // defaults to 0 when the caller omits it.
                            SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
                            SessionManager.StoryMap.EpisodeTypeId = SessionManager.Shop.EpisodeTypeId;
                            SessionManager.StoryMap.EpisodeId = SessionManager.Shop.EpisodeId;
                            SessionManager.StoryMap.NowPlace = StorymapNowPlace.Chapter;
                            SessionManager.StoryMap.LoveSummaryEpisodeIndex = loveSummaryEpisodeIndex;

                            Scene.StoryMap.Move();
            }, ShopAtlas.PopupButtonGoChapter, width: 240, height: 58), 
            CreateCloseButton(new VFPosition(0f, -158f, 0f), PopUpAtlas.ButtonPopupClose, null), 
            null, 
            null, 
            null, 
            null, 
            CreateCommonLabel2(new VFPosition(0f, -8f, 0f), guidanceChapter, StringUtil.HexToColor(SiteSettings.SiteColor), 16)).Create(null);
    }
    
    /// <summary>
    /// Both buttons leave for the story map with the same season and episode. Go-to-chapter sets
    /// NowPlace to Chapter, and close sets it to Summary, so closing returns the user to the
    /// summary view they came from instead of staying put.
    /// </summary>
    public static void CreateEpisodeExchangeCompletePopupForLoveSummaryPart(int dtoNowCoin, IVFMessage guidanceChapter, int loveSummaryEpisodeIndex = 0)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground), 
            CreateCommonBackground(272, 400), 
            CreateCharmSmallObjectBuilder(),
            CreateTitleLabel(new VFPosition(0f, 71f, 0f), new VFMessage(StringUtil.AddBoldTags(Message.StoryExchangeCompleteTitle.Message)),
                             StringUtil.HexToColor(SiteSettings.SiteColor), 20),
            CreateCommonLabel(new VFPosition(0f, 38f, 0f),
                              new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(dtoNowCoin))),
                              StringUtil.HexToColor("#000000"), 18), 
            CreateCommonOKButton(new VFPosition(0f, -69f, 0f), null, delegate{
                StringUtil.HexToColor("#000000");
                // SeasonId is fixed to LovePart whatever the current story season, and the episode
                // comes from SessionManager.Shop, where the shop flow stored it.
                SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
                SessionManager.StoryMap.EpisodeTypeId = SessionManager.Shop.EpisodeTypeId;
                SessionManager.StoryMap.EpisodeId = SessionManager.Shop.EpisodeId;
                SessionManager.StoryMap.NowPlace = StorymapNowPlace.Chapter;
                    
                // 解放直後には、okButton押下処理の中の値だけでは反映できないため、ここも更新しています。
                SessionManager.StoryMap.LoveSummaryEpisodeIndex = loveSummaryEpisodeIndex;
                            
                Scene.StoryMap.Move();
            }, ShopAtlas.PopupButtonGoChapter, width: 240, height: 58), 
            CreateCloseButton(new VFPosition(0f, -158f, 0f), PopUpAtlas.ButtonPopupClose, delegate {
                StringUtil.HexToColor("#000000");
                // Unlike the plain completion popup, closing here still performs a scene move, so
                // the story map is rebuilt with the newly unlocked episode.
                SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
                SessionManager.StoryMap.EpisodeTypeId = SessionManager.Shop.EpisodeTypeId;
                SessionManager.StoryMap.EpisodeId = SessionManager.Shop.EpisodeId;
                SessionManager.StoryMap.NowPlace = StorymapNowPlace.Summary;
                
                // 解放直後には、okButton押下処理の中の値だけでは反映できないため、ここも更新しています。
                SessionManager.StoryMap.LoveSummaryEpisodeIndex = loveSummaryEpisodeIndex;
                
                Scene.StoryMap.Move();
                }), 
            null, 
            null, 
            null, 
            null, 
            CreateCommonLabel2(new VFPosition(0f, -8f, 0f), guidanceChapter, StringUtil.HexToColor(SiteSettings.SiteColor), 16)).Create(null);
    }
    
    /// <summary>
    /// Has no go-to-chapter button because the user is already in the chapter view. Title and body
    /// move down to y 30 and -20 to fill the space. Closing rewrites the chapter state and reloads
    /// the story map, so the unlocked episode shows up.
    /// </summary>
    public static void CreateEpisodeExchangeCompletePopupForLoveChapterPart(int dtoNowCoin, IVFMessage guidanceChapter, int loveSummaryEpisodeIndex = 0)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground), 
            CreateCommonBackground(272, 400), 
            CreateCharmSmallObjectBuilder(), 
            CreateTitleLabel(new VFPosition(0f, 30f, 0f), new VFMessage(StringUtil.AddBoldTags(Message.StoryExchangeCompleteTitle.Message)), StringUtil.HexToColor(SiteSettings.SiteColor), 20), 
            CreateCommonLabel(new VFPosition(0f, -20f, 0f),
                              new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(dtoNowCoin))),
                              StringUtil.HexToColor("#000000"), 18), 
            null, 
            CreateCloseButton(new VFPosition(0f, -158f, 0f), PopUpAtlas.ButtonPopupClose, 
            delegate{
                                StringUtil.HexToColor("#000000");
                                SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
                                SessionManager.StoryMap.EpisodeTypeId = SessionManager.Shop.EpisodeTypeId;
                                SessionManager.StoryMap.EpisodeId = SessionManager.Shop.EpisodeId;
                                SessionManager.StoryMap.NowPlace = StorymapNowPlace.Chapter;
                                SessionManager.StoryMap.LoveSummaryEpisodeIndex = loveSummaryEpisodeIndex;
                                
                                Scene.StoryMap.Move();
            }), 
            null, 
            null, 
            null, 
            null).Create(null);
    }

    /// <summary>
    /// mes is shown as given, without bold tags, above the fixed bargain comment at font size 14.
    /// The close button fills the okButton slot and only dismisses the popup.
    /// </summary>
    public static void CreateFacebookShareCompletePopup(string mes)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground), 
            CreateCommonBackground(272, 400), 
            CreateCharmSmallObjectBuilder(), 
            CreateTitleLabel(new VFPosition(0f, 35f, 0f), new VFMessage(mes), StringUtil.HexToColor(SiteSettings.SiteColor), 20), 
            CreateCommonLabel(new VFPosition(0f, -52f, 0f), Message.BargainGetCoinComment, StringUtil.HexToColor("#000000"), 14), 
            CreateCloseButton(new VFPosition(0f, -158f, 0f),PopUpAtlas.ButtonPopupClose, null), 
            null, 
            null, 
            null, 
            null, 
            null, 
            null).Create(null);
    }

    /// <summary>
    /// Same layout as CreateFacebookShareCompletePopup. The colours come directly from
    /// SiteSettings.SiteColorMain and Color.black instead of converting hex strings.
    /// </summary>
    public static void CreateFollowCompletePopup(string mes)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            CreateCommonBackground(272, 400),
            CreateCharmSmallObjectBuilder(),
            CreateTitleLabel(new VFPosition(0f, 35f, 0f), new VFMessage(mes), SiteSettings.SiteColorMain, 20),
            CreateCommonLabel(new VFPosition(0f, -52f, 0f), Message.BargainGetCoinComment, Color.black, 14),
            CreateCloseButton(new VFPosition(0f, -158f, 0f),PopUpAtlas.ButtonPopupClose, null), 
            null, 
            null, 
            null, 
            null,
            null, 
            null).Create(null);
    }

    /// <summary>
    /// title and body are dereferenced through .Message, so neither may be null. callbackYes runs
    /// on the OK button, which uses spriteYes or PopUpAtlas.Back if that is null. The close button
    /// has no action of its own. The caution icon at y 82 sits above the title at 24.
    /// </summary>
    public static void CreateAlertPopup(IVFMessage title, IVFMessage body, IVFSprite spriteYes,
                                        Action callbackYes = null, Action callbackNo = null)
    {
        CreatePanel(
            CreateCommonMask(PopUpAtlas.CommonMaskBackground), 
            CreateCommonBackground(272, 400), 
            CreateCharmSmallObjectBuilder(), 
            CreateTitleLabel(new VFPosition(0f, 24f, 0f), new VFMessage(StringUtil.AddBoldTags(title.Message)), StringUtil.HexToColor(SiteSettings.SiteColor), 20), 
            CreateCommonLabel(new VFPosition(0f, -18f, 0f), new VFMessage(body.Message), StringUtil.HexToColor("#000000"), 18), 
            CreateCommonOKButton(new VFPosition(-0f, -76f, 0f), null, callbackYes, spriteYes, 240, 58), 
            null, 
            null, 
            null, 
            CreateCloseButton(new VFPosition(0f, -158f, 0f), PopUpAtlas.ButtonPopupClose, null), 
            CreateCautionIcon(), 
            null).Create(null);
    }

    #endregion

    #region ムービー再生終了時に使用するポップアップ生成処理

    public static void CreateMovieCompletePopup()
    {
        // Builds a close-only popup from the two bargain labels: the movie-finished text and the
        // coin comment.
        PopupBuildHelper.CreateCommonClosePopup(CreatePopupLabelBuilderList(), null, PopUpAtlas.CommonMaskBackground);
    }

    public static void CreateTapjoyMovieCompletePopup()
    {
        // Shows exactly the same label list as CreateMovieCompletePopup.
        PopupBuildHelper.CreateCommonClosePopup(CreatePopupLabelBuilderList(), null, PopUpAtlas.CommonMaskBackground);
    }

    public static void CreatePurchaseInvalidPopup()
    {
        // Unlike the movie popups, this uses an OK popup with the OK sprite and the single
        // payment-invalid label.
        PopupBuildHelper.CreateCommonOKPopup(CreatePurchaseInvalidPopupLabelBuilderList(), PopUpAtlas.ButtonPopupOK, null, PopUpAtlas.CommonMaskBackground);
    }

    #endregion

    #region 各Builder

    /// <summary>
    /// The mask and background go straight under the panel, and every other widget is added under
    /// background, so background must be non-null whenever any of them is passed. Each button gets
    /// closeAction after its own OnClick handler, so the popup's action runs first and then marks
    /// the panel for destruction. The returned builder's IsDestroy reports true once isExist is
    /// false.
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background, VFGameObjectBuilder charm = null, VFLabelBuilder title = null, VFLabelBuilder label = null, VFButtonBuilder okButton = null, VFButtonBuilder ngButton = null, VFButtonBuilder otherButton = null, Action callback = null, VFButtonBuilder closeButton = null, VFGameObjectBuilder iconCaution = null, VFLabelBuilder label2 = null)
    {
        // isExist is captured per call, so each popup has its own flag, and a click on one popup
        // never destroys another.
        var isExist = true;
        Action closeAction = delegate
        {
            isExist = false;
        };

        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.CommonPopup;
        if (mask != null)
        {
            panelBuilder.Children.Add(mask);
        }
        if (background != null)
        {
            panelBuilder.Children.Add(background);
        }
        if (charm != null)
        {
            background.Children.Add(charm);
        }
        if (title != null)
        {
            background.Children.Add(title);
        }
        if (label != null)
        {
            background.Children.Add(label);
        }
        if (okButton != null)
        {
            okButton.OnClick += closeAction;
            background.Children.Add(okButton);
        }
        if (ngButton != null)
        {
            ngButton.OnClick += closeAction;
            background.Children.Add(ngButton);
        }
        if (otherButton != null)
        {
            otherButton.OnClick += closeAction;
            background.Children.Add(otherButton);
        }
        if (callback != null)
        {
            // The callback slot attaches to the background's AfterDestroy instead of to a click,
            // so it runs when the background is torn down however the popup was closed.
            background.AfterDestroy += callback;
        }
        if (closeButton != null)
        {
            closeButton.OnClick += closeAction;
            background.Children.Add(closeButton);
        }
        if (iconCaution != null)
        {
            background.Children.Add(iconCaution);
        }
        if (label2 != null)
        {
            background.Children.Add(label2);
        }
        // The panel polls this predicate, so the panel lives until any registered button has been
        // clicked. A popup built with no buttons has nothing that clears isExist.
        panelBuilder.IsDestroy += delegate
        {
            return !isExist;
        };

        return panelBuilder;
    }

    /// <summary>
    /// Sizes the mask 100 units larger than the configured base width and height. With a null
    /// sprite, no sprite is assigned and the builder keeps its own default.
    /// </summary>
    private static VFGameObjectBuilder CreateCommonMask(IVFSprite sprite = null)
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.NameAndDepth = Depth.Mask;
        if (sprite != null)
        {
            gameObjectBuilder.Sprite = sprite;
        }
        gameObjectBuilder.LocalPosition = new VFPosition(0f, 0f, 0f);
        gameObjectBuilder.Height = VFSettingManager.Config.BaseHeight + 100;
        gameObjectBuilder.Width = VFSettingManager.Config.BaseWidth + 100;
        return gameObjectBuilder;
    }

    /// <summary>
    /// The parameters are height first, then width, so the usual call CreateCommonBackground(272,
    /// 400) gives a background 400 wide and 272 high. The popup animation is attached to this
    /// background, which also parents the charm and every label and button.
    /// </summary>
    private static VFGameObjectBuilder CreateCommonBackground(int height, int width)
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.NameAndDepth = Depth.Background;
        gameObjectBuilder.Sprite = PopUpAtlas.BgPopupSmall;
        gameObjectBuilder.LocalPosition = new VFPosition(0f, 0f, 0f);
        gameObjectBuilder.Height = height; 
        gameObjectBuilder.Width = width; 
        gameObjectBuilder.Animation = new PopupAnimation();
        return gameObjectBuilder;
    }

    /// <summary>
    /// The constructor delegate sets the widget pivot to Top once the object exists. The charm's
    /// position is therefore measured from its top edge, at x -146.5 and y 95 for the small
    /// background.
    /// </summary>
    private static VFGameObjectBuilder CreateCharmSmallObjectBuilder()
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            UIWidget component = gameObject.GetComponent<UIWidget>();
            component.pivot = UIWidget.Pivot.Top;
        });
        gameObjectBuilder.NameAndDepth = Depth.Charm;
        gameObjectBuilder.Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft;
        gameObjectBuilder.Position = new VFPosition(-146.5f, 95f, 0f);
        gameObjectBuilder.Animation = new CharmLeftAnimation();
        return gameObjectBuilder;
    }

    /// <summary>
    /// Same as the small charm but raised to y 240 to match the taller background from
    /// CreateMiddleBackground, and it is only used by the age-choice popup.
    /// </summary>
    private static VFGameObjectBuilder CreateCharmMiddleObjectBuilder()
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            UIWidget component = gameObject.GetComponent<UIWidget>();
            component.pivot = UIWidget.Pivot.Top;
        });
        gameObjectBuilder.NameAndDepth = Depth.Charm;
        gameObjectBuilder.Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft;
        gameObjectBuilder.Position = new VFPosition(-146.5f, 240f, 0f);
        gameObjectBuilder.Animation = new CharmLeftAnimation();
        return gameObjectBuilder;
    }

    /// <summary>
    /// Every caller passes a colour. The default(Color) fallback is all zeros, alpha included.
    /// Titles can wrap to three lines in a 400 by 200 area, and callers here pass font size 20 or
    /// 18 instead of the default 28.
    /// </summary>
    private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, Color cl = default(Color), int fontSize = 28)
    {
        var labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = Depth.Title;
        labelBuilder.Position = position;
        labelBuilder.Message = message;
        labelBuilder.Height = 200;
        labelBuilder.Width = 400;
        labelBuilder.Font = ResourceFont.MainFont;
        labelBuilder.FontSize = fontSize;
        labelBuilder.MaxLine = 3;
        labelBuilder.FontColor = cl;

        return labelBuilder;
    }

    /// <summary>
    /// A null colour falls back to the site colour, so callers wanting black body text pass it
    /// explicitly. Body text may wrap to four lines in a 400 by 200 area.
    /// </summary>
    private static VFLabelBuilder CreateCommonLabel(VFPosition position, IVFMessage message, Color? cl = null, int fontSize = 20)
    {
        var labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = Depth.Label;
        labelBuilder.Position = position;
        labelBuilder.Message = message;
        labelBuilder.Height = 200;
        labelBuilder.Width = 400;
        labelBuilder.Font = ResourceFont.MainFont;
        labelBuilder.FontSize = fontSize;
        labelBuilder.MaxLine = 4;
        
        if (cl == null)
        {
            labelBuilder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        }
        else
        {
            labelBuilder.FontColor = (Color)cl;    
        }

        return labelBuilder;
    }

    /// <summary>
    /// The OK, NG and other-button builders differ only in their Depth member. A width or height of
    /// 0 or less leaves the builder's own size untouched. Every caller in this file passes a null
    /// message, so no button here gets a text label and the sprite must carry the wording.
    /// </summary>
    private static VFButtonBuilder CreateCommonOKButton(VFPosition position, IVFMessage message, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
    {
        var buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.OKButton;
        buttonBuilder.Sprite = sprite ?? PopUpAtlas.Back;
        buttonBuilder.Position = position;
        buttonBuilder.SE = ResourceSE.SE_01;
        // Adds the pressed scale-up effect to each created button object, matching the close
        // button's feel.
        buttonBuilder.AddSetting += (gameObject) => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        if (0 < width)
        {
            buttonBuilder.Width = width;
        }
        if (0 < height)
        {
            buttonBuilder.Height = height;
        }
        if (message != null)
        {
            buttonBuilder.Children.Add(CreateButtonLabel(message));
        }
        if (action != null)
        {
            buttonBuilder.OnClick += action;
        }
        return buttonBuilder;
    }

    /// <summary>
    /// Same construction as CreateCommonOKButton apart from Depth.NGButton. CreatePanel also places
    /// close buttons in the NG slot, but those come from CreateCloseButton, not from here.
    /// </summary>
    private static VFButtonBuilder CreateCommonNGButton(VFPosition position, IVFMessage message, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
    {
        var buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.NGButton;
        buttonBuilder.Sprite = sprite ?? PopUpAtlas.Back;
        buttonBuilder.Position = position;
        buttonBuilder.SE = ResourceSE.SE_01;
        buttonBuilder.AddSetting += (gameObject) => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        if (0 < width)
        {
            buttonBuilder.Width = width;
        }
        if (0 < height)
        {
            buttonBuilder.Height = height;
        }
        if (message != null)
        {
            buttonBuilder.Children.Add(CreateButtonLabel(message));
        }
        if (action != null)
        {
            buttonBuilder.OnClick += action;
        }
        return buttonBuilder;
    }

    /// <summary>
    /// Same construction as the OK and NG builders with Depth.OtherButton. Only the age-choice
    /// popup uses this third slot.
    /// </summary>
    private static VFButtonBuilder CreateCommonOtherButton(VFPosition position, IVFMessage message, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
    {
        var buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.OtherButton;
        buttonBuilder.Sprite = sprite ?? PopUpAtlas.Back;
        buttonBuilder.Position = position;
        buttonBuilder.SE = ResourceSE.SE_01;
        buttonBuilder.AddSetting += (gameObject) => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        if (0 < width)
        {
            buttonBuilder.Width = width;
        }
        if (0 < height)
        {
            buttonBuilder.Height = height;
        }
        if (message != null)
        {
            buttonBuilder.Children.Add(CreateButtonLabel(message));
        }
        if (action != null)
        {
            buttonBuilder.OnClick += action;
        }
        return buttonBuilder;
    }

    /// <summary>
    /// A centred label of at most two lines in a 300 by 50 area. It is created only when a button
    /// builder receives a non-null message.
    /// </summary>
    private static VFLabelBuilder CreateButtonLabel(IVFMessage message)
    {
        VFLabelBuilder labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = Depth.ButtonLabel;
        labelBuilder.Height = 50;
        labelBuilder.Width = 300;
        labelBuilder.Message = message;
        labelBuilder.Font = ResourceFont.MainFont;
        labelBuilder.FontSize = 20;
        labelBuilder.MaxLine = 2;
        labelBuilder.Position = new VFPosition(0f, 0f, 0f);
        return labelBuilder;
    }

    /// <summary>
    /// Differs from the other button builders in using SE_02 and setting no width or height. Its
    /// action runs first, and then CreatePanel's close action, whichever slot it is passed in.
    /// </summary>
    private static VFButtonBuilder CreateCloseButton(VFPosition position, IVFSprite sprite = null, Action action = null)
    {
        var buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.CloseButton;
        buttonBuilder.Sprite = sprite ?? PopUpAtlas.Back;
        buttonBuilder.Position = position;
        buttonBuilder.SE = ResourceSE.SE_02;
        buttonBuilder.AddSetting += (gameObject) => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        if (action != null)
        {
            buttonBuilder.OnClick += action;
        }

        return buttonBuilder;
    }

    /// <summary>
    /// A fixed caution icon at y 82, used only by CreateAlertPopup.
    /// </summary>
    private static VFGameObjectBuilder CreateCautionIcon()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.IconCaution;
        builder.Sprite = PopUpAtlas.IconCaution;
        builder.Position = new VFPosition(0f, 82f, 0f);

        return builder;
    }
    
    /// <summary>
    /// Matches CreateCommonLabel except for the default font size of 18. Callers put it in
    /// CreatePanel's last slot for a secondary line such as the story name or chapter guidance.
    /// </summary>
    private static VFLabelBuilder CreateCommonLabel2(VFPosition position, IVFMessage message, Color? cl = null, int fontSize = 18)
    {
        var labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = Depth.Label;
        labelBuilder.Position = position;
        labelBuilder.Message = message;
        labelBuilder.Height = 200;
        labelBuilder.Width = 400;
        labelBuilder.Font = ResourceFont.MainFont;
        labelBuilder.FontSize = fontSize;
        labelBuilder.MaxLine = 4;

        if (cl == null)
        {
            labelBuilder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        }
        else
        {
            labelBuilder.FontColor = (Color)cl;    
        }

        return labelBuilder;
    }
    
    /// <summary>
    /// Uses the middle background sprite shifted up by 30 and sets no width or height, so the
    /// sprite's own size applies. It pairs with the raised charm from
    /// CreateCharmMiddleObjectBuilder.
    /// </summary>
    private static VFGameObjectBuilder CreateMiddleBackground()
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.NameAndDepth = Depth.Background;
        gameObjectBuilder.Sprite = PopUpAtlas.BgPopupMiddle;
        gameObjectBuilder.LocalPosition = new VFPosition(0f, 30f, 0f); 
        gameObjectBuilder.Animation = new PopupAnimation();
        return gameObjectBuilder;
    }

    #endregion

    #region CreatePopup プリセット作成(NGUI)

    /// <summary>
    /// Returns a new list on every call. The movie-finished heading comes first and the coin
    /// comment second.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList()
    {
        IList<IVFGameObjectBuilder> resultList = new List<IVFGameObjectBuilder>();

        resultList.Add(CreateBargainMoviePlayEndLabel());
        // 無料花貨抽選
        resultList.Add(CreateBargainGetCoinCommentLabel());

        return resultList;
    }

    private static VFLabelBuilder CreateBargainMoviePlayEndLabel() {

        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = new VFPosition(0f, 37f, 0f);

        // The "[b]" prefix is NGUI markup that renders the message bold, in place of
        // StringUtil.AddBoldTags used by the other titles.
        builder.Message = new VFMessage("[b]" + Message.BargainMoviePlayEnd.Message);
        builder.Height = 172;
        builder.Width = 296; 
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 22;
        builder.MaxLine = 8;
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        // Tightens letter spacing by one unit and sets line spacing to 15, which fits up to eight
        // lines in the 296 by 172 box.
        builder.SpacingX = -1;
        builder.SpacingY = 15;

        return builder;
    }

    private static VFLabelBuilder CreateBargainGetCoinCommentLabel() {

        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = PopupDepth.Label;
        // Offset 8 units right and placed below the heading at y 37. It is left-aligned in black
        // at font size 14.
        builder.LocalPosition = new VFPosition(8f, -54f, 0f);

        builder.Message = new VFMessage(Message.BargainGetCoinComment.Message);
        builder.Height = 172;
        builder.Width = (306); 
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 14;
        builder.MaxLine = 8;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.FontColor = Color.black;
        builder.SpacingY = 4;

        return builder;
    }

    /// <summary>
    /// Returns a new one-element list for the OK popup in CreatePurchaseInvalidPopup.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreatePurchaseInvalidPopupLabelBuilderList()
    {
        IList<IVFGameObjectBuilder> resultList = new List<IVFGameObjectBuilder>();

        resultList.Add(CreatePurchaseInvalidLabel());

        return resultList;
    }

    /// <summary>
    /// The payment-invalid message, left-aligned in black at font size 20, at y 30. Its box and
    /// line limit match the movie heading.
    /// </summary>
    private static VFLabelBuilder CreatePurchaseInvalidLabel() {

        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = new VFPosition(0f, 30f, 0f);

        builder.Message = new VFMessage(Message.PurchasePaymentInvalid.Message);
        builder.Height = 172;
        builder.Width = 296; 
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 20;
        builder.MaxLine = 8;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.FontColor = Color.black;

        return builder;
    }
    
    #endregion
}

/*
 * Builds the receive box popup panel as a tree of VF builders: a full-screen mask, then a
 * background holding a close button, a bulk-receive button, a scroll view and a vertical
 * scrollbar. Building the panel also starts a ReceiveBoxDao request. Its callback stores the
 * returned list in shared static state, enables the bulk-receive button and creates one row per
 * entry under the stored scroll view. The bulk-receive button puts all stock IDs in the session
 * and runs a ReceiveBoxWholeReceiveDao. Closing the result popup sets the reload flag, so
 * AfterDestroy rebuilds the whole panel and fetches the list again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// All state here is static and shared, so a second panel built at the same time would overwrite
/// the objects and the list used by the first.
/// </summary>
public static class ReceiveBoxBuildHelper
{
	/// <summary>スクロール設定用</summary>
	private static GameObject ScrollObject;

	/// <summary>スクロールバー中身設定用</summary>
	private static GameObject ScrollbarPrefabObject;

	/// <summary>受取ボックスデータ</summary>
	private static IList<ReceiveBoxDto> ReceiveBoxDtoList;

	/// <summary>ボックス画面リロードフラグ</summary>
	private static bool IsPanelReload;

	/// <summary>ボタン設定用</summary>
	private static GameObject WholeReceiveButtonGameObject;

	/// <summary>ポップアップメッセージ用一時保存変数</summary>
	private static string message;

	/// <summary>
	/// スクロールビュー設定値
	/// </summary>
	private static int ScrollViewHeight = 390;
	/// <summary>
	/// ScrollViewWidth is also the width of every item row background, and ScrollViewHeight is also
	/// the scrollbar sprite height, so changing either resizes those too.
	/// </summary>
	private static int ScrollViewWidth = 304;

	/// <summary>
	/// アイテム設定値
	/// </summary>
	private static int ItemHeight = 96;

	/// <summary>
	/// パネルレイヤーIDを定義します。
	/// </summary>
	private enum Depth
	{
		/// <summary>
		/// マスク
		/// </summary>
		Mask = 0,

		/// <summary>
		/// パネル背景
		/// </summary>
		Background = 1,

		/// <summary>
		/// 閉じるボタン
		/// </summary>
		CloseButton = 2,

		/// <summary>
		/// アイテム背景
		/// </summary>
		ItemBackground = 3,

		/// <summary>
		/// ラベル背景
		/// </summary>
		LabelBase = 4,

		/// <summary>
		/// 一括受取ボタン
		/// </summary>
		WholeReceiveButton = 5,

		/// <summary>
		/// アイテムアイコン
		/// </summary>
		ItemIcon = 6,

		/// <summary>
		/// アイテム見出し
		/// </summary>
		ItemCaption = 7,

		/// <summary>
		/// アイテム本文
		/// </summary>
		ItemText = 8,

		/// <summary>
		/// アイテム受取期限
		/// </summary>
		ItemReceiveTimeLimit = 9,

		/// <summary>
		/// スクロールバー表示
		/// </summary>
		ScrollbarPrefab = 10,
	}

	/// <summary>
	/// 受取ボックス画面を生成します
	/// </summary>
	public static void Create()
	{
		// The scroll view and button objects that ReceiveBoxDaoCallback needs are only stored by
		// their AddSetting callbacks when this Create builds them.
		CreatePanel().Create();
	}

	/// <summary>
	/// 受取ボックスデータ初回取得用
	/// </summary>
	/// <param name="dtoList">受取ボックスDTOリスト</param>
	private static void ReceiveBoxDaoCallback(IList<ReceiveBoxDto> dtoList)
	{
		// Replaces the shared list that the bulk-receive click handler and
		// CreateChildrenItemBuilderList both read.
		ReceiveBoxDtoList = dtoList;

		// On an empty list the button stays disabled, as its AddSetting left it, and no rows are
		// built; otherwise this relies on WholeReceiveButtonGameObject and ScrollObject already
		// being set.
		if (ReceiveBoxDtoList.Count > 0) {
			//一括受取ボタンをアクティブにする
			WholeReceiveButtonGameObject.GetComponent<UIButton>().isEnabled = true;
			//アイテム一覧表示
			CreateChildrenItemBuilderList();
		}
	}

	/// <summary>
	/// パネルのビルダーを作成します。
	/// </summary>
	/// <returns>パネルのビルダー</returns>
	private static IVFPanelBuilder CreatePanel()
	{
		// Captured by both lambdas: the close action sets it and the panel's IsDestroy reads it,
		// which is how either button ends the panel.
		bool isPanelDestroy = false;
		Action closeAction = () =>
		{
			isPanelDestroy = true;
		};

		// Reset on every build, including rebuilds from AfterDestroy, so a further reload happens
		// only if a later popup close sets it again.
		IsPanelReload = false;

		IVFPanelBuilder panelBuilder = new VFPanelBuilder {
			NameAndDepth = PanelDepth.ReceiveBox,
			IsDestroy = () => {
				return isPanelDestroy;
			},
			AfterDestroy = () => {
				// Only panelReloadDelegate sets this to true and the close button sets it back to
				// false, so leaving through the close button ends without a rebuild.
				if (IsPanelReload) {
					// A fresh panel also starts a new ReceiveBoxDao request, so the rows shown
					// after a bulk receive come from a new fetch.
					CreatePanel().Create();
				}
			},
			Children = {
				CreateMaskBuilder(),
				CreateBackgroundBuilder(closeAction),
			}
		};

		//受取ボックスデータ取得
		ReceiveBoxDao receiveBoxDao = new ReceiveBoxDao (ReceiveBoxDaoCallback);
		// A new ReceiveBoxDao is made per panel build, with ReceiveBoxDaoCallback as its result
		// handler.
		receiveBoxDao.Execute();

		return panelBuilder;
	}

	/// <summary>
	/// パネル背景のビルダーを作成します。
	/// </summary>
	/// <param name="closeAction">閉じるのアクション</param>
	/// <returns>パネル背景のビルダー</returns>
	private static IVFGameObjectBuilder CreateBackgroundBuilder(Action closeAction)
	{
		// Both buttons share closeAction, so either can end the panel; the scroll view is listed
		// before the scrollbar prefab, whose AddSetting reads ScrollObject.
		return new VFGameObjectBuilder {
			Texture = ReceiveBoxTexture.Background,
			LocalPosition = new VFPosition(0, 0),
			NameAndDepth = Depth.Background,
			Animation = new PopupAnimation(),
			Children = {
				CreateCloseButtonBuilder(closeAction),
				CreateWholeReceiveButtonBuilder(closeAction),
				CreateScrollViewBuilder(),
				CreateScrollBarPrefabBuilder(),
			}
		};
	}

	/// <summary>
	/// 閉じるボタンのビルダーを作成します。
	/// </summary>
	/// <param name="panelCloseAction">パネル閉じるのアクション</param>
	/// <returns>閉じるボタンのビルダー</returns>
	private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action panelCloseAction)
	{
		return new VFButtonBuilder {
			Texture = ReceiveBoxTexture.BackgroundCloseButton,
			Position = new VFPosition(0, -314),
			NameAndDepth = Depth.CloseButton,
			AddSetting = (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject),
			SE = ResourceSE.SE_02,
			OnClick = () => {
				// During the TUTORIAL_TA00 registration step, closing moves the tutorial to its
				// wait-for-finish step and removes the arrow.
				if (MyPageTutorialHelper.StartRegStep == UStatusRegStep.TUTORIAL_TA00) {
					MyPageTutorialHelper.SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage.TA00WaitTutorialFinish);
					TutorialArrowBuildHelper.Destroy();
				}
				// 閉じるボタン押下後はリロードしない
				IsPanelReload = false;
				// Sets the captured destroy flag, so the panel's IsDestroy returns true.
				panelCloseAction();
			},
		};
	}

	/// <summary>
	/// 一括で受け取りボタンのビルダーを作成します。
	/// </summary>
	/// <param name="panelCloseAction">パネル閉じるのアクション</param>
	/// <returns>一括で受け取りボタンのビルダー</returns>
	private static IVFGameObjectBuilder CreateWholeReceiveButtonBuilder(Action panelCloseAction)
	{
		// Given to every result popup as its close callback: it requests a rebuild, ends the
		// current panel and, in the TA00 tutorial step, moves the tutorial on.
		Action panelReloadDelegate = () => {
			// OKボタン押下時はリロードをする
			IsPanelReload = true;
			panelCloseAction();
			if (MyPageTutorialHelper.StartRegStep == UStatusRegStep.TUTORIAL_TA00) {
				MyPageTutorialHelper.SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage.TA00Arrow3);
			}
		};

		VFButtonBuilder buttonBuilder = new VFButtonBuilder {
			Texture = ReceiveBoxTexture.WholeReceiveButton,
			Position = new VFPosition(5,-235),
			NameAndDepth = Depth.WholeReceiveButton,
			AddSetting = (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject),
			SE = ResourceSE.SE_01,
			OnClick = () => {
				// The tutorial step moves on even when the list is empty and no request is sent.
				if (MyPageTutorialHelper.StartRegStep == UStatusRegStep.TUTORIAL_TA00) {
					MyPageTutorialHelper.SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage.TA00WaitReceiveButton);
				}
				// With no entries there is nothing to join, so no request is made.
				if (ReceiveBoxDtoList.Count == 0) {
					return;
				}
				// Joins the stock IDs with commas and no trailing comma; IDs 12, 7 and 30 give
				// "12,7,30".
				string stockIdList = string.Empty;
				int count = ReceiveBoxDtoList.Count;
				for (int i = 0; i < count; i++) {
					stockIdList += ReceiveBoxDtoList[i].StockId.ToString();
					if (i < ReceiveBoxDtoList.Count - 1) {
						stockIdList += ",";
					}
				}
				// The IDs go to the shared session before the request runs;
				// ReceiveBoxWholeReceiveDao is not given them directly.
				SessionManager.Stock.StockIdList = stockIdList;

				//受取ボックス一括受取Dao
				ReceiveBoxWholeReceiveDao receiveBoxWholeReceiveDao = new ReceiveBoxWholeReceiveDao(dto => {
					// A null result ends the handler with no popup or header update, so the panel
					// stays open.
					if (dto == null) {
						return;
					}
					// STOCK_STATUS_UNEXECUTE and any unlisted value match no case, so only the
					// tutorial check after the switch runs.
					switch (dto.StockStatus) {
						case ReceiveBoxWholeReceiveDto.StatusCode.STOCK_STATUS_NORMAL:
							HeaderBuildHelper.Update();
							// Clears the shared message buffer left over from an earlier bulk
							// receive.
							message = null;
							// Each nonzero amount adds one formatted line, in the order ticket,
							// coin, stamina, appeal item, event ticket; lines after the first are
							// joined with newlines, so 3 tickets and 500 coins give two lines,
							// ticket first.
							if (dto.ReceivedTicket > 0) {
								message = string.Format (Message.WholeReceiveTicketComplete.Message,StringUtil.FormatNumber (dto.ReceivedTicket));
							}
							if (dto.ReceivedCoin > 0) {
								if(string.IsNullOrEmpty(message)){
									message = string.Format (Message.WholeReceiveCoinComplete.Message,StringUtil.FormatNumber (dto.ReceivedCoin));
								}else{
									message = message + "\n" + string.Format (Message.WholeReceiveCoinComplete.Message,StringUtil.FormatNumber (dto.ReceivedCoin));
								}
							}
							if (dto.ReceivedStamina > 0) {
								// Any received stamina also cancels the pending stamina-recovery
								// local push.
								LocalPushHelper.CancelStaminaRecoverPush();
								if(string.IsNullOrEmpty(message)){
									message = string.Format (Message.WholeReceiveStaminaComplete.Message,StringUtil.FormatNumber (dto.ReceivedStamina));
								}else{
									message = message + "\n" + string.Format (Message.WholeReceiveStaminaComplete.Message,StringUtil.FormatNumber (dto.ReceivedStamina));
								}
							}
							if (dto.ReceivedAppealItem > 0) {
								if(string.IsNullOrEmpty(message)){
									message = string.Format (Message.WholeReceiveAppealItemComplete.Message,StringUtil.FormatNumber (dto.ReceivedAppealItem));
								}else{
									message = message + "\n" + string.Format (Message.WholeReceiveAppealItemComplete.Message,StringUtil.FormatNumber (dto.ReceivedAppealItem));
								}
							}
							if (dto.ReceivedEventTicket > 0) {
								if(string.IsNullOrEmpty(message)){
									message = string.Format (Message.WholeReceiveEventTicketComplete.Message,StringUtil.FormatNumber (dto.ReceivedEventTicket));
								}else{
									message = message + "\n" + string.Format (Message.WholeReceiveEventTicketComplete.Message,StringUtil.FormatNumber (dto.ReceivedEventTicket));
								}
							}
							// Coins pick the popup: with coins the middle popup adds the coin
							// caution label and shifts the labels higher; without coins the plain
							// close popup shows only the title and the message.
							if (dto.ReceivedCoin > 0) {
								//正常一括受取
								PopupBuildHelper.CreateCommonMiddleClosePopup(
									CreatePopupLabelBuilderList(message, true),
									panelReloadDelegate,
									PopUpAtlas.CommonMaskBackground);
							} else {
								//コイン以外の受け取りの場合
								PopupBuildHelper.CreateCommonClosePopup(
									CreatePopupLabelBuilderList(message, false),
									panelReloadDelegate,
									PopUpAtlas.CommonMaskBackground);
							}
							break;
						// Over the holding limit, the header is refreshed and the max-over message
						// is shown in an OK popup that is given panelReloadDelegate.
						case ReceiveBoxWholeReceiveDto.StatusCode.STOCK_STATUS_REMAINING:
							HeaderBuildHelper.Update();
							PopupBuildHelper.CreateCommonOKPopup(
								Message.WholeReceiveMaxOver,
								null,
								panelReloadDelegate,
								PopUpAtlas.CommonMaskBackground);
							break;
						// On expiry only the header is refreshed; no popup is shown and the panel
						// neither closes nor reloads.
						case ReceiveBoxWholeReceiveDto.StatusCode.STOCK_STATUS_TERMOUT:
							HeaderBuildHelper.Update();
							break;
					}
					// Reads the live RegStep from the session, not StartRegStep, and for TA01
					// removes the arrow whatever the status was.
					if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TA01) {
						TutorialArrowBuildHelper.Destroy();
					}
				});
				receiveBoxWholeReceiveDao.Execute();
			},
		};
		// The += keeps the pressed-scale effect set above; this handler stores the button so
		// ReceiveBoxDaoCallback can enable it, and leaves it disabled until entries arrive.
		buttonBuilder.AddSetting += (gameObject) => {
			//ボタン保持
			WholeReceiveButtonGameObject = gameObject;
			//表示当初は非アクティブ
			WholeReceiveButtonGameObject.GetComponent<UIButton>().isEnabled = false;
		};
		return buttonBuilder;
	}

	/// <summary>
	/// ポップアップのラベルビルダーリストを作成します
	/// </summary>
	/// <returns>ポップアップのラベルビルダーリスト</returns>
	/// <param name="message">メッセージ</param>
	/// <param name="coinFlag">コイン有無フラグ</param>
	private static IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList(string message, bool coinFlag)
	{
		// The order is title, message, then the caution label only when coins were received.
		IList<IVFGameObjectBuilder> builderlist = new List<IVFGameObjectBuilder>();
		builderlist.Add(CreateWholeReceiveCompleteTitleLabel(coinFlag));
		builderlist.Add(CreateWholeReceiveCompleteLabel(message, coinFlag));
		if (coinFlag) {
			builderlist.Add(CreateCoinReceiveCautionLabel());
		}
		return builderlist;
	}

	/// <summary>
	/// タイトル用ラベルのビルダーリストを作成します
	/// </summary>
	/// <returns>タイトル用ラベルのビルダーリスト</returns>
	private static VFLabelBuilder CreateWholeReceiveCompleteTitleLabel(bool coinFlag)
	{
		// The title sits at y 110 with coins and y 5 without, keeping it above the message label,
		// which moves between y 60 and y -30.
		return new VFLabelBuilder {
			NameAndDepth = PopupDepth.Label,
			LocalPosition = coinFlag ? new VFPosition(0, 110) : new VFPosition(0, 5),
			Message = new VFMessage("[b]" + Message.WholeReceiveCompleteTitle.Message),
			Height = 172,
			Width = 296,
			Font = ResourceFont.MainFont,
			FontSize = 22,
			MaxLine = 8,
			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
		};
	}

	/// <summary>
	/// ラベル用背景のビルダーを作成します。
	/// </summary>
	/// <returns>ラベル用背景のビルダー</returns>
	private static VFGameObjectBuilder CreateLabelBase()
	{
		// Used only as a child of the coin caution label, giving it a sliced backing sprite.
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.LabelBase,
			Sprite = PopUpAtlas.NoPlayPopupLabelBase,
			LocalPosition = new VFPosition(0, 10),
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = 584,
			Height = 304, 
		};
	}

	/// <summary>
	/// 一括受け取り用ラベルのビルダーリストを作成します
	/// </summary>
	/// <returns>一括受け取り用ラベルのビルダーリスト</returns>
	private static VFLabelBuilder CreateWholeReceiveCompleteLabel(string message, bool coinFlag)
	{
		return new VFLabelBuilder {
			NameAndDepth = PopupDepth.Label,
			LocalPosition = coinFlag ? new VFPosition(-10, 60) : new VFPosition(-10, -30),
			Message = new VFMessage(message),
			Height = 172,
			Width = 296,
			Font = ResourceFont.MainFont,
			FontSize = 18,
			MaxLine = 8,
			SpacingY = 3,
			FontColor = Color.black,
		};
	}

	/// <summary>
	/// コイン交換所誘導文章用ラベルのビルダーリストを作成します
	/// </summary>
	/// <returns>コイン交換所誘導文章用ラベルのビルダーリスト</returns>
	private static VFLabelBuilder CreateCoinReceiveCautionLabel()
	{
		// Placed at y -85, below the message at y 60 in the coin layout.
		return new VFLabelBuilder {
			NameAndDepth = PopupDepth.Label,
			LocalPosition = new VFPosition(0, -85),
			Message = new VFMessage(Message.ReceiveCoinCaution.Message),
			Height = 172,
			Width = 296,
			Font = ResourceFont.MainFont,
			FontSize = 16,
			MaxLine = 8,
			SpacingY = 5,
			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
			Children = {
				CreateLabelBase()
			},
		};
	}

	/// <summary>
	/// スクロールビューのビルダーを作成します
	/// </summary>
	/// <returns>スクロールビューのビルダー</returns>
	private static IVFGameObjectBuilder CreateScrollViewBuilder()
	{
		// AddSetting stores the created object, and the item rows and the scrollbar attach to it.
		return new VFScrollViewBuilder {
			NameAndDepth = PanelDepth.ReceiveBoxScrollView,
			// 可変対応
			Height = ScrollViewHeight,
			Width = ScrollViewWidth,
			DisableDragIfFits = true,
			Position = new VFPosition(0, 7),
			AddSetting = (gameObject) => {
				//スクロールビュー保持
				ScrollObject = gameObject;
			},
		};
	}

	/// <summary>
	/// スクロールビュー内の子要素リストを作成します
	/// </summary>
	/// <returns>スクロールビュー内の子要素リスト</returns>
	private static IList<IVFGameObjectBuilder> CreateChildrenItemBuilderList()
	{
		List<IVFGameObjectBuilder> childrenList = new List<IVFGameObjectBuilder >();

		// Rows start at y 150 and step down by ItemHeight: with 96, three entries sit at 150, 54
		// and -42; each row is 94 high, leaving a 2-unit gap.
		float positionY = 150f;

		foreach (ReceiveBoxDto dto in ReceiveBoxDtoList) {
			//前のアイテムの背景に当たるように下位置
			IVFGameObjectBuilder childrenBuilder = CreateItemBackgroundBuilder(dto, positionY);
			// Each row is created at once under the stored scroll view object.
			childrenBuilder.Create(ScrollObject);
			positionY = positionY - ItemHeight;
		}
		return childrenList;
	}

	/// <summary>
	/// 受け取りボックスのアイテム背景を作成します
	/// </summary>
	/// <returns>受け取りボックスのアイテム背景</returns>
	/// <param name="dto">受取アイテムDTO</param>
	/// <param name="positionY">設置Y座標</param>
	private static VFGameObjectBuilder CreateItemBackgroundBuilder(ReceiveBoxDto dto, float positionY)
	{
		// A box collider plus UIDragScrollView lets a drag that starts on a row scroll the view.
		return new VFGameObjectBuilder {
			Position = new VFPosition(0,positionY),
			NameAndDepth = ReceiveBoxBuildHelper.Depth.ItemBackground,
			Width = ScrollViewWidth,
			Height = ItemHeight - 2,
			HasBoxCollider = true,
			AddSetting = gameObject => {
				//ドラッグによってスクロールさせる設定
				gameObject.AddComponent<UIDragScrollView>();
			},
			Children = {
				CreateItemIconBuilder(dto.Icon),
				CreateItemCaptionBuilder(dto.Subject),
				CreateItemTextBuilder(dto.Body),
				CreateItemReceiveTimeLimitBuilder(dto.ReceiveEndDate),
			},
		};
	}

	/// <summary>
	/// スクロールビューアイテムアイコンを作成します
	/// </summary>
	/// <param name="icon">アイコン</param>
	private static VFGameObjectBuilder CreateItemIconBuilder(IVFTexture icon){
		return new VFGameObjectBuilder {
			Texture = icon,
			LocalPosition = new VFPosition(-105, 0),
			NameAndDepth = ReceiveBoxBuildHelper.Depth.ItemIcon,
			Width = 90,
			Height = 84,

		};
	}

	/// <summary>
	/// スクロールビューアイテム見出しを作成します
	/// </summary>
	/// <returns>スクロールビューアイテム見出し</returns>
	/// <param name="caption">件名</param>
	private static IVFGameObjectBuilder CreateItemCaptionBuilder(IVFMessage caption){
		// ShrinkContent scales a long subject down to fit the 200 by 40 area.
		return new VFLabelBuilder {
			LocalPosition = new VFPosition(50, 24),
			NameAndDepth = ReceiveBoxBuildHelper.Depth.ItemCaption,
			Message = caption,
			Font = ResourceFont.MainFont,
			FontSize = 18,
			FontColor = StringUtil.HexToColor("#E1017D"),
			Width = 200,
			Height = 40,
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ShrinkContent,
		};
	}

	/// <summary>
	/// スクロールビューアイテム本文を作成します
	/// </summary>
	/// <returns>スクロールビューアイテム本文</returns>
	/// <param name="text">詳細</param>
	private static IVFGameObjectBuilder CreateItemTextBuilder(IVFMessage text){
		// ResizeHeight with MaxLine 2 lets the body grow to at most two lines.
		return new VFLabelBuilder {
			LocalPosition = new VFPosition(50,-4),
			NameAndDepth = ReceiveBoxBuildHelper.Depth.ItemText,
			Message = text,
			Font = ResourceFont.MainFont,
			FontSize = 14,
			MaxLine = 2,
			Width = 196,
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ResizeHeight,
		};
	}

	/// <summary>
	/// スクロールビューアイテム受取期限を作成します
	/// </summary>
	/// <returns>スクロールビューアイテム受取期限</returns>
	/// <param name="receiveTimeLimit">受取期限</param>
	private static IVFGameObjectBuilder CreateItemReceiveTimeLimitBuilder(IVFMessage receiveTimeLimit){
		// The raw end date in receiveTimeLimit.Message is formatted by TimeUtil.FormatJpnDateTime
		// and wrapped with a fixed prefix and suffix.
		return new VFLabelBuilder {
			LocalPosition = new VFPosition(50, -30),
			NameAndDepth = ReceiveBoxBuildHelper.Depth.ItemReceiveTimeLimit,
			Message = new VFMessage("受取期限：" + TimeUtil.FormatJpnDateTime(receiveTimeLimit.Message) + "まで"),
			Font = ResourceFont.MainFont,
			FontColor = StringUtil.HexToColor("#333333"),
			FontSize = 14,
			MaxLine = 1,
			Width = 196,
			Height = 20,
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ShrinkContent,
		};
	}

	/// <summary>
	/// スクロールバープレファブのビルダーを作成します。
	/// </summary>
	/// <returns>スクロールバープレファブのビルダー</returns>
	private static IVFGameObjectBuilder CreateScrollBarPrefabBuilder(){
		return new VFPrefabBuilder {
			Prefab = new LoadVerticalScrollbarPrefab(),
			LocalPosition = new VFPosition(154, 8),
			NameAndDepth = ReceiveBoxBuildHelper.Depth.ScrollbarPrefab,
			AddSetting = gameObject => {
				//操作用
				ScrollbarPrefabObject = gameObject;
				// Reads ScrollObject, so the scroll view must already have been created when this
				// runs.
				UIScrollView scrollView = ScrollObject.GetComponent<UIScrollView>();

				//伸縮設定
				UISprite usp = ScrollbarPrefabObject.GetComponent<UISprite>();
				// Bar length follows the scroll view height, 390 by default.
				usp.height = ScrollViewHeight;

				//スクロールバー操作
				UIScrollBar usv = ScrollbarPrefabObject.GetComponent<UIScrollBar>();

				//スクロールバー前面設定（最初に設定した値が反映される為下からやったほうが良い）
				UIWidget uw = ScrollbarPrefabObject.GetComponent<UIWidget>();
				// The bar widget and its Foreground child get consecutive depths, the child one
				// higher.
				uw.depth = 72;

				//スクロールバー後ろ設定
				uw = ScrollbarPrefabObject.transform.FindChild("Foreground").gameObject.GetComponent<UIWidget>();
				//UIWidgetからUIPanelが紐付けられない為Foreground用UIWidgetを取得して設定
				uw.depth = 73;
				// Linking the bar to the scroll view lets the scroll view drive the bar's
				// position.
				scrollView.verticalScrollBar = usv;
			}
		};
	}

	/// <summary>
	/// マスクのビルダーを作成します。
	/// </summary>
	/// <returns>マスクのビルダー</returns>
	private static IVFGameObjectBuilder CreateMaskBuilder()
	{
		// Covers the whole base screen size behind the panel, at the lowest depth.
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.Mask,
			LocalPosition = new VFPosition(0, 0),
			Sprite = PopUpAtlas.CommonMaskBackground,
			Height = VFSettingManager.Config.BaseHeight,
			Width = VFSettingManager.Config.BaseWidth,
			SpriteType = UIBasicSprite.Type.Sliced,
		};
	}
}

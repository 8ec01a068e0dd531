/*
 * Builds the recommended-tab panel of the story map. Create picks a campaign from the session's
 * list, and CreatePanel adds a background plus, when a campaign was found, a scroll view with a
 * banner, a title, an action button, a caption and an optional completion mask. Static fields
 * carry state across asynchronous steps: ScrollObject is captured when the scroll view is created,
 * and the banner is downloaded in a coroutine. After the download, a scrollbar prefab is built and
 * wired to that scroll view. The action button stores the campaign id, runs an activation request,
 * and then asks through a yes/no popup whether to launch the installed app or open a store link.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using LANNEZO.Core;

/// <summary>
///  @file StoryMapPopularBuildHelper.cs

///  @brief ストーリーMAP-おすすめタブの生成をおこなうクラス
///  @date  2013/12/02
///  @version 1.0
/// </summary>
public static class StoryMapPopularBuildHelper
{
	/// <summary>
	/// 破壊フラグ（外部クラス参照用）
	/// </summary>
	private static bool IsDestroy;
	/// <summary>
	/// 生成するゲームオブジェクトスクロールバー参照用
	/// </summary>
	private static GameObject ScrollObject;
	/// <summary>
	/// スクロールバープレファブのスクロールバー参照用
	/// </summary>
	private static GameObject ScrollbarPrefabObject;
	/// <summary>
	/// 案件情報を保持するDto
	/// </summary>
	private static IncentiveCampaignDto PopularDto;
	/// <summary>
	/// デプス
	/// </summary>
	private enum Depth
	{
		/// <summary>
		/// Name-and-depth values for this tab's own children. The caption, banner and mask use
		/// ShopDepth, and the panels use PanelDepth instead.
		/// </summary>
		Background      = 0,
		ScrollView      = 1,
		Title           = 2,
		ActionButton    = 3,
		/// <summary>
		/// The prefab's widgets are later forced to depths 72 and 73 in its AddSetting, whatever
		/// this value orders.
		/// </summary>
		ScrollbarPrefab = 4,
	}
	/// <summary>
	/// スクロールビューの高さ
	/// </summary>
	private static int ScrollViewHeight = 350;
	/// <summary>
	/// おすすめタブの生成
	/// </summary>
	/// <returns>The create.</returns>
	public static IVFGameObjectBuilder Create()
	{

		// Takes the first campaign whose CampaignType is 3 and stops. PopularDto is cleared first,
		// so if no entry matches it stays null.
		PopularDto = null;
		for(int i = 0;i < SessionManager.StoryMap.PopularDtoList.Count;++i)
		{
			if(SessionManager.StoryMap.PopularDtoList[i].CampaignType == 3)
			{
				PopularDto = SessionManager.StoryMap.PopularDtoList[i];
				break;
			}
		}

		// CreatePanel reads the static PopularDto rather than taking a parameter, so the search
		// above must finish before this call.
		var panel = CreatePanel();

		return panel;

	}
	/// <summary>
	/// おすすめタブ開始
	/// </summary>
	/// <returns>The panel builder.</returns>
	private static IVFPanelBuilder CreatePanel()
	{
		var builder = new VFPanelBuilder(null);
		builder.NameAndDepth = PanelDepth.Base;

		//背景生成
		builder.Children.Add(CreateBackground());

		// Every child except the background reads fields of PopularDto, so they are created only
		// inside this check. With no matching campaign, the panel shows the background alone.
		if(PopularDto != null)
		{
			//スクロールビュー生成
			builder.Children.Add (CreateScrollView());
			//タイトル生成
			builder.Children.Add(CraeteTitleLabel(PopularDto.Subject));
			//アクションボタン生成
			builder.Children.Add(CreateActionButton(PopularDto));
			//説明文生成
			builder.Children.Add (CreateCaptionLabel(PopularDto.Body));

			// Places the completion mask at y -264, close to the action button at y -289.
			if(PopularDto.IncentiveFlag)
			{
				//起動完了のマスクを生成
				builder.Children.Add(CreateCompleteMaskButton());
			}
		}

		// Adds to any existing delegate instead of replacing it. The panel's destroy check simply
		// returns the static IsDestroy flag.
		builder.IsDestroy = builder.IsDestroy + (() => 
		{
			return IsDestroy;
		});

		builder.AfterDestroy = builder.AfterDestroy + (() => 
		{
			// Resets the shared flag after destruction, so a panel built by a later Create does
			// not start with a stale true.
			IsDestroy = false;
		});

		return builder;
	}
	/// <summary>
	/// 背景生成
	/// </summary>
	/// <returns>The background.</returns>
	private static VFGameObjectBuilder CreateBackground()
	{
		var builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = Depth.Background;
		builder.Texture = StoryMapTexture.PopularBackgound;
		builder.Position = new VFPosition(0f, -42.5f, 0f);

		return builder;
	}

	/// <summary>
	/// スクロールビュー生成
	/// </summary>
	private static IVFPanelBuilder CreateScrollView()
	{

		var builder = new VFScrollViewBuilder(null);

		builder.NameAndDepth = PanelDepth.ScrollView;
		builder.Width = 380;
		// The same ScrollViewHeight is applied to the scrollbar sprite later. Change the field,
		// not a literal here, to keep the two in step.
		builder.Height = ScrollViewHeight;
		builder.LocalPosition = new VFPosition(0f, 25f, 0f);
		// Whether dragging is disabled depends on the banner's downloaded size, which is only
		// known after DrawWWWImage finishes.
		builder.DisableDragIfFits = true;

		//おすすめのスクロールビューを取得
		builder.AddSetting = builder.AddSetting + ((gameObject) => 
		{
			// Captured so DrawWWWImage and the scrollbar's AddSetting can reach the scroll view
			// later. Both read this field after the scroll view exists.
			ScrollObject = gameObject;
		});

		// The banner is the only content of the scroll view.
		builder.Children.Add(CreateBannerTexture(PopularDto.IconFileName));

		return builder;

	}
	/// <summary>
	/// スクロールビューの説明文生成
	/// </summary>
	private static IVFGameObjectBuilder CreateCaptionLabel(string text)
	{
		var builder = new VFLabelBuilder(null);
		builder.NameAndDepth = ShopDepth.Text;
		builder.Height = 100;
		builder.Width = 250;
		builder.Message = new VFMessage(text);
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 16;
		builder.Alignment = NGUIText.Alignment.Center;
		builder.LocalPosition = new VFPosition(0, -231f, 0f);

		return builder;
	}

	/// <summary>
	/// おすすめバナー画像の生成
	/// </summary>
	/// <returns>The banner texture.</returns>
	/// <param name="iconName">バナー画像のファイル名</param>
	private static IVFGameObjectBuilder CreateBannerTexture(string iconName)
	{
		var builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = ShopDepth.Icon;
		// A plain white texture is shown until the downloaded banner replaces it.
		builder.Texture = new VFTexture("whiteBG.png", null, null);

		builder.LocalPosition = new VFPosition(0f, 25f, 0f);

		builder.AddSetting = builder.AddSetting + ((gameObject) => 
		{
			// The URL is the server base, a slash and the file name, with no encoding applied to
			// iconName.
			string url = SrcServer.Incentive + "/" + iconName;

			var texture = gameObject.GetComponent<UITexture>();

			// A static class cannot start coroutines itself, so the download runs on the scene
			// controller.
			VFSceneManager.SceneController.StartCoroutine(DrawWWWImage(url, texture));
		});


		return builder;
	}

	/// <summary>
	/// おすすめバナー画像の描画
	/// </summary>
	private static IEnumerator DrawWWWImage(string imageUrl, UITexture texture)
	{
		WWW www = new WWW(imageUrl);
		// Suspends until the download completes. The lines below run only after that.
		yield return www;

		texture.mainTexture        = www.texture;
		// Sizes the widget to the image's pixel size. For example, a 300-pixel-high banner fits
		// the 350-high view, while a 600-pixel-high one needs scrolling.
		texture.width              = www.texture.width;
		texture.height             = www.texture.height;

		// The scrollbar is built only after the banner is sized, under the scroll view's parent.
		// This way ResetPosition in its AddSetting sees the final content bounds.
		CreateScrollBarPrefabBuilder().Create(ScrollObject.transform.parent.gameObject);
	}

	/// <summary>
	/// おすすめタイトルのテキスト生成
	/// </summary>
	/// <returns>The new game label.</returns>
	/// <param name="title">案件タイトル</param>
	private static IVFGameObjectBuilder CraeteTitleLabel(string title)
	{
		var builder = new VFLabelBuilder(null);
		builder.NameAndDepth = Depth.Title;
		builder.LocalPosition = new VFPosition(0f, -191f, 0f);
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 20;
		builder.Width = 300;
		// Prefixes NGUI bold markup to the title text.
		builder.Message = new VFMessage("[b]"+title);
		builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);

		return builder;

	}

	//　アクションボタンを生成
	private static IVFGameObjectBuilder CreateActionButton(IncentiveCampaignDto dto)
	{
		var builder = new VFButtonBuilder(null);
		builder.NameAndDepth = Depth.ActionButton;
		builder.LocalPosition = new VFPosition(-2f, -289f, 0f);
		builder.SE = ResourceSE.SE_01;
		builder.AddSetting = builder.AddSetting + ((gameObject) => 
		{
			// Attaches the pressed scale-up effect to the button once it exists.
			ButtonUtility.PressedScaleUpEffect(gameObject);
		});

		//アプリが導入済みなら
		if(InstallAppInfoUtil.CheckOwn(dto.AppScheme))
		{
			builder.Texture = StoryMapTexture.PopularOpenButton;
			builder.OnClick = builder.OnClick + (() =>
			{
				//使用する案件のidを保持する
				SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
				var dao = new IncentiveCampaignActivationDao((ret) =>
				{
					OpenInstallApp(dto.AppScheme);
				});
				dao.Execute();
			});

		}else{

			builder.Texture = StoryMapTexture.PopularInstallButton;

			builder.OnClick = builder.OnClick + (() =>
			{
				//使用する案件のidを保持する
				SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
				var dao = new IncentiveCampaignActivationDao((ret) =>
				{
					GotoAppliStore(dto.StoreUrl);
				});
				dao.Execute();
			});
		}

		return builder;

	}

	/// <summary>
	/// アプリを起動して良いか確認するポップアップを表示
	/// </summary>
	private static void OpenInstallApp(string url_scheme)
	{
		PopupBuildHelper.CreateCommonYesNoPopup(
			CreateOpenInstallAppPopupLabelBuilderList(),
			PopUpAtlas.ButtonPopupYes,
			PopUpAtlas.ButtonPopupNO,
			() =>
			{

				// Replaces every occurrence of that substring in the scheme before opening it.
				// Schemes without it pass through unchanged.
				if (url_scheme.Contains ("zldk")) {
					url_scheme = url_scheme.Replace ("zldk", "2ldk");
				}

				Application.OpenURL (url_scheme);
				// The app quits right after handing the URL to the system.
				Application.Quit();
			},
			null,
			PopUpAtlas.CommonMaskBackground
		);
	}

	/// <summary>
	/// アプリを起動して良いか確認するポップアップのラベルビルダーのリストを作成
	/// </summary>
	private static IList<IVFGameObjectBuilder> CreateOpenInstallAppPopupLabelBuilderList()
	{
		// The popup takes a list of label builders, and this one holds a single label.
		IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
		list.Add(CreateOpenInstallAppLabel());
		return list;
	}

	/// <summary>
	/// アプリ起動確認ポップアップのラベル
	/// </summary>
	private static VFLabelBuilder CreateOpenInstallAppLabel()
	{
		var builder = new VFLabelBuilder(null);
		builder.NameAndDepth = PopupDepth.Label;
		builder.LocalPosition = new VFPosition(0f, 40f, 0f);
		builder.Message = new VFMessage("[b]"+Message.BargainAppLaunchConfirm.Message);
		builder.Height = 172;
		builder.Width = 296;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 20;
		// Allows up to eight lines within the 296 by 172 label area.
		builder.MaxLine = 8;
		builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);

		return builder;
	}

	/// <summary>
	/// 案件接続確認ポップアップを表示
	/// </summary>
	/// <param name="store_url">Store URL.</param>
	private static void GotoAppliStore(string store_url)
	{		
		PopupBuildHelper.CreateCommonYesNoPopup(
			CreateGotoAppliStorePopupLabelBuilderList(),
			PopUpAtlas.ButtonPopupYes,
			PopUpAtlas.ButtonPopupNO,
			() =>
			{
				// Records the store URL and the user's registration step before leaving the app.
				FiveRocksSettings.TrackEvent(FiveRocksSettings.Category.ToStoreFromPopular, store_url, SessionManager.UserStatus.RegStep);
				VLinkPlugin.OpenStoreLink( store_url, "9", SiteSettings.ContentsId, UserPrefs.DlapUid);
				Application.Quit();
			},
			null,
			PopUpAtlas.CommonMaskBackground
		);
	}

	/// <summary>
	/// サイトを表示して良いいか確認するポップアップのラベルビルダーのリストを作成
	/// </summary>
	private static IList<IVFGameObjectBuilder> CreateGotoAppliStorePopupLabelBuilderList()
	{
		// A single-label list, like the app-launch popup.
		IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
		list.Add(CreateGotoAppliStoreLabel());
		return list;
	}

	/// <summary>
	/// 案件遷移確認ポップアップのラベル
	/// </summary>
	private static VFLabelBuilder CreateGotoAppliStoreLabel()
	{
		var builder = new VFLabelBuilder(null);
		builder.NameAndDepth = PopupDepth.Label;
		builder.LocalPosition = new VFPosition(0f, 40f, 0f);
		builder.Message = new VFMessage("[b]"+Message.ShowWebSite.Message);
		builder.Height = 172;
		builder.Width = 296;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 20;
		builder.MaxLine = 8;
		builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);

		return builder;
	}
	///起動完了のマスクを生成
	private static IVFGameObjectBuilder CreateCompleteMaskButton()
	{
		var builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = ShopDepth.MaskBargainComplete;
		// Uses a sprite from the shop atlas, not the story map atlas.
		builder.Sprite = ShopAtlas.MaskBargainComplete;
		builder.LocalPosition = new VFPosition(-1, -264f, 0f);

		return builder;
	}
	/// <summary>
	/// スクロールバープレファブの生成
	/// </summary>
	private static IVFGameObjectBuilder CreateScrollBarPrefabBuilder()
	{
		var builder = new VFPrefabBuilder(null);
		//プレファブの指定
		var loader = new LoadVerticalScrollbarPrefab();
		builder.Prefab = loader;
		// The scroll view is 380 wide and centred at x 0 under the same parent, so its right edge
		// is at 190. An x of 196 puts the bar 6 units past that edge.
		builder.LocalPosition = new VFPosition(196f, 7f, 0f);
		builder.NameAndDepth = Depth.ScrollbarPrefab;

		builder.AddSetting = builder.AddSetting +((gameObject) => 
		{
			ScrollbarPrefabObject = gameObject;

			// Runs when the prefab is instantiated, and depends on ScrollObject having been set by
			// CreateScrollView.
			var uiScrollView = ScrollObject.GetComponent<UIScrollView>();
			var uiSprite = ScrollbarPrefabObject.GetComponent<UISprite>();
			uiSprite.height = ScrollViewHeight;
			var uiScrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();
			var uiWidget = ScrollbarPrefabObject.GetComponent<UIWidget>();
			// Fixed depths 72 and 73 keep the bar's foreground one step above its track.
			uiWidget.depth = 72;

			var foreGroundWidget = ScrollbarPrefabObject.transform.FindChild("Foreground").gameObject.GetComponent<UIWidget>();
			foreGroundWidget.depth = 73;

			uiScrollView.verticalScrollBar = uiScrollBar;
			// The bar is assigned first, and then ResetPosition re-syncs the view's position with
			// the newly attached bar.
			uiScrollView.ResetPosition();
		});
		
		return builder;
	}

}

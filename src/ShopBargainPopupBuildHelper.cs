/*
 * Builds and shows an incentive-campaign popup from a campaign DTO. The popup is a full-screen
 * mask plus a background that carries a downloaded detail image, title and body labels, an install
 * button and a close button. Create must run first, because it stores the DTO and the store
 * callback in static fields. The background and install-button builders read those fields while
 * building and when clicked. Closing works through a flag captured per panel, which the panel's
 * IsDestroy predicate reports. The detail image starts from a bundled white texture and is
 * replaced once a coroutine finishes downloading it from the incentive server.
 */
using System;
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

public static class ShopBargainPopupBuildHelper
{
	private static VFTexture DetailTexture;

	private static IncentiveCampaignDto Incentivedto;

    private static Action GotoAppliStoreAction;

	/// <summary>
	/// The fields are assigned before CreatePanel because the child builders read them during
	/// construction. A second call overwrites them, so an install click on an older popup calls the
	/// newest store action.
	/// </summary>
	public static void Create(IncentiveCampaignDto dto, Action gotoAppliStore)
	{
		Incentivedto = dto;
		GotoAppliStoreAction = gotoAppliStore;
		CreatePanel().Create();
	}

	private static IVFPanelBuilder CreatePanel()
	{
		// Each panel gets its own flag, captured by both closures below. The close button sets it
		// and IsDestroy reports it, so closing this popup leaves other popups untouched.
		bool isPanelDestroy = false;
		Action panelCloseAction = delegate
		{
			isPanelDestroy = true;
		};
		return new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.StoryMapAlbumDetail,
			IsDestroy = () => isPanelDestroy,
			Children = 
			{
				CreateMaskBuilder(),
				CreateBackgroundBuilder(panelCloseAction)
			}
		};
	}

	private static IVFGameObjectBuilder CreateBackgroundBuilder(Action closeAction)
	{
		return new VFGameObjectBuilder
		{
			Texture = ShopTexture.PromotionPopupBackground,
			LocalPosition = new VFPosition(0f, -9f, 0f),
			NameAndDepth = ShopBargainPopupBuildHelper.Depth.Background,
			Animation = new PopupAnimation(),
			Children = 
			{
				CreateAppDetailImageBuilder(Incentivedto.AppliDetailFileName),
				CreateInstallButtonBuilder(Incentivedto),
				CreateDetailTitleBuilder(Incentivedto.AppliDetailTitle),
				CreateTitleLabel(Incentivedto.Subject),
				CreateDetailCommentBuilder(Incentivedto.Body),
				CreateCloseButtonBuilder(closeAction)
			}
		};
	}

	private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action panelCloseAction)
	{
		VFButtonBuilder builder = new VFButtonBuilder
		{
			Sprite = PopUpAtlas.ButtonPopupClose,
			SE = ResourceSE.SE_02,
			Position = new VFPosition(0f, -378f, 0f),
			NameAndDepth = ShopBargainPopupBuildHelper.Depth.CloseButton,
			OnClick = delegate
			{
				panelCloseAction();
			}
		};
		builder.AddSetting += delegate(GameObject gameObject)
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateInstallButtonBuilder(IncentiveCampaignDto dto)
	{
		VFButtonBuilder builder = new VFButtonBuilder
		{
			Sprite = ShopAtlas.ButtonBargainPopupInstall,
			LocalPosition = new VFPosition(0f, -278f, 0f),
			SE = ResourceSE.SE_01,
			NameAndDepth = ShopBargainPopupBuildHelper.Depth.InstallButton,
			OnClick = delegate
			{
				// The campaign id goes into the session before either branch, so it is set whether
				// the store opens directly or after activation.
				SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
				// Conversion points 1 and 7 open the store at once; any other value first runs the
				// activation request.
				if (dto.IncentiveConversionPointId == 1 || dto.IncentiveConversionPointId == 7)
				{
					GotoAppliStoreAction();
				}
				else
				{
					new IncentiveCampaignActivationDao(delegate(bool ret)
					{
						// The store opens from the callback whatever ret reports, so a failed
						// activation still leads to the store.
						GotoAppliStoreAction();
					}).Execute();
				}
			}
		};
		builder.AddSetting += delegate(GameObject gameObject)
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateAppDetailImageBuilder(string imageName)
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder
		{
			NameAndDepth = ShopBargainPopupBuildHelper.Depth.DetailTexture,
			Texture = new VFTexture("whiteBG.png", null, null),
			Width = 380,
			Height = 350,
			Position = new VFPosition(0f, 45f, 0f)
		};
		builder.AddSetting += delegate(GameObject gameObject)
		{
			// This runs inside AddSetting because the UITexture component only exists once the
			// game object is created. For example, imageName "a.png" gives SrcServer.Incentive +
			// "/a.png".
			string imageUrl = SrcServer.Incentive + "/" + imageName;
			UITexture component = gameObject.GetComponent<UITexture>();
			// The coroutine runs on the scene controller rather than on the popup's own object.
			VFSceneManager.SceneController.StartCoroutine(ShopBargainPopupBuildHelper.DrawWWWImage(imageUrl, component));
		};
		return builder;
	}

	private static IEnumerator DrawWWWImage(string imageUrl, UITexture texture)
	{
		using (WWW www = new WWW(imageUrl))
		{
			// Each pass yields the WWW to wait on the request. The texture is assigned only once
			// isDone is true, and the using block disposes the request after that assignment.
			while (!www.isDone)
			{
				yield return www;
			}
			texture.mainTexture = www.texture;
		}
		yield break;
	}

	private static IVFGameObjectBuilder CreateDetailTitleBuilder(string titleText)
	{
		return new VFLabelBuilder
		{
			Position = new VFPosition(43f, 267f, 0f),
			NameAndDepth = ShopBargainPopupBuildHelper.Depth.DetailTitle,
			Message = new VFMessage(titleText),
			Font = ResourceFont.MainFont,
			FontSize = 22,
			Width = 300,
			Alignment = NGUIText.Alignment.Right,
			Overflow = UILabel.Overflow.ShrinkContent
		};
	}

	private static IVFGameObjectBuilder CreateTitleLabel(string title)
	{
		return new VFLabelBuilder
		{
			NameAndDepth = ShopBargainPopupBuildHelper.Depth.InsentiveTitle,
			LocalPosition = new VFPosition(0f, -165f, 0f),
			Font = ResourceFont.MainFont,
			FontSize = 20,
			Width = 300,
			Message = new VFMessage("[b]" + title),
			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor, null)
		};
	}

	private static IVFGameObjectBuilder CreateDetailCommentBuilder(string commentText)
	{
		return new VFLabelBuilder
		{
			LocalPosition = new VFPosition(0f, -205f, 0f),
			NameAndDepth = ShopBargainPopupBuildHelper.Depth.DetailTitle,
			Message = new VFMessage(commentText),
			Font = ResourceFont.MainFont,
			FontSize = 16,
			Width = 250,
			Height = 50,
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ShrinkContent
		};
	}

	private static IVFGameObjectBuilder CreateMaskBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = ShopBargainPopupBuildHelper.Depth.Mask,
			LocalPosition = new VFPosition(0f, 0f, 0f),
			Sprite = PopUpAtlas.CommonMaskBackground,
			Height = (int)ScreenUtil.MaskHeight,
			Width = (int)ScreenUtil.MaskWidth,
			SpriteType = UIBasicSprite.Type.Sliced
		};
	}

	private enum Depth
	{
		Mask,
		Background,
		CloseButton,
		InstallButton,
		DetailTexture,
		DetailTitle,
		InsentiveTitle
	}
}

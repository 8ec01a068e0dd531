/*
 * Builds a horizontally flickable banner carousel with a row of indicator dots below it, and
 * switches banners on its own after a wait. FlickBannerBuildDto carries the banner textures with
 * optional click actions, the dot images and the spacing. All run-time state is held in static
 * fields, so there is one carousel at a time and every Create resets it. The scroll view's update
 * advances CurrentBanner on a timer, a manual flick sets it through the center callback, and each
 * dot polls it to swap between its on and off image.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class FlickBannerBuildDto
{
	public IVFSprite OnGuideSprite = null;
	public IVFSprite OffGuideSprite = null;
	public IVFTexture OnGuideTexture = null;
	public IVFTexture OffGuideTexture = null;
	/// <summary>
	/// When false, banners are plain images and their click actions are ignored.
	/// </summary>
	public bool IsButton = true;
	/// <summary>
	/// Seconds a banner stays centred before the next one is shown.
	/// </summary>
	public float BannerSwitchWaitTime = 6f;
	/// <summary>
	/// Banner textures mapped to click actions; Create fills it from BannerList when it is empty.
	/// </summary>
	public Dictionary<IVFTexture, System.Action> BannerDictionary = new Dictionary<IVFTexture, System.Action>();
	public IList<IVFTexture> BannerList = new List<IVFTexture>();
	/// <summary>
	/// Gap between the banner's lower edge and the dots, and the gap between two dots.
	/// </summary>
	public float GuideUnderDistance = 15f;
	public float GuideBetweenDistance = 8f;
}

public class FlickBannerBuildHelper
{
    private enum Depth{ Banner, Guide }
    private enum GuideState{ On, Off }

	/// <summary>
	/// Set when the scroll view object is set up; SwitchFlickBanner needs it.
	/// </summary>
	private static UICenterOnChild CenterOnChild;

	private static int CurrentBanner = 0;
	private static float Timer = 0f;

	/// <summary>
	/// Taken from the first banner texture and used for the scroll view size and the dot row's
	/// height.
	/// </summary>
	private static int bannerTextureWidth;
	private static int bannerTextureHeight;

	public static IVFGameObjectBuilder Create (FlickBannerBuildDto dto)
	{
		// BannerDictionary wins over BannerList; with both empty there is no carousel and the
		// result is null.
		if (dto.BannerDictionary.Count == 0)
		{
			if (dto.BannerList.Count == 0)
			{
				return null;
			}
			foreach(var bannerTexture in dto.BannerList)
			{
				// List entries get no click action.
				dto.BannerDictionary.Add(bannerTexture, null);
			}
		}

		// init
		CenterOnChild = null;
		CurrentBanner = 0;
		Timer = 0f;

		var builder = new VFGameObjectBuilder();
		builder.Name = "FlickBanner";

		foreach (var texture in dto.BannerDictionary)
		{
			var texture2d = texture.Key.GetTexture();
			
			bannerTextureHeight = texture2d.height;
			bannerTextureWidth = texture2d.width;
			// Only the first texture's size is read, so all banners are assumed to share it.
			break;
		}

		builder.Children.Add(CreateFlickBannerBase(dto));

		for (var i = 0; i < dto.BannerDictionary.Count; i++)
		{
			builder.Children.Add(CreateFlickBannerCircleGuide(i, dto));
		}
		
		return builder;
	}

	private static IVFPanelBuilder CreateFlickBannerBase(FlickBannerBuildDto dto)
    {
		var scrollViewBuilder = new VFScrollViewBuilder();
		scrollViewBuilder.NameAndDepth = PanelDepth.ScrollView;

        var bannerItemList = new List<Transform>();

		var num = 0;
		foreach (var bannerDic in dto.BannerDictionary)
		{
			scrollViewBuilder.Children.Add(CreateFlickBannerItems(num, bannerDic.Key, bannerDic.Value, dto.IsButton, bannerItemList));
			num++;
		}
		scrollViewBuilder.Height = bannerTextureHeight;
		scrollViewBuilder.Width = bannerTextureWidth;
		scrollViewBuilder.Movement = UIScrollView.Movement.Horizontal;

		scrollViewBuilder.AddSetting += (GameObject gameObject) =>
		{
			CenterOnChild = gameObject.AddComponent<UICenterOnChild>();
			CenterOnChild.onCenter = new UICenterOnChild.OnCenterCallback(AfterFlickBannerChanged);
		};
		
		scrollViewBuilder.Update += () =>
		{
			Timer += Time.deltaTime;
			if (Timer > dto.BannerSwitchWaitTime)
			{
				Timer = 0f;
				CurrentBanner += 1;
				SwitchFlickBanner(CurrentBanner, bannerItemList);
			}
		};

		return scrollViewBuilder;
	}

	private static IVFGameObjectBuilder CreateFlickBannerItems(int index, IVFTexture bannerVFTex, System.Action callback, bool isButton, List<Transform> bannerItemList)
	{
		var bannerTexture = bannerVFTex.GetTexture();
		VFGameObjectBuilder builder = null;

		//ボタンと見栄えのみの画像を区別する
		if (isButton)
		{
			builder = new VFButtonBuilder();
		}
		else
		{
			builder = new VFGameObjectBuilder();
		}

		builder.NameAndDepth = Depth.Banner;
		builder.Name = Depth.Banner.ToString() + index;
		builder.Texture = bannerVFTex;
		builder.Height = bannerTexture.height;
		builder.Width = bannerTexture.width;
		// Banners are laid side by side: with a width of 600, index 2 sits at x 1200.
		builder.LocalPosition = new VFPosition(0f + (bannerTexture.width * index), 0f, 0f);
		if (isButton && callback != null)
		{
			(builder as VFButtonBuilder).OnClick += callback;
		}
		
		//オブジェクトを生成したらリストに格納する
		builder.AddSetting += (GameObject gameObject) =>
		{
			// Filled in creation order, and SwitchFlickBanner indexes this list.
			bannerItemList.Add(gameObject.transform);
		};

		return builder;
	}
	
	private static void AfterFlickBannerChanged(GameObject gameObject)
	{
		Timer = 0f;
		// Recovers the index from the object name built from Depth.Banner plus the index, so
		// "Banner2" gives 2; resetting Timer gives the full wait after a manual flick.
		CurrentBanner = int.Parse(gameObject.name.Replace(Depth.Banner.ToString(), string.Empty));
	}
	
	private static void SwitchFlickBanner(int index, List<Transform> bannerItemList)
	{
		//数を超えたらリセット
		if (index >= bannerItemList.Count)
		{
			CurrentBanner = 0;
		}
		else
		{
			CurrentBanner = index;
		}

		CenterOnChild.CenterOn(bannerItemList[CurrentBanner]);
	}

	private static IVFGameObjectBuilder CreateFlickBannerCircleGuide(int index, FlickBannerBuildDto dto)
	{
		var count = dto.BannerDictionary.Count;

		//ガイドのサイズを決定する
		var guideSize = 0f;

		// With neither an on sprite nor an on texture, guideSize stays 0 and no dot image is set.
		if (dto.OnGuideSprite != null)
		{
			var sprite = dto.OnGuideSprite;
			guideSize = sprite.Atlas.GetUIAtlas().GetSprite(sprite.SpriteName).width;
		}
		else if (dto.OnGuideTexture != null)
		{
			guideSize = dto.OnGuideTexture.GetTexture().width;
		}

		var distance = dto.GuideBetweenDistance;
		var between = guideSize + distance;
		// Example with a guide size of 20, a gap of 8 and 3 banners: between is 28, sumSize is 76,
		// startX is -28, and the dots sit at -28, 0 and 28.
		var sumSize = (guideSize * count) + (distance * (count - 1));
		var startX = -(sumSize / 2f) + (guideSize / 2f);
		// Integer division halves the height: 301 gives 150, so with the default gap Y is -165.
		var Y = -((bannerTextureHeight / 2) + dto.GuideUnderDistance);

		var nowState = GuideState.Off;

		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Guide;
		builder.Name += index.ToString();
		builder.LocalPosition = new VFPosition(startX + (between * index), Y, 0);

		if (dto.OnGuideSprite != null)
		{
			builder.Sprite = dto.OffGuideSprite;
			builder.UpdateSprite += () =>
			{
				// Returns an image only when this dot's state flips and null while it is
				// unchanged; nowState is kept per dot through the closure.
				if (CurrentBanner == index)
				{
					if (nowState == GuideState.On)
					{
						return null;
					}
					nowState = GuideState.On;
					return dto.OnGuideSprite;
				}
				else if (nowState == GuideState.Off)
				{
					return null;
				}
				else
				{
					nowState = GuideState.Off;
					return dto.OffGuideSprite;
				}
			};
		}
		else if (dto.OnGuideTexture != null)
		{
			builder.Texture = dto.OffGuideTexture;
			// Same on and off switching as the sprite branch, using textures.
			builder.UpdateTexture += () =>
			{
				if (CurrentBanner == index)
				{
					if (nowState == GuideState.On)
					{
						return null;
					}
					nowState = GuideState.On;
					return dto.OnGuideTexture;
				}
				else if (nowState == GuideState.Off)
				{
					return null;
				}
				else
				{
					nowState = GuideState.Off;
					return dto.OffGuideTexture;
				}
			};
		}
		
		return builder;
	}
}

/*
 * Builds the auto-rotating banner carousel: a horizontal NGUI scroll view with one clickable
 * banner per DTO and a row of guide dots below it. State lives in static fields, so each Create
 * overload resets them and the latest carousel owns them. The scroll view's Update advances
 * CurrentBanner every six seconds and centers on that banner through UICenterOnChild. A manual
 * drag reports the centered banner back through AfterDragFlickBanner and restarts the timer. Each
 * guide dot compares its index with CurrentBanner every frame to switch between its on and off
 * look, and banner images are downloaded after the buttons exist.
 */
using UnityEngine;
using System.Collections;
using System;
using LANNEZO.Core;
using System.Collections.Generic;

/// <summary>マイページフリックバナーを作成するクラス</summary>
public class MyPageFlickBannerHelper
{
	/// <summary>バナーの移行時間</summary>
	private const float WaitTime = 6f;

	/// <summary>フリックメニューのセンタリングコンポーネント</summary>
	private static UICenterOnChild CenterOnChild;

	/// <summary>現在のバナー番号</summary>
	private static int CurrentBanner = 0;

	/// <summary>移行のタイミング</summary>
	private static float Timer = 0;

		/// <summary>
		/// フリックバナー生成
		/// </summary>
		public static IVFGameObjectBuilder Create(MyPageDto myPageDto)
		{
				// Clears static state left by any earlier carousel. CenterOnChild stays null until
				// the scroll view's AddSetting runs.
				CenterOnChild = null;
				CurrentBanner = 0;
				Timer = 0;
				var bannerFliker = new VFGameObjectBuilder() {
						Name = "FlickBanner",
						LocalPosition = new VFPosition(0, 0, 0),
						Children =
								{
										CreateFlickBanner(myPageDto.FlickBannerDtoList), //フリックバナー
								}
				};
				//フリックガイド
				for (var i = 0; i < myPageDto.FlickBannerDtoList.Count; i++) {
						// Guides are siblings of the scroll view rather than its children, so they
						// do not scroll with the banners.
						bannerFliker.Children.Add(CreateFlickBannerGuide(i, myPageDto.FlickBannerDtoList));
				}
				return bannerFliker;
		}

		/// <summary>
		/// フリックバナー生成オーバーロード
		/// </summary>
		public static IVFGameObjectBuilder Create(IList<MyPageFlickBannerDto> flickBannerList, VFPosition localPosition)
		{
				// Same steps as the other overload, but the caller chooses the carousel's position
				// and supplies the list directly.
				CenterOnChild = null;
				CurrentBanner = 0;
				Timer = 0;
		var bannerFliker = new VFGameObjectBuilder
		{
			Name = "FlickBanner",
						LocalPosition = localPosition,
			Children =
			{
								CreateFlickBanner(flickBannerList), //フリックバナー
			}
		};
				//フリックガイド
				for (var i = 0; i < flickBannerList.Count; i++)
				{
						bannerFliker.Children.Add(CreateFlickBannerGuide(i, flickBannerList));
				}
		return bannerFliker;
	}

	/// <summary>
	/// フリックバナー生成
	/// </summary>
		private static IVFPanelBuilder CreateFlickBanner(IList<MyPageFlickBannerDto> flickBannerList)
		{
				// The 200 by 60 viewport fits exactly one banner, since banners are 200 wide and
				// placed 200 apart.
				var flickBanner = new VFScrollViewBuilder
				{
						NameAndDepth = PanelDepth.ScrollView,
						Height = 60,
						Width = 200,
						LocalPosition = new VFPosition(-42, 194, 0), //-21+-21
						Movement = UIScrollView.Movement.Horizontal,
				};

				//バナー生成
				for (int i = 0; i < flickBannerList.Count; i++) {
						flickBanner.Children.Add(CreateFlickBannerItems(i, flickBannerList));
				}

				//コンポーネントの追加
				flickBanner.AddSetting += (gameObject) => {
						// Added when the object is realised and kept statically so
						// SwitchFlickBanner can call CenterOn. Its onCenter callback keeps
						// CurrentBanner in step with manual flicks.
						CenterOnChild = gameObject.AddComponent<UICenterOnChild>();
						CenterOnChild.onCenter = AfterDragFlickBanner;
				};

                flickBanner.Update += () =>
                {
                    Timer += Time.deltaTime;
                    // Timer accumulates frame time, and past 6 seconds the next index is requested
                    // and wrapped by SwitchFlickBanner. With three banners CurrentBanner goes 0,
                    // 1, 2, then 3, which becomes 0.
                    if (Timer > WaitTime)
                    {
                        Timer = 0;
                        CurrentBanner++;
                        SwitchFlickBanner(CurrentBanner, flickBannerList);
                    }
                };
                return flickBanner;
        }

        /// <summary>
        /// フリックガイド生成
        /// </summary>
        private static IVFGameObjectBuilder CreateFlickBannerGuide(int index, IList<MyPageFlickBannerDto> flickBannerList)
        {
            var spriteWidth = 12;
            var spriteSpace = 8;
            var width = spriteWidth + spriteSpace;

            // The dot row is centered on x = -42, the scroll view's x. Dots are 12 wide with 8
            // between them, using integer division. With three banners centerPosition is (36 + 16)
            // / 2 = 26, so x = -42 - 26 + 6 = -62 and dots sit at -62, -42 and -22.
            var centerPosition = (spriteWidth * flickBannerList.Count + spriteSpace * (flickBannerList.Count - 1)) / 2;
            var centerHalf = spriteWidth / 2;
            var x = -42 + -centerPosition + centerHalf;
            var y = 154;
            var nowcolor = GuideColor.Gray;

            var flickBannerGuide = new VFGameObjectBuilder
            {
                NameAndDepth = MyPageScene.MenuBaseDepth.FlickBannerGuide,
                Name = MyPageScene.MenuBaseDepth.FlickBannerGuide.ToString() + index,
                LocalPosition = new VFPosition(x + width * index, y, 0),
            };
            // Both session flags are read once and captured, so a guide keeps its texture or
            // sprite mode for its lifetime even if the flags change later.
            var IsEventSceneDisplayOnCreated = SessionManager.Event.IsEventSceneDisplay;
            var IsDoubtTwoSeasonOnCreated = SessionManager.Story.IsDoubtTwoSeason;
            if (IsEventSceneDisplayOnCreated)
            {
                flickBannerGuide.Texture = EventMypageTexture.FlickBannerGuideOff;
            }
            else if (IsDoubtTwoSeasonOnCreated)
            {
                flickBannerGuide.Texture = DoubtTwoMyPageTexture.FlickBannerGuideOff;
            }
            else
            {
                // Every guide starts gray to match nowcolor, index 0 included. The update
                // callbacks then switch the current one to white.
                flickBannerGuide.Sprite = MyPageAtlas.BannerGuideGray;
            }

				flickBannerGuide.UpdateSprite += () =>
				{
						// In texture mode the sprite callback always yields null. UpdateTexture
						// below mirrors this logic for that mode.
						if (IsEventSceneDisplayOnCreated || IsDoubtTwoSeasonOnCreated)
						{
								return null;
						}
						// A new sprite is returned only when the guide moves between current and
						// not current, as tracked by nowcolor. Otherwise null is returned.
						if (CurrentBanner == index)
						{
								if (nowcolor == GuideColor.White)
								{
										//作成時と現在の選択が同じ場合は変更しない
										return null;
								}
								//現在の選択になった場合はアセットを変える
								nowcolor = GuideColor.White;
								return MyPageAtlas.BannerGuideWhite;
						}
						else
						{
								if (nowcolor == GuideColor.Gray)
								{
										//作成時と現在の選択が同じ場合は変更しない
										return null;
								}
				//選択が別れば変更
				nowcolor = GuideColor.Gray;
				return MyPageAtlas.BannerGuideGray;
            }
        };
        //左下の番号のTEXTUREを差し替える処理
        flickBannerGuide.UpdateTexture += () =>
        {
            // Only event or season mode uses textures. In both branches a texture is returned only
            // on a change of nowcolor.
            if (!IsEventSceneDisplayOnCreated && !IsDoubtTwoSeasonOnCreated)
            {
                return null;
            }

            if (CurrentBanner == index)
            {
                if (nowcolor == GuideColor.White)
                {
                    //作成時と現在の選択が同じ場合は変更しない
                    return null;
                }
                //現在の選択になった場合はアセットを変える
                nowcolor = GuideColor.White;
                if (IsEventSceneDisplayOnCreated)
                {
                    return EventMypageTexture.FlickBannerGuideOn;
                }
                else
                {
                    return DoubtTwoMyPageTexture.FlickBannerGuideOn;
                }
            }
            else
            {
                if (nowcolor == GuideColor.Gray)
                {
                    //作成時と現在の選択が同じ場合は変更しない
                    return null;
                }
                //選択が別れば変更
                nowcolor = GuideColor.Gray;
                if (IsEventSceneDisplayOnCreated)
                {
                    return EventMypageTexture.FlickBannerGuideOff;
                }
                else
                {
                    return DoubtTwoMyPageTexture.FlickBannerGuideOff;
                }
            }
        };
        return flickBannerGuide;
    }

    /// <summary>
    /// フリックバナー生成
    /// </summary>
    private static IVFGameObjectBuilder CreateFlickBannerItems(int index, IList<MyPageFlickBannerDto> flickBannerList)
    {
        var sceneName = "MyPage";
        var dto = flickBannerList[index];
        // The button starts with a transparent texture that AddSetting's download replaces. Its
        // name is Banner plus the index, which AfterDragFlickBanner parses back.
        var emptyBanner = new VFButtonBuilder
        {
            NameAndDepth = Depth.Banner,
            Name = Depth.Banner.ToString() + index,
            Texture = new VFTexture("TransparencyBG.png"),
            Height = 60,
            Width = 200,
            LocalPosition = new VFPosition(0 + 200 * index, 0, 0),
        };

        //クリックイベント
        emptyBanner.OnClick += () =>
        {
            // Appli moves to a scene inside the app and WebView opens a web popup. Any other type
            // shows an error popup whose OK returns to the start scene.
            switch (dto.TransitType)
            {
                case TransitType.Appli:
                    //各シーンに飛ばす時
                    var hash = new VFJsonDictionary(dto.TransitToward);

                    // TransitToward is parsed as JSON, and each key present overrides its
                    // story-map session value; absent keys leave session values untouched.
                    // sceneName stays MyPage when scene_name is missing.
                    if (hash.ContainsKey(JsonKey.scene_name))
                    {
                        sceneName = hash.GetString(JsonKey.scene_name, string.Empty);
                    }

                    if (hash.ContainsKey(JsonKey.season_id))
                    {
                        SessionManager.StoryMap.SeasonId = (SeasonId)hash.GetInt(JsonKey.season_id, 0);
                    }

                    if (hash.ContainsKey(JsonKey.episode_id))
                    {
                        SessionManager.StoryMap.EpisodeId = hash.GetInt(JsonKey.episode_id, 0);
                    }

                    if (hash.ContainsKey(JsonKey.episode_type_id))
                    {
                        SessionManager.StoryMap.EpisodeTypeId = hash.GetInt(JsonKey.episode_type_id, 0);
                    }

                    if (hash.ContainsKey(JsonKey.now_place))
                    {
                        SessionManager.StoryMap.NowPlace = (StorymapNowPlace)hash.GetInt(JsonKey.now_place, 0);
                    }

                    Scene.Move(sceneName);
                    break;
                //Web開く時
                case TransitType.WebView:
                    // The transit target is encrypted and appended to the banner web endpoint as
                    // the tf query parameter.
                    var encyptedToward = VFEncryptType.Cryption.Encrypt(dto.TransitToward);
                    var webUrl = WebCgi.FlickBannerToWeb.Url + "&tf=" + encyptedToward;
                    WebViewPopupBuildHelper.Create(webUrl);
                    break;
                //それ以外
                default:
                    PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop, null, ()=>Scene.Start.Move(), PopUpAtlas.CommonMaskBackground);
                    break;
            }
        };
        emptyBanner.AddSetting += (gameObject) =>
        {
            // Stored on the DTO so SwitchFlickBanner can center on this banner by index.
            dto.BannerTransform = gameObject.transform;
            // The image path is the news server plus the DTO's file name, loaded by a coroutine on
            // the scene controller.
            var filePath = SrcServer.News + "/" + dto.FileName;
            var texture = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(DrawWWWImage(filePath, texture));
        };

        return emptyBanner;
    }

    /// <summary>
    /// バナーを掴んだ時の処理
    /// </summary>
    private static void AfterDragFlickBanner(GameObject gameObject)
    {
        Timer = 0;
        // Recovers the index from the object name, e.g. Banner3 gives 3. The timer restart makes
        // auto-advance wait a full six seconds after a drag.
        CurrentBanner = int.Parse(gameObject.name.Replace(Depth.Banner.ToString(), string.Empty));
    }

    /// <summary>
    /// ビルドしてあるバナーを次に送る
    /// </summary>
    private static void SwitchFlickBanner(int number, IList<MyPageFlickBannerDto> flickBannerList)
    {
        //番号がリストの配列個数を超えたら、0にする。
        if (number >= flickBannerList.Count)
        {
            CurrentBanner = 0;
        }
        else
        {
            CurrentBanner = number;
        }
        // Depends on BannerTransform and CenterOnChild having been set by the AddSetting
        // callbacks.
        CenterOnChild.CenterOn((flickBannerList[CurrentBanner].BannerTransform).transform);
    }

	/// <summary>
	/// URLから画像を取得し、指定したTextureに描画するコルーチンメソッド
	/// </summary>
	/// <param name="imageUrl">画像のURL</param>
	/// <param name="texture">画像の描画先ターゲット</param>
	private static IEnumerator DrawWWWImage(string imageUrl, UITexture texture)
	{
		using (var www = new WWW(imageUrl))
		{
			// Yields until the download finishes, then assigns its texture. The using block
			// disposes the WWW object afterwards.
			while (!www.isDone)
			{
				yield return www;
			}
			texture.mainTexture = www.texture;
		}
		yield break;
	}

    /// <summary>貼り付けをする配置Enum</summary>
    private enum Depth
    {
        Banner, //バナー
    }

    /// <summary>フリックガイドEnum</summary>
    private enum GuideColor
    {
        White,
        Gray,
    }

		/// <summary>遷移先データのKey</summary>
		enum JsonKey
		{
				/// <summary>シーン名</summary>
				scene_name,
				/// <summary>シーズンID</summary>
				season_id,
				/// <summary>エピソードID</summary>
				episode_id,
				/// <summary>エピソードタイプID</summary>
				episode_type_id,
				/// <summary>現在の位置</summary>
				now_place,
		}

}

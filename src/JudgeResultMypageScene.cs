/*
 * Builds the screen shown after a judge result, and lets the player leave it for the matching
 * scene, the result-effect replay, three web pages or the normal my page. DaoList registers the
 * banner DAOs and a JudgeResultMypageDao whose callback stores the loaded data in Dto. PanelList
 * returns three panels: the header, the banner and a background panel whose children come from the
 * Create* methods. Two of those children read Dto as they are built, so PanelList must not be
 * evaluated before that callback has run; otherwise Dto is null and building throws
 * NullReferenceException.
 */
using UnityEngine;
using System.Collections.Generic;
using LANNEZO.Core;
using System.IO;

public class JudgeResultMypageScene : AbstractVFScene {

	/// <summary>
	/// Each child builder gets one of these values through NameAndDepth. C# numbers them 0 to 13 in
	/// declaration order, so inserting a member shifts the value of every member after it.
	/// </summary>
	public enum Depth {
		Background,
		BlackBand,
		MatchingCaption,
		MatchingChara,
		TapButton,
		Logo,
		ResultCheck,
		EffectReplayButton,
		NextJudgeInfoBg,
		JudgeCardCountLabel,
		HowToCollectCardButton,
		NextThemeAndChara,
		NextJudgeStartDate,
		NormalMypageButton,
	}

	/// <summary>
	/// Assigned only by the DAO callback in DaoList. It is read by CreateMatchingCharaBuilder and
	/// CreateNextJudgeStartDateLabelBuilder.
	/// </summary>
	private JudgeResultMypageDto Dto;
	
	#region 初期化
	/// <summary>
	/// Every get builds a new list rather than caching one. The judge-result DAO is appended after
	/// the banner DAOs returned by the helper.
	/// </summary>
	protected override IList<IVFDao> DaoList {
		get {
			// Uses the same single BannerType as the banner panel in PanelList.
			IList<IVFDao> daoList = BannerBuildHelper.GetDaoList(AddDaoList, new BannerType[]{
				BannerType.MypageAndroid,
			});
			
			daoList.Add(new JudgeResultMypageDao((JudgeResultMypageDto dto) =>{
				Dto = dto;
			}));
			
			return daoList;
		}
	}

	public override IVFResourceBGM BGM {
		get {
			return ResourceBGM.BGM08;
		}
	}

	/// <summary>
	/// The panels are added in this order: header, banner, then the background panel that holds
	/// every screen element.
	/// </summary>
	public override IList<IVFPanelBuilder> PanelList {
		get {
			List<IVFPanelBuilder> list = new List<IVFPanelBuilder>();
			list.Add(HeaderBuildHelper.CreateCommonHeaderPanel()); //ヘッダーを表示するパネル
			
			//バナー
			list.Add(BannerBuildHelper.CreateBannerPanel(new BannerType[]{
				BannerType.MypageAndroid,
			}));
			
			list.Add(CreateBackgroundPanel());
			return list;
		}
	}
	#endregion

	/// <summary>
	/// Marks the result scene as displayed. The normal my page button clears this flag again before
	/// leaving. Both promotion story flags are also reset here.
	/// </summary>
	public override void Init()
	{
		SessionManager.Judge.IsJudgeResultSceneDisplay = true;
	
		SessionManager.Story.IsPromotionStoryRead = false;
		SessionManager.Story.IsPromotionStoryEnd = false;
	}
	
	/// <summary>
	/// The children are added in a different order from the Depth enum; for example,
	/// NormalMypageButton is added sixth but is the last Depth value.
	/// </summary>
	private IVFPanelBuilder CreateBackgroundPanel() {
		VFPanelBuilder builder = new VFPanelBuilder(null);
		builder.NameAndDepth = PanelDepth.Background;
		builder.Children.Add(CreateBackgroundBuilder());
		builder.Children.Add(CreateBlackBandBuilder());
		builder.Children.Add(CreateLogoBuilder());
		builder.Children.Add(CreateMatchingCaptionBuilder());
		builder.Children.Add(CreateTapButtonBuilder());
		builder.Children.Add(CreateNormalMypageButtonBuilder());
		builder.Children.Add(CreateMatchingCharaBuilder());
		builder.Children.Add(CreateNextJudgeInfoBgBuilder());
		builder.Children.Add(CreateHowToCollectCardButtonBuilder());
		builder.Children.Add(CreateResultCheckButtonBuilder());
		builder.Children.Add(CreateEffectReplayButtonBuilder());
		builder.Children.Add(CreateJudgeCardCountLabelBuilder());
		builder.Children.Add(CreateNextThemeAndCharaButtonBuilder());
		builder.Children.Add(CreateNextJudgeStartDateLabelBuilder());
		return builder;
	}
	
	private IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = Depth.Background;
		builder.Texture = JudgeResultMypageTexture.Background;
		return builder;
	}
	
	private IVFGameObjectBuilder CreateBlackBandBuilder()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = Depth.BlackBand;
		builder.Texture = JudgeResultMypageTexture.BlackBand;
		// Shares its position (0,165) with the matching character image, so the band frames that
		// image.
		builder.LocalPosition = new VFPosition(0,165,0);
		builder.Width = 480;
		builder.Height = 233;
		// Gives the UITexture a 1-pixel border on all four sides, which NGUI uses as the fixed
		// edge when it stretches the texture to 480x233.
		builder.AddSetting += (GameObject gameObject) => {
			UITexture texture = gameObject.GetComponent<UITexture>();
			texture.border = new Vector4(1,1,1,1);
		};
		return builder;
	}
	
	private IVFGameObjectBuilder CreateLogoBuilder() {
		VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = Depth.Logo;
		builder.Texture = JudgeResultMypageTexture.JudgeLogo;
		builder.LocalPosition = new VFPosition(-148,302,0);
		return builder;
	}
	
	private IVFGameObjectBuilder CreateMatchingCaptionBuilder()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = Depth.MatchingCaption;
		builder.Texture = JudgeResultMypageTexture.MatchingCaption;
		builder.LocalPosition = new VFPosition(70,315,0);
		return builder;
	}
	
	private IVFGameObjectBuilder CreateNormalMypageButtonBuilder() {
		VFButtonBuilder builder = new VFButtonBuilder(null);
		builder.NameAndDepth = Depth.NormalMypageButton;
		builder.Sprite = EventMypageAtlas.NormalMypage;
		// The pivot is set to BottomLeft below, so this position places the button's bottom-left
		// corner rather than its centre.
		builder.LocalPosition = new VFPosition(-242,-354,0);
		builder.SE = ResourceSE.SE_01;
		builder.AddSetting += (GameObject gameObject) => {
			// Adds a sprite animation at build time. It uses sprites whose names start with the
			// prefix and does not loop. _frames holds eight entries.
			UISpriteAnimationEx animation= gameObject.AddComponent<UISpriteAnimationEx>();
			UIWidget widget = gameObject.GetComponent<UIWidget>();
			widget.pivot = UIWidget.Pivot.BottomLeft;
			animation.namePrefix = "button_event_mypage_link_normal_";
			animation.loop = false;
			animation._frames = new int[] { 18, 2, 2, 2, 2, 2, 2, 2 };
		};
		// Clears the display flag first, so the next scene reads false, then resets both prefs
		// stores, then changes scene.
		builder.OnClick = () => {
			//まとめ作成をしなくて良いように、メニューシーンでこの変数を参照してるのでここで設定
			SessionManager.Judge.IsJudgeResultSceneDisplay = false;
			StorySnsPrefs.ResetPrefs();
			EvidenceBarPrefs.ResetPrefs();
			SceneMoveUtil.MyPageSceneMoveFromJudge();
		};
		return builder;
	}
	
	private IVFGameObjectBuilder CreateMatchingCharaBuilder() {
		VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = Depth.MatchingChara;
		// Reads Dto directly, so it needs the DAO callback to have run already.
		builder.Texture = Dto.MatchingCharaImage;
		builder.LocalPosition = new VFPosition(0,165,0);
		return builder;
	}

	private IVFGameObjectBuilder CreateTapButtonBuilder() {
		VFButtonBuilder builder = new VFButtonBuilder(null);
		builder.NameAndDepth = Depth.TapButton;
		builder.Texture = JudgeResultMypageTexture.TapButton;
		builder.LocalPosition = new VFPosition(189,92,0);
		builder.SE = ResourceSE.SE_01;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		// Moves straight to the matching scene without changing any session state.
		builder.OnClick += () => {
			Scene.Matching.Move();
		};
		return builder;
	}
	
	private IVFGameObjectBuilder CreateResultCheckButtonBuilder() {
		VFButtonBuilder builder = new VFButtonBuilder(null);
		builder.NameAndDepth = Depth.ResultCheck;
		builder.Texture = JudgeResultMypageTexture.ResultCheckButton;
		builder.LocalPosition = new VFPosition(81,13,0);
		builder.SE = ResourceSE.SE_01;
		builder.OnClick += () => {
			WebViewBuilder webViewBuilder = new WebViewBuilder(1);
			// The key is built from ResultJudgeId, encoded, and appended after "&tf=". For
			// example, ResultJudgeId 12 gives the key "judge_result_announcement_12" before
			// encoding.
			webViewBuilder.Url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode("judge_result_announcement_" + SessionManager.Judge.ResultJudgeId);
			webViewBuilder.Create(null);
		};
		return builder;
	}
	
	private IVFGameObjectBuilder CreateEffectReplayButtonBuilder() {
		VFButtonBuilder builder = new VFButtonBuilder(null);
		builder.NameAndDepth = Depth.EffectReplayButton;
		builder.Texture = JudgeResultMypageTexture.EffectReplayButton;
		builder.LocalPosition = new VFPosition(-150,10,0);
		builder.SE = ResourceSE.SE_01;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		// Moves to the judge result effect scene; the flag set in Init stays true.
		builder.OnClick += () => {
			Scene.JudgeResultEffect.Move();
		};
		return builder;
	}
	
	private IVFGameObjectBuilder CreateNextJudgeInfoBgBuilder() {
		VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
		builder.NameAndDepth = Depth.NextJudgeInfoBg;
		builder.Texture = JudgeResultMypageTexture.NextJudgeInfoBg;
		builder.LocalPosition = new VFPosition(1,-186,0);
		return builder;
	}
	
	private IVFGameObjectBuilder CreateJudgeCardCountLabelBuilder()
	{
		VFLabelBuilder builder = new VFLabelBuilder(null);
		builder.NameAndDepth = Depth.JudgeCardCountLabel;
		builder.LocalPosition = new VFPosition(18,-125,0);		
		builder.FontSize = 32;
		builder.Height = 32;
		builder.Width = 110;
		// The count is read once, when the label is built; a JudgeCardCount of 5 shows "5".
		// ShrinkContent scales the text down to fit the 110-pixel width.
		builder.Message = new VFMessage(SessionManager.Judge.JudgeCardCount.ToString());
		builder.Overflow = UILabel.Overflow.ShrinkContent;
		builder.FontColor = SiteSettings.SiteColorMain;
		return builder;
	}
	
	private IVFGameObjectBuilder CreateHowToCollectCardButtonBuilder()
	{
		VFButtonBuilder builder = new VFButtonBuilder(null);
		builder.NameAndDepth = Depth.HowToCollectCardButton;
		builder.Texture = JudgeResultMypageTexture.HowToCollectCardButton;
		builder.LocalPosition = new VFPosition(158,-120,0);
		builder.SE = ResourceSE.SE_01;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.OnClick += () => {
			WebViewBuilder webViewBuilder = new WebViewBuilder(1);
			// Builds the URL the same way as the result check button, but with a fixed key.
			webViewBuilder.Url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode("judge_card_get_info");
			webViewBuilder.Create(null);
		};
		return builder;
	}
	
	private IVFGameObjectBuilder CreateNextThemeAndCharaButtonBuilder()
	{
		VFButtonBuilder builder = new VFButtonBuilder(null);
		builder.NameAndDepth = Depth.NextThemeAndChara;
		builder.Texture = JudgeResultMypageTexture.NextThemeAndCharaButton;
		builder.LocalPosition = new VFPosition(2,-232,0);
		builder.SE = ResourceSE.SE_01;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.OnClick += () => {
			WebViewBuilder webViewBuilder = new WebViewBuilder(1);
			// Also uses a fixed key, so it opens the same web page every time.
			webViewBuilder.Url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode("judge_next_info");
			webViewBuilder.Create(null);
		};
		return builder;
	}
	
	private IVFGameObjectBuilder CreateNextJudgeStartDateLabelBuilder()
	{
		VFLabelBuilder builder = new VFLabelBuilder(null);
		builder.NameAndDepth = Depth.NextJudgeStartDate;
		builder.LocalPosition = new VFPosition(96,-300,0);	
		builder.FontSize = 31;
		builder.Height = 31;
		builder.Width = 247;
		builder.FontColor = SiteSettings.SiteColorMain;
		// Takes the message text from Dto, so a null Dto throws here.
		builder.Message = Dto.NextJudgeStartDate;
		// Turns the label 2 degrees about the Z axis, and left alignment keeps the text starting
		// at the left edge of the 247-pixel box.
		builder.LocalEulerAngles = new Vector3(0f, 0f, 2f);
		builder.Alignment = NGUIText.Alignment.Left;
		return builder;
	}
}

/*
 * Builds the clear popup for the event mission and the clear animation that follows it. The popup
 * is a panel with a mask, a background carrying a charm, a title, and an OK button. The OK button
 * closes the popup through a local flag and calls ClearAnimation. That method shows an animation
 * panel and sets EventMotedoMissionScene.SceneDestroyFlag. The animation panel stays until the
 * static AnimationDestroyFlag turns true in the animation controller's end callback, which also
 * resets a scene flag and continues the story. AnimationDestroyFlag is reset to false each time
 * that panel is built.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// モテ男みにくる用ビルドヘルパークラス.
/// </summary>
public static class EventMotedoMissionBuildHelper
{
	/// <summary>
	/// パネルの奥行き値.
	/// </summary>
	private enum Depth : int
	{
		/// <summary>
		/// マスク.
		/// </summary>
		Mask,

		/// <summary>
		/// 背景.
		/// </summary>
		Background,

		/// <summary>
		/// チャーム.
		/// </summary>
		Charm,

		/// <summary>
		/// テーブルタイトル.
		/// </summary>
		Title,

		/// <summary>
		/// ok ボタン.
		/// </summary>
		OKButton,

		/// <summary>
		/// アニメーションプレハブ.
		/// </summary>
		AnimationPrefab,

		/// <summary>
		/// アニメーション中のマスク.
		/// </summary>
		AnimationMask,
	}

	/// <summary>クリアアニメーション終了フラグ.</summary>
	public static bool AnimationDestroyFlag = false;

	/// <summary>
	/// オファーページクリアポップアップを作成する
	/// </summary>
	/// <param name=isFromAppealTime>アピールタイムからクリアポップアップを作成するならtrue.</param>
	public static void CreateEventMotedoMissionClearPopup(bool isFromAppealTime = false)
	{
		(
			CreatePanel(
				CreateCommonMask(),
				CreateCommonBackground(272, 400),
				CreateTitleLabel(new VFPosition(0f, 90f, 0f), Message.EventMotedoMissionClear, StringUtil.HexToColor(SiteSettings.SiteColor), 22),
				CreateCommonOKButton(
					new VFPosition(6f, 7f, 0f),
					() =>
					{
						// Only the appeal-time path marks that screen for destruction; it happens
						// before the clear animation starts.
						if(isFromAppealTime)
						{
							// クリア時にアピールタイムへ戻らせる様に画面破棄
							AppealTimeResultBuildHelper.IsDestroy = true;
						}
						// This handler is added to OnClick in CreateCommonOKButton, and
						// CreatePanel adds close afterwards. A click therefore starts the
						// animation first and then marks the popup for removal.
						ClearAnimation();
					},
					EventMotedoMissionAtlas.PopupButton,
					240,
					58)
			)
		).Create();
	}

	/// <summary>
	/// クリアアニメーションの再生とシーン破棄を呼ぶ
	/// アピールタイムのシーンから決定した場合はアピールタイムのシーンを破棄する
	/// </summary>
	public static void ClearAnimation()
	{
		// クリアアニメーションの再生
		CreateClearAnimationMaskPanelBuilder().Create();

		// Set right after the animation panel is created, so the mission scene can be torn down
		// while the animation plays.
		EventMotedoMissionScene.SceneDestroyFlag = true;
	}

	/// <summary>
	/// パネルを作る.
	/// </summary>
	/// <param name="mask">マスク.</param>
	/// <param name="background">背景.</param>
	/// <param name="title">タイトル.</param>
	/// <param name="okButton">ok ボタン.</param>
	/// <param name="callback">コールバック.</param>
	/// <returns>パネルビルダー.</returns>
	private static IVFGameObjectBuilder CreatePanel(
		VFGameObjectBuilder mask,
		VFGameObjectBuilder background,
		VFLabelBuilder title = null,
		VFButtonBuilder okButton = null,
		Action callback = null
	)
	{
		// closeの状態を持つ変数の作成.
		var isExist = true;
		// isExist is local, so each popup has its own flag. The panel's IsDestroy predicate
		// returns !isExist, which removes the panel once close has run.
		Action close = () => isExist = false;

		// パネル作成.
		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.CommonPopup;

		// マスク設定.
		if(mask != null)
		{
			panel.Children.Add(mask);
		}

		//　背景画像設定.
		if(background != null)
		{
			panel.Children.Add(background);
		}

		// タイトル設定.
		if(title != null)
		{
			// The title and OK button are attached to background, so passing either one requires a
			// non-null background.
			background.Children.Add(title);
		}

		// okボタン設定.
		if(okButton != null)
		{
			// close runs after any handler already on the button, such as the action given to
			// CreateCommonOKButton.
			okButton.OnClick += close;
			background.Children.Add(okButton);
		}

		// ポップアップを消すイベントを追加.
		if(callback != null)
		{
			// Runs after the background is destroyed. The clear popup passes no callback.
			background.AfterDestroy += callback;
		}

		//　画面消去条件追加.
		panel.IsDestroy += () => !isExist;
		return panel;
	}

	/// <summary>
	/// 背景画面のマスクを作る.
	/// </summary>
	/// <param name="sprite">マスク透過度(省略時はブラック).</param>
	/// <returns>マスク.</returns>
	private static VFGameObjectBuilder CreateCommonMask(IVFSprite sprite = null)
	{
		var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = EventMotedoMissionBuildHelper.Depth.Mask;
		builder.Sprite = StorySeekGuideAtlas.Mask;   // とりあえず紙攻略のマスク透過度を使う.
		builder.LocalPosition = new VFPosition(0f, 0f, 0f);
		// The mask size comes from ScreenUtil, truncated to int by the cast.
		builder.Height = (int)ScreenUtil.MaskHeight;
		builder.Width = (int)ScreenUtil.MaskWidth;
		// The Sliced type lets the mask sprite stretch to the full mask size set above.
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		return builder;
	}

	/// <summary>
	/// 共通の背景画面を作る(サイズは自由に決められる).
	/// </summary>
	/// <param name="height">高さ.</param>
	/// <param name="width">幅.</param>
	/// <returns>背景</returns>
	private static VFGameObjectBuilder CreateCommonBackground(int height, int width)
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Background;
		builder.Sprite = PopUpAtlas.BgPopupSmall;
		builder.LocalPosition = new VFPosition(0f, 50f, 0f);
		builder.Height = height;
		builder.Width = width;
		builder.Animation = new PopupAnimation();
		// Every background made here gets its own charm as a child.
		builder.Children.Add(CreateCharmBuilder());
		return builder;
	}

	/// <summary>
	/// 画面タイトルのラベルを作る.
	/// </summary>
	/// <param name="position">ポジション.</param>
	/// <param name="message">メッセージ.</param>
	/// <param name="cl">色.</param>
	/// <param name="fontSize">フォントサイズ.</param>
	/// <returns>帯の上にあるテーブルタイトル</returns>
	private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, [Optional]Color cl, int fontSize = 28)
	{
		var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Title;
		builder.Position = position;
		builder.Message = StringUtil.AddBoldTags(message);
		builder.Height = 200;
		builder.Width = 400;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = fontSize;
		builder.Style = FontStyle.Normal;
		builder.MaxLine = 3;
		// cl is marked Optional, so when it is omitted it is default(Color), all zeros, which is
		// fully transparent. The clear popup passes the site color.
		builder.FontColor = cl;
		return builder;
	}

	/// <summary>
	/// ポップアップに付加できるokボタンを作る.
	/// </summary>
	/// <param name="position">ポジション.</param>
	/// <param name="action">アクション.</param>
	/// <param name="sprite">画像.</param>
	/// <param name="width">ウィドス.</param>
	/// <param name="height">ハイト.</param>
	/// <returns>ボタン.</returns>
	private static VFButtonBuilder CreateCommonOKButton(VFPosition position, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.OKButton;
		// With no sprite, the button falls back to PopUpAtlas.Back; the clear popup passes
		// PopupButton.
		builder.Sprite = sprite ?? PopUpAtlas.Back;
		builder.Position = position;

		// A width or height of zero or less leaves the builder's own default in place. The clear
		// popup passes 240 and 58.
		if(width > 0)
		{
			builder.Width = width;
		}

		if(height > 0)
		{
			builder.Height = height;
		}

		builder.SE = ResourceSE.SE_01;

		if(action != null)
		{
			builder.OnClick += action;
		}

		return builder;
	}

	/// <summary>
	/// チャームを作る.
	/// </summary>
	/// <returns>姫.</returns>
	private static IVFGameObjectBuilder CreateCharmBuilder()
	{
		var builder = new VFGameObjectBuilder(gameObject =>
		{
			var uiWidget = gameObject.GetComponent<UIWidget>();
			// The pivot is set to Top when the object is created, so Position places the charm by
			// its top edge.
			uiWidget.pivot = UIWidget.Pivot.Top;
		});
		builder.NameAndDepth = Depth.Charm;
		builder.Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft;
		builder.Position = new VFPosition(-146.5f, 140, 0);
		builder.Animation = new CharmLeftAnimation();
		return builder;
	}

	/// <summary>
	/// クリアアニメーション画面を作成する.
	/// </summary>
	/// <returns>クリアアニメーション画面ビルダー</returns>
	private static IVFPanelBuilder CreateClearAnimationMaskPanelBuilder()
	{
		// Cleared before the panel exists, so a true value left from an earlier clear does not
		// remove the new panel at once.
		AnimationDestroyFlag = false;

		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.AnimationBehindHeaderAndFooter;
		panel.Position = new VFPosition(0, 0, 0);
		panel.Children.Add(CreateClearPrefabBuilder());
		panel.Children.Add(CreateAnimationMaskPanel());

		// The panel stays until the animation-end callback sets the flag.
		panel.IsDestroy += () => AnimationDestroyFlag;

		return panel;
	}

	/// <summary>
	/// クリアアニメーションプレハブビルダー生成.
	/// </summary>
	/// <returns>クリアアニメーションプレハブビルダー</returns>
	private static IVFGameObjectBuilder CreateClearPrefabBuilder()
	{
		// アニメーションコントローラーによる終了表示関連の処理.
		var afterProcessing = new VFPrefabBuilder(gameObject =>
		{
			// アニメーション終了時の処理
			var controller = gameObject.GetComponentInChildren<VFAnimationController>();
			controller.OnAnimationEnd += () =>
			{
				SessionManager.Story.IsShowIndicator = false;
				SessionManager.Story.IsShowIndicator = true;

				// Cleared before the panel is removed and the story continues.
				EventMotedoMissionScene.IsStartAnimationEnd = false;

				// Triggers the IsDestroy predicate set in CreateClearAnimationMaskPanelBuilder,
				// which removes the animation panel.
				AnimationDestroyFlag = true;

				StoryManager.ContinueStory();
			};

			// アニメーションが適応されていないため、あとから適応させる.
			var animation = gameObject.GetComponentInChildren<Animation>();
			// A static class has no MonoBehaviour to run coroutines, so it borrows the scene
			// controller's.
			VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
		});

		// プレハブ、名前、拡大率.
		var prefab = new EventMotedoMissionClearPrefab();
		afterProcessing.Prefab = prefab;
		afterProcessing.NameAndDepth = Depth.AnimationPrefab;
		// The prefab is always kept at unit scale.
		afterProcessing.UpdateScale += () => Vector3.one;

		return afterProcessing;
	}

	/// <summary>
	/// アニメーション中のマスクを作成する.
	/// </summary>
	/// <returns>アニメーション中のマスク画面ビルダー</returns>
	private static IVFPanelBuilder CreateAnimationMaskPanel()
	{
		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.EffectMask;
		panel.Position = new VFPosition(0, 0, 0);
		panel.Children.Add(CreateAnimationMaskBuilder());
		return panel;
	}

	/// <summary>
	/// アニメーションマスクのビルダーを生成する.
	/// </summary>
	/// <returns>アニメーションマスクのビルダー</returns>
	private static IVFGameObjectBuilder CreateAnimationMaskBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = EventMotedoMissionBuildHelper.Depth.AnimationMask;
		// Has no sprite and covers the full display while the animation plays.
		builder.Height = (int)ScreenUtil.DisplayHeight;
		builder.Width = (int)ScreenUtil.DisplayWidth;
		return builder;
	}

	/// <summary>
	/// アニメーション開始用のコルーチン.
	/// </summary>
	/// <param name="animation">アニメーション.</param>
	/// <returns>コルーチン情報.</returns>
	private static IEnumerator AnimationCoroutine(Animation animation)
	{
		// アニメーションのエフェクトが完了するまで待つ.
		yield return new WaitForSeconds(0.1f);
		// After a 0.1 second wait, plays the Animation's default clip by name, so the prefab needs
		// an Animation with a clip assigned.
		animation.Play(animation.clip.name);
	}
}

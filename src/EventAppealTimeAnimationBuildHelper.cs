/*
 * Builds and sequences the appeal-time event animations: an opening panel, the choice-selection
 * animation with an item-effect child, and the result animation, each made through the VF builder
 * types. Static state ties them together. The controller fields are filled when each prefab is
 * instantiated. Each Is…Destroy flag is polled by a builder's IsDestroy delegate, and AfterDestroy
 * resets the flag and drops the controller. End-of-animation callbacks drive the chain: the
 * opening's end starts the choices, and the choices' end plays the result, so the selection and
 * result objects must already exist at those points.
 */
using UnityEngine;
using System;
using System.Collections;
using LANNEZO.Core;

public class EventAppealTimeAnimationBuildHelper {

	#region Properties

	/// <summary>
	/// Set when the selection prefab is instantiated and cleared after the selection or item root
	/// is destroyed. The opening animation's end callback and the genre setup both dereference it,
	/// so it must be non-null at those moments.
	/// </summary>
	public static EventAppealTimeSelectAnimationController SelectionAnimationController;
	public static AppealTimeResultAnimationController ResultAnimationController;
	public static EventAppealTimeItemAnimationController ItemAnimationController;
	/// <summary>
	/// Background for the result animation. It is picked when the result prefab builder is made but
	/// applied only when the selection animation ends, so LoadResultAnimation must run before then.
	/// </summary>
	static Texture bgTexture;
	// アニメーション 作成・削除用フラグ
	static bool IsInitialAnimationDestroy {get; set;}
	/// <summary>
	/// Polled by both the selection root and the item root, so setting it tears down both.
	/// </summary>
	static bool IsSelectionAnimationDestroy {get; set;}
	/// <summary>
	/// Public so other code can end the result animation; the result root's AfterDestroy sets it
	/// back to false.
	/// </summary>
	public static bool IsResultAnimationDestroy {get; set;}
	#endregion

	#region Depth

	/// <summary>
	/// Member order fixes each value (Background is 0, StartAnimation is 3), and NameAndDepth
	/// receives that value. Reordering changes what the builders get.
	/// </summary>
	enum Depth {
		Background,
		ResultAnimation,
		SelectionAnimation,
		StartAnimation,
		Button,
	}

	#endregion

	#region Animation

	/// <summary>
	/// Order matters here. The selection animation is built first, so SelectionAnimationController
	/// exists when the opening animation ends and receives the session's balloon, character and
	/// choice objects. Those session references are nulled first so values from an earlier run are
	/// not handed over.
	/// </summary>
	public static void LoadAndStartInitialAnimation() {

		// 作成・削除用のフラグ初期化
		IsInitialAnimationDestroy = false;

		// コントローラー初期化
		SessionManager.EventAppealTime.EventBalloon = null;
		SessionManager.EventAppealTime.EventCharacter = null;
		SessionManager.EventAppealTime.EventChoiceA = null;
		SessionManager.EventAppealTime.EventChoiceB = null;
		SessionManager.EventAppealTime.EventChoiceC = null;
		SessionManager.EventAppealTime.EventChoiceD = null;

		// 選択肢画面アニメーションを読み込み
		var selectionBuildHelper = new EventAppealTimeSelectionBuildHelper();
		LoadSelectionAnimation(selectionBuildHelper);

		// 裏で選択肢画面アニメーションを呼んでおく
		selectionBuildHelper.CreateEventAppealTimeSelectionPanel().Create();

		// Swf画面を事前に呼んでおく
		if(SessionManager.EventAppealTime.EventQuestionType == (int)EventAppealTimeHelper.EventQuestionType.Special) {
			// Only the Special question type prebuilds the SWF target panel.
			selectionBuildHelper.CreateEventAppealTargetSwfPanelBuilder().Create();
		}

		// フェードイン
		CreateInitialAnimationPanel().Create();

		// 2.5秒後に前のシーンを削除する
		VFSceneManager.SceneController.StartCoroutine(SwitchBackBuildHelper(selectionBuildHelper));

		// Copies the tutorial flag into the result-side flag now, before the coroutine above has
		// passed its first wait.
		SessionManager.EventAppealTime.TutorialResultFlag = SessionManager.EventAppealTime.TutorialFlag;
	}

	// 選択肢画面演出
	public static void LoadSelectionAnimation(EventAppealTimeSelectionBuildHelper selectionHelper) {

		// 作成・削除用のフラグ初期化
		IsSelectionAnimationDestroy = false;
		SelectionAnimationController = null;

		// 選択肢画面演出
		CreateSelectionAnimationRoot(selectionHelper).Create();

	}

	// 終了画面演出
	public static void LoadResultAnimation() {

		// 作成・削除用のフラグ初期化
		IsResultAnimationDestroy = false;
		ResultAnimationController = null;

		// 終了画面演出
		CreateResultAnimationRoot().Create();

	}

	#endregion


	#region Start Animation

	/// <summary>
	/// Opening panel holding the start prefab. It stays until the prefab's animation end sets
	/// IsInitialAnimationDestroy, and AfterDestroy clears the flag for the next run.
	/// </summary>
	static IVFPanelBuilder CreateInitialAnimationPanel() {
		var panelBuilder = new VFPanelBuilder();
		panelBuilder.NameAndDepth = PanelDepth.AppealTimeStartAnimationPanel;

		panelBuilder.Children.Add(CreateStartAnimationPrefabBuilder());
		panelBuilder.IsDestroy += () => IsInitialAnimationDestroy;
		panelBuilder.AfterDestroy += () => {
			IsInitialAnimationDestroy = false;
		};

		return panelBuilder;
	}
	
	/// <summary>
	/// On instantiation, the prefab gets its balloon and letter textures and registers its end
	/// callback. Its Animation is started through a delayed coroutine rather than at once.
	/// </summary>
	static IVFGameObjectBuilder CreateStartAnimationPrefabBuilder() {
		var builder = new VFPrefabBuilder(gameObject => {
			// VFAnimationController
			var controller = gameObject.GetComponentInChildren<VFAnimationController>();

			// EventAppealTimeStartAnimationController
			var startAnimationController = gameObject.GetComponentInChildren<EventAppealTimeStartAnimationController>();

			// 吹き出し枠
			startAnimationController.SetBoxTopTexture(EventAppealTimeTexture.BoxTop.GetTexture());
			startAnimationController.SetBoxBottomTexture(EventAppealTimeTexture.BoxBottom.GetTexture());

			// 封筒
			startAnimationController.SetLetterOpenTexture(EventAppealTimeTexture.LetterOpen.GetTexture());
			startAnimationController.SetLetterCloseTexture(EventAppealTimeTexture.LetterClose.GetTexture());
			startAnimationController.SetLetterHeartTexture(EventAppealTimeTexture.LetterHeartNormal.GetTexture());

			// 個別演出終了時
			controller.OnAnimationEnd += () => {
				// Marks the opening panel for destruction, then hands the session's balloon,
				// character and four choice objects to the selection controller before starting
				// the choices. Because these were nulled at the start, they must have been filled
				// again by this point.
				IsInitialAnimationDestroy = true;

				SelectionAnimationController.Balloon = SessionManager.EventAppealTime.EventBalloon;
				SelectionAnimationController.Chara = SessionManager.EventAppealTime.EventCharacter;
				SelectionAnimationController.SelectA = SessionManager.EventAppealTime.EventChoiceA;
				SelectionAnimationController.SelectB = SessionManager.EventAppealTime.EventChoiceB;
				SelectionAnimationController.SelectC = SessionManager.EventAppealTime.EventChoiceC;
				SelectionAnimationController.SelectD = SessionManager.EventAppealTime.EventChoiceD;

				// 選択肢演出開始
				SelectionAnimationController.PlayChoiceStart();
			};

			var animation = gameObject.GetComponentInChildren<Animation>();

			VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
		});

		// Normal uses the normal prefab; any other question type value, not only Special, gets the
		// special prefab.
		if(SessionManager.EventAppealTime.EventQuestionType == (int)EventAppealTimeHelper.EventQuestionType.Normal) {
			//通常演出
			var prefab = new EventAppealTimeStartNormalPrefab();
			builder.Prefab = prefab;
		} else {
			//特別演出
			var prefab = new EventAppealTimeStartSpecialPrefab();
			builder.Prefab = prefab;
		}

		builder.NameAndDepth = Depth.StartAnimation;

		return builder;
	}

	/// <summary>
	/// After half a second, plays the Animation's default clip by its name.
	/// </summary>
	static IEnumerator AnimationCoroutine(Animation animation) {
		// ウエイトを入れて、デカくなるのを防ぐ
		yield return new WaitForSeconds(0.5f);

		animation.Play(animation.clip.name);
	}

	// 終了演出の手紙部分を前のシーンから剥離
	static IEnumerator SwitchBackBuildHelper(EventAppealTimeSelectionBuildHelper selectionBuildHelper) {
		// Runs 2.5 seconds after the opening starts. It flags the top header and the previous
		// result screen builders for removal, then builds the selection screen through the helper.
		yield return new WaitForSeconds(2.5f);

		// ヘッダ削除
		EventAppealTimeTopBuildHelper.IsDestroy = true;

		// 終了画面削除
		EventAppealTimeResultBuildHelper.IsDestroy = true;

		selectionBuildHelper.Create();
	}

	#endregion

	#region SelectionAnimation

	/// <summary>
	/// Root for the selection animation, removed once IsSelectionAnimationDestroy becomes true;
	/// afterward the flag and controller are reset.
	/// </summary>
	static IVFGameObjectBuilder CreateSelectionAnimationRoot(EventAppealTimeSelectionBuildHelper selectionHelper) {
		var builder = new VFGameObjectBuilder();
		builder.Name = "SelectAnimationRoot";

		builder.Children.Add(CreateSelectionAnimationPrefabBuilder(selectionHelper));

		// 削除条件設定
		builder.IsDestroy += () => IsSelectionAnimationDestroy;

		// 削除後に作成・削除用のフラグ初期化
		builder.AfterDestroy += () => {
			IsSelectionAnimationDestroy = false;
			SelectionAnimationController = null;
		};
		
		return builder;
	}
	
	/// <summary>
	/// On instantiation, stores the selection controller and sets its panel depths, and links its
	/// end to the result animation. It also attaches the item controller, loads the textures and
	/// applies the genre and fever variants. The builder carries the item animation root as a
	/// child.
	/// </summary>
	static IVFGameObjectBuilder CreateSelectionAnimationPrefabBuilder(EventAppealTimeSelectionBuildHelper selectionHelper) {
		var builder = new VFPrefabBuilder(gameObject => {

			// SelectAnimationController
			SelectionAnimationController = gameObject.GetComponent<EventAppealTimeSelectAnimationController>();
			// Depths 56, 58 and 59 sit above the result base panel at 54; the result mask and the
			// item base use 60.
			SelectionAnimationController.BasePanelDepth = 56;
			SelectionAnimationController.SelectButtonPanelDepth = 58;
			SelectionAnimationController.FooterPanelDepth = 59;

			// VFAnimationController
			var controller = gameObject.GetComponentInChildren<VFAnimationController>();

			// Assigned with = rather than +=, so any existing handler is replaced. It needs
			// ResultAnimationController from LoadResultAnimation and bgTexture from its builder,
			// and the selection teardown follows one second later.
			controller.OnAnimationEnd = () => {

				// 終了背景,終了演出
				ResultAnimationController.SetBackgroundTexture(bgTexture);
				ResultAnimationController.PlayResult(EventAppealTimeImageBuildHelper.Character,EventAppealTimeImageBuildHelper.Letter);
				VFSceneManager.SceneController.StartCoroutine(DestroySelectionBuildHelper());

			};

			// アイテム演出
			var effect = gameObject.AddComponent<EventAppealTimeItemController>();

			// Callbackの設定
			selectionHelper.SelectionButtonClickCallback = effect.StopTimer;

			// アイテム演出に必要な情報を渡す
			effect.Init(SessionManager.EventAppealTime.EventItemInfo);
			SelectionAnimationController.ItemController = effect;

			// エフェクトのテクスチャを読み込む
			SelectionAnimationController.SetHeaderTexture(EventAppealTimeTexture.EffectHeader.GetTexture());
			SelectionAnimationController.SetHFooterTexture(EventAppealTimeTexture.EffectFooter.GetTexture());

			// ジャンル対応
			if (SessionManager.EventAppealTime.EventQuestionType == (int)EventAppealTimeHelper.EventQuestionType.Normal) {
				// Only the Normal type builds a genre image; it is created immediately and stored
				// on the selection controller.
				CreateGenreBuilder();

				SelectionAnimationController.SetBackgroundTexture(EventAppealTimeTexture.EffectBackgroundgNormal.GetTexture());
			} else {
				SelectionAnimationController.SetBackgroundTexture(EventAppealTimeTexture.EffectBackgroundSpecial.GetTexture());
			}

			// フィーバーの処理
			if (Enum.IsDefined(typeof(EventAppealTimeHelper.EventFeverRate), SessionManager.EventAppealTime.ItemFeverRateTop)) {
				// フィーバー特別演出の場合は、初期配置NORMALのFEVERエフェクトを消す
				SelectionAnimationController.TurnOnEffectFever3();
				// When ItemFeverRateTop equals any defined EventFeverRate value, the third fever
				// effect replaces the initially placed normal one. Undefined values leave the
				// normal effect on.
				SelectionAnimationController.TurnOffEffectNormal();
			}

		});

		// As with the opening, any non-Normal type gets the special prefab.
		if(SessionManager.EventAppealTime.EventQuestionType == (int)EventAppealTimeHelper.EventQuestionType.Normal) {
			//通常演出
			var prefab = new EventAppealTimeSelectNormalPrefab();
			builder.Prefab = prefab;
		} else {
			//特別演出
			var prefab = new EventAppealTimeSelectSpecialPrefab();
			builder.Prefab = prefab;
		}

		builder.NameAndDepth = Depth.SelectionAnimation;

		// Item画面演出
		builder.Children.Add(CreateItemAnimationRoot());
		builder.LocalPosition = ScreenUtil.OffscreenPosition;
		
		return builder;
	}

	/// <summary>
	/// Builds a background-depth object whose texture is downloaded from the genre file named in
	/// the session. The object is handed to the selection controller in AddSetting, so
	/// SelectionAnimationController must already be set when that runs.
	/// </summary>
	private static void CreateGenreBuilder() {
		var builder = new VFGameObjectBuilder();

		builder.NameAndDepth = Depth.Background;

		builder.Texture = new DlTexture(SessionManager.EventAppealTime.EventGenreFileName);

		builder.AddSetting += (gameobject) => {

			// ジャンルを入れる
			SelectionAnimationController.Genre = gameobject;
		};

		builder.Create();
	}

	/// <summary>
	/// One second after the selection animation ends, removes the selection and item roots and sets
	/// the session's selection-removed flag. Clearing EventMaskValidFlag hides the scene's
	/// full-screen mask.
	/// </summary>
	private static IEnumerator DestroySelectionBuildHelper() {
		yield return new WaitForSeconds(1f);

		IsSelectionAnimationDestroy = true;
		SessionManager.EventAppealTime.IsEventSelectionDestroy = true;
		SessionManager.EventAppealTime.EventMaskValidFlag = false;
	}

	#endregion

	#region ResultAnimation

	/// <summary>
	/// Root for the result animation. It stays until IsResultAnimationDestroy is set from outside,
	/// after which AfterDestroy resets the flag and controller.
	/// </summary>
	static IVFGameObjectBuilder CreateResultAnimationRoot() {
		var builder = new VFGameObjectBuilder();
		builder.Name = "ResultAnimationRoot";

		builder.Children.Add(CreateResultAnimationPrefabBuilder());

		// 削除条件設定
		builder.IsDestroy += () => IsResultAnimationDestroy;

		// 削除後に作成・削除用のフラグ初期化
		builder.AfterDestroy += () => {
			IsResultAnimationDestroy = false;
			ResultAnimationController = null;
		};
		
		return builder;
	}
	
	/// <summary>
	/// EventSuccessType, read when the builder is made, picks the prefab and background. Good gives
	/// the good prefab with the normal background; every other value gives the excellent prefab
	/// with the special background.
	/// </summary>
	static IVFGameObjectBuilder CreateResultAnimationPrefabBuilder() {
		var builder = new VFPrefabBuilder(gameObject => {
			ResultAnimationController = gameObject.GetComponent<AppealTimeResultAnimationController>();
			// A base of 54 keeps the result under the selection panels (56 to 59), while the mask
			// at 60 sits above them.
			ResultAnimationController.BasePanelDepth = 54;
			ResultAnimationController.MaskPanelDepth = 60;
		});

		// 通常演出はGood演出
		if (SessionManager.EventAppealTime.EventSuccessType == (int)EventAppealTimeHelper.EventSuccessType.Good) {
			//通常演出
			var prefab = new EventAppealTimeResultGoodPrefab();
			builder.Prefab = prefab;
			bgTexture = EventAppealTimeTexture.EffectBackgroundgNormal.GetTexture();
		} else {
			//特別演出
			var prefab = new EventAppealTimeResultExcellentPrefab();
			builder.Prefab = prefab;
			bgTexture = EventAppealTimeTexture.EffectBackgroundSpecial.GetTexture();
		}

		builder.NameAndDepth = Depth.ResultAnimation;

		return builder;
	}

	#endregion

	#region ItemAnimation

	/// <summary>
	/// Item effect root nested under the selection prefab. It polls the same selection flag, so it
	/// is destroyed together with the selection root and also clears SelectionAnimationController
	/// afterward.
	/// </summary>
	static IVFGameObjectBuilder CreateItemAnimationRoot() {
		var builder = new VFGameObjectBuilder();
		builder.Name = "ItemAnimationRoot";

		builder.Children.Add(CreateItemAnimationPrefabBuilder());

		// 削除条件設定
		builder.IsDestroy += () => IsSelectionAnimationDestroy;

		// 削除後に作成・削除用のフラグ初期化
		builder.AfterDestroy += () => {
			IsSelectionAnimationDestroy = false;
			SelectionAnimationController = null;
		};
		
		return builder;
	}
	
	static IVFGameObjectBuilder CreateItemAnimationPrefabBuilder() {
		var builder = new VFPrefabBuilder(gameObject => {
			
			ItemAnimationController = gameObject.GetComponent<EventAppealTimeItemAnimationController>();
			ItemAnimationController.BasePanelDepth = 60;

			// 個別演出終了時
			var controller = gameObject.GetComponentInChildren<VFAnimationController>();
			// Replaces any end handler with a no-op, so the end of the item animation triggers
			// nothing.
			controller.OnAnimationEnd = () =>{};

		});

		//特別演出
		var prefab = new EventAppealTimeItemEffectPrefab();
		builder.Prefab = prefab;

		// Shares the SelectionAnimation depth with its parent prefab.
		builder.NameAndDepth = Depth.SelectionAnimation;

		return builder;
	}

	#endregion
}

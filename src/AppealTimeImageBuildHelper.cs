/*
 * Builds the panel of images shown after an appeal result: a character texture for special
 * questions or excellent normal answers, a comment texture at an offscreen position, a tap prompt
 * with a button effect animation and a full-screen button. The static Character and Letter fields
 * receive the created GameObjects through builder callbacks. The IsDestroy flag is passed to the
 * panel builder through a delegate. Tapping sets that flag, flags the result animation for
 * destruction and calls AppealTimeResultBuildHelper.Create; after destruction the flag and both
 * fields are reset.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class AppealTimeImageBuildHelper
{
	/// <summary>
	/// 画像。
	/// </summary>
	public static GameObject Character;
	/// <summary>
	/// よわすぶれたー。
	/// </summary>
	public static GameObject Letter;

	private enum Depth
	{
		Character,
		Letter,
		TapObject,
		Button
	}

	/// <summary>
	/// 割り込みで削除されているかどうか。
	/// </summary>
	private static bool IsDestroy { get; set; }

	/// <summary>
	/// 魅ため結果の画像を生成する。
	/// </summary>
	public static void Create()
	{
		// Reset before building so that a flag or object from an earlier panel does not carry over
		// into this one.
		IsDestroy = false;
		Character = null;
		Letter = null;
		CreateAppealTimeImagePanel().Create();
	}

	/// <summary>
	/// 魅ため結果の画像を治める区画。
	/// </summary>
	private static IVFPanelBuilder CreateAppealTimeImagePanel()
	{
		var builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.AppealTimeImage;
		// 問題が特別つまりフレームアニメーションがある場合だけ
		if (SessionManager.AppealTime.QuestionType == (int)AppealTimeHelper.QuestionType.Special || SessionManager.AppealTime.IsNormalExcellent)
		{
			// キャラ画像のビルダー生成
			builder.Children.Add(CreateCharaImageBuilder());
		}
		// よわすぶれたー画像のビルダー生成
		builder.Children.Add(CreateLetterBuilder());
		// タップボタン画像のビルダー生成
		builder.Children.Add(CreateTapButtonObjectBuilder());
		// タップで次に進むボタン
		builder.Children.Add(CreateTapToNextAreaBuilder());

		// The builder reads the current flag through this delegate, so the button handler only has
		// to set IsDestroy and needs no reference to the panel.
		builder.IsDestroy += () => IsDestroy;
		builder.AfterDestroy += delegate
		{
			// Resetting here as well as in Create means the next Create starts from the same state
			// either way.
			IsDestroy = false;
			Character = null;
			Letter = null;
		};
		return builder;
	}

	/// <summary>
	/// キャラ画像のビルダー。
	/// </summary>
	private static IVFGameObjectBuilder CreateCharaImageBuilder()
	{
		// キャラ画像のビルダー
		VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate (GameObject gameObject)
		{
			// フレームアニメーションのGameObject
			Character = gameObject;
		});
		// 名前
		builder.NameAndDepth = Depth.Character;
		// 画像のテクスチャ
		builder.Texture = new DlTexture(!SessionManager.AppealTime.CharaImageFileName.Contains(".png") ? SessionManager.AppealTime.CharaImageFileName + ".png" : SessionManager.AppealTime.CharaImageFileName);
		// 座標
		builder.LocalPosition = new VFPosition(0, 0, 0);
		// ビルダーを戻り値に設定する
		return builder;
	}

	/// <summary>
	/// よわすぶれたー画像のビルダー。
	/// </summary>
	private static IVFGameObjectBuilder CreateLetterBuilder()
	{
		// よわすぶれたー画像のビルダー
		VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate (GameObject gameObject)
		{
			// よわすぶれたーのGameObject
			Letter = gameObject;
		});
		// 名前
		builder.NameAndDepth = Depth.Letter;
		// 文字列
		builder.Texture = new DlTexture(!SessionManager.AppealTime.CommentFileName.Contains(".png") ? SessionManager.AppealTime.CommentFileName + ".png" : SessionManager.AppealTime.CommentFileName);
		// 座標
		builder.LocalPosition = ScreenUtil.OffscreenPosition;
		// ビルダーを戻り値に設定する
		return builder;
	}

	/// <summary>
	/// 魅ため用タップボタンの生成。
	/// </summary>
	private static IVFGameObjectBuilder CreateTapButtonObjectBuilder()
	{
		// 魅ため用タップボタンのビルダー
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		// 名前
		builder.NameAndDepth = Depth.TapObject;
		// 魅ため用タップボタンのスプライト
		builder.Sprite = AppealTimeAtlas.TapButton;
		// 拡大・縮小するアニメーション
		builder.Animation = new ButtonEffectAnimation();
		// 座標
		builder.LocalPosition = new VFPosition(189, -390, 0);
		// ビルダーを戻り値に設定する
		return builder;
	}

	/// <summary>
	/// 魅ため用キャラをタップしたら出る次の画面に持っていくためのボタン。
	/// </summary>
	private static IVFGameObjectBuilder CreateTapToNextAreaBuilder()
	{
		// Sized to the full display and centred, so a tap anywhere on screen advances.
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.Button;
		// 高さ
		builder.Height = (int)ScreenUtil.DisplayHeight;
		// 幅
		builder.Width = (int)ScreenUtil.DisplayWidth;
		// 座標
		builder.LocalPosition = new VFPosition(VFPositionType.Center);
		// 押されたら
		builder.OnClick += delegate
		{
			// 魅ため結果アニメーションを破棄
			AppealTimeAnimationBuildHelper.IsResultAnimationDestroy = true;
			// 魅ため結果画面の破棄
			IsDestroy = true;
			// 魅ため結果用スタミナ枠生成
			AppealTimeResultBuildHelper.Create();
		};
		return builder;
	}
}

/*****************************************
* @file            MemoPageDto.cs
* @brief           MemoPageDtoのクラスファイル
*****************************************/
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// メモページのDtoクラス
/// </summary>
public class MemoPageDto {
    /// <summary>
    /// 戻るボタンの高さ
    /// </summary>
    private const int BackButtonHeight = 58;

    /// <summary>
    /// ページの影を入れるため
    /// </summary>
    private const int CaveInHeader = 10;

    /// <summary>
    /// ページを開く時間
    /// </summary>
    public const float OffsetChangeTime = 0.2f;

    /// <summary>
    /// ページの影の高さ
    /// </summary>
    public const int ShadowHeight = 20;

    /// <summary>
    /// それぞれの行に入れる空き
    /// </summary>
    public const int BetweenLine = 9;

    /// <summary>
    /// マージンの大きさ
    /// </summary>
    private const int Margin = 15;

    /// <summary>
    /// ヘッダーの高さ
    /// </summary>
    public const int HeadHeight = 62;

    /// <summary>
    /// 全体メモの高さ
    /// </summary>
    public static readonly int ScrollViewHeight = (int)ScreenUtil.BodyAreaHeight - (BackButtonHeight - CaveInHeader);

    /// <summary>
    /// ヘッダーが閉じた時の大きさ
    /// </summary>
    public static readonly int CloseHeight = HeadHeight + ShadowHeight + TopMargin;

    /// <summary>
    /// メモヘッダーの名前画像
    /// </summary>
    public IVFSprite NameImage { get; set; }

    /// <summary>
    /// メモ行のリスト
    /// </summary>
    public List<string> ItemList { get; set; }

    /// <summary>
    /// ヘッダーの色
    /// </summary>
    public Color HeadColor { get; set; }

    /// <summary>
    /// ヘッダーが開いたか
    /// </summary>
    public bool IsOpen { get; set; }

    /// <summary>
    /// 総合メモリストの作成
    /// </summary>
    public IVFMessage Text {
        get {
            string text = string.Empty;
            // A null ItemList yields an empty message. Otherwise items are joined with newlines.
            if (ItemList != null) {
                text = VFStringUtil.ConcatNewLine(ItemList.ToArray());
            }
            return new VFMessage(text);
        }
    }

    /// <summary>
    /// 総合メモの Y座標
    /// </summary>
    public static float ScrollViewPositionY {
        // The scroll view sits directly above the back button, with its bottom edge at
        // BodyAreaBottom + 58.
        get { return ScreenUtil.BodyAreaBottom + BackButtonHeight + ScrollViewHeight / 2f; }
    }

    /// <summary>
    /// 戻るボタンの位置計算
    /// </summary>
    public static VFPosition BackButtonPosition {
        get { return new VFPosition(0.0f, ScreenUtil.BodyAreaBottom + BackButtonHeight / 2f, 0.0f); }
    }

    /// <summary>
    /// 現在のヘッダーの大きさ
    /// </summary>
    public float CurrentHeight { get; set; }

    /// <summary>
    /// 開いた時のヘッダーの大きさ
    /// </summary>
    public int OpenHeight {
        // CloseHeight is 62 + 20 + 15 = 97. Example: body 200 gives 97 + 200 + 15 = 312.
        get { return CloseHeight + BodyHeight + BottomMargin; }
    }

    /// <summary>
    /// 変化スピード
    /// </summary>
    public float ClosingSpeed {
        // Chosen so one fold covers the whole range in 0.2 s. Example: open 312 gives (312 - 97) /
        // 0.2 = 1075 units/s.
        get { return (OpenHeight - CloseHeight) / OffsetChangeTime; }
    }

    /// <summary>
    /// Y軸の位置
    /// </summary>
    public float PositionY { get; set; }

    /// <summary>
    /// ページが重なっている幅
    /// </summary>
    public int PageOverlapHeight {
        // Each page's top overlaps the previous page's bottom by this much.
        get { return 35; }
    }

    /// <summary>
    /// タイトル欄位置変更
    /// </summary>
    public float OutLinePositionY {
        // Header center: down from the page top by 20 shadow and half of the 62 header. Example:
        // open 312 gives 156 - 20 - 31 = 105.
        get { return OpenHeight / 2f - ShadowHeight - HeadHeight / 2f; }
    }

    /// <summary>
    /// メモ文字の位置
    /// </summary>
    public float LabelPositionY {
        // The label's center sits below the closed-height area and half a line gap, centered on
        // its own height.
        get { return OpenHeight / 2f - CloseHeight - BetweenLine / 2f - LabelHeight / 2f; }
    }

    /// <summary>
    /// 背景の位置
    /// </summary>
    public float MemoBgPositionY {
        // Zero when fully open, and negative while folded.
        get { return (CurrentHeight - OpenHeight) / 2f; }
    }

	/// <summary>
	/// ローカル座標のセット
	/// </summary>
	public System.Action SetChildPosition { get; set; }

	/// <summary>
	/// 不定値のTOPの幅位置更新
	/// </summary>
	public static int TopMargin {
        get { return Margin; }
    }

	/// <summary>
	/// 不定値のBottomの幅位置更新
	/// </summary>
	public static int BottomMargin {
        get { return Margin; }
    }

	/// <summary>
	/// ラベルの高さ
	/// </summary>
	public int LabelHeight { get; set; }

	/// <summary>
	/// 本文の高さ
	/// </summary>
	public int BodyHeight { get; set; }
}

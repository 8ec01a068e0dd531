/*****************************************
* @file            MemoDisplayBuildHelper.cs
* @brief           MemoDisplayBuildHelperのクラスファイル
*****************************************/
using System;
using System.Collections.Generic;

using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// メモファイルビルドヘルパークラス
/// </summary>
public static class MemoDisplayBuildHelper
{
    /// <summary>
    /// 前のメモページと今のページの位置を調整するための変数
    /// </summary>
    private const float Threshold = 80.0f;

    /// <summary>
    /// 現在のとページのメモの詳細情報
    /// </summary>
    static IList<MemoPageDto> MemoList = null;

    /// <summary>
    /// ホバーアクション及びオンクリックアクション時のメモボタンの
    /// 色設定
    /// </summary>
    static readonly Color HoverAndPressedColor = new Color(0.9f, 0.9f, 0.9f);

    /// <summary>
    /// メモページの生成を開始する。
    /// </summary>
    public static void Create() {

		//メモ情報の初期化
		MemoList = null;

		//メモDAOの Execute成功時に画面生成を行う
		MemoDao Dao = new MemoDao(ResourceSqlite.Memo, CreateMemoList);
		// The memo list arrives later through CreateMemoList; until then MemoList stays null and
		// nothing is built.
		Dao.Execute();
    }

    /// <summary>
    /// DAOから取得したメモデータをメモリに保存して表示に移る
    /// </summary>
    /// <param name="memoList">メモデータ</param>
    private static void CreateMemoList(IList<MemoPageDto> memoList) {

        // The list is kept in the static field because the scroll, offset and position helpers
        // below all index into it.
        MemoList = memoList;
        // With no memos the method returns before any panel is built, so neither the background
        // nor the back button appears.
        if (MemoList.Count == 0) {
            return;
        }

        // 一番下のメモページは展開状態とする
        MemoList[MemoList.Count - 1].IsOpen = true;

		// ビルダー生成
		CreatePanelBuilder().Create();
    }

    /// <summary>
    /// パネルビルダーの生成
	/// メモ戻るボタンとスクロールできるメモリストパネル生成を行う
    /// </summary>
    private static VFPanelBuilder CreatePanelBuilder() {
        // The panel builder is only configured here; CreateMemoList calls Create on it, which
        // starts the build.
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Memo;

        // メモの背景の作成
        builder.Children.Add(CreateBackground());

        // 戻るボタンを作成する
        builder.Children.Add(CreateBackButton());

        // メモの一覧を作成する
        builder.Children.Add(CreateScrollViewBuilder());

        return builder;
    }

    /// <summary>
    /// スクロールビューのビルダー生成
	/// スクロール設定とスクロールバーが移動したときのアクションを決定する
    /// </summary>
    private static VFScrollViewBuilder CreateScrollViewBuilder() {

        // These three locals are captured by onTap, the scroll view creation callback and
        // UpdateOffset, so they act as state shared between tap handling and the per-frame scroll
        // animation.
        float offsetChangeSpeed = 0.0f;
        // Null means no scroll animation is pending; a value is the clip offset y to move toward.
        float? destination = null;
        // Filled only when the scroll view object is created; onTap and UpdateOffset read it
        // afterwards.
        UIPanel uiPanel = null;

        // Passed to every memo page and called after a page header toggles IsOpen, so it sees the
        // new open state of that page.
        Action<int> onTap = (int memoIndex) => {
            destination = GetOffsetDestination(memoIndex, uiPanel);
            if (destination != null) {
                // Speed is the distance divided by OffsetChangeTime (0.2 s), so the scroll
                // finishes in about the same time the page takes to open or close; e.g. from y 100
                // to 300 gives 1000 units per second.
                offsetChangeSpeed = (destination.Value - uiPanel.clipOffset.y) / MemoPageDto.OffsetChangeTime;
            }
        };

        // スクロールビューの設定
        var builder = new VFScrollViewBuilder((GameObject gameObject) => { uiPanel = gameObject.GetComponent<UIPanel>(); });
        builder.NameAndDepth = PanelDepth.MemoScrollView;
        builder.Height       = MemoPageDto.ScrollViewHeight;
        builder.Width        = (int) ScreenUtil.DisplayWidth;
        builder.DragEffect   = UIScrollView.DragEffect.Momentum;
        builder.LocalPosition = new VFPosition(0.0f, MemoPageDto.ScrollViewPositionY, 0.0f);
        // Top and bottom margins of three display heights each give the list room to be dragged
        // past its ends.
        builder.MarginTop = (int) ScreenUtil.DisplayHeight * 3;
        builder.MarginBottom = (int) ScreenUtil.DisplayHeight * 3;
        builder.AddSetting += (GameObject gameObject) => {
            // The loop counts MemoList.Count times while index runs 0 to Count-1, so page 0 is
            // built first; each page is created as a child of the scroll view and shares onTap.
            int index = 0;
            for (int i = MemoList.Count; i > 0; i--) {
				// 生成関数の呼び出し
				MemoPageBuildHelper.Create(MemoList, index, onTap).Create(gameObject);
                index++;
            }
        };

        // ドラッグ後にデフォルト位置に戻すしたときの移動時処理
        builder.UpdateOffset += () => {
            // Returns null while no destination is set; otherwise it returns the next clip offset
            // for this frame.
            Vector2 current = uiPanel.clipOffset;

            if (destination == null) {
                return null;
            } else {
                float temp = destination.Value;

                // Exact arrival ends the animation by clearing destination and returning the
                // target itself.
                if (current.y == temp){
                    // 目的地に到着した場合
                    destination = null;
                    // The snap result has x 0, while the stepping branch keeps the current x.
                    return new Vector2(0, temp);
                }else if (Math.Abs(temp - current.y) <= Math.Abs(offsetChangeSpeed * Time.deltaTime)){
                    // 目的地に到着可能
                    destination = null;
                    // When the remaining distance fits in one frame's step it snaps to the target;
                    // e.g. 10 units left with a step of 16 lands on the target instead of
                    // overshooting.
                    return new Vector2(0, temp);
                }else{
                    //徐々に目的地へ移動開始
                    current += new Vector2(0, offsetChangeSpeed * Time.deltaTime);
                    // Otherwise it moves one step of speed times deltaTime toward the target and
                    // keeps destination set for the next frame.
                    return current;
                }
            }
        };

        return builder;
    }

    /// <summary>
    /// 指定したメモを各デフォルト位置に移動するための設定変更
    /// </summary>
    /// <param name="idx">指定メモの位置</param>
    /// <param name="uiPanel">移動アクションを設定できるオブジェクトのパネル</param>
    /// <returns>変更する位置情報</returns>
    private static float? GetOffsetDestination(int idx, UIPanel uiPanel) {

        // An open page whose centre is already within Threshold (80) of the current offset needs
        // no scrolling, so null is returned.
        if (MemoList[idx].IsOpen)
        {
            if (Math.Abs(MemoList[idx].PositionY - uiPanel.clipOffset.y) <= Threshold){
                return null;
            }
        }
        // Open page whose content down to the list bottom ends above the lower edge of the view:
        // the target is derived from the page's centre after opening plus that bottom distance and
        // half the view height.
        if (MemoList[idx].IsOpen && CalcBottomPosWhenOpen(idx) > -MemoPageDto.ScrollViewHeight / 2.0f)
        {
            // The term PositionY minus (OpenHeight - CloseHeight)/2 is the page centre once fully
            // open, because the top stays fixed and the centre drops by half the growth.
            return MemoList[idx].PositionY - (MemoList[idx].OpenHeight - MemoPageDto.CloseHeight) / 2.0f + CalcBottomPosWhenOpen(idx) + MemoPageDto.ScrollViewHeight / 2;
        }
        else if (!MemoList[idx].IsOpen)
        {
            // For a page being closed the list bottom moves up; if that new bottom would sit above
            // the view's lower edge, the view scrolls so the bottom lines up with it.
            if (CalcBottomPos(idx) - uiPanel.clipOffset.y > -MemoPageDto.ScrollViewHeight / 2.0f){
                return CalcBottomPos(idx) + MemoPageDto.ScrollViewHeight / 2.0f;
            }
        }
        // A closed page whose list bottom stays below the view needs no scrolling.
        if (!MemoList[idx].IsOpen)
        {
            return null;
        }

        // If the opened page's centre lies within the upper half of the view measured from the
        // list top, the view returns to the top at offset 0.
        if (CalcTopPos(idx) < MemoPageDto.ScrollViewHeight / 2.0f)
        {
            return 0.0f;

        }
        else
        {
            // Otherwise the view targets the page's centre after it has fully opened.
            return MemoList[idx].PositionY - (MemoList[idx].OpenHeight - MemoPageDto.CloseHeight) / 2.0f;
        }
    }

    /// <summary>
    /// 表示されているメモのと位置を算出するための変数
    /// </summary>
    /// <param name="memoIndex">表示のindex</param>
    /// <returns>メモの位置</returns>
    private static float CalcTopPos(int memoIndex) {

        // Distance from the list top to the centre of the page once open: half its open height
        // plus each earlier page's current height minus the overlap; e.g. two closed pages of 97
        // with overlap 35 and an open height of 300 give 62 + 62 + 150 = 274.
        float sum = MemoList[memoIndex].OpenHeight / 2.0f;

        // Only pages before memoIndex are counted, using their current, possibly animating,
        // heights.
        for(int i = 0; i < memoIndex; i++)
        {
            sum += MemoList[i].CurrentHeight - MemoList[i].PageOverlapHeight;
        }

        return sum;
    }

    /// <summary>
    /// 表示位置かな効果メモページ一番下のページを変更するための関数
    /// </summary>
    /// <param name="memoIndex">index</param>
    /// <returns>メモページ一番下の位置</returns>
    private static float CalcBottomPosWhenOpen(int memoIndex) {

        // Negative distance from the page centre down to the list bottom, assuming this page is
        // open: half its open height plus each later page's height minus the overlap.
        float sum = -MemoList[memoIndex].OpenHeight / 2.0f;
        for (int i = MemoList.Count, j = memoIndex + 1; j < i; j++) { 

            sum -= MemoList[j].CurrentHeight - MemoList[j].PageOverlapHeight;
        }

        return sum;
    }

    /// <summary>
    /// 表示状態や閉じた状態のメモページ一番下のページを変更するための関数
    /// </summary>
    /// <param name="memoIndex">index</param>
    /// <returns>メモページ一番下の位置</returns>
    private static float CalcBottomPos(int memoIndex) {
        // The last page has no toggle and stays open, so its PositionY minus half its open height
        // is the list bottom; adding the height the tapped page loses on closing gives where that
        // bottom will end up.
        return MemoList[MemoList.Count - 1].PositionY + (MemoList[memoIndex].OpenHeight - MemoPageDto.CloseHeight) - MemoList[MemoList.Count - 1].OpenHeight / 2.0f;
    }

    /// <summary>
    /// メモ戻るボタンを作成する
    /// </summary>
    /// <returns>作成したボタン情報(VFButtonBuilder)</returns>
    private static IVFGameObjectBuilder CreateBackButton() {
        var builder = new VFButtonBuilder();
        // The button gets its depth from MemoDepth, while the panel and scroll view use PanelDepth
        // values.
        builder.NameAndDepth = MemoDepth.BackToStory;
        builder.Sprite      = MemoAtlas.BackButton;
        builder.SpriteType  = UIBasicSprite.Type.Sliced;
        builder.Width       = (int) ScreenUtil.DisplayWidth;
        builder.LocalPosition = MemoPageDto.BackButtonPosition;
        // The back-to-story label is a child of the button, so it moves and is created with it.
        builder.Children.Add(CreateMemoCharaNameBuilder());
        builder.Hover = HoverAndPressedColor;
        builder.Pressed = HoverAndPressedColor;

        // ボタンが押された場合の設定
        // ストーリーに戻す
		// ヘッダー&フッターの画面切り替え時の状態変更
        builder.OnClick += () => {
            // Destroys the object the button builder reports as its parent, and with it the memo
            // display.
            UnityEngine.Object.Destroy(builder.Parent);
            // Clearing the list returns the helper to its state before Create, so the next Create
            // starts fresh.
            MemoList = null;
            // Footer buttons are restored after the memo screen is gone.
            FooterBuildHelper.RevertFooterButtonsState();
        };

        return builder;
    }

    /// <summary>
    /// メモボタン上の文字を作成する
    /// </summary>
    /// <returns>作成したボタン上の文字情報( VFLabelBuilder)</returns>
    private static IVFGameObjectBuilder CreateMemoCharaNameBuilder() {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = MemoDepth.Label;
        builder.Message      = Message.BackToStory;
        // Effect colour is black at 80% alpha behind white text.
        builder.EffectColor  = new Color(0.0f, 0.0f, 0.0f, 0.8f);
        builder.Font         = ResourceFont.MainFont;
        builder.Alignment    = NGUIText.Alignment.Center;
        builder.Overflow     = UILabel.Overflow.ResizeHeight;
        builder.FontColor    = Color.white;
        // Font size 25 is larger than the memo body text size of 18.
        builder.FontSize     = 25;
        builder.Width        = (int) ScreenUtil.DisplayWidth;
        builder.SpacingX     = 1;

        return builder;
    }

    /// <summary>
    /// ページのバックグラウンドを作成する
    /// </summary>
    /// <returns>作成した背景情報(VFGameObjectBuilder)</returns>
    private static IVFGameObjectBuilder CreateBackground() {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = MemoDepth.Background;
        builder.Sprite       = MemoAtlas.Background;
        builder.Width        = (int) ScreenUtil.DisplayWidth;
        // Two extra pixels of height over the body area make sure the background covers all of it.
        builder.Height       = (int) ScreenUtil.BodyAreaHeight + 2;
        builder.LocalPosition = ScreenUtil.BodyAreaPosition;
        builder.SpriteType   = UIBasicSprite.Type.Sliced;

        return builder;
    }
}

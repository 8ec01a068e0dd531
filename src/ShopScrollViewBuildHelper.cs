/*
 * Builds a shop scroll view and its vertical scrollbar, which share static state: CreateScrollView
 * stores the height and, when the view object is created, keeps it in ScrollObject; the
 * scrollbar's setting callback then reads both to size the bar and attach it to the view. The
 * view's setting must therefore have run before the scrollbar's, and only one pair is tracked at a
 * time. SetDestroy raises both destroy flags, and each builder clears its own flag after it is
 * destroyed.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ShopのScrollView用Builder
/// </summary>
public static class ShopScrollViewBuildHelper {

    // スクロールバーPrefabのゲームオブジェクト
    private static GameObject ScrollbarPrefabObject = null;
    // スクロールビューのゲームオブジェクト
    private static GameObject ScrollObject = null;
    // スクロールビューが消えるかどうか
    private static bool IsScrollViewDestroy = false;
    // スクロールバーが消えるかどうか
    private static bool IsScrollBarDestroy = false;
    // スクロールビューPrefabの消滅
    public static void SetDestroy() {

        // スクロールビューとスクロールバーを切る
        IsScrollViewDestroy = true;
        // Both flags are raised together so the view and bar are destroyed as a pair.
        IsScrollBarDestroy = true;
    }

    // スクロールビューの長さ(縦棒の長さに反映されるので保存で使う)
    private static int ScrollViewHeight = 578;
    /// <summary>
    /// ScrollView作成
    /// </summary>
    /// <returns>作成したスクロールビューの情報</returns>
    public static VFScrollViewBuilder CreateScrollView(int width = 380, int height = 578, VFPosition position = null) {

        // 縦棒の長さ用
        ScrollViewHeight = height;

        // Builder
        var builder = new VFScrollViewBuilder();

        // 幅
        builder.Width = width;
        // 高さ
        builder.Height = ScrollViewHeight;
        // null通常の座標 not null座標指向
        if (position == null)
        {
            // Without a position the view sits at (0, 2, 0).
            builder.LocalPosition = new VFPosition(0, 2, 0);
        }
        else
        {
            builder.LocalPosition = position;
        }
        // 深度
        builder.NameAndDepth = PanelDepth.ShopScrollView;
        builder.DisableDragIfFits = true;
        builder.MarginTop = 10000;
        builder.MarginBottom = 10000;
        builder.AddSetting += (gameObject) => {
            // このスクロールビューのゲームオブジェクトを取得（スクロールビューとスクロールバー同時に呼ばれたら
            // スクロールビューが後で呼ばれてしまうので敢えてここで参照を取得する）
            ScrollObject = gameObject;
        };

        // 破棄フラグはスクロール系の場合、スクロールバーとビュー両方に立てるように
        builder.IsDestroy += () => {
            // The flag is reset in AfterDestroy so a scroll view built later is not destroyed at
            // once.
            return IsScrollViewDestroy;
        };
        builder.AfterDestroy += () => {
            IsScrollViewDestroy = false;
        };
        // ビルダーを返す
        return builder;
    }

    /// <summary>
    /// スクロールバープレファブ作成
    /// </summary>
    /// <param name="position">位置情報</param>
    /// <returns>作成したスクロールバーの情報</returns>
    public static IVFGameObjectBuilder CreateScrollBarPrefabBuilder(VFPosition position = null) {

        // Builder
        var builder = new VFPrefabBuilder();
        var prefab = new LoadVerticalScrollbarPrefab();
        builder.Prefab = prefab;
        builder.NameAndDepth = ShopDepth.ScrollbarPrefab;

        // コールバック処理
        builder.AddSetting += (gameObject) => {

            // スクロールバーPrefabのゲームオブジェクトを参照を持っておく
            ScrollbarPrefabObject = gameObject;
            // Relies on ScrollObject having been set by the scroll view's AddSetting; if it is
            // still null this throws.
            UIScrollView scrollView = ScrollObject.GetComponent<UIScrollView>();
            var vScrollBarWidget = ScrollbarPrefabObject.GetComponent<UISprite>();
            // The bar height equals the last CreateScrollView height, 578 by default.
            vScrollBarWidget.height = ScrollViewHeight;
            var vScrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();

            // スクロールバーの深度調整
            UIWidget widget = ScrollbarPrefabObject.GetComponent<UIWidget>();
            // Depth 72 for the bar and 73 for its Foreground child keeps the foreground drawn
            // above the bar.
            widget.depth = 72;
            widget = ScrollbarPrefabObject.transform.FindChild("Foreground").gameObject.GetComponent<UIWidget>();
            widget.depth = 73;

            // 反映
            scrollView.verticalScrollBar = vScrollBar;
            // ResetPosition runs after the bar is assigned so the view repositions with the new
            // bar attached.
            scrollView.ResetPosition();
            
        };

        // 破棄フラグ
        builder.IsDestroy += () => {
            return IsScrollBarDestroy;
        };
        builder.AfterDestroy += () => {
            IsScrollBarDestroy = false;
        };

        // 位置情報がnullならwindetランキングの表示位置(旧)参考に設定
        if (position == null)
        {
            builder.LocalPosition = new VFPosition(195, 3, 0);
        }
        else
        {
            builder.LocalPosition = position;
        }

        // ビルダーを返す
        return builder;
    }
}

/*****************************************
* @file            MemoPageBuildHelper.cs
* @brief           MemoPageBuildHelperのクラスファイル
*****************************************/
using System;
using System.Collections.Generic;

using UnityEngine;

using LANNEZO.Core;

using Object = UnityEngine.Object;

/// <summary>
/// メモページビルドヘルパークラス
/// </summary>
public static class MemoPageBuildHelper {

    /// <summary>
    /// 文字起こしの大きさ
    /// </summary>
    private const int FontSize = 18;

    /// <summary>
    /// メモヘッダーの名前のサイズ高さ
    /// </summary>
    private const int NameImageHeight = 26;

	/// <summary>
	/// メモページの生成を開始する。
	/// </summary>
	/// <param name="memoList">メモの情報</param>
    public static IVFGameObjectBuilder Create(IList<MemoPageDto> memoList, int idx, Action<int> adjustOffset) {
        UIPanel uiPanel = null;
        var builder = new VFPanelBuilder();
        builder.Name = PanelDepth.MemoItem.ToString();
        // Each later page gets a higher depth than the one before it, so it draws over the
        // overlapping bottom of the previous page.
        builder.Depth = 34 + idx;
        builder.Children.Add(CreateMemoLineBuilder(memoList, idx, adjustOffset));
        builder.AddSetting += (GameObject gameObject) => {
            uiPanel = gameObject.GetComponent<UIPanel>();
            // Soft clipping with zero softness gives a hard edge, so shrinking baseClipRegion in
            // Update hides the body of a closing page.
            uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
            uiPanel.clipSoftness = new Vector2(0.0f, 0.0f);
        };
        // Each frame CurrentHeight moves toward OpenHeight or CloseHeight at ClosingSpeed, so a
        // full open or close takes about OffsetChangeTime; e.g. open 300 and close 97 give 1015
        // units per second, about 20 per 0.02 s frame.
        builder.Update += () => {
            // メモステイタス確認しUI表示を行う
            if (memoList[idx].IsOpen)
            {
                memoList[idx].CurrentHeight += Time.deltaTime * memoList[idx].ClosingSpeed;
                // The height is clamped so a large deltaTime never overshoots the open or closed
                // size.
                if (memoList[idx].CurrentHeight > memoList[idx].OpenHeight)
                {
                    memoList[idx].CurrentHeight = memoList[idx].OpenHeight;
                }
            }
            else
            {
                memoList[idx].CurrentHeight -= Time.deltaTime * memoList[idx].ClosingSpeed;
                if (memoList[idx].CurrentHeight < MemoPageDto.CloseHeight)
                {
                    memoList[idx].CurrentHeight = MemoPageDto.CloseHeight;
                }
            }
            // The clip region follows the animated height, centred on the panel.
            uiPanel.baseClipRegion = new Vector4(0.0f, 0.0f, ScreenUtil.DisplayWidth, memoList[idx].CurrentHeight);
        };
        // Positions chain downward: each page reads the PositionY the previous page stored, and
        // stores its own PositionY for the next one.
        builder.UpdatePosition += () => {
            float topPosition = 0.0f;
            if (idx == 0)
            {
                // The first page's top is the top edge of the scroll view.
                topPosition = MemoPageDto.ScrollViewHeight / 2.0f;
            }
            else
            {
                // Other pages start PageOverlapHeight above the previous page's bottom; e.g. a
                // previous centre of 200 with height 97 has its bottom at 151.5, so this top is
                // 186.5.
                topPosition = memoList[idx - 1].PositionY - memoList[idx - 1].CurrentHeight / 2.0f + memoList[idx].PageOverlapHeight;
            }
            // Centre is the top minus half the current height, so the top stays fixed while the
            // page opens or closes; with the top at 186.5 and height 97 it is 138.
            memoList[idx].PositionY = topPosition - memoList[idx].CurrentHeight / 2.0f;
            return new VFPosition(0.0f, memoList[idx].PositionY, 0.0f);
        };

        return builder;
    }

    /// <summary>
    /// 各メモ行の生成
    /// </summary>
    /// <param name="memoList">メモ情報</param>
    /// <param name="idx">メモのIndex</param>
    /// <param name="adjustOffset">オフセットの計算のアクション</param>
    /// <returns>作成したビルド情報(IVFGameObjectBuilder)</returns>
    private static IVFGameObjectBuilder CreateMemoLineBuilder(IList<MemoPageDto> memoList, int idx, Action<int> adjustOffset) {

        UISprite uiSprite = null;
        // Counts the child objects already created; when it reaches childrenCount, all three
        // exist.
        int childrenCount = 0;
        int displayingChildrenCount = 0;
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = MemoDepth.Background;
        builder.Sprite = MemoAtlas.Memo;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.SpriteType = UIBasicSprite.Type.Advanced;
        // MemoBgPositionY, (CurrentHeight - OpenHeight)/2, puts the full-height sprite's top at
        // CurrentHeight/2, the top of the clip region, so the header stays visible while the body
        // is clipped below it.
        builder.UpdatePosition += () => {
            return new VFPosition(0.0f, memoList[idx].MemoBgPositionY, 0.0f);
        };


        // 表示するメモ情報の算出
        IList<IVFGameObjectBuilder> childrenList = new List<IVFGameObjectBuilder>();
        childrenList.Add(CreateMemoTextBuilder(memoList[idx]));
        childrenList.Add(CreateMemoOutlineBuilder(memoList, idx, adjustOffset));
        childrenList.Add(CreateMemoCharaNameBuilder(memoList[idx]));
        // Fixed at three: text, outline header and name image.
        childrenCount = childrenList.Count;

        // 毎フレーム UIの表示を行う
        builder.Update += () => {
            EnVisible(uiSprite);
        };

        // ドラックスクロールの表示
        builder.AddSetting += (GameObject gameObject) => {
            // Drag components on the page and its children let drags on them scroll the list.
            gameObject.AddComponent<UIDragScrollView>();
            uiSprite = gameObject.GetComponent<UISprite>();
            uiSprite.leftType = UIBasicSprite.AdvancedType.Tiled;
            uiSprite.centerType = UIBasicSprite.AdvancedType.Tiled;
            uiSprite.rightType = UIBasicSprite.AdvancedType.Tiled;

            foreach (IVFGameObjectBuilder childBuilder in childrenList)
            {
                // Each child reports its creation through this callback; the counter checks that
                // all of them are done.
                childBuilder.Create(gameObject, (GameObject childGameObject) =>
                {
                    childGameObject.AddComponent<UIDragScrollView>();
                    displayingChildrenCount++;
                    if (displayingChildrenCount == childrenCount)
                    {
                        // Sizing and clipping wait until every child exists, and only then are the
                        // SetChildPosition handlers run, since those handlers use the obj fields
                        // set when each child is created.
                        SetMemoBackPosition(gameObject, memoList, idx);
                        // Invokes every handler the child builders added to SetChildPosition,
                        // placing them for the final OpenHeight.
                        memoList[idx].SetChildPosition();
                    }
                });
            }

            // スクロールのためのBox領域設定する
            BoxCollider box = gameObject.GetComponent<BoxCollider>();
            // The collider leaves out the header and shadow; e.g. an open height of 300 gives a
            // box 218 tall.
            box.size = new Vector3(ScreenUtil.DisplayWidth, memoList[idx].OpenHeight - MemoPageDto.HeadHeight - MemoPageDto.ShadowHeight);
            // The centre moves down by half of header plus shadow (41), so the box reaches the
            // sprite bottom and stops 82 below its top.
            box.center = new Vector3(0.0f, -(MemoPageDto.HeadHeight + MemoPageDto.ShadowHeight) / 2.0f);
        };
        return builder;
    }

    /// <summary>
    /// メモ行のタイトルを作成する
    /// </summary>
    /// <param name="currentMemo">現在のメモ情報</param>
    /// <param name="adjustOffset">位置調整のアクション</param>
    /// <returns>作成メモビルド情報VFButtonBuilder</returns>
    private static IVFGameObjectBuilder CreateMemoOutlineBuilder(IList<MemoPageDto> memoList, int idx, Action<int> adjustOffset) {

        UISprite uiSprite = null;
        GameObject obj = null;

        var builder = new VFButtonBuilder((GameObject gameObject) => {
            obj = gameObject;
            uiSprite = gameObject.GetComponent<UISprite>();
        });

        builder.NameAndDepth = MemoDepth.Head;
        builder.Sprite      = MemoAtlas.Outline;
        builder.SpriteType  = UIBasicSprite.Type.Sliced;
        builder.Width       = (int) ScreenUtil.DisplayWidth;
        builder.Height      = MemoPageDto.HeadHeight;
        builder.Normal      = memoList[idx].HeadColor;
        builder.Hover       = memoList[idx].HeadColor;
        builder.Pressed     = memoList[idx].HeadColor;

        // 表示位置を変更する
        EnVisible(uiSprite);
        // Adds to the page's multicast SetChildPosition action; the header is placed ShadowHeight
        // below the top of the open page.
        memoList[idx].SetChildPosition += () => {
            obj.transform.localPosition = new Vector3(0.0f, memoList[idx].OutLinePositionY);
        };

        // 画面に表示させるのアクション
        builder.Update += () => {
            EnVisible(uiSprite);
        };

        // メモの開く及び閉じたときの処理
        if (idx != memoList.Count - 1){
            builder.OnClick += () => {
                // Flips the open state; the Update in Create animates the height, and adjustOffset
                // picks a scroll target for the new state.
                memoList[idx].IsOpen = !memoList[idx].IsOpen;
                adjustOffset(idx);
            };
        }

        return builder;
    }

    /// <summary>
    /// メモの文字起こしを表示
    /// </summary>
    /// <param name="currentMemo">現在のメモ情報</param>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateMemoTextBuilder(MemoPageDto currentMemo) {
        UILabel uiLabel = null;
        GameObject obj = null;
        var builder = new VFLabelBuilder((GameObject gameObject) =>
        {
            uiLabel = gameObject.GetComponent<UILabel>();
            obj = gameObject;
        });

        builder.NameAndDepth = MemoDepth.MemoText;
        builder.Message      = currentMemo.Text;
        builder.Font         = ResourceFont.MainFont;
        builder.Alignment    = NGUIText.Alignment.Left;
        builder.Overflow     = UILabel.Overflow.ResizeHeight;
        builder.FontColor    = Color.black;
        builder.FontSize     = MemoPageBuildHelper.FontSize;
        builder.SpacingY     = 9;
        builder.AddSetting += (GameObject gameObject) => {
            // Stores the label's scaled height, which SetMemoBackPosition uses to size the page
            // body.
            currentMemo.LabelHeight = (int) (builder.Height * builder.LocalScale.y);
        };

        // 画面表示アクションの追加
        builder.Update += () => {
            EnVisible(uiLabel);
        };
        // The text is narrower than the page by 30, leaving side margins.
        builder.Width = (int) ScreenUtil.DisplayWidth - 30;

        // 表示位置を変更する
        currentMemo.SetChildPosition += () => {
            // LabelPositionY puts the text below the closed header area with half a line gap; the
            // extra 2 units nudge it further down.
            obj.transform.localPosition = new Vector3(0.0f, currentMemo.LabelPositionY - 2.0f);
        };

        return builder;
    }

    /// <summary>
    /// タイトルに記載してある画像の表示
    /// </summary>
    /// <param name="currentMemo">現在のメモ情報</param>
    /// <returns>ゲームオブジェクトのビルド情報</returns>
    private static IVFGameObjectBuilder CreateMemoCharaNameBuilder(MemoPageDto currentMemo) {
        UISprite uiSprite = null;
        GameObject obj = null;
        var builder = new VFGameObjectBuilder((GameObject gameObject) => {
            uiSprite = gameObject.GetComponent<UISprite>();
            // MakePixelPerfect sizes the name image to its sprite's own size.
            uiSprite.MakePixelPerfect();
            obj = gameObject;
        });

        builder.NameAndDepth = MemoDepth.MemoText;
        builder.Sprite       = currentMemo.NameImage;

        // 画面表示のアクションの追加
        builder.Update += () => {
            EnVisible(uiSprite);
        };

        // 表示位置を変更する
        currentMemo.SetChildPosition += () => {
            // The x value puts the image's left edge at -225 whatever its width; the y value puts
            // its centre 45 below the top of the open page.
            obj.transform.localPosition = new Vector3(-225f + builder.Width * builder.LocalScale.x / 2f, -45 + currentMemo.OpenHeight / 2f);
        };

        return builder;
    }

    /// <summary>
    /// UI表示関数
    /// </summary>
    /// <param name="component">指定コンポネント</param>
    private static void EnVisible(UIWidget component) {
        // The widget fields are filled only by creation callbacks, so updates that run before
        // creation are skipped.
        if (component != null) {
            component.UpdateVisibility(true, true);
        }
    }

    /// <summary>
    /// メモの背景設定
    /// </summary>
    /// <param name="parent">ゲームオブジェクト情報</param>
    /// <param name="memoList">メモ情報</param>
    /// <param name="idx">現在のメモIndex</param>
    private static void SetMemoBackPosition(GameObject parent, IList<MemoPageDto> memoList, int idx) {
        MemoPageDto current = memoList[idx];

        // ページのver計算式
        current.BodyHeight = current.LabelHeight + 27;
        if (idx == memoList.Count - 1){
            // For the last page, 62 per earlier page is a closed page (97) minus the overlap (35);
            // the body grows in steps of 27 until those pages plus this open page fill the view;
            // e.g. a view of 800 with three pages needs OpenHeight of at least 711.
            while (62 * (memoList.Count - 1) + current.OpenHeight - current.PageOverlapHeight < MemoPageDto.ScrollViewHeight){
                // Each step raises OpenHeight by 27, so the loop ends once the sum reaches the
                // view height.
                current.BodyHeight += 27;
            }
        }

        // 新たなメモのサイズを作る
        UISprite uiSprite = parent.GetComponent<UISprite>();
        // The background sprite always takes the full open height; the clip region decides how
        // much is shown.
        uiSprite.SetDimensions((int) ScreenUtil.DisplayWidth, current.OpenHeight);

        // clipping設定
        UIPanel uiPanel = parent.GetComponentInParent<UIPanel>();

        // The starting height matches the open state at once, with no animation on first display.
        if (current.IsOpen)
        {
            current.CurrentHeight = current.OpenHeight;
        }
        else
        {
            current.CurrentHeight = MemoPageDto.CloseHeight;
        }
        uiPanel.baseClipRegion = new Vector4(0.0f, 0.0f, ScreenUtil.DisplayWidth, current.CurrentHeight);
    }
}

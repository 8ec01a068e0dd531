/*
 * Builds a full-screen view of one evidence image that the user can drag and pinch-zoom, with a
 * close button and a pinch guide. EvidenceDetailCreate stores the texture and search flag in
 * static fields and then builds the panel. The panel's tree is background, then image, close
 * button and close-button background, with the pinch guide inside that last one. Drag and pinch
 * handlers change a position and scale captured by the image builder; Update clamps them to the
 * screen, and UpdatePosition and UpdateScale return them. Clicking close sets IsDestroy, which the
 * panel's destroy check reports and AfterDestroy clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 拡大画像ビルドヘルパー
/// </summary>
public static class EvidenceDetailBuildHelper
{
    #region Enums

    /// <summary>
    /// 深度
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// 背景
        /// </summary>
        Background,
        /// <summary>
        /// 画像
        /// </summary>
        Image,
        /// <summary>
        /// 閉じるボタン背景
        /// </summary>
        CloseButtonBackground,
        /// <summary>
        /// ガイドピンチ
        /// </summary>
        GuidePinch,
        /// <summary>
        /// 閉じるボタン
        /// </summary>
        CloseButton
    }

    /// <summary>
    /// 拡大画像シーンの状態
    /// </summary>
    public enum EvidenceDetailSceneStatus
    {
        /// <summary>
        /// 破棄処理
        /// </summary>
        Destroy,
        /// <summary>
        /// 表示されている
        /// </summary>
        Apparent
    }
    #endregion

    #region Private Const

    /// <summary>
    /// 閉じるボタン背景の高さ
    /// </summary>
    private const int CloseButtonBackgroundHeight = 75;
    #endregion

    #region Properties

    /// <summary>
    /// 拡大画像の状態
    /// </summary>
    public static EvidenceDetailSceneStatus Status
    {
        get;
        set;

    }
    #endregion

    #region Public Field

    /// <summary>
    /// 閉じる前の状態
    /// </summary>
    public static bool IsDestroy;

    /// <summary>
    /// 検索画面かどうか
    /// </summary>
    public static bool IsSearch;
    #endregion

    #region Private Field

    private static IVFTexture _image;
    #endregion

    #region PublicMethod


    /// <summary>
    /// 拡大画像シーンを生成する
    /// </summary>
    /// <param name="image">画像</param>
    /// <param name="IsSearch">It is search</param>
    public static void EvidenceDetailCreate(IVFTexture image, bool IsSearch)
    {
        // Set before the panel is built, so Status already reads Apparent while it is being
        // created.
        EvidenceDetailBuildHelper.Status = EvidenceDetailSceneStatus.Apparent;

        _image = image;
        // The parameter has the same name as the static field, so the class qualifier is needed to
        // assign the field. It must be set before Create, because
        // CreateCloseButtonBackgroundBuilder reads it.
        EvidenceDetailBuildHelper.IsSearch = IsSearch;
        Debug.Log("拡大画像ファイル名:" + _image.FileName);

        //詳細表示パネル作成処理呼び出し
        CreateEvidenceDetailPanel().Create();
    }

    #endregion

    #region PrivateMethod

    /// <summary>
    /// 拡大画像シーンにあるパネルを作成
    /// </summary>
    private static IVFPanelBuilder CreateEvidenceDetailPanel()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.EvidenceDetail;
        builder.Children.Add(CreateBackgroundBuilder());

        // The framework polls this callback; it returns true only after the close button has set
        // IsDestroy.
        builder.IsDestroy += () =>
        {
            return IsDestroy;
        };
        // Resets the flag after teardown so the next panel does not close as soon as it is
        // created.
        builder.AfterDestroy += () =>
        {
            IsDestroy = false;
        };

        return builder;
    }

    /// <summary>
    /// 拡大画像シーンの背景を作成
    /// </summary>
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Sprite = EvidenceBoxAtlas.BgEvidenceDetail;
        // Covers the whole display, casting the float display size to int.
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Position = new VFPosition(0, 0, 0);
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Children.Add(CreateImageBuilder());
        builder.Children.Add(CreateCloseButtonBuilder());
        builder.Children.Add(CreateCloseButtonBackgroundBuilder());

        return builder;
    }

    /// <summary>
    /// 拡大画像シーンの画像を作成
    /// </summary>
    private static IVFGameObjectBuilder CreateImageBuilder()
    {
        //画像の拡大率・移動量計算用フィールド
        VFPosition position = new VFPosition(0, 0, 0);
        // Zoom is held between 1x and 4x. These locals are captured by the closures below, so each
        // built image keeps its own position and scale.
        const float ScaleMax = 4;
        const float ScaleMin = 1;
        float scale = 1;
        float tmpDiff = 0;

        //画像のサイズ取得用
        UITexture texture = null;
        float textureWight = 0;
        float textureHeight = 0;

        //オブジェクト作成
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        //オブジェクトの設定
        builder.NameAndDepth = Depth.Image;
        builder.Texture = _image;
        builder.Position = new VFPosition(0, 0, 0);

        //初期幅設定・高さ取得
        builder.AddSetting = (GameObject gameObject) =>
        {
            // Fixes the width at the configured base width and lets the height follow the
            // texture's aspect ratio. The recorded sizes feed the bounds in Update, and both stay
            // 0 until this has run.
            texture = gameObject.GetComponent<UITexture>();
            texture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            texture.width = VFSettingManager.Config.BaseWidth;
            textureWight = texture.width;
            textureHeight = texture.height;
        };

        //移動操作
        builder.OnDrag += (IList<VFPosition> positionList) =>
        {
            // Fewer than two points give no movement to measure, so the event is ignored.
            if (positionList == null || positionList.Count <= 1)
            {
                return;
            }
            // Only the last two points are used, so each call adds the latest step of the drag to
            // the accumulated position.
            int tmp = positionList.Count - 1;
            var pre = positionList[tmp - 1];
            var current = positionList[tmp];
            float xDiff = current.X - pre.X;
            float yDiff = current.Y - pre.Y;

            position.X += xDiff;
            position.Y += yDiff;
        };

        //ピンチ操作
        builder.OnPinch += (float diff) =>
        {
            // Pinch deltas are summed, and scale changes only in whole steps of 5 units, at 0.005
            // per unit. For example, tmpDiff of 12 adds 10 × 0.005 = 0.05 and leaves 2. A total of
            // -12 takes off 0.05 and leaves -2, because C# % keeps the sign. A total of exactly 5
            // does not trigger, because the test is strict.
            tmpDiff += diff;
            if (Mathf.Abs(tmpDiff) > 5)
            {
                scale += ((tmpDiff - (tmpDiff % 5)) * 0.005f);
                tmpDiff = tmpDiff % 5;
            }

            // Clamps after every pinch, so scale never leaves 1 to 4.
            if (scale > ScaleMax)
            {
                scale = ScaleMax;
            }
            else if (scale < ScaleMin)
            {
                scale = ScaleMin;
            }
        };

        // Update内の処理
        builder.Update += () =>
        {
            // Half the scaled size, because the bounds below treat position as the image's centre.
            float scaleWight = textureWight * scale / 2;
            float scaleHeight = textureHeight * scale / 2;

            //モックのデザインに合わせるため、固定値で制御
            if (builder.Width * scale > VFSettingManager.Config.BaseWidth)
            {
                // When zoomed wider than the base width, this keeps the right edge from moving
                // left of DisplayRight and the left edge from moving right of DisplayLeft. For
                // example, with a half-width of 640 and DisplayRight at 320, X is raised to at
                // least -320. Otherwise the image is centred horizontally.
                if (position.X + scaleWight < ScreenUtil.DisplayRight)
                {
                    position.X = ScreenUtil.DisplayRight - scaleWight;
                }
                if (position.X - scaleWight > ScreenUtil.DisplayLeft)
                {
                    position.X = ScreenUtil.DisplayLeft + scaleWight;
                }
            }
            else
            {
                position.X = 0;
            }

            //モックのデザインに合わせるため、固定値で制御
            if (builder.Height * scale > VFSettingManager.Config.BaseHeight)
            {
                // The vertical bounds leave out the header at the top. At the bottom they leave
                // out the footer plus the 75-unit close-button background, so the image cannot be
                // dragged clear of the visible band between them.
                if (position.Y + scaleHeight < ScreenUtil.DisplayTop - ScreenUtil.HeaderHeight)
                {
                    position.Y = ScreenUtil.DisplayTop - ScreenUtil.HeaderHeight - scaleHeight;

                }
                if (position.Y - scaleHeight > ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight + CloseButtonBackgroundHeight)
                {
                    position.Y = ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight + scaleHeight + CloseButtonBackgroundHeight;
                }
            }
            else
            {
                // When the image is no taller than the base height, it stays centred vertically.
                position.Y = 0;
            }
        };

        // オブジェクトの位置を適用
        builder.UpdatePosition += () =>
        {
            // Called by the framework to apply the position that the handlers and Update keep
            // changing.
            return position;
        };
        // オブジェクトの大きさを適用
        builder.UpdateScale += () =>
        {
            // Scales X and Y evenly and leaves Z at 1.
            return new Vector3(scale, scale, 1);
        };

        return builder;
    }

    /// <summary>
    /// 拡大画像シーンの閉じるボタンを作成
    /// </summary>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = EvidenceBoxAtlas.CloseButton;
        builder.LocalPosition = new VFPosition(5, -303, 0);
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += (GameObject gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            // Setting IsDestroy makes the panel's destroy check return true. Status is set in the
            // same click so other code can see the view is closing.
            IsDestroy = true;
            EvidenceDetailBuildHelper.Status = EvidenceDetailSceneStatus.Destroy;

            //証拠箱を見るを押した場合
            if (EvidenceBoxBuildHelper.IsCheckEvidence)
            {
                FooterBuildHelper.ChangeFooterButtonsState(FooterBuildHelper.EvidenceBoxDisplayState);
            }
            else
            {
                FooterBuildHelper.ChangeFooterButtonsState(FooterBuildHelper.EvidenceSelectSceneState);
            
            }
        };

        return builder;
    }

    /// <summary>
    /// 拡大画像シーンの閉じるボタンの背景を作成
    /// </summary>
    private static IVFGameObjectBuilder CreateCloseButtonBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.CloseButtonBackground;
        builder.Sprite = EvidenceBoxAtlas.BgEvidenceDetail;
        // Uses the same constant height that Update subtracts at the bottom edge, so the image
        // stops above this strip.
        builder.Height = CloseButtonBackgroundHeight;
        builder.Width = (int)480;
        builder.Children.Add(CreateGuidePinchBuilder());

        //検索画面の場合
        if (!IsSearch)
        {
            builder.LocalPosition = new VFPosition(0, -302, 0);

        }
        else
        {
            builder.LocalPosition = new VFPosition(0, -387, 0);
        }
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        return builder;
    }

    /// <summary>
    /// 拡大画像シーンのガイドピンチを作成
    /// </summary>
    private static IVFGameObjectBuilder CreateGuidePinchBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.GuidePinch;
        builder.Sprite = EvidenceBoxAtlas.GuidePinch;
        // Placed to the left, inside the close-button background that is its parent.
        builder.LocalPosition = new VFPosition(-177, 0, 0);


        return builder;
    }
    #endregion
}

/*
 * Shows a two-step confirmation before a doubt part starts. Create opens a first popup, and only
 * that popup's OK button builds and opens a second popup, which adds the episode name; OK on the
 * second popup runs the caller's callback. Each popup keeps its own local isExist flag, captured
 * by a close action. The OK and NO buttons call that action, and the panel's IsDestroy delegate
 * reports the flag, so either button removes its popup. Both popups share the mask, warning label,
 * character sprite and button layout, and differ in background sprite and the episode name label.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 疑惑編注意事項BuildHelper
/// </summary>
public static class StoryMapDoubtAttentionBuildHelper
{
    /// <summary>
    /// 階層定義
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Charm,
        EpisodeName,
        Label,
        NGButton,
        OKButton,
    }

    /// <summary>
    /// 生成
    /// <param name="episodeName">原作名</param>
    /// <param name="callback">OKボタン押下時処理</param>
    /// </summary>
    public static void Create(IVFMessage episodeName, System.Action callback)
    {
        // The second panel is built inside the first panel's OK callback, so it is not created
        // until OK is pressed, and its warning text is read from the session at that moment.
        // Pressing NO on the first panel means the second popup never appears and the caller's
        // callback never runs.
        CreateInitPanel(delegate
        {
            CreateStartPanel(episodeName, callback)
                .Create();
        }).Create();
    }

    /// <summary>
    /// 初期化専用・確認画面を生成
    /// <param name="callback">OKボタン押下時処理</param>
    /// <returns>初期化専用・確認画面Builder</returns>
    /// </summary>
    private static IVFGameObjectBuilder CreateInitPanel(System.Action callback)
    {
        // A local for each call, so each panel has its own flag; close sets it to false, and
        // IsDestroy returns true from then on.
        var isExist = true;
        System.Action close = delegate
        {
            isExist = false;
        };

        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
            Children =
            {
                CreateMask(),
                CreateInitBackground(StoryMapDoubtAttentionAtlas.BgInit, callback, close),
            },
            IsDestroy = delegate
            {
                return !isExist;
            }
        };
    }

    /// <summary>
    /// 確認画面を生成
    /// <param name="episodeName">原作名</param>
    /// <param name="callback">OKボタン押下時処理</param>
    /// <returns>確認画面Builder</returns>
    /// </summary>
    private static IVFGameObjectBuilder CreateStartPanel(IVFMessage episodeName, System.Action callback)
    {
        var isExist = true;
        System.Action close = delegate
        {
            isExist = false;
        };

        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
            Children =
            {
                CreateMask(),
                CreateStartBackground(StoryMapDoubtAttentionAtlas.BgStart, callback, close, episodeName),
            },
            IsDestroy = delegate
            {
                return !isExist;
            }
        };
    }

    /// <summary>
    /// 原作名生成
    /// <param name="episodeName">原作名</param>
    /// <returns>原作名Builder</returns>
    /// </summary>
    private static VFLabelBuilder CreateEpisodeName(IVFMessage episodeName)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.EpisodeName,
            Height = 44,
            Width = 300,
            FontSize = 22,
            FontColor = SiteSettings.SiteColorMain,
            Message = episodeName,
            LocalPosition = new VFPosition(0 ,88),
        };
    }

    /// <summary>
    /// マスク生成
    /// <returns>マスクBuilder</returns>
    /// </summary>
    private static VFGameObjectBuilder CreateMask()
    {
        // Centered at (0, 0) and 100 units larger than the configured base size in each direction;
        // for example, a base width of 640 gives a mask 740 wide.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            LocalPosition = new VFPosition(0, 0),
            Height = VFSettingManager.Config.BaseHeight + 100,
            Width = VFSettingManager.Config.BaseWidth + 100,
        };
    }

    /// <summary>
    /// テキストウィンドウ生成（初期化専用）
    /// <param name="callback">当画面から呼ばれる遷移メソッド</param>
    /// <param name="sprite">スプライト</param>
    /// <returns>テキストウィンドウBuilder</returns>
    /// </summary>
    private static VFGameObjectBuilder CreateInitBackground(IVFSprite sprite, System.Action callback, System.Action close)
    {
        // callback + close makes a multicast delegate that runs callback first and then close. If
        // callback is null, the result is just close; if callback throws, close does not run and
        // the popup stays.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = sprite,
            LocalPosition = new VFPosition(0, 26),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateRoundPlayWarningMessage(),
                CreateCharm(),
                CreateOKButton(callback + close),
                CreateNGButton(close),
            }
        };
    }

    /// <summary>
    /// テキストウィンドウ生成
    /// <param name="callback">当画面から呼ばれる遷移メソッド</param>
    /// <param name="sprite">スプライト</param>
    /// <param name="episodeName">原作名</param>
    /// <returns>テキストウィンドウBuilder</returns>
    /// </summary>
    private static VFGameObjectBuilder CreateStartBackground(IVFSprite sprite, System.Action callback, System.Action close, IVFMessage episodeName)
    {
        // Same layout as the first popup plus the episode name label; its OK button runs the
        // caller's callback before closing.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = sprite,
            LocalPosition = new VFPosition(0, 26),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateRoundPlayWarningMessage(),
                CreateCharm(),
                CreateOKButton(callback + close),
                CreateNGButton(close),
                CreateEpisodeName(episodeName)
            }
        };
    }

    /// <summary>
    /// 注意書きラベル生成
    /// <returns>注意書きラベルBuilder</returns>
    /// </summary>
    private static VFLabelBuilder CreateRoundPlayWarningMessage()
    {
        // The warning text is read from SessionManager when this builder is made, not when the
        // label is shown.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(0, -71),
            Message = new VFMessage(SessionManager.StoryMap.RoundPlayWarningMessage),
            Height = 200,
            Width = 306,
            Font = ResourceFont.MainFont,
            FontSize = 15,
            Alignment = NGUIText.Alignment.Center,
        };
    }

    /// <summary>
    /// キャラ生成
    /// <returns>キャラBuilder</returns>
    /// </summary>
    private static VFGameObjectBuilder CreateCharm()
    {
        // The setup delegate sets the pivot to Top, so the position (146.5, 238) places the
        // sprite's top edge rather than its center. It expects the created object to carry a
        // UIWidget.
        return new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = StoryMapDoubtAttentionAtlas.Charm,
            Position = new VFPosition(146.5f, 238),
            Animation = new CharmRightAnimation()
        };
    }
    /// <summary>
    /// OKボタン生成
    /// <param name="action">OK押下時処理</param>
    /// <returns>OKボタンBuilder</returns>
    /// </summary>
    private static VFButtonBuilder CreateOKButton(System.Action action)
    {
        // OK and NO share the row at y -151, with OK on the left at x -69 and NO on the right at x
        // 74.
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.OKButton,
            Sprite = StoryMapDoubtAttentionAtlas.ButtonOK,
            Position = new VFPosition(-69, -151),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_01,
            OnClick = action
        };
    }

    /// <summary>
    /// NOボタン生成
    /// <param name="action">NO押下時処理</param>
    ///<returns>NOボタンBuilder</returns>
    /// </summary>
    private static VFButtonBuilder CreateNGButton(System.Action action)
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.NGButton,
            Sprite = StoryMapDoubtAttentionAtlas.ButtonNG,
            Position = new VFPosition(74, -151),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_01,
            OnClick = action
        };
    }
}

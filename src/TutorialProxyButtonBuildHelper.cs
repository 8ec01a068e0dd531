/*
 * Creates a panel holding a single button whose position, width and height come from a TutorialDto
 * and whose click runs the dto's OnClickAction; no sprite is assigned to it. The panel closes when
 * the static IsDestroy flag turns true through Destroy. The flag is cleared on Create and again
 * after destruction. The same file also holds TutorialTexture, a set of static textures from the
 * tutorial texture directory.
 */
using LANNEZO.Core;
using UnityEngine;

public class TutorialProxyButtonBuildHelper
{
    // Widgetの深度
    private enum Depth
    {
        ProxyButton = 0,
    }

    /// <summary>
    /// チュートリアル代理ボタン生成
    /// </summary>
    /// <param name="dto">スクリプト設定用DTO</param>
    public static void Create(TutorialDto dto)
    {
        // Cleared first so that a Destroy call made while no panel existed does not close the new
        // panel the first time it is polled.
        IsDestroy = false;
        CreatePanel(dto).Create();
    }

    /// <summary>
    /// チュートリアルウィンドウをゲーム途中で消去したい場合に実行する。
    /// </summary>
    public static void Destroy()
    {
        // Only sets the flag. The panel goes away when its IsDestroy check next reads true.
        IsDestroy = true;
    }

    private static IVFPanelBuilder CreatePanel(TutorialDto dto)
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.TutorialProxyButton
        };

        builder.Children.Add(CreateProxyButtonBuilder(dto));

        // Reads the static field, so one Destroy call affects every panel built here that is still
        // alive.
        builder.IsDestroy += () =>
            {
                return IsDestroy;
            };

        builder.AfterDestroy += () =>
            {
                // Clears the flag after destruction so the next Create starts from false.
                IsDestroy = false;
            };

        return builder;
    }

    private static IVFGameObjectBuilder CreateProxyButtonBuilder(TutorialDto dto)
    {
        // A null dto throws NullReferenceException here.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.ProxyButton,
                Position = dto.ProxyButtonPosition,
                Width = dto.ProxyButtonWidth,
                Height = dto.ProxyButtonHeight
        };

        // Without an action the button is still created and no click handler is attached. The
        // missing action is only logged, together with the dto's TutorialNumber.
        if (dto.OnClickAction != null)
        {
            builder.OnClick += dto.OnClickAction;
        }
        else
        {
            Debug.Log("Tutorial TutorialProxyButtonBuildHelper Error : " + dto.TutorialNumber + " 代理ボタンのActionが指定されていません");
        }

        return builder;
    }
    
    /// <summary>
    /// One flag shared by every panel from CreatePanel. It starts false, so a panel is kept until
    /// Destroy is called.
    /// </summary>
    private static bool IsDestroy;
}


/// <summary>
/// The textures are created in textual order when the class is first used. Each one names a file in
/// ResourceDirectory.TutorialTexture, and the fields are shared, read-only references.
/// </summary>
public static class TutorialTexture
{
    #region チュートリアル画像
    /// <summary>
    /// 下矢印
    /// </summary>
    public static readonly IVFTexture ArrowDown = new VFTexture("object_tutorial_arrow_down.png", ResourceDirectory.TutorialTexture);

    /// <summary>
    /// 右下矢印
    /// </summary>
    public static readonly IVFTexture ArrowLowerRight = new VFTexture("object_tutorial_arrow_lower_right.png", ResourceDirectory.TutorialTexture);

    /// <summary>
    /// 右矢印
    /// </summary>
    public static readonly IVFTexture ArrowRight = new VFTexture("object_tutorial_arrow_right.png", ResourceDirectory.TutorialTexture);

    /// <summary>
    /// 上矢印
    /// </summary>
    public static readonly IVFTexture ArrowUp = new VFTexture("object_tutorial_arrow_up.png", ResourceDirectory.TutorialTexture);

    /// <summary>
    /// 左上矢印
    /// </summary>
    public static readonly IVFTexture ArrowUpperLeft = new VFTexture("object_tutorial_arrow_upper_left.png", ResourceDirectory.TutorialTexture);

    /// <summary>
    /// 右上矢印
    /// </summary>
    public static readonly IVFTexture ArrowUpperRight = new VFTexture("object_tutorial_arrow_upper_right.png", ResourceDirectory.TutorialTexture);

    /// <summary>
    /// 黒丸マスク
    /// </summary>
    public static readonly IVFTexture MaskBlack = new VFTexture("bg_tutorial_mask_slice.png", ResourceDirectory.TutorialTexture);

    /// <summary>
    /// エビデンスバーハイライト
    /// </summary>
    public static readonly IVFTexture EvidenceBarHilite = new VFTexture("object_tutorial_evidencebar_hilite.png", ResourceDirectory.TutorialTexture);

    #endregion

    #region STORY SELECTION
    /// <summary>
    /// ストーリー選択：チェックハイライト
    /// </summary>
    public static readonly IVFTexture StorySelectionCheckHilite = new VFTexture("object_tutorial_selection_check.png", ResourceDirectory.TutorialTexture);

    /// <summary>
    /// ストーリー選択：選択肢ポップアップ
    /// </summary>
    public static readonly IVFTexture StorySelectionMiniPopup = new VFTexture("object_tutorial_doubt_choice_base.png", ResourceDirectory.TutorialTexture);

    /// <summary>
    /// ストーリーマップ ラブリーポップアップ 無料
    /// </summary>
    public static readonly IVFTexture StoryMapLoveMiniPopup1 = new VFTexture("object_tutorial_love_part_free.png", ResourceDirectory.TutorialTexture);

    /// <summary>
    /// ストーリーマップ ラブリーポップアップ 続きから
    /// </summary>
    public static readonly IVFTexture StoryMapLoveMiniPopup2 = new VFTexture("object_tutorial_love_part_continue.png", ResourceDirectory.TutorialTexture);
    #endregion

    #region ラブリーモード
    /// <summary>
    /// Loveハイライトボタン
    /// </summary>
    public static readonly IVFTexture StoryMapLoveButtonHilire = new VFTexture("object_tutorial_button_hilite_lovepart.png", ResourceDirectory.TutorialTexture);
    #endregion

    #region ストーリーマップチュートリアル疑惑
    /// <summary>
    /// ストーリーマップ：疑惑ガイド
    /// </summary>
    public static readonly IVFTexture StoryMapDoubtGuide = new VFTexture("object_tutorial_guide_storymap_doubt.png", ResourceDirectory.TutorialTexture);

    /// <summary>
    /// ストーリーマップ：疑惑終了後読むをマスクしたやつ
    /// </summary>
    public static readonly IVFTexture StoryMapDoubtEndReadButtonMask = new VFTexture("object_tutorial_button_mask_storymap.png", ResourceDirectory.TutorialTexture);

    /// <summary>
    /// EndExplainチュートリアル：黒マスク
    /// </summary>
    public static readonly IVFTexture EndExplainMask = new VFTexture("object_end_explain_tutorial_mask.png", ResourceDirectory.TutorialTexture);

    /// <summary>
    /// EndExplainチュートリアル：ハイライト
    /// </summary>
    public static readonly IVFTexture EndExplainHilite = new VFTexture("object_end_explain_tutorial_effect.png", ResourceDirectory.TutorialTexture);
    #endregion

}

/*
 * Builds the header panel for the story talk screen: a sliced header bar HeaderHeight (53) units
 * tall and as wide as the configured base width. It holds a centred, bold, single-line white title
 * label. Any caller-supplied option builders are appended as children after the label.
 * CreateHeaderPanel is the only entry point, and it wraps the bar in a panel at the Control depth.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ストーリーモードのトーク画面のヘッダーをビルドするヘルパークラス
/// </summary>
public static class StoryChatHeaderBuildHelper {

    /// <summary> ヘッダーの高さ </summary>
    public const int HeaderHeight = 53;

    /// <summary> ビルドを生成 </summary>
    public static IVFPanelBuilder CreateHeaderPanel(
        IVFMessage headerTitle,
        IList<IVFGameObjectBuilder> headerOptionList
    ) {

        VFPanelBuilder vfPanelBuilder = new VFPanelBuilder {

            NameAndDepth = PanelDepth.Control,

            Children = {
                CreateHeaderBarBuilder(headerOptionList, headerTitle)
            }
        };

        return vfPanelBuilder;
    }

    /// <summary> ヘッダー部分のビルドを生成  </summary>
    private static IVFGameObjectBuilder CreateHeaderBarBuilder(
        IList<IVFGameObjectBuilder> headerOptionList,

        // ヘッダーのタイトル
        IVFMessage headerTitle) {

        // Vertical placement example: with BodyAreaTop at 400, the bar's centre sits at y = 400 -
        // 26 = 374.
        VFGameObjectBuilder headerBarBuilder = new VFGameObjectBuilder {

            NameAndDepth = StoryChatDepth.HeaderBar,
            Sprite = StoryChatAtlas.Header,
            SpriteType = UIBasicSprite.Type.Sliced,

            Width = VFSettingManager.Config.BaseWidth,
            Height = HeaderHeight,
            // 26は黄緑色の行動モード用タブの高さの半分
            LocalPosition = new VFPosition(0f, ScreenUtil.BodyAreaTop - 26f, 0f),

            Children = {
                CreateHeaderLabel(headerTitle) }
        };

        // オプション用ボタン群
        if (headerOptionList != null && headerOptionList.Count > 0) {
            // A null or empty option list is skipped, leaving the title label as the only child.
            // Options are added after the label, so they follow it in Children order.
            headerBarBuilder.Children.AddRange(headerOptionList);
        }

        return headerBarBuilder;
    }

    /// <summary> ビルドを生成  </summary>
    private static IVFGameObjectBuilder CreateHeaderLabel(IVFMessage headerTitle) {

        // MaxLine 1 with ResizeHeight keeps the title to one line while the label's height adapts
        // to the font; the width matches the bar.
        VFLabelBuilder headerLabelBuilder = new VFLabelBuilder {
            NameAndDepth = StoryChatDepth.HeaderLabel,
            // 太字にするタグを付ける
            Message = StringUtil.AddBoldTags(headerTitle),
            Font = ResourceFont.MainFont,
            FontSize = 20,
            FontColor = Color.white,
            Width = VFSettingManager.Config.BaseWidth,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ResizeHeight
        };

        return headerLabelBuilder;
    }
}

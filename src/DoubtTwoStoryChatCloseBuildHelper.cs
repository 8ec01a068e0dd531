/*
 * Builds the story-chat footer and its close button. The button's click either asks before leaving
 * to my page (search mode) or returns to the story. The footer's rendered height is kept in
 * Height, and DisplayFlag decides whether the button is visible.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Pairs the post being read with the GameObject it belongs under.
/// </summary>
public class DoubtTwoStoryChatReadMarkDto
{
    public DoubtTwoStoryChatPostDto ReadingPost { get; set; }
    public GameObject Parent { get; set; }
}

public static class DoubtTwoStoryChatCloseBuildHelper
{
    public static float Height { get; private set; }
    public static bool DisplayFlag { get; set; }

    public static IVFPanelBuilder CreatePanelBuilder()
    {
        //　常に新しい開発では他ページで滞在しているときにオフにした場合、呼ばれないので常時呼ばれるここでチェックを行う。
        if (!SessionManager.DoubtTwoStoryChatTalk.IsInit)
        {
            // The first build after IsInit is cleared hides the close button. Later builds keep
            // whatever DisplayFlag was set to.
            DisplayFlag = false;
            SessionManager.DoubtTwoStoryChatTalk.IsInit = true;
        }

        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.StoryChatFooter;
        builder.Children.Add(CreateBackgroundBuilder());
        return builder;
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder(gameObject =>
        {
            // この情報でReadMaskPanelの高さを決めている為、描画完了後に計算をするように変更
            Height = gameObject.GetComponent<UISprite>().localSize.y;
        });
        builder.NameAndDepth = StoryChatDepth.CloseFooterBackground;
        builder.Sprite = StoryChatAtlas.Footer;
        builder.SpriteType = UIBasicSprite.Type.Tiled;
        // In search mode the footer is anchored to the screen bottom; otherwise it sits at a fixed
        // y of -296.5.
        if (SessionManager.DoubtTwoStoryChatTalk.IsSearch)
        {
            builder.LocalPosition = new VFPosition(VFPositionType.Bottom, null, 0);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0, -296.5f, 0);
        }
        // Stretched to the display width, truncated to int, with the Tiled sprite repeating across
        // it.
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Children.Add(CreateCloseButtonBuilder());
        return builder;
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        // Computed once when the builder is made, so a later RegStep change is not seen by
        // IsEnabled until the footer is rebuilt.
        var isEnabled = false;
        if (!SessionManager.DoubtTwoStoryChatTalk.IsSearch)
        {
            isEnabled = true;   // Newの場合では常にReadをできるようにする
        }
        else if (SessionManager.UserStatus.RegStep >= RegStep.DoubtTwoTutorialResultInvestigationTalkEnd)
        {
            isEnabled = true;   // 検索結果の読了ステップより後ならばReadボタンを表示
        }
        else
        {
            isEnabled = false;
        }
        
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = StoryChatDepth.CloseButton;
        builder.Sprite = StoryChatAtlas.CloseButton;
        builder.LocalPosition = new VFPosition(-190, 0, 0);
        builder.OnClick += () =>
        {
            // 検索シーンかNewシーンかでReadボタンの挙動を変更
            if (SessionManager.DoubtTwoStoryChatTalk.IsSearch)
            {
                // The yes callback moves to my page; the other button is given a null callback.
                PopupBuildHelper.CreateCommonYesNoPopup(Message.StoryChatCloseLabel, PopUpAtlas.ButtonPopupMypage, PopUpAtlas.ButtonPopupContinue, () =>
                {
                    SceneMoveUtil.MyPageSceneMove();
                }, null, PopUpAtlas.CommonMaskBackground);
            }
            else
            {
                StoryManager.BackToStory();
            }
        };
        builder.IsEnabled += () => isEnabled;
        // Read through a lambda, so visibility follows DisplayFlag's current value each time the
        // builder checks it.
        builder.IsVisible += () => DisplayFlag;
        return builder;
    }
}

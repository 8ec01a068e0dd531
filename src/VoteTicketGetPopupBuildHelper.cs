/*
 * Builds and shows a one-button popup whose image and count come from SessionManager. Create
 * assembles a panel holding a full-screen mask, a rotating popup base with an OK button, and a
 * login-bonus effect prefab, then instantiates it at once. In the DoubtPart and DoubtTwo seasons
 * the base also carries a count label. Closing works through a shared flag that the OK button sets
 * and the panel's IsDestroy returns; afterClose, when not null, is added to AfterDestroy. The
 * session values must be set before Create.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 票配布ポップアップ生成ヘルパー
/// </summary>
public static class VoteTicketGetPopupBuildHelper
{
    /// <summary>
    /// 階層
    /// </summary>
    private enum Depth
    {
        Mask,
        PopupBase,
        Label,
        OKButton,
    }
    public static void Create(Action afterClose)
    {
        CreatePanelBuilder(afterClose).Create();
    }

    private static IVFGameObjectBuilder CreatePanelBuilder(Action afterClose)
    {
        // The OK button's close action and IsDestroy both capture this flag, so one press marks
        // the whole panel for removal, mask and effect included.
        bool isDestroy = false;
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.CommonPopup;
        builder.Children.Add(CreateMaskBuilder());
        builder.Children.Add(CreatePopupBaseBuilder(() => isDestroy = true));
        builder.Children.Add(CreatePrefabBuilder());
        builder.IsDestroy += () => isDestroy;
        // A null afterClose is simply not attached.
        if (afterClose != null)
        {
            builder.AfterDestroy += afterClose;
        }

        return builder;
    }

    /// <summary>
    /// マスク
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        return builder;
    }

    /// <summary>
    /// ポップアップベースの生成
    /// </summary>
    /// <returns>生成したベース</returns>
    private static IVFGameObjectBuilder CreatePopupBaseBuilder(Action close)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.PopupBase;
        builder.Texture = SessionManager.Judge.JudgeCardGetPopupBase;
        builder.Animation = new PopupRotateAnimation();
        builder.Children.Add(CreateOKButtonBuilder(close));

        // Both seasons add the same label; for any other season the popup shows no count.
        if (SessionManager.Story.SeasonId == SeasonId.DoubtPart)
        {
            builder.Children.Add(CreateJudgeCardCountBuilder());
        }
        else if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
        {
            builder.Children.Add(CreateJudgeCardCountBuilder());
        }
        return builder;
    }
    private static IVFGameObjectBuilder CreateJudgeCardCountBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        if (SessionManager.Story.SeasonId == SeasonId.DoubtPart)
        {
            // Each season reads its count from its own session object: AppealTime for DoubtPart
            // and DoubtTwoAppealTime for DoubtTwo.
            builder.Message = new VFMessage(SessionManager.AppealTime.GetJudgeCardCount.ToString());
        }
        else if (SeasonId.DoubtTwo == SessionManager.Story.SeasonId)
        {
            builder.Message = new VFMessage(SessionManager.DoubtTwoAppealTime.GetJudgeCardCount.ToString());
        }
        builder.Position = new VFPosition(-41.3f, 20.5f, 0f);
        builder.FontSize = 90;
        builder.FontColor = Color.white;
        return builder;
    }

    /// <summary>
    /// OKボタンの生成
    /// </summary>
    /// <returns>生成したボタン</returns>
    private static IVFGameObjectBuilder CreateOKButtonBuilder(Action close)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.OKButton;
        builder.Sprite = PopUpAtlas.ButtonPopupOK;
        builder.Position = new VFPosition(0, -98, 0);
        // The close action sets the panel's isDestroy flag.
        builder.OnClick += close;
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        // The setup lambda sets the prefab's UIPanel depth to 101. GetComponent returns null when
        // there is no UIPanel, so the prefab must have one.
        var builder = new VFPrefabBuilder(gameObject => {
            var panel = gameObject.GetComponent<UIPanel>();
            panel.depth = 101;
        });
        var loginBonusEffectPrefab = new LoginBonusEffectPrefab();
        builder.Name = "LoginBonusEffect";
        builder.Prefab = loginBonusEffectPrefab;
        builder.LocalPosition = new VFPosition(0, 62, 0);
        return builder;
    }
}

/*
 * Builds a one-panel popup that says the judge event has ended. A background with a popup
 * animation carries a banner, a message showing the end time, and a button that returns to My
 * Page. PanelList makes a new builder tree on every access. The banner, label and button are
 * children of the background, so their positions are relative to it. Judge state is read from
 * SessionManager.Judge while building. The button clears the display flag and two prefs stores
 * before it leaves the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class JudgeFinishScene : AbstractVFScene
{
    private enum Depth
    {
        Background,
        Banner,
        Label,
        Button
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var panelList = new List<IVFPanelBuilder>();
            panelList.Add(CreatePanelBuilder());
            return panelList;
        }
    }

    private IVFPanelBuilder CreatePanelBuilder()
    {
        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.PopupControl;
        panel.Children.Add(CreateBackgroundBuilder());

        return panel;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.Texture = new DlTexture("bg_judge_end_popup.png");
        background.Animation = new PopupAnimation();
        background.LocalPosition = new VFPosition(0, 26, 0);
        background.Children.Add(CreateJudgeBannarBuilder());
        background.Children.Add(CreateJudgeFinishLabelBuilder());
        background.Children.Add(CreateButtonBuilder());

        return background;
    }

    private IVFGameObjectBuilder CreateJudgeBannarBuilder()
    {
        var banner = new VFGameObjectBuilder();
        // The banner uses CloseJudgeId when it is positive and falls back to JudgeId otherwise.
        // For example, CloseJudgeId 3 loads "bar_judge_status_result_detail_common_3.png", and 0
        // uses JudgeId instead.
        if (SessionManager.Judge.CloseJudgeId > 0)
        {
            banner.Texture = new DlTexture("bar_judge_status_result_detail_common_" + SessionManager.Judge.CloseJudgeId + ".png");
        }
        else
        {
            banner.Texture = new DlTexture("bar_judge_status_result_detail_common_" + SessionManager.Judge.JudgeId + ".png");
        }
        banner.NameAndDepth = Depth.Banner;
        banner.LocalPosition = new VFPosition(0, 233, 0);
        banner.LocalScale = new Vector3(0.84f, 0.84f);

        return banner;
    }

    private IVFGameObjectBuilder CreateJudgeFinishLabelBuilder()
    {
        var label = new VFLabelBuilder();
        label.NameAndDepth = Depth.Label;
        label.Width = 350;
        label.Height = 100;
        label.FontSize = 18;
        label.LocalPosition = new VFPosition(0, 14, 0);
        // DateTime.Parse uses the current culture and throws if JudgeEndDate is null or not a
        // date, so building this label fails on bad session data. The format pads only the minutes
        // to two digits.
        DateTime dt = DateTime.Parse(SessionManager.Judge.JudgeEndDate);
        label.Message = new VFMessage(string.Format(Message.EventFinish.Message, dt.ToString("M月d日 H:mm")));

        return label;
    }

    private IVFGameObjectBuilder CreateButtonBuilder()
    {
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.Button;
        button.Texture = new DlTexture("button_popup_mypage_large.png");
        button.AddSetting += ButtonUtility.PressedScaleUpEffect;
        button.LocalPosition = new VFPosition(0, -270, 0);
        button.OnClick += () =>
        {
            // The flag is cleared and the prefs are reset before the scene move, so the state is
            // already updated when My Page loads.
            SessionManager.Judge.IsJudgeSceneDisplay = false;

            // 説明文が復活しないように
            StorySnsPrefs.ResetPrefs();
            EvidenceBarPrefs.ResetPrefs();
            SceneMoveUtil.MyPageSceneMoveFromJudge();
        };

        return button;
    }
}

/*
 * Builds the appeal-time question screen: one panel holding the question label and three choice
 * buttons, plus a looping LWF character animation when the question type is 2. Each builder's
 * creation callback stores its GameObject in SessionManager.AppealTime, where other code can reach
 * it. Both panels share the IsSelectionDestroy flag as their destroy condition, so setting that
 * flag tears them down together. A button click records which choice was made and its question and
 * choice ids from that choice's JSON, then calls AppealTimeHelper.GetResultOfAppeal.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.Lwf;

public class AppealTimeSelectionBuildHelper
{
    #region 定数

    /// <summary>
    /// Values passed as NameAndDepth to child builders; Label sits above Button. QuestionBase and
    /// Target are not used in this file.
    /// </summary>
    private enum Depth
    {
        QuestionBase = 0,
        Target = 1,
        Button = 2,
        Label = 3,
    }

    #endregion

    #region パネル

    /// <summary>
    /// Resets shared state, builds the selection panel, adds the character animation only for
    /// question type 2, and loads the selection animation last, after both builders have run.
    /// </summary>
    public void Create()
    {
        // Both IsDestroy conditions read this flag, so it must start false for the new round; the
        // object references are cleared so none left from an earlier round remain.
        SessionManager.AppealTime.IsSelectionDestroy = false;
        SessionManager.AppealTime.Balloon = null;
        SessionManager.AppealTime.Character = null;
        SessionManager.AppealTime.ChoiceA = null;
        SessionManager.AppealTime.ChoiceB = null;
        SessionManager.AppealTime.ChoiceC = null;

        CreateAppealTimeSelectionPanel().Create(null);

        // Other question types get no animation panel, so Character stays null for them.
        if (SessionManager.AppealTime.QuestionType == 2)
        {
            CreateAppealTargetSwfPanelBuilder().Create(null);
        }

        AppealTimeAnimationBuildHelper.LoadSelectionAnimation();
    }

    /// <summary>
    /// 選択肢パネル
    /// </summary>    
    private IVFPanelBuilder CreateAppealTimeSelectionPanel()
    {
        // The panel is built with a null callback, so no GameObject is recorded for the panel
        // itself, only for its children.
        var ret = new VFPanelBuilder(null);
        ret.NameAndDepth = PanelDepth.AppealTimeSelection;
        ret.Children.Add(CreateQuestionTextLabelBuilder());
        ret.Children.Add(CreateChoiceAButtonBuilder());
        ret.Children.Add(CreateChoiceBButtonBuilder());
        ret.Children.Add(CreateChoiceCButtonBuilder());

        // Destruction follows the shared flag rather than anything local to this panel; the LWF
        // panel uses the same condition.
        ret.IsDestroy += () => SessionManager.AppealTime.IsSelectionDestroy;
        // Clears the same state that Create resets, so after teardown the session holds no
        // references to destroyed objects and the flag is false again.
        ret.AfterDestroy += () =>
        {
            SessionManager.AppealTime.IsSelectionDestroy = false;
            SessionManager.AppealTime.Balloon = null;
            SessionManager.AppealTime.Character = null;
            SessionManager.AppealTime.ChoiceA = null;
            SessionManager.AppealTime.ChoiceB = null;
            SessionManager.AppealTime.ChoiceC = null;
        };

        return ret;
    }

    private IVFGameObjectBuilder CreateQuestionTextLabelBuilder()
    {
        // The question label is what gets stored as Balloon.
        var ret = new VFLabelBuilder(gameObject =>
        {
            SessionManager.AppealTime.Balloon = gameObject;
        });

        ret.NameAndDepth = Depth.Label;
        ret.Message = new VFMessage(SessionManager.AppealTime.Body);
        ret.Font = ResourceFont.MainFont;
        ret.FontSize = 25;
        ret.Height = 80;
        ret.Width = 400;
        ret.Alignment = NGUIText.Alignment.Center;
        ret.MaxLine = 2;
        ret.FontColor = Color.black;
        // Every selection element starts at ScreenUtil.OffscreenPosition; nothing in this file
        // moves them on screen.
        ret.LocalPosition = ScreenUtil.OffscreenPosition;

        return ret;
    }

    #endregion

    #region ボタン

    /// <summary>
    /// 選択肢A
    /// </summary>
    private IVFGameObjectBuilder CreateChoiceAButtonBuilder()
    {
        // The creation callback records the button as ChoiceA; B and C follow the same pattern
        // with their own fields.
        var ret = new VFButtonBuilder(gameObject =>
        {
            SessionManager.AppealTime.ChoiceA = gameObject;
        });

        ret.NameAndDepth = Depth.Button;
        ret.Sprite = AppealTimeAtlas.ChoiceAButton;
        ret.SpriteType = UIBasicSprite.Type.Sliced;
        ret.Width = 406;
        ret.LocalPosition = ScreenUtil.OffscreenPosition;
        ret.SE = ResourceSE.SE_03;
        ret.Children.Add(CreateChoiceATextLabelBuilder());
        // Session values are written before GetResultOfAppeal is called, so the result request
        // sees this choice. A missing id key yields 0.
        ret.OnClick += () =>
        {
            SessionManager.AppealTime.MaskValidFlag = true;
            // Choice holds the button index: 0 for A, 1 for B, 2 for C.
            SessionManager.AppealTime.Choice = 0;
            SessionManager.AppealTime.QuestionId = SessionManager.AppealTime.ChoiceAInfo.GetInt(AppealTimeHelper.JsonKey.m_appeal_time_question_id, 0);
            SessionManager.AppealTime.ChosenChoiceId = SessionManager.AppealTime.ChoiceAInfo.GetInt(AppealTimeHelper.JsonKey.m_appeal_time_choice_id, 0);
            AppealTimeHelper.GetResultOfAppeal();
        };
        return ret;
    }

    /// <summary>
    /// Child label of button A: one line, 300 wide inside the 406-wide button, shifted 35 units
    /// right of the button's origin.
    /// </summary>
    private IVFGameObjectBuilder CreateChoiceATextLabelBuilder()
    {
        var ret = new VFLabelBuilder(null);
        ret.NameAndDepth = Depth.Label;
        // A missing body key gives an empty label rather than failing.
        ret.Message = new VFMessage(SessionManager.AppealTime.ChoiceAInfo.GetString(AppealTimeHelper.JsonKey.body, string.Empty));
        ret.Font = ResourceFont.MainFont;
        ret.FontSize = 18;
        ret.Height = 50;
        ret.Width = 300;
        ret.Alignment = NGUIText.Alignment.Center;
        ret.MaxLine = 1;
        ret.FontColor = Color.black;
        ret.LocalPosition = new VFPosition(35f, 0f, 0f);
        return ret;
    }

    /// <summary>
    /// 選択肢B
    /// </summary>
    private IVFGameObjectBuilder CreateChoiceBButtonBuilder()
    {
        // Same as choice A but stores ChoiceB and reads ChoiceBInfo.
        var ret = new VFButtonBuilder(gameObject =>
        {
            SessionManager.AppealTime.ChoiceB = gameObject;
        });

        ret.NameAndDepth = Depth.Button;
        ret.Sprite = AppealTimeAtlas.ChoiceBButton;
        ret.SpriteType = UIBasicSprite.Type.Sliced;
        ret.Width = 406;
        ret.LocalPosition = ScreenUtil.OffscreenPosition;
        ret.SE = ResourceSE.SE_03;
        ret.Children.Add(CreateChoiceBTextLabelBuilder());
        ret.OnClick += () =>
        {
            SessionManager.AppealTime.MaskValidFlag = true;
            // Index 1 marks choice B.
            SessionManager.AppealTime.Choice = 1;
            SessionManager.AppealTime.QuestionId = SessionManager.AppealTime.ChoiceBInfo.GetInt(AppealTimeHelper.JsonKey.m_appeal_time_question_id, 0);
            SessionManager.AppealTime.ChosenChoiceId = SessionManager.AppealTime.ChoiceBInfo.GetInt(AppealTimeHelper.JsonKey.m_appeal_time_choice_id, 0);
            AppealTimeHelper.GetResultOfAppeal();
        };
        return ret;
    }

    private IVFGameObjectBuilder CreateChoiceBTextLabelBuilder()
    {
        var ret = new VFLabelBuilder(null);
        ret.NameAndDepth = Depth.Label;
        // Text comes from ChoiceBInfo's body, or an empty string if it is missing.
        ret.Message = new VFMessage(SessionManager.AppealTime.ChoiceBInfo.GetString(AppealTimeHelper.JsonKey.body, string.Empty));
        ret.Font = ResourceFont.MainFont;
        ret.FontSize = 18;
        ret.Height = 50;
        ret.Width = 300;
        ret.Alignment = NGUIText.Alignment.Center;
        ret.MaxLine = 1;
        ret.FontColor = Color.black;
        ret.LocalPosition = new VFPosition(35f, 0f, 0f);
        return ret;
    }

    /// <summary>
    /// 選択肢C
    /// </summary>
    private IVFGameObjectBuilder CreateChoiceCButtonBuilder()
    {
        // Same as choice A but stores ChoiceC and reads ChoiceCInfo.
        var ret = new VFButtonBuilder(gameObject =>
        {
            SessionManager.AppealTime.ChoiceC = gameObject;
        });

        ret.NameAndDepth = Depth.Button;
        ret.Sprite = AppealTimeAtlas.ChoiceCButton;
        ret.SpriteType = UIBasicSprite.Type.Sliced;
        ret.Width = 406;
        ret.LocalPosition = ScreenUtil.OffscreenPosition;
        ret.SE = ResourceSE.SE_03;
        ret.Children.Add(CreateChoiceCTextLabelBuilder());
        ret.OnClick += () =>
        {
            SessionManager.AppealTime.MaskValidFlag = true;
            // Index 2 marks choice C.
            SessionManager.AppealTime.Choice = 2;
            SessionManager.AppealTime.QuestionId = SessionManager.AppealTime.ChoiceCInfo.GetInt(AppealTimeHelper.JsonKey.m_appeal_time_question_id, 0);
            SessionManager.AppealTime.ChosenChoiceId = SessionManager.AppealTime.ChoiceCInfo.GetInt(AppealTimeHelper.JsonKey.m_appeal_time_choice_id, 0);
            AppealTimeHelper.GetResultOfAppeal();
        };
        return ret;
    }

    private IVFGameObjectBuilder CreateChoiceCTextLabelBuilder()
    {
        var ret = new VFLabelBuilder(null);
        ret.NameAndDepth = Depth.Label;
        // Text comes from ChoiceCInfo's body, or an empty string if it is missing.
        ret.Message = new VFMessage(SessionManager.AppealTime.ChoiceCInfo.GetString(AppealTimeHelper.JsonKey.body, string.Empty));
        ret.Font = ResourceFont.MainFont;
        ret.FontSize = 18;
        ret.Height = 50;
        ret.Width = 300;
        ret.Alignment = NGUIText.Alignment.Center;
        ret.MaxLine = 1;
        ret.FontColor = Color.black;
        ret.LocalPosition = new VFPosition(35f, 0f, 0f);
        return ret;
    }

    #endregion

    /// <summary>
    /// ターゲットのアニメーションパネル
    /// </summary>
    private IVFPanelBuilder CreateAppealTargetSwfPanelBuilder()
    {
        // Builds the character animation panel; the created object is stored as Character.
        var ret = new VFLwfBuilder(gameObject =>
        {
            SessionManager.AppealTime.Character = gameObject;
        });

        ret.NameAndDepth = PanelDepth.AppealTimeLwf;
        // The animation file named by SwfFileName is loaded from the persistent download
        // directory, not from bundled resources.
        ret.Lwf = new VFResourceLwf(SessionManager.AppealTime.SwfFileName, VFDownloadDirectory.Persistent);
        // The animation loops until the panel is destroyed.
        ret.IsRepeat = true;
        // Uses the same flag as the selection panel, so the animation goes away with the choices.
        ret.IsDestroy += () => SessionManager.AppealTime.IsSelectionDestroy;
        return ret;
    }
}

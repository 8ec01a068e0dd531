/*
 * Builds the appeal-time choice screen as builder trees. One panel holds a question label and
 * three choice buttons, and a separate looping LWF panel shows the character. Each builder's
 * creation callback stores its object in the shared SessionManager.DoubtTwoAppealTime session, so
 * other code can reach the balloon, character and buttons. A click records the pick in that
 * session and then calls DoubtTwoAppealTimeHelper.GetResultOfAppeal. Both panels report the
 * session's IsSelectionDestroy through IsDestroy, so that one flag governs both. The selection
 * panel's AfterDestroy clears the flag and the stored references.
 */
using System;
using UnityEngine;
using LANNEZO;
using LANNEZO.Core;
using LANNEZO.Lwf;

public class DoubtTwoAppealTimeSelectionBuildHelper
{
    /// <summary>
    /// Values passed as NameAndDepth to the child label and button builders below.
    /// </summary>
    enum Depth
    {
        QuestionBase,
        Target,
        Button,
        Label
    }

    /// <summary>
    /// Clears the shared destroy flag and moves the selection animation controller's object back to
    /// its local origin.
    /// </summary>
    public void Create()
    {
        // Reset here so that panels built afterwards don't read a true value left over from an
        // earlier round through IsDestroy.
        SessionManager.DoubtTwoAppealTime.IsSelectionDestroy = false;

        var obj = DoubtTwoAppealTimeAnimationBuildHelper.SelectionAnimationController;
        obj.gameObject.transform.localPosition = Vector3.zero;
    }

    #region DoubtTwoAppealTimeAppealTimeSelection Panel
    /// <summary>
    /// Children are added in order: the question label first, then buttons A, B and C.
    /// </summary>
    public IVFPanelBuilder CreateAppealTimeSelectionPanel()
    {
        var builder = new VFPanelBuilder(null);
        builder.NameAndDepth = PanelDepth.AppealTimeSelection;

        builder.Children.Add(CreateQuestionTextLabelBuilder()); 

        builder.Children.Add(CreateChoiceAButtonBuilder());
        builder.Children.Add(CreateChoiceBButtonBuilder());
        builder.Children.Add(CreateChoiceCButtonBuilder());
        
        // The lambda reads the session flag each time it is evaluated, so IsDestroy follows the
        // flag's current value. The SWF panel uses the same expression.
        builder.IsDestroy += () => SessionManager.DoubtTwoAppealTime.IsSelectionDestroy;
        // Setting the flag back to false keeps the next selection from starting in the destroyed
        // state. The references nulled here are the ones the creation callbacks filled, including
        // Character, which the SWF panel builder sets.
        builder.AfterDestroy += () =>
        {
            SessionManager.DoubtTwoAppealTime.IsSelectionDestroy = false;

            SessionManager.DoubtTwoAppealTime.Balloon = null;
            SessionManager.DoubtTwoAppealTime.Character = null;                          
            SessionManager.DoubtTwoAppealTime.ChoiceA = null;
            SessionManager.DoubtTwoAppealTime.ChoiceB = null;
            SessionManager.DoubtTwoAppealTime.ChoiceC = null; 
        };

        return builder;
    }

    IVFGameObjectBuilder CreateQuestionTextLabelBuilder()
    {
        // The callback receives the created label object and keeps it as Balloon.
        var builderForBalloon = new VFLabelBuilder(gameObject =>
        {
           SessionManager.DoubtTwoAppealTime.Balloon = gameObject;           
        });

        builderForBalloon.NameAndDepth = Depth.Label;
        // Body is read when this builder is made, so it must be set before
        // CreateAppealTimeSelectionPanel is called.
        builderForBalloon.Message = new VFMessage(SessionManager.DoubtTwoAppealTime.Body);
        builderForBalloon.Font = ResourceFont.MainFont;
        builderForBalloon.FontSize = 25;
        builderForBalloon.Height = 80;
        builderForBalloon.Width = 400;
        builderForBalloon.Alignment = NGUIText.Alignment.Center;
        builderForBalloon.MaxLine = 2;
        builderForBalloon.FontColor = Color.black;
        // The label and all three buttons start at ScreenUtil.OffscreenPosition, so they stay out
        // of view until something else moves them.
        builderForBalloon.LocalPosition = ScreenUtil.OffscreenPosition;

        return builderForBalloon;
    }

    IVFGameObjectBuilder CreateChoiceAButtonBuilder()
    {
        var builderForButton = new VFButtonBuilder(gameObject =>
        {
            SessionManager.DoubtTwoAppealTime.ChoiceA = gameObject;
        });

        builderForButton.NameAndDepth = Depth.Button;
        builderForButton.Texture = DoubtTwoAppealTimeTexture.ChoiceAButton;
        builderForButton.LocalPosition = ScreenUtil.OffscreenPosition;
        builderForButton.SE = ResourceSE.SE_03;
        builderForButton.Children.Add(CreateChoiceATextLabelBuilder());
        // Every session field is written before GetResultOfAppeal is called, so that call sees
        // this pick. The ids come from ChoiceAInfo, with 0 passed to GetInt as the fallback.
        builderForButton.OnClick += () =>
        {
            SessionManager.DoubtTwoAppealTime.MaskValidFlag = true;

            // Choice holds the zero-based button index: A is 0, B is 1 and C is 2.
            SessionManager.DoubtTwoAppealTime.Choice = 0;
            SessionManager.DoubtTwoAppealTime.QuestionId = SessionManager.DoubtTwoAppealTime.ChoiceAInfo.GetInt(DoubtTwoAppealTimeHelper.JsonKey.m_doubt2_appeal_time_question_id, 0);
            SessionManager.DoubtTwoAppealTime.ChosenChoiceId = SessionManager.DoubtTwoAppealTime.ChoiceAInfo.GetInt(DoubtTwoAppealTimeHelper.JsonKey.m_doubt2_appeal_time_choice_id, 0);

            DoubtTwoAppealTimeHelper.GetResultOfAppeal();
        };

        return builderForButton;
    }

    IVFGameObjectBuilder CreateChoiceATextLabelBuilder()
    {
        var builderForLabel = new VFLabelBuilder(null);
        builderForLabel.NameAndDepth = Depth.Label;
        // The button text is the choice's body entry, with an empty string as the fallback.
        builderForLabel.Message = new VFMessage(SessionManager.DoubtTwoAppealTime.ChoiceAInfo.GetString(DoubtTwoAppealTimeHelper.JsonKey.body, string.Empty));
        builderForLabel.Font = ResourceFont.MainFont;
        builderForLabel.FontSize = 18;
        builderForLabel.Height = 50;
        builderForLabel.Width = 300;
        builderForLabel.Alignment = NGUIText.Alignment.Center;
        builderForLabel.MaxLine = 1;
        builderForLabel.FontColor = Color.black;
        // The label is a child of the button, so this position is relative to the button: 35 on x
        // shifts the text right of the button's origin.
        builderForLabel.LocalPosition = new VFPosition(35.0f, 0, 0);
        return builderForLabel;
    }

    IVFGameObjectBuilder CreateChoiceBButtonBuilder()
    {
        var builderForButton = new VFButtonBuilder(gameObject =>
        {
            SessionManager.DoubtTwoAppealTime.ChoiceB = gameObject;
        });

        builderForButton.NameAndDepth = Depth.Button;
        builderForButton.Texture = DoubtTwoAppealTimeTexture.ChoiceBButton;

        // Only button B sets a sliced sprite type. A and C keep whatever the builder uses by
        // default.
        builderForButton.SpriteType = UIBasicSprite.Type.Sliced;
        builderForButton.LocalPosition = ScreenUtil.OffscreenPosition;
        builderForButton.SE = ResourceSE.SE_03;
        builderForButton.Children.Add(CreateChoiceBTextLabelBuilder());
        builderForButton.OnClick += () =>
        {
            SessionManager.DoubtTwoAppealTime.MaskValidFlag = true;

            // Index 1 marks button B, and both ids are read from ChoiceBInfo.
            SessionManager.DoubtTwoAppealTime.Choice = 1;
            SessionManager.DoubtTwoAppealTime.QuestionId = SessionManager.DoubtTwoAppealTime.ChoiceBInfo.GetInt(DoubtTwoAppealTimeHelper.JsonKey.m_doubt2_appeal_time_question_id, 0);
            SessionManager.DoubtTwoAppealTime.ChosenChoiceId = SessionManager.DoubtTwoAppealTime.ChoiceBInfo.GetInt(DoubtTwoAppealTimeHelper.JsonKey.m_doubt2_appeal_time_choice_id, 0);

            DoubtTwoAppealTimeHelper.GetResultOfAppeal();
        };

        return builderForButton;
    }

    IVFGameObjectBuilder CreateChoiceBTextLabelBuilder()
    {
        var builderForLabel = new VFLabelBuilder(null);
        builderForLabel.NameAndDepth = Depth.Label;
        builderForLabel.Message = new VFMessage(SessionManager.DoubtTwoAppealTime.ChoiceBInfo.GetString(DoubtTwoAppealTimeHelper.JsonKey.body, string.Empty));
        builderForLabel.Font = ResourceFont.MainFont;
        builderForLabel.FontSize = 18;
        builderForLabel.Height = 50;
        builderForLabel.Width = 300;
        builderForLabel.Alignment = NGUIText.Alignment.Center;
        builderForLabel.MaxLine = 1;
        builderForLabel.FontColor = Color.black;
        builderForLabel.LocalPosition = new VFPosition(35.0f, 0, 0);
        return builderForLabel;
    }

    IVFGameObjectBuilder CreateChoiceCButtonBuilder()
    {
        var builderForButton = new VFButtonBuilder(gameObject =>
        {
            SessionManager.DoubtTwoAppealTime.ChoiceC = gameObject;
        });

        builderForButton.NameAndDepth = Depth.Button;
        builderForButton.Texture = DoubtTwoAppealTimeTexture.ChoiceCButton;
        builderForButton.LocalPosition = ScreenUtil.OffscreenPosition;
        builderForButton.SE = ResourceSE.SE_03;
        builderForButton.Children.Add(CreateChoiceCTextLabelBuilder());
        builderForButton.OnClick += () =>
        {
            SessionManager.DoubtTwoAppealTime.MaskValidFlag = true;

            // Index 2 marks button C, and both ids are read from ChoiceCInfo.
            SessionManager.DoubtTwoAppealTime.Choice = 2;
            SessionManager.DoubtTwoAppealTime.QuestionId = SessionManager.DoubtTwoAppealTime.ChoiceCInfo.GetInt(DoubtTwoAppealTimeHelper.JsonKey.m_doubt2_appeal_time_question_id, 0);
            SessionManager.DoubtTwoAppealTime.ChosenChoiceId = SessionManager.DoubtTwoAppealTime.ChoiceCInfo.GetInt(DoubtTwoAppealTimeHelper.JsonKey.m_doubt2_appeal_time_choice_id, 0);

            DoubtTwoAppealTimeHelper.GetResultOfAppeal();
        };

        return builderForButton;
    }

    IVFGameObjectBuilder CreateChoiceCTextLabelBuilder()
    {
        var builderForLabel = new VFLabelBuilder(null);
        builderForLabel.NameAndDepth = Depth.Label;
        builderForLabel.Message = new VFMessage(SessionManager.DoubtTwoAppealTime.ChoiceCInfo.GetString(DoubtTwoAppealTimeHelper.JsonKey.body, string.Empty));
        builderForLabel.Font = ResourceFont.MainFont;
        builderForLabel.FontSize = 18;
        builderForLabel.Height = 50;
        builderForLabel.Width = 300;
        builderForLabel.Alignment = NGUIText.Alignment.Center;
        builderForLabel.MaxLine = 1;
        builderForLabel.FontColor = Color.black;
        builderForLabel.LocalPosition = new VFPosition(35.0f, 0, 0);
        return builderForLabel;
    }

    #endregion

    #region SWF Panel
    /// <summary>
    /// The character animation is loaded from SwfFileName in the persistent download directory and
    /// plays on repeat. Its callback stores the object as Character.
    /// </summary>
    public IVFPanelBuilder CreateAppealTargetSwfPanelBuilder()
    {
        var builderForLwf = new VFLwfBuilder(gameObject =>
        {
           SessionManager.DoubtTwoAppealTime.Character = gameObject;
        });

        builderForLwf.NameAndDepth = PanelDepth.AppealTimeLwf;
        builderForLwf.Lwf = new VFResourceLwf(SessionManager.DoubtTwoAppealTime.SwfFileName, VFDownloadDirectory.Persistent);
        builderForLwf.IsRepeat = true;

        // This panel has no AfterDestroy of its own. Character is cleared by the selection panel's
        // AfterDestroy, which is driven by the same flag.
        builderForLwf.IsDestroy += () => SessionManager.DoubtTwoAppealTime.IsSelectionDestroy;

        return builderForLwf;
    }
    #endregion
}

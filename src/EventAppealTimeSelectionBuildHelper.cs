/*
 * Builds the choice screen for an appeal question: one panel holds the question text and four
 * choice buttons, A to D, each with its own text label, and a second, looping LWF panel shows the
 * character. All shared state lives in SessionManager.EventAppealTime. Builder callbacks store the
 * created GameObjects there, the labels read their text from it, and a click writes the picked
 * choice back, then calls SelectionButtonClickCallback and
 * EventAppealTimeHelper.GetResultOfEventAppeal. Both panels are removed once
 * IsEventSelectionDestroy becomes true. The LWF panel's creation callback has to run before
 * Create, so that the character reference and its saved position exist.
 */
using UnityEngine;

using LANNEZO;
using LANNEZO.Core;
using LANNEZO.Lwf;

public class EventAppealTimeSelectionBuildHelper {
    /// <summary>
    /// Every choice click invokes this with no null check, so it must be assigned before any button
    /// can be pressed. It runs after the ids are recorded and before the result request.
    /// </summary>
    public System.Action SelectionButtonClickCallback;
    /// <summary>
    /// The character's local position at the moment the LWF object was created, captured before the
    /// object is sent offscreen. Create rebuilds the on-screen position from this value.
    /// </summary>
    private Vector3 LWFPosition = new Vector3(); 
    /// <summary>
    /// Values passed as NameAndDepth for the widgets built here. Only Label and Button are used in
    /// this class.
    /// </summary>
    private enum Depth {
        QuestionBase = 0, 
        Target = 1,
        Button = 2,
        Label = 3,
        Texture = 4  
    };

    /// <summary>
    /// Prepares the screen for display. It clears the destroy flag so both panels stay alive and
    /// puts the selection animation at its local origin. For question type 2 only, it brings the
    /// character back from offscreen; with any other type the character stays where the LWF
    /// callback put it.
    /// </summary>
    public void Create(){
        SessionManager.EventAppealTime.IsEventSelectionDestroy = false;

        EventAppealTimeAnimationBuildHelper.SelectionAnimationController.gameObject.transform.localPosition = Vector3.zero;

        if(SessionManager.EventAppealTime.EventQuestionType == 2){
            // LWFPosition is changed in place, so the 20-unit lift adds up. With a saved y of 100,
            // the first call places the character at y 120, and a second call without a rebuild
            // places it at y 140.
            LWFPosition.Set(LWFPosition.x, LWFPosition.y + 20, LWFPosition.z);
            SessionManager.EventAppealTime.EventCharacter.transform.localPosition = LWFPosition;
        }

    }

    /// <summary>
    /// Returns the selection panel. Its children are the question label and buttons A to D, and
    /// each button carries its own child label.
    /// </summary>
    public IVFPanelBuilder CreateEventAppealTimeSelectionPanel(){
        var builder = new VFPanelBuilder{
            NameAndDepth = PanelDepth.AppealTimeSelection,
            Children = {
                this.CreateQuestionTextLabelBuilder(),
                this.CreateChoiceAButtonBuilder(),
                this.CreateChoiceBButtonBuilder(),
                this.CreateChoiceCButtonBuilder(),
                this.CreateChoiceDButtonBuilder()
            }
        };
        // The panel builder polls this. The selection panel and the LWF panel share this flag, so
        // both report destroyable at the same time.
        builder.IsDestroy += () => SessionManager.EventAppealTime.IsEventSelectionDestroy;
        // Resets the flag so a later screen is not torn down at once. It also nulls the balloon,
        // character and choice A to C references held in the session.
        builder.AfterDestroy += () => {
            SessionManager.EventAppealTime.IsEventSelectionDestroy = false;
            SessionManager.EventAppealTime.EventBalloon = null;
            SessionManager.EventAppealTime.EventCharacter = null;
            SessionManager.EventAppealTime.EventChoiceA = null;
            SessionManager.EventAppealTime.EventChoiceB = null;
            SessionManager.EventAppealTime.EventChoiceC = null;
            return;
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateQuestionTextLabelBuilder() {
        // The constructor callback receives the created label and stores it as EventBalloon. The
        // text is EventBody after StringUtil.ReplaceUserName, limited to two lines in a 400 by 80
        // box, and the label starts at the offscreen position.
        var builder = new VFLabelBuilder(gameObj => {SessionManager.EventAppealTime.EventBalloon = gameObj;}) {
            NameAndDepth = EventAppealTimeSelectionBuildHelper.Depth.Label,
            Message = new VFMessage(StringUtil.ReplaceUserName(SessionManager.EventAppealTime.EventBody)),
            Font    = ResourceFont.MainFont,
            FontSize = 25,
            Height = 80,
            Width = 400,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 2,
            FontColor = Color.black,
            LocalPosition = ScreenUtil.OffscreenPosition,
        };
        return builder;
    }

    /// <summary>
    /// Choice A's button is 406 wide and starts offscreen, and its GameObject is stored in
    /// EventChoiceA. The B, C and D builders differ only in texture, stored field, info dictionary
    /// and choice index.
    /// </summary>
    private IVFGameObjectBuilder CreateChoiceAButtonBuilder() {
        var builder = new VFButtonBuilder(gameObj => {SessionManager.EventAppealTime.EventChoiceA = gameObj;}){
            NameAndDepth = EventAppealTimeSelectionBuildHelper.Depth.Button,
            Texture   = EventAppealTimeTexture.ChoiceA,
            Width     = 406,
            LocalPosition = ScreenUtil.OffscreenPosition,
            SE = ResourceSE.SE_03,
            Children = {
                this.CreateChoiceATextLabelBuilder()
            }
        };
        // Sets the mask flag, records index 0 for choice A, and copies the question id and the
        // choice id from EventChoiceAInfo, using 0 as the fallback argument. Only then does it run
        // the callback and request the result, so both ids are already set when they run.
        builder.OnClick += () => {
            SessionManager.EventAppealTime.EventMaskValidFlag = true;
            SessionManager.EventAppealTime.EventChoice = 0;
            SessionManager.EventAppealTime.EventQuestionId = SessionManager.EventAppealTime.EventChoiceAInfo.GetInt((System.Enum)EventAppealTimeHelper.JsonKey.m_event_appeal_time_question_id, 0);
            SessionManager.EventAppealTime.EventChosenChoiceId = SessionManager.EventAppealTime.EventChoiceAInfo.GetInt((System.Enum)EventAppealTimeHelper.JsonKey.m_event_appeal_time_choice_id, 0);
            SelectionButtonClickCallback();
            EventAppealTimeHelper.GetResultOfEventAppeal();
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateChoiceATextLabelBuilder() {
        // Child label of button A, placed at x 35 inside the button. It is 300 wide and limited to
        // one line, and its text is event_body from EventChoiceAInfo, with an empty string as the
        // fallback.
        var builder = new VFLabelBuilder() {
            NameAndDepth = EventAppealTimeSelectionBuildHelper.Depth.Label,
            Message = new VFMessage(SessionManager.EventAppealTime.EventChoiceAInfo.GetString((System.Enum)EventAppealTimeHelper.JsonKey.event_body, string.Empty)),
            Font    = ResourceFont.MainFont,
            FontSize = 18,
            Height = 50,
            Width = 300,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = Color.black,
            LocalPosition = new VFPosition(35,0,0)
        };
        return builder;
    }

    /// <summary>
    /// Same as choice A, but with the ChoiceB texture and stored in EventChoiceB.
    /// </summary>
    private IVFGameObjectBuilder CreateChoiceBButtonBuilder() {
        var builder = new VFButtonBuilder(gameObj => {SessionManager.EventAppealTime.EventChoiceB = gameObj;}){
            NameAndDepth = EventAppealTimeSelectionBuildHelper.Depth.Button,
            Texture   = EventAppealTimeTexture.ChoiceB,
            Width     = 406,
            LocalPosition = ScreenUtil.OffscreenPosition,
            SE = ResourceSE.SE_03,
            Children = {
                this.CreateChoiceBTextLabelBuilder()
            }
        };
        // Records index 1 and reads both ids from EventChoiceBInfo.
        builder.OnClick += () => {
            SessionManager.EventAppealTime.EventMaskValidFlag = true;
            SessionManager.EventAppealTime.EventChoice = 1;
            SessionManager.EventAppealTime.EventQuestionId = SessionManager.EventAppealTime.EventChoiceBInfo.GetInt((System.Enum)EventAppealTimeHelper.JsonKey.m_event_appeal_time_question_id, 0);
            SessionManager.EventAppealTime.EventChosenChoiceId = SessionManager.EventAppealTime.EventChoiceBInfo.GetInt((System.Enum)EventAppealTimeHelper.JsonKey.m_event_appeal_time_choice_id, 0);
            SelectionButtonClickCallback();
            EventAppealTimeHelper.GetResultOfEventAppeal();
        };
        return builder;
    }

    /// <summary>
    /// Text comes from EventChoiceBInfo's event_body.
    /// </summary>
    private IVFGameObjectBuilder CreateChoiceBTextLabelBuilder() {
        var builder = new VFLabelBuilder() {
            NameAndDepth = EventAppealTimeSelectionBuildHelper.Depth.Label,
            Message = new VFMessage(SessionManager.EventAppealTime.EventChoiceBInfo.GetString((System.Enum)EventAppealTimeHelper.JsonKey.event_body, string.Empty)),
            Font    = ResourceFont.MainFont,
            FontSize = 18,
            Height = 50,
            Width = 300,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = Color.black,
            LocalPosition = new VFPosition(35,0,0)
        };
        return builder;
    }

    /// <summary>
    /// Same layout, with the ChoiceC texture and stored in EventChoiceC.
    /// </summary>
    private IVFGameObjectBuilder CreateChoiceCButtonBuilder() {
        var builder = new VFButtonBuilder(gameObj => {SessionManager.EventAppealTime.EventChoiceC = gameObj;}){
            NameAndDepth = EventAppealTimeSelectionBuildHelper.Depth.Button,
            Texture   = EventAppealTimeTexture.ChoiceC,
            Width     = 406,
            LocalPosition = ScreenUtil.OffscreenPosition,
            SE = ResourceSE.SE_03,
            Children = {
                this.CreateChoiceCTextLabelBuilder()
            }
        };
        // Records index 2 and reads both ids from EventChoiceCInfo.
        builder.OnClick += () => {
            SessionManager.EventAppealTime.EventMaskValidFlag = true;
            SessionManager.EventAppealTime.EventChoice = 2;
            SessionManager.EventAppealTime.EventQuestionId = SessionManager.EventAppealTime.EventChoiceCInfo.GetInt((System.Enum)EventAppealTimeHelper.JsonKey.m_event_appeal_time_question_id, 0);
            SessionManager.EventAppealTime.EventChosenChoiceId = SessionManager.EventAppealTime.EventChoiceCInfo.GetInt((System.Enum)EventAppealTimeHelper.JsonKey.m_event_appeal_time_choice_id, 0);
            SelectionButtonClickCallback();
            EventAppealTimeHelper.GetResultOfEventAppeal();
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateChoiceCTextLabelBuilder() {
        var builder = new VFLabelBuilder() {
            NameAndDepth = EventAppealTimeSelectionBuildHelper.Depth.Label,
            Message = new VFMessage(SessionManager.EventAppealTime.EventChoiceCInfo.GetString((System.Enum)EventAppealTimeHelper.JsonKey.event_body, string.Empty)),
            Font    = ResourceFont.MainFont,
            FontSize = 18,
            Height = 50,
            Width = 300,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = Color.black,
            LocalPosition = new VFPosition(35,0,0)
        };
        return builder;
    }

    /// <summary>
    /// Same layout, with the ChoiceD texture and stored in EventChoiceD.
    /// </summary>
    private IVFGameObjectBuilder CreateChoiceDButtonBuilder() {
        var builder = new VFButtonBuilder(gameObj => {SessionManager.EventAppealTime.EventChoiceD = gameObj;}){
            NameAndDepth = EventAppealTimeSelectionBuildHelper.Depth.Button,
            Texture   = EventAppealTimeTexture.ChoiceD,
            Width     = 406,
            LocalPosition = ScreenUtil.OffscreenPosition,
            SE = ResourceSE.SE_03,
            Children = {
                this.CreateChoiceDTextLabelBuilder()
            }
        };
        // Records index 3 and reads both ids from EventChoiceDInfo.
        builder.OnClick += () => {
            SessionManager.EventAppealTime.EventMaskValidFlag = true;
            SessionManager.EventAppealTime.EventChoice = 3;
            SessionManager.EventAppealTime.EventQuestionId = SessionManager.EventAppealTime.EventChoiceDInfo.GetInt((System.Enum)EventAppealTimeHelper.JsonKey.m_event_appeal_time_question_id, 0);
            SessionManager.EventAppealTime.EventChosenChoiceId = SessionManager.EventAppealTime.EventChoiceDInfo.GetInt((System.Enum)EventAppealTimeHelper.JsonKey.m_event_appeal_time_choice_id, 0);
            SelectionButtonClickCallback();
            EventAppealTimeHelper.GetResultOfEventAppeal();
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateChoiceDTextLabelBuilder() {
        var builder = new VFLabelBuilder() {
            NameAndDepth = EventAppealTimeSelectionBuildHelper.Depth.Label,
            Message = new VFMessage(SessionManager.EventAppealTime.EventChoiceDInfo.GetString((System.Enum)EventAppealTimeHelper.JsonKey.event_body, string.Empty)),
            Font    = ResourceFont.MainFont,
            FontSize = 18,
            Height = 50,
            Width = 300,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = Color.black,
            LocalPosition = new VFPosition(35,0,0)
        };
        return builder;
    }

    /// <summary>
    /// Builds the character panel from EventSwfFileName in the persistent download directory, with
    /// its animation set to repeat.
    /// </summary>
    public IVFPanelBuilder CreateEventAppealTargetSwfPanelBuilder() {
        // On creation, stores the object as EventCharacter, saves its current local position into
        // LWFPosition, and then moves it offscreen. This order matters: moving it first would save
        // the offscreen position instead.
        var builder = new VFLwfBuilder(gameObj => {SessionManager.EventAppealTime.EventCharacter = gameObj; this.LWFPosition = gameObj.transform.localPosition; gameObj.transform.localPosition = ScreenUtil.OffscreenPosition.Position;} ) {
            NameAndDepth = PanelDepth.AppealTimeLwf,
            Lwf = new VFResourceLwf(SessionManager.EventAppealTime.EventSwfFileName, VFDownloadDirectory.Persistent),
            IsRepeat = true
        };

        // Shares the selection panel's destroy flag, so both panels go away together. No
        // AfterDestroy cleanup is attached here.
        builder.IsDestroy += () => SessionManager.EventAppealTime.IsEventSelectionDestroy;
        return builder;
    }
}

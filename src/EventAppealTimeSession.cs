/*
 * Holds the state of one appeal-time event session, mostly as plain auto-properties: question and
 * choice data, created UI objects, results, items and fever status. The selection builder reads
 * the question data from here and writes the click results and GameObjects back.
 */
using LANNEZO.Core;
using System.Collections.Generic;
using UnityEngine;

public class EventAppealTimeSession {
    public bool IsEventStartAnimation { get; set; }

    /// <summary>
    /// Always 5, since the getter returns a constant and there is no setter.
    /// </summary>
    public int EventMaxStamina{ get { return 5;}}

    public bool     EventMaskValidFlag                  { get; set; }
    public bool     EventMissionFlag                    { get; set; }
    /// <summary>
    /// A public field rather than a property, so it stays null until something assigns it.
    /// </summary>
    public List<EventAppealTimeItemDto> EventItemInfo; 
    public bool     TutorialFlag                        { get; set; }
    public bool     TutorialResultFlag                  { get; set; }
    public int      EventMotedoHurdle                   { get; set; }
    public int      EventQuestionType                   { get; set; }
    public string   EventSwfFileName                    { get; set; }
    public string   EventBody                           { get; set; }
    public string   EventGenreFileName                  { get; set; }

    /// <summary>
    /// Per-choice data, read with the helper's JSON keys for question id, choice id and event_body,
    /// which is the button text.
    /// </summary>
    public VFJsonDictionary EventChoiceAInfo            { get; set; }
    public VFJsonDictionary EventChoiceBInfo            { get; set; }
    public VFJsonDictionary EventChoiceCInfo            { get; set; }
    public VFJsonDictionary EventChoiceDInfo            { get; set; }
    public int      EventQuestionId                     { get; set; }
    public int      EventChosenChoiceId                 { get; set; }
    public List<int> EventUsedItemIdList                { get; set; }
    public int      EventQuestionIdForDeleteQuestion    { get; set; }
    /// <summary>
    /// Index of the clicked choice, 0 to 3 for A to D, set by the selection buttons together with
    /// EventQuestionId and EventChosenChoiceId.
    /// </summary>
    public int      EventChoice                         { get; set; }
    /// <summary>
    /// Filled by the selection builders' creation callbacks. The selection panel's AfterDestroy
    /// sets Balloon, Character and ChoiceA to ChoiceC back to null.
    /// </summary>
    public GameObject EventBalloon                      { get; set; }
    public GameObject EventCharacter                    { get; set; }
    public GameObject EventChoiceA                      { get; set; }
    public GameObject EventChoiceB                      { get; set; }
    public GameObject EventChoiceC                      { get; set; }
    public GameObject EventChoiceD                      { get; set; }
    /// <summary>
    /// While true, the selection and LWF panels report they can be destroyed. Create and the
    /// selection panel's AfterDestroy set it back to false.
    /// </summary>
    public bool IsEventSelectionDestroy                 { get; set; }
    public int EventSuccessType                         { get; set; }
    public string EventCharaImageFileName               { get; set; }
    public string EventCommentFileName                  { get; set; }
    public int EventReceivedMotedo                      { get; set; }
    public string EventIconFileName                     { get; set; }
    public string EventRandomCommentBody                { get; set; }
    public bool EventHurdleClearFlag                    { get; set; }
    public int EventRanking                             { get; set; }
    /// <summary>
    /// True only when the question type is 1 and the success type is 2. For example, type 2 with
    /// success type 2 gives false, and so does type 1 with success type 1.
    /// </summary>
    public bool IsEventNormalExcellent { 
        get {
            if (EventQuestionType == 1 && EventSuccessType == 2) {
                return true;
            }
            return false;
        }
    }
    
    public EventAppealTimeHelper.EventFeverRate ItemFeverRateTop    { get; set; }
    public EventAppealTimeHelper.EventFeverRate ItemFeverRateResult { get; set; }
    public int ItemFeverLeftTopTime                     { get; set; }
    public int ItemFeverLeftResultTime                  { get; set; }
    public int GetJudgeCardCount                        { get; set; }
    public int EventExchangeStatus                      { get; set; }
    public bool EventFeverStartFlag                     { get; set; }
    public string EventFeverText                        { get; set; }
    public string EventFeverEndDate                     { get; set; }
    public string EventFeverBackGroundFileName          { get; set; }
    public string EventTopBackGroundFileName            { get; set; }
    public bool EventEntryFeverStartFlag                { get; set; }
}

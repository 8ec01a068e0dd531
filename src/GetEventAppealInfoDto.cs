/*
 * Holds event appeal information as plain auto-properties with no logic; the values are assigned
 * and read elsewhere.
 */
using LANNEZO.Core;
using System.Collections.Generic;

public class GetEventAppealInfoDto
{
    /// <summary>
    /// Each // comment in this class describes the property on the line above it, not the one
    /// below. ItemFeverRate uses the EventFeverRate type nested in EventAppealTimeHelper.
    /// </summary>
    public bool EventMissionFlagFromWeb { get; set; }
    //イベント特設段位認定開始を表すフラグ
    public int EventMotedoHurdleFromWeb { get; set; }
    //今回合格すべき段位を100倍した値
    public int EventQuestionTypeFromWeb { get; set; }
    //イベント特設段位認定問題作成用の問題種類を表す値
    public string EventSwfFileNameFromWeb { get; set; }
    //室内で表示する案内キャラ演出swfのファイル名
    public string EventBodyFromWeb { get; set; }
    //演出用セリフ
    public VFJsonArray EventChoicesInfoFromWeb { get; set; }
    //前回の悩んだ結果から選んで欲しい選択肢の配列
    public string EventGenreFileNameFromWeb { get; set; }
    //選択肢の自出部分に表示する疑惑の種類の写真ファイル名
    public bool TutorialFlagFromWeb { get; set; }
    //チュートリアルを表示するかどうかのフラグ
    public List<EventAppealTimeItemDto> EventItemsInfoFromWeb { get; set; }
    //需要パーセントに乗算するアイテムの持つ乗算値とその残り時間の一覧

    //フィーバーの倍率
    public EventAppealTimeHelper.EventFeverRate ItemFeverRate { get; set; }
    //使用したアイテムによって出現するフィーバーの情報
    public int ItemFeverLeftTime { get; set; }
    //フィーバーの残り時間

    public string TopBackGroundFileName { get; set; }
    //トップ画面の背景の画像ファイル文字列


    public string EventEntryFeverRate { get; set; }
    //参加条件によって出現するフィーバーの情報
    public string EventEntryFeverLimitComment { get; set; }
    //フィーバー表記をいつまで有効にするかの文字列
    public bool IsEventEntryFever { get; set; }
    //EventEntryFeverの値を知らせるフラグ
}

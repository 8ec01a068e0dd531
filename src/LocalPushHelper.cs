/*
 * Reserves and cancels Android local notifications. Each request is built as a VFJsonDictionary
 * keyed by JsonKey members, serialized to JSON, and passed to a static method of a Java class
 * through Unity's AndroidJavaClass. SetInstallAfterPush queues three notifications in one call,
 * pairing each tag's message and delay through two dictionaries that share the same tag keys. The
 * stamina pair reserves a five-minute notification under its own tag, or cancels it under that
 * same tag.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class LocalPushHelper
{
    private enum JsonKey
    { 
        message,//: string プッシュメッセージ
        tag,    //: int プッシュの判別用 
        time    //:long プッシュまでの時間[秒]
    }
    private enum TagType  
    { 
        TagInstallAfterThreeDays = 1,//インストール後3日
        TagInstallAfterSevenDays = 2,//インストール後7日
        TagInstallAfterTenDays = 3,//インストール後10日
        TagStaminaRecover = 4//スタミナ回復
    }
    /// <summary>
    /// SetInstallAfterPush iterates these keys and looks each one up in TimeSpanDic, so a tag added
    /// here without a matching delay there throws KeyNotFoundException.
    /// </summary>
    private static IDictionary<TagType, string> MessageDic = new Dictionary<TagType, string>
    {
        {TagType.TagInstallAfterThreeDays, Message.PushInstallAfterDayThree.Message},
        {TagType.TagInstallAfterSevenDays, Message.PushInstallAfterDaySeven.Message},
        {TagType.TagInstallAfterTenDays, Message.PushInstallAfterDayTen.Message}
    };
    /// <summary>
    /// The values are strings, and the comments spell out their arithmetic, e.g. 60*60*24*3 = 259200.
    /// </summary>
    const string TimeSpanThreeDay = "259200";//3日後 (60*60*24*3)
    const string TimeSpanSevenDay = "604800";//7日後 (60*60*24*7)
    const string TimeSpanTenDay = "864000";//10日後 (60*60*24*10)
    /// <summary>
    /// Delays are kept as strings of seconds, so the time field is written as text while the tag
    /// field is written as an int.
    /// </summary>
    private static IDictionary<TagType, string> TimeSpanDic = new Dictionary<TagType, string>
    {
        {TagType.TagInstallAfterThreeDays, TimeSpanThreeDay},
        {TagType.TagInstallAfterSevenDays, TimeSpanSevenDay},
        {TagType.TagInstallAfterTenDays, TimeSpanTenDay}
    };

    /// <summary>
    /// The stamina delay has no dictionary entry because it is only used by SetStaminaRecoverPush,
    /// which sets its own message and tag directly.
    /// </summary>
    const string TimeSpanStaminaRecover = "300";//5分後(60*5)

    /// <summary>
    /// Each read builds a new AndroidJavaClass, and both callers dispose it in a using block right
    /// after their single static call, releasing the Java class reference.
    /// </summary>
    private static AndroidJavaClass AlartSender {
        get {
            return new AndroidJavaClass("com.voltage.g.doubt.AlartSender");
        }
    }

    private static void reserveLocalPush(string json)
    {
        using (AndroidJavaClass sender = AlartSender)
        {
            sender.CallStatic("localPushInJava", json);
        }
    }
    private static void cancelLocalPush(string json)
    {
        using (AndroidJavaClass sender = AlartSender)
        {
            sender.CallStatic("localPushCancelInJava", json);
        }
    }

    public static void SetInstallAfterPush()
    {
        // One reservation is sent per key, so the three install-based notifications go out as
        // three separate JSON payloads.
        foreach (TagType key in MessageDic.Keys)
        {
            VFJsonDictionary priority = new VFJsonDictionary();
            priority[JsonKey.message] = MessageDic[key];
            priority[JsonKey.tag] = (int)key;
            priority[JsonKey.time] = TimeSpanDic[key];
            reserveLocalPush(priority.Json);
        }
    }
    public static void SetStaminaRecoverPush()
    {
        VFJsonDictionary priority = new VFJsonDictionary();
        priority[JsonKey.message] = Message.PushStaminaRecover.Message;
        priority[JsonKey.tag] = (int)TagType.TagStaminaRecover;
        priority[JsonKey.time] = TimeSpanStaminaRecover;
       
        reserveLocalPush(priority.Json);
    }

    public static void CancelStaminaRecoverPush()
    {
        VFJsonDictionary priority = new VFJsonDictionary();
        // A cancel request carries only the tag field, with no message or time.
        priority[JsonKey.tag] = (int)TagType.TagStaminaRecover;
 
        cancelLocalPush(priority.Json);
    }
}

using LANNEZO.Core;
using System;
/// <summary>
/// SNS用の遷移情報を保持するクラス
/// </summary>
public class StorySnsSceneDto {
    /// <summary>
    /// SNS内部で遷移した際のメイン画面
    /// </summary>
    public bool BaseFlag {
        // Marks the main screen reached within the SNS.
        get;
        set;
    }
    /// <summary>
    /// スクロールの位置情報
    /// </summary>
    public float ScrolledOffsetY {
        get;
        set;
    }
    /// <summary>
    /// ヘッダーに表示するタイトル
    /// </summary>
    public IVFMessage HeaderTitle {
        get;
        set;
    }
    /// <summary>
    /// ストーリーSNSの種類
    /// </summary>
    public StorySnsType Type {
        get;
        set;
    }
    /// <summary>
    /// タイムラインID
    /// </summary>
    public int? TimelineId {
        // Null means no timeline is set for this screen.
        get;
        set;
    }
    /// <summary>
    /// 投稿ID
    /// </summary>
    public int? PostId {
        // Null means no post is set for this screen.
        get;
        set;
    }
}

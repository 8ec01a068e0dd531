using LANNEZO.Core;
/// <summary>
/// ストーリーSNS「Your フレンドLink」のデータを保持するクラス
/// </summary>
public class StorySnsTimelineLinkDto {
    /// <summary>
    /// The timeline id is fixed at construction and may be null.
    /// </summary>
    public StorySnsTimelineLinkDto(int? timelineId) {
        TimelineId = timelineId;
    }

    /// <summary>
    /// 名前
    /// </summary>
    public string Name {
        get;
        set;
    }

    /// <summary>
    /// プロフィール画像
    /// </summary>
    public IVFTexture Icon {
        get;
        set;
    }

    /// <summary>
    /// 共通のフレンド数
    /// </summary>
    public int MutualFriendCount {
        // A plain int, so it reads zero until set.
        get;
        set;
    }

    /// <summary>
    /// タイムラインID
    /// </summary>
    public int? TimelineId {
        get;
        private set;
    }
}

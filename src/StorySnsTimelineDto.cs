using LANNEZO.Core;
/// <summary>
/// ストーリーSNSのタイムラインのデータを保持するクラス
/// </summary>
public class StorySnsTimelineDto {
    /// <summary>
    /// The timeline id is set only here because its setter is private. It may be null.
    /// </summary>
    public StorySnsTimelineDto(int? timelineId) {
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
    /// 誕生日
    /// </summary>
    public string Birthday {
        get;
        set;
    }

    /// <summary>
    /// 生まれた場所
    /// </summary>
    public string Location {
        get;
        set;
    }

    /// <summary>
    /// プロフィール画像
    /// </summary>
    public IVFTexture Profile {
        // Full-size image, kept apart from the thumbnail below so each view can pick its own size.
        get;
        set;
    }

    /// <summary>
    /// プロフィール画像サムネイル
    /// </summary>
    public IVFTexture ProfileThumbnail {
        get;
        set;
    }

    /// <summary>
    /// プロフィールのリンク表示パーツ
    /// </summary>
    public IVFSprite ProfileLinkIcon {
        // The profile and friend link parts are separate sprites, set on their own.
        get;
        set;
    }

    /// <summary>
    /// フレンドのリンク表示パーツ
    /// </summary>
    public IVFSprite FriendLinkIcon {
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

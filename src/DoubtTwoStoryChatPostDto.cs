/*
 * Holds one chat post's content and layout state. The caller and the build helpers share it, and
 * the helpers read and rewrite Height, LocalPos and the read count while the post is built and
 * updated.
 */
using UnityEngine;
using LANNEZO.Core;
//_no_namespace_
public class DoubtTwoStoryChatPostDto
{
    public DoubtTwoStoryChatPostDto()
    { 
    }

    public float WaitTime { get; set; }

    /// <summary>
    /// A non-null value marks a post from someone else. The time label then mirrors to the right
    /// and changes its Y margin.
    /// </summary>
    public string Friend { get; set; }

    public IVFTexture Icon { get; set; }

    public IVFMessage Text { get; set; }

    public IVFTexture Thumbnail { get; set; }

    /// <summary>
    /// Checked after Thumbnail when choosing where the time label goes.
    /// </summary>
    public IVFTexture Stamp { get; set; }

    /// <summary>
    /// Seconds over which the group read count climbs from 0 to MaxReadMarkCount.
    /// </summary>
    public float ReadTime { get; set; }

    public string PostDate { get; set; }

    public string PostTime { get; set; }

    /// <summary>
    /// Overwritten with the panel's centre once all its children have been created.
    /// </summary>
    public VFPosition LocalPos { get; set; }

    /// <summary>高さを取得、設定します。</summary>
    public int Height { get; set; }

    /// <summary>開始座標を取得、設定します。</summary>
    public float StartPositionY { get; set; }

    /// <summary>既読フラグを取得、設定します。</summary>
    public bool IsRead { get; set; }

    /// <summary>日付表示フラグを取得、設定します。</summary>
    public bool IsDateDisplay { get; set; }

    /// <summary>検索演出にあてるIDを取得、設定します。</summary>
    public int EffectSetId { get; set; }

    /// <summary>画像の画像データを取得、設定します。</summary>
    public IVFTexture Image { get; set; }

    /// <summary>リードMaxカウントを所得、設定します。</summary>
    public int MaxReadMarkCount { get; set; }

    /// <summary>リードカウントを所得、設定します。</summary>
    public int NowReadMarkCount { get; set; }
}

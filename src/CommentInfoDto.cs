using System;
using LANNEZO.Core;

/// <summary>
/// Type and Plan are nullable, so "not set" can be told apart from any enum value.
/// </summary>
public class CommentInfoDto
{
    /// <summary>
    /// コメントタイプ
    /// </summary>
    public CommentType? Type { get; set; }

    /// <summary>
    /// 企画
    /// </summary>
    public PlanType? Plan { get; set; }

    /// <summary>
    /// コメント本文
    /// </summary>
    public IVFMessage Body { get; set; }

    /// <summary>
    /// ユーザの年齢
    /// </summary>
    public int Age { get; set; }

    /// <summary>
    /// ユーザの職業
    /// </summary>
    public string Job { get; set; }
}

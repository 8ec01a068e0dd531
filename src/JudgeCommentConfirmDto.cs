using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// Holds the plan the user entered, next to comment info read from two tables.
/// </summary>
public class JudgeCommentConfirmDto
{
    /// <summary>
    /// ユーザーが入力した企画
    /// </summary>
    public PlanType Plan { get; set; }

    /// <summary>
    /// app_update_userテーブルから取得したCommentInfoDto情報
    /// </summary>
    public CommentInfoDto UpdatePlanInfo { get; set; }

    /// <summary>
    /// data_planテーブルから取得したCommentInfoDto情報
    /// </summary>
    public CommentInfoDto OriginalPlanInfo { get; set; }
}

using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Always exactly four comment slots, matching the A to D choices.
/// </summary>
public class JudgeStatusCommentListDto {
	
	/// <summary>
	///	コメントA.
	/// </summary>
	public JudgeStatusCommentDto CommentA { get; set; }
	
	/// <summary>
	///	コメントB.
	/// </summary>
	public JudgeStatusCommentDto CommentB { get; set; }
	
	/// <summary>
	///	コメントC.
	/// </summary>
	public JudgeStatusCommentDto CommentC { get; set; }
	
	/// <summary>
	///	コメントD.
	/// </summary>
	public JudgeStatusCommentDto CommentD { get; set; }
}

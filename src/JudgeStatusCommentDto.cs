/*
 * Holds one judge-status comment: its type, background sprite, message, age and job.
 */
using UnityEngine;
using LANNEZO.Core;

public class JudgeStatusCommentDto {

	//コメント種類
	public CommentType Type { get; set; }

	//背景
	public IVFSprite Background{ get; set; }
	
	//吹き出し
	public IVFMessage Body { get; set; }
	
	//年齢
	public int Age { get; set; }
	
	//職業
	public string Job { get; set; }
}

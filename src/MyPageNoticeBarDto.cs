/*
 * Holds one notice bar label's text and the Transform of its built label.
 */
using UnityEngine;

public class MyPageNoticeBarDto
{
	public Transform NoticeTransform { get; set; }

	public string NoticeBarLabel { get; set; }
}

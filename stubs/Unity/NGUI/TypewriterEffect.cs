// Stand-in for NGUI's TypewriterEffect: the label's text counts as typed after its length / charsPerSecond
// seconds; then onFinished runs once.
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public bool keepFullDimensions;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mElapsed;
	bool mActive = true;

	void Update()
	{
		if (!mActive) return;
		mElapsed += Time.deltaTime;
		UILabel label = GetComponent<UILabel>();
		int length = label == null || label.text == null ? 0 : label.text.Length;
		if (charsPerSecond > 0 && mElapsed * charsPerSecond < length) return;
		mActive = false;
		EventDelegate.Execute(onFinished);
	}
}

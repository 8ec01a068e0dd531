// Stand-in for NGUI's UITweener: while enabled, Update moves its value from 'from' to 'to' over duration; style Once
// then disables itself and runs onFinished, Loop starts again, PingPong turns back.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	float mDirection = 1f;

	protected void Update()
	{
		mFactor += duration > 0f ? mDirection * Time.deltaTime / duration : mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1f; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
		}
		mFactor = mFactor < 0f ? 0f : mFactor > 1f ? 1f : mFactor;
		OnUpdate(mFactor);

		if (style == Style.Once && mFactor >= 1f)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void PlayForward()
	{
		mDirection = 1f;
		enabled = true;
	}

	protected abstract void OnUpdate(float factor);
}

/*
 * The press state that OnPress sets drives the repeat timer that Update advances each frame.
 */
using System;
using UnityEngine;

/// <summary>
/// 長押し。押したまま 0.5 秒たつと、離すまで 0.1 秒ごとに OnPressed を呼ぶ。
/// </summary>
public class PressedController : MonoBehaviour
{
	public event Action OnPressed;

	private bool IsPressed;
	private float PressedTime;

	private void OnPress(bool isPressed)
	{
		IsPressed = isPressed;
		PressedTime = 0f;
	}

	private void Update()
	{
		if (!IsPressed)
		{
			return;
		}
		PressedTime += Time.deltaTime;
		if (PressedTime < 0.5f)
		{
			return;
		}
		// Taking off 0.1 turns 0.52 into 0.42, which keeps the timer just under 0.5, so repeats
		// come about every 0.1 s.
		PressedTime -= 0.1f;
		if (OnPressed != null)
		{
			OnPressed();
		}
	}
}

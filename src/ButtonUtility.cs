using System;
using UnityEngine;

/// <summary>
/// ボタンの共通演出。
/// </summary>
public static class ButtonUtility
{
	/// <summary>
	/// 押している間、ボタンを少し大きくする。
	/// </summary>
	public static readonly Action<GameObject> PressedScaleUpEffect = gameObject => gameObject.AddComponent<PressedScaleUp>();

	/// <summary>
	/// NGUIの OnPress で、押している間だけ 1.1 倍にする。
	/// </summary>
	private class PressedScaleUp : MonoBehaviour
	{
		private Vector3 DefaultScale;

		private void Start()
		{
			DefaultScale = transform.localScale;
		}

		private void OnPress(bool isPressed)
		{
			transform.localScale = isPressed ? DefaultScale * 1.1f : DefaultScale;
		}
	}
}

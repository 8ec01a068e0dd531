/*
 * Takes box and letter textures through five setters with empty bodies, so the textures passed in
 * are neither kept nor shown.
 */
using UnityEngine;

/// <summary>
/// イベント魅ためタイムの開始演出。テクスチャを受け取るだけで、描画はしない。
/// </summary>
public class EventAppealTimeStartAnimationController : MonoBehaviour
{
	public void SetBoxTopTexture(Texture texture)
	{
	}

	public void SetBoxBottomTexture(Texture texture)
	{
	}

	public void SetLetterOpenTexture(Texture texture)
	{
	}

	public void SetLetterCloseTexture(Texture texture)
	{
	}

	public void SetLetterHeartTexture(Texture texture)
	{
	}
}

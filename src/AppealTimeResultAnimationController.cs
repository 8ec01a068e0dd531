/*
 * Holds two panel depths; SetBackgroundTexture and PlayResult return at once, leaving the texture
 * and objects passed in unchanged.
 */
using UnityEngine;

/// <summary>
/// 魅ためタイムの結果演出。描画はしない。
/// </summary>
public class AppealTimeResultAnimationController : MonoBehaviour
{
	public int BasePanelDepth;
	public int MaskPanelDepth;

	public void SetBackgroundTexture(Texture texture)
	{
	}

	public void PlayResult(GameObject character, GameObject letter)
	{
	}
}

using UnityEngine;

/// <summary>
/// スプライトのコマ送り。名前が namePrefix で始まるスプライトを、1秒に framesPerSecond コマ送る。
/// 描画はしないので、コマは送らない。
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
	public string namePrefix;
	public float framesPerSecond;
}

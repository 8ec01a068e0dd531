// Stand-in for NGUI's UIDrawCall: no draw call is ever made, so the active list stays empty.
using System.Collections.Generic;
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

	public static List<UIDrawCall> activeList = new List<UIDrawCall>();

	public int renderQueue;
}

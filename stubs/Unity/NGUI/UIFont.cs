// Stand-in for NGUI's UIFont: a bitmap font asset; it holds nothing.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}

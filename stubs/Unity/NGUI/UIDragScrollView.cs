// Stand-in for NGUI's UIDragScrollView: hands drags to a scroll view; there are no drags here.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}

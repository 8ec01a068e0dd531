// Stand-in for NGUI's UICenterOnChild: CenterOn reports the target as centred at once.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;

	public void CenterOn(Transform target)
	{
		if (onCenter != null) onCenter(target.gameObject);
	}
}

// Stand-in for NGUI's UICamera, the part that sends touch events: a touch pressed on a GameObject sends it OnPress(true), each
// move OnDrag(delta) and the release OnPress(false), as NGUI sends them, with currentTouchID and currentTouch set meanwhile.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public GameObject pressed;
	}

	public static int currentTouchID = -100;
	public static MouseOrTouch currentTouch;
	static readonly Dictionary<int, MouseOrTouch> touches = new Dictionary<int, MouseOrTouch>();

	// The host's touch id pressed at pos on target.
	public static void Press(int id, GameObject target, Vector2 pos)
	{
		touches[id] = new MouseOrTouch { pos = pos, pressed = target };
		Notify(id, "OnPress", true);
	}

	public static void Move(int id, Vector2 pos)
	{
		touches[id].delta = pos - touches[id].pos;
		touches[id].pos = pos;
		Notify(id, "OnDrag", touches[id].delta);
	}

	public static void Release(int id)
	{
		Notify(id, "OnPress", false);
		touches.Remove(id);
	}

	static void Notify(int id, string message, object value)
	{
		currentTouchID = id;
		currentTouch = touches[id];
		if (currentTouch.pressed != null && currentTouch.pressed.activeInHierarchy) currentTouch.pressed.SendMessage(message, value);
		currentTouchID = -100;
		currentTouch = null;
	}
}

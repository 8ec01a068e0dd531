// Stand-in for NGUI's UIButton: Click() is the click NGUI delivers; it runs onClick while the button is enabled.
using System.Collections.Generic;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool isEnabled = true;
	public string pressedSprite;

	public void Click()
	{
		if (!isEnabled || !enabled) return;
		EventDelegate.Execute(onClick);
	}
}

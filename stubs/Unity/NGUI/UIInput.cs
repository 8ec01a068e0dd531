// Stand-in for NGUI's UIInput: keeps its value (cut to characterLimit, as NGUI's Validate does) and shows it on its label;
// a changed value runs onChange, as NGUI's Set does. Typing is the Player's `type` command setting the value.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum InputType { Standard, AutoCorrect, Password }

	public enum OnReturnKey { Default, Submit, NewLine }

	public UILabel label;
	public InputType inputType = InputType.Standard;
	public OnReturnKey onReturnKey = OnReturnKey.Default;
	public int characterLimit;
	public Color activeTextColor = Color.white;
	public Color caretColor = Color.white;
	public Color selectionColor = new Color(1f, 0.875f, 0.55f, 0.5f);
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
			if (value == mValue) return;
			mValue = value;
			if (label != null) label.text = mValue;
			EventDelegate.Execute(onChange);
		}
	}
}

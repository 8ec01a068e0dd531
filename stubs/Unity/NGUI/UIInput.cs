// Stand-in for NGUI's UIInput: keeps its value and shows it on its label.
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
			mValue = value ?? "";
			if (label != null) label.text = mValue;
			EventDelegate.Execute(onChange);
		}
	}
}

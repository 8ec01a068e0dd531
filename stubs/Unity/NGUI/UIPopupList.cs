// Stand-in for NGUI's UIPopupList: keeps its items and value; setting the value runs onChange. At Start it takes its first
// item when no value is set, as NGUI's does.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public Object ambigiousFont;
	public int fontSize = 16;
	public Color textColor = Color.white;
	public UIAtlas atlas;
	public string backgroundSprite;
	public string highlightSprite;
	public Color highlightColor = Color.white;

	string mValue;

	void Start()
	{
		if (string.IsNullOrEmpty(mValue) && items.Count > 0) value = items[0];
	}

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

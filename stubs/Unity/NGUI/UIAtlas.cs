// Stand-in for NGUI's UIAtlas: a sprite atlas asset with its sprite list (empty for a placeholder atlas).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	// A sprite the atlas does not list is blank: the name with no size.
	public UISpriteData GetSprite(string name)
	{
		UISpriteData sprite = spriteList.Find(s => s.name == name);
		return sprite ?? new UISpriteData { name = name };
	}
}

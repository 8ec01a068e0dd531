using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// A close-up of a story seek item: its background, where it zooms from, and its items and objects.
/// </summary>
public class StorySeekForwardAngleDto
{
	public StorySeekForwardAngleDto()
	{
		ChildrenItems = new List<StorySeekItemDto>();
		ChildrenOthers = new List<IVFGameObjectBuilder>();
	}

	public IVFSprite Sprite { get; set; }
	public IVFTexture Texture { get; set; }
	public string Name { get; set; }
	public int Depth { get; set; }
	public Enum NameAndDepth { get; set; }
	public VFPosition Position { get; set; }
	public float Rotation { get; set; }
	public IList<StorySeekItemDto> ChildrenItems { get; set; }
	public IList<IVFGameObjectBuilder> ChildrenOthers { get; set; }
}

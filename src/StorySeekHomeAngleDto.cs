using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// One angle of a story seek room: its background and the items and objects on it.
/// </summary>
public class StorySeekHomeAngleDto
{
	public StorySeekHomeAngleDto()
	{
		ChildrenItems = new List<StorySeekItemDto>();
		ChildrenOthers = new List<IVFGameObjectBuilder>();
	}

	public StorySeekHomeAngleDto(IVFSprite sprite) : this()
	{
		Sprite = sprite;
	}

	public IVFSprite Sprite { get; set; }
	public IVFTexture Texture { get; set; }
	public string Name { get; set; }
	public int Depth { get; set; }
	public Enum NameAndDepth { get; set; }
	public float Rotation { get; set; }
	public IList<StorySeekItemDto> ChildrenItems { get; set; }
	public IList<IVFGameObjectBuilder> ChildrenOthers { get; set; }
	/// <summary>
	/// Atlas of this angle, unloaded when the angle goes out of use; null when it has none.
	/// </summary>
	public IVFResourceAtlas HomeAtlas { get; set; }
	/// <summary>
	/// Atlas of this angle's close-ups, loaded while it is the centre angle; null when it has none.
	/// </summary>
	public IVFResourceAtlas ForwardAtlas { get; set; }
}

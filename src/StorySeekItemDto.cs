/*
 * Carries one item's settings between layers: its sprite or texture, name and depth, position and
 * rotation, the angle it leads to, search effects, an evidence id and child builders.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class StorySeekItemDto
{
    public StorySeekItemDto()
    {
        // Only ChildrenOthers starts as an empty list, so callers can add to it at once;
        // SearchEffectList stays null until assigned.
        ChildrenOthers = new List<IVFGameObjectBuilder>();
    }

    public IVFSprite Sprite { get; set; }
    public IVFTexture Texture { get; set; }
    public string Name { get; set; }
    public int Depth { get; set; }
    public Enum NameAndDepth { get; set; }
    public VFPosition Position { get; set; }
    public float Rotation { get; set; }
    public StorySeekForwardAngleDto NextBackgroundDto { get; set; }
    public IList<ISearchEffect> SearchEffectList { get; set; }
    public int EvidenceId { get; set; }
    public bool IsTakeOut { get; set; }
    public IList<IVFGameObjectBuilder> ChildrenOthers { get; set; }
}

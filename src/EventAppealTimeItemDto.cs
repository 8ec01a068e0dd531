/*
 * Holds one event item's id, remaining count and on/off textures.
 */
using LANNEZO.Core;

public class EventAppealTimeItemDto
{
    public int Id { get; set; }
    public int Count { get; set; }
    public IVFTexture OnTexture { get; set; }
    public IVFTexture OffTexture { get; set; }
}

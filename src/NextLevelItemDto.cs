/*
 * Carries one item's image name and its explanation message.
 */
using LANNEZO.Core;

public class NextLevelItemDto
{
    public string ImageName;

    public IVFMessage Explanation { get; set; }
}

/*
 * Carries a room's settings: its list of home angles, a loop flag and a start index.
 */
using System.Collections;
using System.Collections.Generic;

public class StorySeekRoomDto
{
    public StorySeekRoomDto()
    {
    }
    /// <summary>
    /// The empty constructor leaves this list null until assigned.
    /// </summary>
    public IList<StorySeekHomeAngleDto> HomeDtoList { get; set; }
    public bool IsLoop { get; set; }
    public int StartIndex { get; set; }
}

/// <summary>
/// Tab shown on the story map.
/// </summary>
public enum StoryMapTab
{
	LovePart,
	DoubtPart,
	Event,
	Popular,
}

using LANNEZO.Core;

/// <summary>
/// The round clear popup of an event: the cleared episode and the pictures.
/// </summary>
public class EventRoundRequestDto
{
	public string ClearedEpisodeName { get; set; }
	public IVFTexture BackgroundImage { get; set; }
	public IVFTexture BodyImage { get; set; }
	public IVFTexture BackToCharactorSelectionButton { get; set; }
}

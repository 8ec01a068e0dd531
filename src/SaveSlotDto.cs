/// <summary>
/// One save slot: the story it points at and that story's script files.
/// </summary>
public class SaveSlotDto
{
	public SeasonId SeasonId { get; set; }
	public int EpisodeTypeId { get; set; }
	public int EpisodeId { get; set; }
	public int ChapterId { get; set; }
	/// <summary>
	/// The slot's start button passes StoryId to StoryManager.SelectStoryStart.
	/// </summary>
	public int StoryId { get; set; }
	/// <summary>
	/// The slot label shows StoryName on one line, 340 wide, shrunk to fit.
	/// </summary>
	public string StoryName { get; set; }
	public int StoryTypeId { get; set; }
	public string StoryTypeName { get; set; }
	/// <summary>
	/// The script file names of each story part; the save slot panel reads none of them.
	/// </summary>
	public string StoryScenarioScriptFileName { get; set; }
	public string StorySnsScriptFileName { get; set; }
	public string StoryChatScriptFileName { get; set; }
	public string StoryEvidenceScriptFileName { get; set; }
	public string StoryMemoScriptFileName { get; set; }
	public string StorySeekScriptFileName { get; set; }
	public string StorySelectionCharaScriptFileName { get; set; }
	public string StorySelectionScriptFileName { get; set; }
	public bool TicketNeedFlag { get; set; }
	public bool PurchaseFlag { get; set; }
}

/*
 * Plain bag of settable properties with no logic of its own, so nothing checks or links values to
 * each other, and each one starts at its C# default (null, false or zero) until a caller assigns
 * it.
 */
using System.Collections.Generic;
public class StoryMapSession
{
	public StoryMapTab Tab { get; set; }

	/// <summary>
	/// Nullable, so unlike the plain int properties further down this can hold null, which is its
	/// starting value.
	/// </summary>
	public SeasonId? SeasonId { get; set; }

	public int? EpisodeId { get; set; }

	public StoryMapCommonDto CommonDto { get; set; }

	public bool IsDisplayLovePartReleasePopup { get; set; }

	/// <summary>
	/// Starts null rather than empty, so readers must handle null until a list is assigned.
	/// </summary>
	public IList<StoryMapDoubtDto> DoubtDtoList { get; set; }

	public int PurchaseEpilogueSetRateId { get; set; }

	public bool IsDisplayEndPopup { get; set; }

	public bool IsClearAnimationPlayed { get; set; }

	public string RoundPlayWarningMessage { get; set; }

	public IList<StoryMapLoveEpisodeTypeDto> LoveEpisodeTypeDtoList { get; set; }

	public IList<StoryMapLoveEpisodeDto> LoveEpisodeDtoData { get; set; }

	public int LoveSummaryEpisodeIndex { get; set; }

	public int EpisodeTypeId { get; set; }

	public int AlbumEpisodeId { get; set; }

	public StorymapNowPlace NowPlace { get; set; }

	public bool FreePlayEnd { get; set; }

	public StoryMapEventTabDto EventTab { get; set; }

	public IList<IncentiveCampaignDto> PopularDtoList { get; set; }

	public bool IsFromDoubtTwoEntryPopup { get; set; }
}

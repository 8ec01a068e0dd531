/*
 * Turns a story response dictionary into the shared SessionManager session state, choosing one of
 * three response layouts. GetResult first classifies the dictionary by which ID keys it contains,
 * then hands it to the event, judge or main builder. Each builder writes the keys it expects into
 * SessionManager.Story and related session objects. It also resets every field its layout lacks,
 * so no value left by a previously loaded story survives. The main builder additionally fills
 * end-info data objects through two factory helpers. Every builder finishes by resetting both chat
 * read-flag stores and returning true, which becomes GetResult's result.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public abstract class AbstractStoryDao : AbstractVFHttpConnectDicDao<bool>
{
	/// <summary>
	/// Key names for the main story layout. Top-level keys and keys of the nested
	/// release_hurdle_info, doubt_part_motedo_info and doubt_part_milume_info dictionaries share
	/// this one enum.
	/// </summary>
	private enum JsonKey
	{
		campaign_ticket_use_count,
		chapter_id,
		chapter_name,
		doubt_part_motedo_info,
		doubt_image_filename,
		end_explain_popup_image_file_name,
		end_info_enable_flag,
		episode_id,
		episode_type_id,
		episode_clear_flag,
		epilogue_clear_flag,
		first_chapter_flag,
		first_play_flag,
		hurdle_motedo,
		item_use_campaign_id,
		last_update,
		love_meter_display_flag,
		love_score,
		motedo_count,
		playable_flag,
		end_flag,
		season_id,
		story_id,
		story_type_id,
		story_type_name,
		story_scenario_script_file_name,
		story_sns_script_file_name,
		story_chat_script_file_name,
		story_group_chat_script_file_name,
		story_evidence_script_file_name,
		story_comment_effect_script_file_name,
		story_memo_script_file_name,
		story_seek_script_file_name,
		story_selection_chara_script_file_name,
		story_selection_script_file_name,
		ticket_need_flag,
		ticket_use_flag,
		ticket_use_popup_bg_image_file_name,
		ticket_use_popup_icon_file_name,
		ticket_use_popup_caption,
		ticket_use_popup_display_text,
		release_hurdle_info,
		release_hurdle_image_file_name,
		m_incentive_campaign_id,
		url_scheme,
		incentive_banner_image_file_name,
		lead_url,
		early_clear_limit,
		early_clear_limit_date,
		early_clear_bonus,
		appli_incentive_bonus,
		milume_score,
		s_rank_hurdle_milume,
		s_rank_hurdle_motedo,
		a_rank_hurdle_milume,
		a_rank_hurdle_motedo,
		b_rank_hurdle_milume,
		b_rank_hurdle_motedo,
		c_rank_hurdle_milume,
		c_rank_hurdle_motedo,
		doubt_part_milume_info,
		least_miss_count,
		least_miss_receive_milume,
		less_miss_count,
		less_miss_receive_milume,
		middle_miss_count,
		middle_miss_receive_milume,
		more_miss_count,
		more_miss_receive_milume,
		most_miss_count,
		most_miss_receive_milume,
		rank_image_file_name,
		early_clear_acquired_flag,
		early_clear_term_end_flag,
		auto_play_flag
	}

	/// <summary>
	/// Key names for the event story layout, checked by CheckEventOrMainOrJudgeStory to detect that
	/// layout. Most members carry an event_ prefix, but
	/// story_event_selection_chara_script_file_name does not and is read as it stands.
	/// </summary>
	private enum EventJsonKey
	{
		event_playable_flag,
		event_season_id,
		event_episode_id,
		event_episode_type_id,
		event_chapter_id,
		event_chapter_name,
		event_story_id,
		event_story_type_name,
		event_story_scenario_script_file_name,
		event_story_sns_script_file_name,
		event_story_chat_script_file_name,
		event_story_group_chat_script_file_name,
		event_story_evidence_script_file_name,
		event_story_memo_script_file_name,
		event_story_seek_script_file_name,
		event_story_selection_chara_script_file_name,
		story_event_selection_chara_script_file_name,
		event_story_selection_script_file_name,
		event_hurdle_motedo,
		event_episode_clear_flag,
		event_ticket_need_flag,
		event_ticket_use_flag,
		event_first_play_flag,
		event_last_update
	}

	/// <summary>
	/// Key names for the judge story layout. The judge_chapter_id, judge_story_id and
	/// judge_episode_id members decide whether a response is treated as a judge story.
	/// </summary>
	private enum JudgeJsonKey
	{
		judge_story_id,
		judge_chapter_id,
		judge_chapter_name,
		judge_story_type_id,
		judge_episode_id,
		judge_episode_name,
		judge_story_type_name,
		judge_choice_answer,
		auto_play_flag,
		judge_story_scenario_script_file_name,
		judge_story_comment_effect_script_file_name,
		judge_story_sns_script_file_name,
		judge_story_chat_script_file_name,
		judge_story_group_chat_script_file_name,
		judge_story_evidence_script_file_name,
		judge_story_memo_script_file_name,
		judge_story_seek_script_file_name,
		judge_story_selection_chara_script_file_name,
		judge_story_selection_script_file_name,
		judge_story_selection_episode_script_file_name,
		judge_episode_clear_flag,
		judge_playable_flag,
		judge_last_update
	}

	private const int OtokoFileEpisodeId = 999;

	/// <summary>
	/// The bool type argument of the base class matches the value GetResult returns; the callback
	/// goes to the base constructor with null as its second argument.
	/// </summary>
	public AbstractStoryDao(Action<bool> callback)
		: base(callback, null)
	{
	}

	/// <summary>
	/// Dispatches on the layout detected from key presence. An event-shaped response reaches the
	/// event builder only while IsEventAllRouteClearStoryRead is false. When that flag is true,
	/// such a response falls through to MakeMainStoryInfo, which reads JsonKey names instead. Any
	/// result other than Event or Judge also goes to the main builder.
	/// </summary>
	protected override bool GetResult(VFJsonDictionary result)
	{
		SeasonId seasonId = CheckEventOrMainOrJudgeStory(result);
		if (seasonId == SeasonId.Event && !SessionManager.Story.IsEventAllRouteClearStoryRead)
		{
			return MakeEventStoryInfo(result);
		}
		if (seasonId == SeasonId.Judge)
		{
			return MakeJudgeStoryInfo(result);
		}
		return MakeMainStoryInfo(result);
	}

	private bool MakeEventStoryInfo(VFJsonDictionary result)
	{
		// Event responses carry no episode type, story type, love meter or epilogue data, so fixed
		// defaults overwrite whatever the previous story left in these fields.
		SessionManager.Story.EpisodeTypeId = 0;
		SessionManager.Story.ChapterId = result.GetInt(EventJsonKey.event_chapter_id);
		SessionManager.Story.ChapterName = result.GetString(EventJsonKey.event_chapter_name);
		SessionManager.Story.EpisodeId = result.GetInt(EventJsonKey.event_episode_id);
		SessionManager.Story.StoryId = result.GetInt(EventJsonKey.event_story_id);
		SessionManager.Story.StoryTypeId = 0;
		SessionManager.Story.StoryTypeName = result.GetString(EventJsonKey.event_story_type_name);
		// The scenario file name is stored without its extension. This is why ".bytes" is appended
		// again whenever a kept scenario file name is turned into a DeleteResource.
		SessionManager.Story.StoryScenarioScriptFileName = VFStringUtil.CutExtention(result.GetString(EventJsonKey.event_story_scenario_script_file_name));
		SessionManager.Story.StorySnsScriptFileName = result.GetString(EventJsonKey.event_story_sns_script_file_name);
		SessionManager.Story.StoryChatScriptFileName = result.GetString(EventJsonKey.event_story_chat_script_file_name);
		SessionManager.Story.GroupChatScriptFileName = result.GetString(EventJsonKey.event_story_group_chat_script_file_name);
		SessionManager.Story.StoryEvidenceScriptFileName = result.GetString(EventJsonKey.event_story_evidence_script_file_name);
		SessionManager.Story.StoryMemoScriptFileName = result.GetString(EventJsonKey.event_story_memo_script_file_name);
		SessionManager.StorySeek.Name = result.GetString(EventJsonKey.event_story_seek_script_file_name);
		SessionManager.Story.StorySelectionCharaScriptFileName = result.GetString(EventJsonKey.event_story_selection_chara_script_file_name);
		SessionManager.Story.StorySelectionScriptFileName = result.GetString(EventJsonKey.event_story_selection_script_file_name);
		// This selection-chara name comes from a separately spelled key and lands in
		// EventStorySelectionCharaFileName, alongside the regular
		// StorySelectionCharaScriptFileName set just above.
		SessionManager.Story.EventStorySelectionCharaFileName = result.GetString(EventJsonKey.story_event_selection_chara_script_file_name);
		SessionManager.Story.TicketNeedFlag = result.GetBool(EventJsonKey.event_ticket_need_flag);
		SessionManager.Story.TicketUseFlag = result.GetBool(EventJsonKey.event_ticket_use_flag);
		SessionManager.Story.LoveMeterDisplayFlag = false;
		SessionManager.Story.LoveScore = 0;
		// The event hurdle goes into HurdleEventMotedoScore, which is a different field from the
		// HurdleMotedoScore filled by the main builder.
		SessionManager.Story.HurdleEventMotedoScore = result.GetInt(EventJsonKey.event_hurdle_motedo);
		SessionManager.Story.EpisodeClearFlag = result.GetBool(EventJsonKey.event_episode_clear_flag);
		SessionManager.Story.EpilogueClearFlag = false;
		SessionManager.Story.PlayableFlag = result.GetBool(EventJsonKey.event_playable_flag);
		SessionManager.Story.ChoiceNumber = 0;
		// All three search flags are set to true on every load, in the event, main and judge
		// builders alike.
		SessionManager.StoryChatTalk.IsSearch = true;
		SessionManager.DoubtTwoStoryChatTalk.IsSearch = true;
		SessionManager.StorySns.IsSearch = true;
		SessionManager.Story.TicketUsePopUpDisplayText = null;
		SessionManager.StoryMap.IsDisplayEndPopup = false;
		// Must come after EpisodeId is assigned above, because the map copies the episode just
		// read from the response.
		SessionManager.StoryMap.EpisodeId = SessionManager.Story.EpisodeId;
		// Event and main stories share Download.LastUpdate, while the judge builder stores its
		// timestamp in the separate Download.JudgeLastUpdate.
		SessionManager.Download.LastUpdate = result.GetLong(EventJsonKey.event_last_update);
		SessionManager.Story.IsFirstChapter = false;
		// Passes the current IsFirstPlay as the second argument, unlike the other GetBool calls.
		// An absent key can therefore leave the flag as it was instead of resetting it.
		SessionManager.Story.IsFirstPlay = result.GetBool(EventJsonKey.event_first_play_flag, SessionManager.Story.IsFirstPlay);
		SessionManager.Story.IsEndInfoEnabled = false;
		// Clears the end-info, ticket-campaign and comment-effect fields, which only the main or
		// judge layouts ever fill.
		SessionManager.Story.DoubtPartMilumeInfo = null;
		SessionManager.Story.ReleaseEpilogueHurdle = null;
		SessionManager.Story.ItemUseCampaignId = 0;
		SessionManager.Story.TicketUsePopupBgImageFileName = null;
		SessionManager.Story.TicketUsePopupIconFileName = null;
		SessionManager.Story.TicketUsePopupCaption = null;
		SessionManager.Story.DoubtPartMotedoInfo = null;
		SessionManager.JudgeStory.JudgeCommentEffectScriptFileName = null;
		SessionManager.JudgeStory.IsCommentStoryAutoFromWeb = false;
		if (SessionManager.Story.IsEventAllRouteClearStoryRead)
		{
			if (!string.IsNullOrEmpty(SessionManager.Story.TempScriptFileName) && SessionManager.Story.TempScriptFileName != SessionManager.Story.StoryScenarioScriptFileName)
			{
				DeleteResource resource = new DeleteResource(SessionManager.Story.TempScriptFileName + ".bytes", SessionManager.Story.EpisodeId);
				new FileDeleteTask(resource).Execute();
			}
			SessionManager.Story.TempScriptFileName = SessionManager.Story.StoryScenarioScriptFileName;
		}
		// Resets the talk read flags of both chat stores after the session is filled, so chat
		// screens for the new story start unread.
		StoryChatPrefs.InitTalkReadFlag();
		DoubtTwoStoryChatPrefs.InitTalkReadFlag();
		return true;
	}

	private bool MakeMainStoryInfo(VFJsonDictionary result)
	{
		// Only this builder sets SeasonId, and it takes the real value from season_id. The value
		// returned by CheckEventOrMainOrJudgeStory is used just for dispatch. The event and judge
		// builders leave SeasonId untouched.
		SessionManager.Story.SeasonId = (SeasonId)result.GetInt(JsonKey.season_id);
		SessionManager.Story.EpisodeTypeId = result.GetInt(JsonKey.episode_type_id);
		SessionManager.Story.ChapterId = result.GetInt(JsonKey.chapter_id);
		SessionManager.Story.ChapterName = result.GetString(JsonKey.chapter_name);
		SessionManager.Story.StoryId = result.GetInt(JsonKey.story_id);
		SessionManager.Story.StoryTypeId = result.GetInt(JsonKey.story_type_id);
		SessionManager.Story.StoryTypeName = result.GetString(JsonKey.story_type_name);
		SessionManager.Story.StoryScenarioScriptFileName = VFStringUtil.CutExtention(result.GetString(JsonKey.story_scenario_script_file_name));
		SessionManager.Story.StorySnsScriptFileName = result.GetString(JsonKey.story_sns_script_file_name);
		SessionManager.Story.StoryChatScriptFileName = result.GetString(JsonKey.story_chat_script_file_name);
		SessionManager.Story.GroupChatScriptFileName = result.GetString(JsonKey.story_group_chat_script_file_name);
		SessionManager.Story.StoryEvidenceScriptFileName = result.GetString(JsonKey.story_evidence_script_file_name);
		SessionManager.Story.StoryMemoScriptFileName = result.GetString(JsonKey.story_memo_script_file_name);
		SessionManager.StorySeek.Name = result.GetString(JsonKey.story_seek_script_file_name);
		SessionManager.Story.StorySelectionCharaScriptFileName = result.GetString(JsonKey.story_selection_chara_script_file_name);
		SessionManager.Story.StorySelectionScriptFileName = result.GetString(JsonKey.story_selection_script_file_name);
		SessionManager.Story.TicketNeedFlag = result.GetBool(JsonKey.ticket_need_flag);
		SessionManager.Story.TicketUseFlag = result.GetBool(JsonKey.ticket_use_flag);
		// Unlike the event and judge builders, which null this field, the main layout supplies the
		// ticket popup text.
		SessionManager.Story.TicketUsePopUpDisplayText = result.GetString(JsonKey.ticket_use_popup_display_text);
		SessionManager.Story.LoveMeterDisplayFlag = result.GetBool(JsonKey.love_meter_display_flag);
		SessionManager.Story.LoveScore = result.GetInt(JsonKey.love_score);
		SessionManager.Story.HurdleMotedoScore = result.GetInt(JsonKey.hurdle_motedo);
		SessionManager.Story.EpisodeClearFlag = result.GetBool(JsonKey.episode_clear_flag);
		SessionManager.Story.EpilogueClearFlag = result.GetBool(JsonKey.epilogue_clear_flag);
		SessionManager.Story.PlayableFlag = result.GetBool(JsonKey.playable_flag);
		SessionManager.Story.ChoiceNumber = 0;
		SessionManager.StoryChatTalk.IsSearch = true;
		SessionManager.DoubtTwoStoryChatTalk.IsSearch = true;
		SessionManager.StorySns.IsSearch = true;
		SessionManager.Download.LastUpdate = result.GetLong(JsonKey.last_update);
		SessionManager.Story.IsFirstChapter = result.GetBool(JsonKey.first_chapter_flag);
		SessionManager.Story.IsFirstPlay = result.GetBool(JsonKey.first_play_flag, SessionManager.Story.IsFirstPlay);
		SessionManager.Story.IsEndInfoEnabled = result.GetBool(JsonKey.end_info_enable_flag);
		// story_id is read a second time and stored as the promotion story for MyPage, next to the
		// end_flag that marks that story's end.
		SessionManager.MyPage.PromotionStoryId = result.GetInt(JsonKey.story_id);
		SessionManager.Story.IsPromotionStoryEnd = result.GetBool(JsonKey.end_flag);
		// Reset first so that a true value from an earlier story is not kept. The flag is then
		// taken from the response only when auto_play_flag is present and the all-route-clear
		// story is being read.
		SessionManager.JudgeStory.IsCommentStoryAutoFromWeb = false;
		if (result.ContainsKey(JsonKey.auto_play_flag) && SessionManager.Story.IsEventAllRouteClearStoryRead)
		{
			SessionManager.JudgeStory.IsCommentStoryAutoFromWeb = result.GetBool(JsonKey.auto_play_flag);
		}
		// Same pattern as the auto-play flag: cleared, then filled only when the key exists and
		// IsEventAllRouteClearStoryRead is true.
		SessionManager.JudgeStory.JudgeCommentEffectScriptFileName = null;
		if (result.ContainsKey(JsonKey.story_comment_effect_script_file_name) && SessionManager.Story.IsEventAllRouteClearStoryRead)
		{
			SessionManager.JudgeStory.JudgeCommentEffectScriptFileName = result.GetString(JsonKey.story_comment_effect_script_file_name);
		}
		// Story.EpisodeId is not assigned in this method, so this test sees the value stored by
		// earlier code. For episode 999, one scenario file is kept between loads. Example: the
		// kept name is "a" and the new scenario is "b", so "a.bytes" is deleted under episode 999
		// and "b" becomes the kept name. When both names match, nothing is deleted.
		if (SessionManager.Story.EpisodeId == 999)
		{
			if (!string.IsNullOrEmpty(SessionManager.Story.TempScriptFileName) && SessionManager.Story.TempScriptFileName != SessionManager.Story.StoryScenarioScriptFileName)
			{
				DeleteResource resource = new DeleteResource(SessionManager.Story.TempScriptFileName + ".bytes", 999);
				new FileDeleteTask(resource).Execute();
			}
			SessionManager.Story.TempScriptFileName = SessionManager.Story.StoryScenarioScriptFileName;
		}
		// A fresh list replaces the textures of any earlier campaign; it stays empty when no
		// campaign data is present.
		SessionManager.Story.TextureList = new List<IVFTexture>();
		// All four campaign keys must be present. A partial set is handled like none at all, and
		// the else branch clears every campaign field.
		if (result.ContainsKey(JsonKey.item_use_campaign_id) && result.ContainsKey(JsonKey.ticket_use_popup_bg_image_file_name) && result.ContainsKey(JsonKey.ticket_use_popup_icon_file_name) && result.ContainsKey(JsonKey.ticket_use_popup_caption))
		{
			SessionManager.Story.ItemUseCampaignId = result.GetInt(JsonKey.item_use_campaign_id);
			// Both popup textures are downloaded to the persistent directory under the campaign's
			// server directory, keyed by the same campaign ID that is stored above.
			IVFServerDirectory campaignDirectory = SrcServer.GetCampaignDirectory(result.GetInt(JsonKey.item_use_campaign_id));
			SessionManager.Story.TicketUsePopupBgImageFileName = result.GetString(JsonKey.ticket_use_popup_bg_image_file_name);
			SessionManager.Story.TextureList.Add(new VFTexture(result.GetString(JsonKey.ticket_use_popup_bg_image_file_name), VFDownloadDirectory.Persistent, campaignDirectory));
			SessionManager.Story.TicketUsePopupIconFileName = result.GetString(JsonKey.ticket_use_popup_icon_file_name);
			SessionManager.Story.TextureList.Add(new VFTexture(result.GetString(JsonKey.ticket_use_popup_icon_file_name), VFDownloadDirectory.Persistent, campaignDirectory));
			SessionManager.Story.TicketUsePopupCaption = result.GetString(JsonKey.ticket_use_popup_caption);
		}
		else
		{
			SessionManager.Story.ItemUseCampaignId = 0;
			SessionManager.Story.TicketUsePopupBgImageFileName = null;
			SessionManager.Story.TicketUsePopupIconFileName = null;
			SessionManager.Story.TicketUsePopupCaption = null;
		}
		// Chooses which story map receives the end-popup flag. The popup follows EpilogueClearFlag
		// only while the all-route-clear story is not being read; otherwise it is forced off.
		// Seasons other than DoubtPart and DoubtTwo touch neither map.
		if (SessionManager.Story.SeasonId == SeasonId.DoubtPart)
		{
			if (!SessionManager.Story.IsEventAllRouteClearStoryRead)
			{
				SessionManager.StoryMap.IsDisplayEndPopup = SessionManager.Story.EpilogueClearFlag;
			}
			else
			{
				SessionManager.StoryMap.IsDisplayEndPopup = false;
			}
			SessionManager.StoryMap.EpisodeId = SessionManager.Story.EpisodeId;
		}
		else if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
		{
			if (!SessionManager.Story.IsEventAllRouteClearStoryRead)
			{
				SessionManager.DoubtTwoStoryMap.IsDisplayEndPopup = SessionManager.Story.EpilogueClearFlag;
			}
			else
			{
				SessionManager.DoubtTwoStoryMap.IsDisplayEndPopup = false;
			}
			SessionManager.DoubtTwoStoryMap.EpisodeId = SessionManager.Story.EpisodeId;
		}
		// When release_hurdle_info is present, a new hurdle object is built and tagged with the
		// response's episode_id. When it is absent, an existing object survives only if it belongs
		// to the current Story.EpisodeId. Example: stored EpisodeId 3 and current EpisodeId 4 give
		// null, while 4 and 4 keep it.
		VFJsonDictionary jsonDic = result.GetJsonDic(JsonKey.release_hurdle_info);
		if (jsonDic != null)
		{
			SessionManager.Story.ReleaseEpilogueHurdle = CreateReleaseHurdleDto(result.GetInt(JsonKey.episode_id), jsonDic);
		}
		else if (SessionManager.Story.ReleaseEpilogueHurdle != null && SessionManager.Story.ReleaseEpilogueHurdle.EpisodeId != SessionManager.Story.EpisodeId)
		{
			SessionManager.Story.ReleaseEpilogueHurdle = null;
		}
		// Cleared first, so a response without doubt_part_motedo_info leaves no data from the
		// previous story behind.
		SessionManager.Story.DoubtPartMotedoInfo = null;
		VFJsonDictionary jsonDic2 = result.GetJsonDic(JsonKey.doubt_part_motedo_info);
		if (jsonDic2 != null)
		{
			EndInfoMotedoDto endInfoMotedoDto = new EndInfoMotedoDto();
			endInfoMotedoDto.StoryId = SessionManager.Story.StoryId;
			// The score comes from the top-level motedo_count, while the image and rank hurdles
			// come from the nested dictionary. Only the S, A and B hurdles are set on this object.
			endInfoMotedoDto.MotedoScore = result.GetInt(JsonKey.motedo_count);
			endInfoMotedoDto.DoubtImage = new DlTexture(jsonDic2.GetString(JsonKey.doubt_image_filename));
			endInfoMotedoDto.SRankHurdleMotedo = jsonDic2.GetInt(JsonKey.s_rank_hurdle_motedo);
			endInfoMotedoDto.ARankHurdleMotedo = jsonDic2.GetInt(JsonKey.a_rank_hurdle_motedo);
			endInfoMotedoDto.BRankHurdleMotedo = jsonDic2.GetInt(JsonKey.b_rank_hurdle_motedo);
			SessionManager.Story.DoubtPartMotedoInfo = endInfoMotedoDto;
		}
		// Cleared and rebuilt the same way as the motedo info, but the whole nested dictionary is
		// handed to CreateDoubtPartMilumeInfoDto.
		SessionManager.Story.DoubtPartMilumeInfo = null;
		VFJsonDictionary jsonDic3 = result.GetJsonDic(JsonKey.doubt_part_milume_info);
		if (jsonDic3 != null)
		{
			SessionManager.Story.DoubtPartMilumeInfo = CreateDoubtPartMilumeInfoDto(jsonDic3);
		}

		// Resets the talk read flags of both chat stores in the main builder as well.
		StoryChatPrefs.InitTalkReadFlag();
		DoubtTwoStoryChatPrefs.InitTalkReadFlag();
		return true;
	}

	/// <summary>
	/// Judge responses always disable tickets, first play and the love meter, and always enable end
	/// info. Every campaign and end-info field is nulled, so the screens that follow see only judge
	/// data.
	/// </summary>
	private bool MakeJudgeStoryInfo(VFJsonDictionary result)
	{
		SessionManager.Story.EpisodeTypeId = 0;
		SessionManager.Story.ChapterId = result.GetInt(JudgeJsonKey.judge_chapter_id);
		SessionManager.Story.ChapterName = result.GetString(JudgeJsonKey.judge_chapter_name);
		SessionManager.Story.EpisodeId = result.GetInt(JudgeJsonKey.judge_episode_id);
		SessionManager.Story.StoryId = result.GetInt(JudgeJsonKey.judge_story_id);
		SessionManager.Story.StoryTypeId = result.GetInt(JudgeJsonKey.judge_story_type_id);
		SessionManager.Story.StoryTypeName = result.GetString(JudgeJsonKey.judge_story_type_name);
		SessionManager.Story.StoryScenarioScriptFileName = VFStringUtil.CutExtention(result.GetString(JudgeJsonKey.judge_story_scenario_script_file_name));
		// The comment-effect script is taken straight from the judge response with no flag check,
		// unlike the main builder's gated read.
		SessionManager.JudgeStory.JudgeCommentEffectScriptFileName = result.GetString(JudgeJsonKey.judge_story_comment_effect_script_file_name);
		SessionManager.Story.StorySnsScriptFileName = result.GetString(JudgeJsonKey.judge_story_sns_script_file_name);
		SessionManager.Story.StoryChatScriptFileName = result.GetString(JudgeJsonKey.judge_story_chat_script_file_name);
		SessionManager.Story.GroupChatScriptFileName = result.GetString(JudgeJsonKey.judge_story_group_chat_script_file_name);
		SessionManager.Story.StoryEvidenceScriptFileName = result.GetString(JudgeJsonKey.judge_story_evidence_script_file_name);
		SessionManager.Story.StoryMemoScriptFileName = result.GetString(JudgeJsonKey.judge_story_memo_script_file_name);
		SessionManager.StorySeek.Name = result.GetString(JudgeJsonKey.judge_story_seek_script_file_name);
		SessionManager.Story.StorySelectionCharaScriptFileName = result.GetString(JudgeJsonKey.judge_story_selection_chara_script_file_name);
		SessionManager.Story.StorySelectionScriptFileName = result.GetString(JudgeJsonKey.judge_story_selection_script_file_name);
		SessionManager.Story.LoveMeterDisplayFlag = false;
		SessionManager.Story.LoveScore = 0;
		SessionManager.Story.EpisodeClearFlag = result.GetBool(JudgeJsonKey.judge_episode_clear_flag);
		SessionManager.Story.EpilogueClearFlag = false;
		SessionManager.Story.PlayableFlag = result.GetBool(JudgeJsonKey.judge_playable_flag);
		SessionManager.Story.ChoiceNumber = 0;
		SessionManager.StoryChatTalk.IsSearch = true;
		SessionManager.DoubtTwoStoryChatTalk.IsSearch = true;
		SessionManager.StorySns.IsSearch = true;
		SessionManager.Story.TicketUsePopUpDisplayText = null;
		// Assigned only when the key is present, with no reset beforehand. Without the key,
		// IsCommentStoryAutoFromWeb keeps the value written by an earlier load.
		if (result.ContainsKey(JudgeJsonKey.auto_play_flag))
		{
			SessionManager.JudgeStory.IsCommentStoryAutoFromWeb = result.GetBool(JudgeJsonKey.auto_play_flag);
		}
		SessionManager.StoryMap.IsDisplayEndPopup = false;
		SessionManager.StoryMap.EpisodeId = SessionManager.Story.EpisodeId;
		// The judge timestamp is kept apart from the event and main LastUpdate.
		SessionManager.Download.JudgeLastUpdate = result.GetLong(JudgeJsonKey.judge_last_update);
		SessionManager.Story.IsFirstChapter = false;
		SessionManager.Story.IsFirstPlay = false;
		SessionManager.Story.IsEndInfoEnabled = true;
		SessionManager.Story.DoubtPartMilumeInfo = null;
		SessionManager.Story.ReleaseEpilogueHurdle = null;
		SessionManager.Story.ItemUseCampaignId = 0;
		SessionManager.Story.TicketUsePopupBgImageFileName = null;
		SessionManager.Story.TicketUsePopupIconFileName = null;
		SessionManager.Story.TicketUsePopupCaption = null;
		SessionManager.Story.DoubtPartMotedoInfo = null;
		// This selection script, which exists only in the judge layout, is stored on
		// SessionManager.Judge rather than on Story.
		SessionManager.Judge.JudgeApproachSelectionFileName = result.GetString(JudgeJsonKey.judge_story_selection_episode_script_file_name);
		SessionManager.Story.TicketNeedFlag = false;
		SessionManager.Story.TicketUseFlag = false;
		StoryChatPrefs.InitTalkReadFlag();
		DoubtTwoStoryChatPrefs.InitTalkReadFlag();
		return true;
	}

	/// <summary>
	/// Reads every value from the nested release_hurdle_info dictionary. The episode ID is passed
	/// in separately because the caller reads it from the outer response. GetResult then compares
	/// that ID with Story.EpisodeId to decide whether a later response without hurdle info may keep
	/// this object.
	/// </summary>
	private EndInfoDto CreateReleaseHurdleDto(int episodeId, VFJsonDictionary result)
	{
		EndInfoDto endInfoDto = new EndInfoDto();
		// The popup image becomes a DlTexture, while the incentive banner below becomes a
		// VFTexture in the persistent directory under SrcServer.Incentive.
		endInfoDto.ReleaseHurdlePopupImage = new DlTexture(result.GetString(JsonKey.release_hurdle_image_file_name));
		endInfoDto.IncentiveCampaignId = result.GetInt(JsonKey.m_incentive_campaign_id);
		endInfoDto.UrlScheme = result.GetString(JsonKey.url_scheme);
		endInfoDto.IncentiveBanner = new VFTexture(result.GetString(JsonKey.incentive_banner_image_file_name), VFDownloadDirectory.Persistent, SrcServer.Incentive);
		endInfoDto.BannerLinkUrl = result.GetString(JsonKey.lead_url);
		endInfoDto.EarlyClearLimit = result.GetInt(JsonKey.early_clear_limit);
		endInfoDto.EarlyClearLimitDate = result.GetString(JsonKey.early_clear_limit_date);
		endInfoDto.EarlyClearBonus = result.GetInt(JsonKey.early_clear_bonus);
		endInfoDto.IncentiveBonus = result.GetInt(JsonKey.appli_incentive_bonus);
		endInfoDto.MilumeScore = result.GetInt(JsonKey.milume_score);
		// All four rank tiers, S through C, are filled here for both score kinds. The motedo
		// object built in MakeMainStoryInfo carries only S, A and B.
		endInfoDto.SRankHurdleMilume = result.GetInt(JsonKey.s_rank_hurdle_milume);
		endInfoDto.SRankHurdleMotedo = result.GetInt(JsonKey.s_rank_hurdle_motedo);
		endInfoDto.ARankHurdleMilume = result.GetInt(JsonKey.a_rank_hurdle_milume);
		endInfoDto.ARankHurdleMotedo = result.GetInt(JsonKey.a_rank_hurdle_motedo);
		endInfoDto.BRankHurdleMilume = result.GetInt(JsonKey.b_rank_hurdle_milume);
		endInfoDto.BRankHurdleMotedo = result.GetInt(JsonKey.b_rank_hurdle_motedo);
		endInfoDto.CRankHurdleMilume = result.GetInt(JsonKey.c_rank_hurdle_milume);
		endInfoDto.CRankHurdleMotedo = result.GetInt(JsonKey.c_rank_hurdle_motedo);
		endInfoDto.EarlyClearAcquiredFlag = result.GetBool(JsonKey.early_clear_acquired_flag);
		endInfoDto.EarlyClearTermEndFlag = result.GetBool(JsonKey.early_clear_term_end_flag);
		endInfoDto.EpisodeId = episodeId;
		return endInfoDto;
	}

	/// <summary>
	/// Copies five tiers of miss count and reward pairs, from least through most, plus the S-rank
	/// hurdle and incentive data. The rank image is wrapped in a DlTexture, while the incentive
	/// banner stays a plain file name here instead of becoming a texture.
	/// </summary>
	private DoubtPartMilumeInfoDto CreateDoubtPartMilumeInfoDto(VFJsonDictionary doubtPartMilumeInfo)
	{
		DoubtPartMilumeInfoDto doubtPartMilumeInfoDto = new DoubtPartMilumeInfoDto();
		doubtPartMilumeInfoDto.SRankHurdleMilume = doubtPartMilumeInfo.GetInt(JsonKey.s_rank_hurdle_milume);
		doubtPartMilumeInfoDto.LeastMissCount = doubtPartMilumeInfo.GetInt(JsonKey.least_miss_count);
		doubtPartMilumeInfoDto.LeastMissReceiveMilume = doubtPartMilumeInfo.GetInt(JsonKey.least_miss_receive_milume);
		doubtPartMilumeInfoDto.LessMissCount = doubtPartMilumeInfo.GetInt(JsonKey.less_miss_count);
		doubtPartMilumeInfoDto.LessMissReceiveMilume = doubtPartMilumeInfo.GetInt(JsonKey.less_miss_receive_milume);
		doubtPartMilumeInfoDto.MiddleMissCount = doubtPartMilumeInfo.GetInt(JsonKey.middle_miss_count);
		doubtPartMilumeInfoDto.MiddleMissReceiveMilume = doubtPartMilumeInfo.GetInt(JsonKey.middle_miss_receive_milume);
		doubtPartMilumeInfoDto.MoreMissCount = doubtPartMilumeInfo.GetInt(JsonKey.more_miss_count);
		doubtPartMilumeInfoDto.MoreMissReceiveMilume = doubtPartMilumeInfo.GetInt(JsonKey.more_miss_receive_milume);
		doubtPartMilumeInfoDto.MostMissCount = doubtPartMilumeInfo.GetInt(JsonKey.most_miss_count);
		doubtPartMilumeInfoDto.MostMissReceiveMilume = doubtPartMilumeInfo.GetInt(JsonKey.most_miss_receive_milume);
		doubtPartMilumeInfoDto.RankImageFileName = new DlTexture(doubtPartMilumeInfo.GetString(JsonKey.rank_image_file_name));
		doubtPartMilumeInfoDto.AppliIncentiveBonus = doubtPartMilumeInfo.GetInt(JsonKey.appli_incentive_bonus);
		doubtPartMilumeInfoDto.IncentiveBannerImageFileName = doubtPartMilumeInfo.GetString(JsonKey.incentive_banner_image_file_name);
		doubtPartMilumeInfoDto.LeadUrl = doubtPartMilumeInfo.GetString(JsonKey.lead_url);
		doubtPartMilumeInfoDto.MIncentiveCampaignId = doubtPartMilumeInfo.GetInt(JsonKey.m_incentive_campaign_id);
		doubtPartMilumeInfoDto.UrlScheme = doubtPartMilumeInfo.GetString(JsonKey.url_scheme);
		return doubtPartMilumeInfoDto;
	}

	/// <summary>
	/// The event key set is tested first, so a response containing both the event and the judge key
	/// sets is treated as an event. All three keys of a set must be present; for example,
	/// event_chapter_id and event_story_id without event_episode_id fail the event test. DoubtPart
	/// is only a label that sends the response to the main builder.
	/// </summary>
	private SeasonId CheckEventOrMainOrJudgeStory(VFJsonDictionary dic)
	{
		if (dic.ContainsKey(EventJsonKey.event_chapter_id) && dic.ContainsKey(EventJsonKey.event_story_id) && dic.ContainsKey(EventJsonKey.event_episode_id))
		{
			return SeasonId.Event;
		}
		if (dic.ContainsKey(JudgeJsonKey.judge_chapter_id) && dic.ContainsKey(JudgeJsonKey.judge_story_id) && dic.ContainsKey(JudgeJsonKey.judge_episode_id))
		{
			return SeasonId.Judge;
		}
		return SeasonId.DoubtPart;
	}
}

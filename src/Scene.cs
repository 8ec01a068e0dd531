/*
 * Maps scene names to factories that build scene objects, and switches scenes by name. The nested
 * Name enum supplies the keys: the ToString text of each registered value goes into a dictionary
 * that is built on first use. Each entry is a lambda that reads one of the static properties, and
 * every property builds a new scene on each read. Move takes a plain string and starts stories
 * directly for two special names. For any other name it looks the string up, builds a scene and
 * calls Move on it. A few properties reset session ranking state before building, so that reset
 * runs each time their scene is reached through Move.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LANNEZO.Core;
public static class Scene
{
	/// <summary>
	/// Member names double as the string keys, because registration and Move both compare against
	/// Name.X.ToString(). Renaming a member therefore changes the exact text a caller must pass to
	/// Move, and callers that pass literal strings would stop matching.
	/// </summary>
	public enum Name
	{
		Achievement, 
		AppealTime, 
		AskUsingTicket, 
		CampaignBenefitGet,
		DoubtPartMilumeInfo,
		EndInfoMotedo,
		EpisodeDownload, 
		EventAppealTime, 
		EventMotedoMission,
		EvidenceSelect, 
		ForceUpdate, 
		HelpAndSetting, 
		InitDownload, 
		LoginBonusTest,
		Maintenance, 
		MotedoMission,
		MyPage, 
		NameSetting, 
		Shop, 
		Start, 
		Story, 
		StoryChat, 
		StoryChatDetail, 
		StoryMap, 
		StorySeek, 
		StorySelectionChara, 
		StorySelectionChoice, 
		StorySelectionMember, 
		StorySns,
	    /// <summary>
	    /// From here on, several members are registered under a key whose lambda builds a different
	    /// scene type than the name suggests, so check the dictionary rather than the name.
	    /// </summary>
	    EventAchievement,//event
		EventStorySelectionChara,
		OtokoFileGain,
		CharaFileGain,
		OtokoZukan,
		EventEndSelect, 
		EventMypage,
		EventRoundRequest,//roundRequest
		EventRanking,
		EventResultJudge,
		EventStorySelectionChoice,
		EventDoubtPartInfo,
		DoubtTwoAppealTime,
		DoubtTwoMotedoMission,
		StoryGroupChat,
		DoubtTwoStoryChatDetail,
		DoubtTwoMypage,
		DoubtTwoStoryMap,
		DoubtTwoAchievement,
		EventStorySelectionManyChara,
		StorySelectionManyChara,
		JudgeMypage,
		JudgeApproachSelection,
		JudgeApproachSelectionNoEffect,
		VoteRanking,
		JudgeVote,
		JudgeForecast,
		JudgeResultMypage,
		JudgeResultEffect,
		Matching,
		JudgeCommentSend,
		JudgeFinish,
		//エピソード直接
		StartStory,
		SelectStory,
		DoubtTwoStorySeek,
	}
	
	/// <summary>
	/// Stays null until SceneDic is first read, then holds the same dictionary for the rest of the
	/// run.
	/// </summary>
	static IDictionary<string, Func<IVFScene>> _SceneDic;
	static IDictionary<string, Func<IVFScene>> SceneDic {
		get {
			// The factories are stored as lambdas, so building the table creates no scene object.
			// Getters with side effects, such as EventRanking, VoteRanking and Matching, run only
			// when a lookup invokes their entry, not here.
			if (_SceneDic == null) 
			{
				// Uses the default string comparer, so lookups are case-sensitive: "mypage" does
				// not find MyPage. Dictionary.Add throws on a repeated key, so each Name value can
				// be registered only once.
				_SceneDic = new Dictionary<string, Func<IVFScene>> ();
					_SceneDic.Add(Name.Achievement.ToString(),()=>Achievement);
					_SceneDic.Add(Name.AppealTime.ToString(),()=>AppealTime);
					_SceneDic.Add(Name.AskUsingTicket.ToString(),()=>AskUsingTicket);
					_SceneDic.Add(Name.CampaignBenefitGet.ToString(),()=>CampaignBenefitGet);
					_SceneDic.Add(Name.DoubtPartMilumeInfo.ToString(),()=>DoubtPartMilumeInfo);
					_SceneDic.Add(Name.EndInfoMotedo.ToString(),()=>EndInfoMotedo);
					_SceneDic.Add(Name.EventAppealTime.ToString(),()=>EventAppealTime);
					_SceneDic.Add(Name.EventMotedoMission.ToString(),()=>EventMotedoMission);
					_SceneDic.Add(Name.EpisodeDownload.ToString(),()=>EpisodeDownload);
					_SceneDic.Add(Name.EvidenceSelect.ToString(),()=>EvidenceSelect);
					_SceneDic.Add(Name.ForceUpdate.ToString(),()=>ForceUpdate);
					_SceneDic.Add(Name.HelpAndSetting.ToString(),()=>HelpAndSetting);
					_SceneDic.Add(Name.InitDownload.ToString(),()=>InitDownload);
					_SceneDic.Add(Name.Maintenance.ToString(),()=>Maintenance);
					_SceneDic.Add(Name.MotedoMission.ToString(),()=>MotedoMission);
					_SceneDic.Add(Name.MyPage.ToString(),()=>MyPage);
					_SceneDic.Add(Name.NameSetting.ToString(),()=>NameSetting);
					_SceneDic.Add(Name.Shop.ToString(),()=>Shop);
					_SceneDic.Add(Name.Start.ToString(),()=>Start);
					_SceneDic.Add(Name.Story.ToString(),()=>Story);
					_SceneDic.Add(Name.StoryChat.ToString(),()=>StoryChat);
					_SceneDic.Add(Name.StoryChatDetail.ToString(),()=>StoryChatDetail);
					_SceneDic.Add(Name.StoryMap.ToString(),()=>StoryMap);
					_SceneDic.Add(Name.StorySeek.ToString(), () => StorySeek);
					_SceneDic.Add(Name.StorySelectionChara.ToString(),()=>StorySelectionChara);
					_SceneDic.Add(Name.StorySelectionChoice.ToString(),()=>StorySelectionChoice);
					_SceneDic.Add(Name.StorySelectionMember.ToString(),()=>StorySelectionMember);
					_SceneDic.Add(Name.StorySns.ToString(),()=>StorySns);
					_SceneDic.Add(Name.EventAchievement.ToString(),()=>EventAchievement);
					_SceneDic.Add(Name.OtokoFileGain.ToString(),()=>OtokoFileGain);
					_SceneDic.Add(Name.CharaFileGain.ToString(),()=>CharaFileGain);
					_SceneDic.Add(Name.OtokoZukan.ToString(),()=>OtokoZukan);
					_SceneDic.Add(Name.EventEndSelect.ToString(),()=>EventEndSelect);
					_SceneDic.Add(Name.EventStorySelectionChara.ToString(),()=>EventStorySelectionChara);
					_SceneDic.Add(Name.EventMypage.ToString(),()=>EventMypage);
					_SceneDic.Add(Name.EventRoundRequest.ToString(),()=>EventRoundRequest);
					// The key differs from the property: this entry reuses the ordinary
					// StorySelectionChoiceScene. Move sets the session flag for this name before
					// the lookup, and that flag is the only thing that distinguishes this entry
					// from the plain StorySelectionChoice entry.
					_SceneDic.Add(Name.EventStorySelectionChoice.ToString(),()=> StorySelectionChoice); //イベント用の選択肢選択画面
					_SceneDic.Add(Name.EventRanking.ToString(),()=>EventRanking);
					_SceneDic.Add(Name.EventResultJudge.ToString(),()=>EventResultJudge);
					_SceneDic.Add(Name.EventDoubtPartInfo.ToString(),()=>EventDoubtPartInfo);
					_SceneDic.Add(Name.DoubtTwoAppealTime.ToString(),()=>DoubtTwoAppealTime);
					_SceneDic.Add(Name.DoubtTwoMotedoMission.ToString(),()=>DoubtTwoMotedoMission);
					// The StoryGroupChat key builds DoubtTwoStoryChatTalkListScene, not the
					// StoryChatTalkListScene that StoryChat builds.
					_SceneDic.Add(Name.StoryGroupChat.ToString(),()=>DoubtTwoStoryChat);
					_SceneDic.Add(Name.DoubtTwoStoryChatDetail.ToString(),()=>DoubtTwoStoryChatDetail);
					// Registers the DoubtTwoMypage spelling. The DoubtTwoMyPage property builds
					// the same scene type but has no key of its own.
					_SceneDic.Add(Name.DoubtTwoMypage.ToString(),()=>DoubtTwoMypage);
					_SceneDic.Add(Name.DoubtTwoStoryMap.ToString(),()=>DoubtTwoStoryMap);
					_SceneDic.Add(Name.DoubtTwoAchievement.ToString(),()=>DoubtTwoAchievement);
					// The DoubtTwoStorySeek key reads the StorySeek property, so both names build
					// a StorySeekScene.
					_SceneDic.Add(Name.DoubtTwoStorySeek.ToString(), () => StorySeek);
					_SceneDic.Add(Name.EventStorySelectionManyChara.ToString(),()=>EventStorySelectionManyChara);
					_SceneDic.Add(Name.StorySelectionManyChara.ToString(),()=>StorySelectionManyChara);

					_SceneDic.Add(Name.JudgeMypage.ToString(),()=>JudgeMypage);
					_SceneDic.Add(Name.JudgeApproachSelection.ToString(),()=>JudgeApproachSelection);
					_SceneDic.Add(Name.JudgeApproachSelectionNoEffect.ToString(),()=>JudgeApproachSelectionNoEffect);
					_SceneDic.Add(Name.VoteRanking.ToString(),()=>VoteRanking);
					_SceneDic.Add(Name.JudgeVote.ToString(),()=>JudgeVote);
					_SceneDic.Add(Name.JudgeForecast.ToString(),()=>JudgeForecast);
					_SceneDic.Add(Name.JudgeResultMypage.ToString(),()=>JudgeResultMypage);
					_SceneDic.Add(Name.JudgeResultEffect.ToString(),()=>JudgeResultEffect);
					_SceneDic.Add(Name.JudgeCommentSend.ToString(),()=>JudgeCommentSend);
					_SceneDic.Add(Name.Matching.ToString(),()=>Matching);
					_SceneDic.Add(Name.JudgeFinish.ToString(),()=>JudgeFinish);
						 
			}
			// Later reads skip the build and return the cached table, so entries added after the
			// first read would need a separate path.
			return _SceneDic;
		}
	}
	
	/// <summary>
	/// Init has no Name value, so Move can never reach it; only a direct read of this property
	/// builds it. The same holds for Movie, EndSelect, DoubtTwoEndSelect, NoPlay, EventFinish,
	/// DoubtTwoStart, DoubtTwoInitDownload, DoubtTwoMovie and DoubtTwoMyPage.
	/// </summary>
	public static IVFScene Init
	{ get { return new InitScene(); } }
	
	/// <summary>
	/// Like every property here, this returns a new instance on each read, so two reads never share
	/// one scene object.
	/// </summary>
	public static IVFScene Start
	{ get { return new StartScene(); } }

	public static IVFScene InitDownload
	{ get { return new InitDownloadScene(); } }	

	public static IVFScene EpisodeDownload
	{ get { return new EpisodeDownloadScene(); } }	

	public static IVFScene EventMotedoMission
	{ get { return new EventMotedoMissionScene(); } }	

	public static IVFScene MyPage
	{ get { return new MyPageScene(); } }

	/// <summary>
	/// Builds the same type as DoubtTwoMypage further down. Only that other spelling is registered
	/// in the dictionary.
	/// </summary>
	public static IVFScene DoubtTwoMyPage
	{ get { return new DoubtTwoMyPageScene(); } }

	public static IVFScene StoryMap
	{ get { return new StoryMapScene(); } }	

	public static IVFScene DoubtTwoStoryMap
	{ get { return new DoubtTwoStoryMapScene(); } }

	public static IVFScene Story
	{ get { return new StoryScene(); } }	

	public static IVFScene AskUsingTicket
	{ get { return new AskUsingTicketScene(); } }	

	public static IVFScene CampaignBenefitGet
	{ get { return new CampaignBenefitGetScene(); } }	

	public static IVFScene StorySeek
	{ get { return new StorySeekScene(); } }

	public static IVFScene StorySns
	{ get { return new StorySnsScene(); } }	

	public static IVFScene StoryChat
	{ get { return new StoryChatTalkListScene (); } }

	public static IVFScene StoryChatDetail
	{ get { return new StoryChatTalkDetailScene (); } }

	public static IVFScene StorySelectionChoice
	{ get { return new StorySelectionChoiceScene (); } }

	public static IVFScene StorySelectionChara
	{ get { return new StorySelectionCharaScene (); } }

	public static IVFScene EventStorySelectionChara
	{ get { return new EventStorySelectionCharaScene (); } }

	public static IVFScene Shop
	{ get { return new ShopScene(); } }
	
	public static IVFScene EvidenceSelect
	{ get { return new EvidenceSelectScene(); } }	
	
	public static IVFScene NameSetting
	{ get { return new NameSettingScene(); } }	
	
	public static IVFScene MotedoMission
	{ get { return new MotedoMissionScene(); } }
	
	/// <summary>
	/// The AppealTime key resolves to AppealTimeBaseScene through this getter.
	/// </summary>
	public static IVFScene AppealTime
	{ get { return new AppealTimeBaseScene(); } }

	public static IVFScene EventAppealTime
	{ get { return new EventAppealTimeBaseScene(); } }
	
	public static IVFScene Achievement
	{  get { return new AchievementScene(); }}
	
	public static IVFScene HelpAndSetting
	{ get { return new HelpAndSettingScene(); } }	
	
	public static IVFScene Movie
	{ get { return new MovieScene(); } }

	public static IVFScene Maintenance
	{ get { return new MaintenanceScene(); } }

	public static IVFScene ForceUpdate
	{ get { return new ForceUpdateScene(); } }

	public static IVFScene EndSelect
	{ get { return new EndSelectScene(); } }

	public static IVFScene DoubtTwoEndSelect
	{ get { return new DoubtTwoEndSelectScene(); } }

	public static IVFScene EndInfoMotedo
	{ get { return new EndInfoMotedoScene(); } }

	public static IVFScene DoubtPartMilumeInfo
	{ get { return new DoubtPartMilumeInfoScene(); } }

	public static IVFScene NoPlay
	{ get { return new NoPlayScene(); } }

	/**
	  <summary>
	  行うEvent
	  </summary>
	**/
	public static IVFScene EventAchievement
	{ get { return new EventAchievementScene (); } }

	public static IVFScene OtokoFileGain
	{ get { return new OtokoFileGainScene (); } }

	public static IVFScene OtokoZukan
	{ get { return new OtokoZukanScene (); } }

	public static IVFScene EventEndSelect
	{ get { return new EventEndSelectScene (); } }

    	public static IVFScene EventMypage
	{ get { return new EventMyPageScene (); } }

    	public static IVFScene EventFinish
	{ get { return new EventFinishScene (); } }

    	public static IVFScene EventRoundRequest
	{ get { return new EventRoundRequestScene (); } }
    	
    	/// <summary>
    	/// The reset runs on every read of this property, including each Move("EventRanking").
    	/// Every entry to the ranking therefore starts with BorderId 0 and TabType 1, whatever was
    	/// left in the session from the last visit.
    	/// </summary>
    	public static IVFScene EventRanking
	{ get { 
		SessionManager.EventRanking.BorderId = 0;//ランキング初期設定クリア
		SessionManager.EventRanking.TabType = 1;
		return new EventRankingScene (); 
		} }
    	
    	public static IVFScene EventResultJudge
	{ get { return new EventResultJudgeScene (); } }
    	
    	public static IVFScene EventDoubtPartInfo
	{ get { return new EventDoubtPartInfoScene (); } }

	/*
		DoubtTwo
	*/
	
    	
    	public static IVFScene DoubtTwoStart
	{ get { return new DoubtTwoStartScene (); } }
    	
    	public static IVFScene DoubtTwoInitDownload
	{ get { return new DoubtTwoInitDownloadScene (); } }
    	
    	public static IVFScene DoubtTwoMovie
	{ get { return new DoubtTwoMovieScene (); } }
    	
    	public static IVFScene DoubtTwoMypage
	{ get { return new DoubtTwoMyPageScene (); } }
    	
    	public static IVFScene DoubtTwoAppealTime
	{ get { return new DoubtTwoAppealTimeBaseScene (); } }
    	
    	public static IVFScene DoubtTwoMotedoMission
	{ get { return new DoubtTwoMotedoMissionScene (); } }
    	
    	public static IVFScene DoubtTwoAchievement
	{ get { return new DoubtTwoAchievementScene (); } }

	public static IVFScene DoubtTwoStoryChat
	{ get { return new DoubtTwoStoryChatTalkListScene (); } }

	public static IVFScene DoubtTwoStoryChatDetail
	{ get { return new DoubtTwoStoryChatTalkDetailScene (); } }
    	/// <summary>
    	/// Returns StorySeekScene, the same type as StorySeek. The dictionary key of the same name
    	/// does not read this property; it reads StorySeek instead.
    	/// </summary>
    	public static IVFScene DoubtTwoStorySeek
	{ get { return new StorySeekScene (); } }

	
    	public static IVFScene CharaFileGain
	{ get { return new CharaFileGainScene (); } }
    	/// <summary>
    	/// StorySelectionMember is registered under its own key and builds
    	/// StorySelectionMemberScene.
    	/// </summary>
    	public static IVFScene StorySelectionMember
	{ get { return new StorySelectionMemberScene (); } }

    	public static IVFScene EventStorySelectionManyChara
	{ get { return new EventStorySelectionManyCharaScene (); } }

    	public static IVFScene StorySelectionManyChara
	{ get { return new StorySelectionManyCharaScene (); } }
    	
    	public static IVFScene JudgeMypage
	{ get { return new JudgeMyPageScene (); } }
    	
    	public static IVFScene JudgeApproachSelection
	{ get { return new JudgeApproachSelectionScene (); } }
    	
    	public static IVFScene JudgeApproachSelectionNoEffect
	{ get { return new JudgeApproachSelectionNoEffectScene (); } }
    	
    	/// <summary>
    	/// Works like EventRanking but resets the VoteRanking session block. Each read through Move
    	/// clears BorderId to 0 and sets TabType to 1 before the scene is built.
    	/// </summary>
    	public static IVFScene VoteRanking
	{ get { 
		SessionManager.VoteRanking.BorderId = 0;//ランキング初期設定クリア
		SessionManager.VoteRanking.TabType = 1;
		return new VoteRankingScene (); 
		} }
	
    	public static IVFScene JudgeVote
	{ get { return new JudgeVoteScene (); } }
    	
    	public static IVFScene JudgeForecast
	{ get { return new JudgeForecastScene (); } }

    	public static IVFScene JudgeResultMypage
	{ get { return new JudgeResultMypageScene (); } }

    	public static IVFScene JudgeResultEffect
	{ get { return new JudgeResultEffectScene (); } }		
    	
    	/// <summary>
    	/// Resets DisplayBorderId, not BorderId, in the Matching session block, along with TabType
    	/// = 1. This happens every time the property is read.
    	/// </summary>
    	public static IVFScene Matching
	{ get { 
		SessionManager.Matching.DisplayBorderId = 0;//ランキング初期設定クリア
		SessionManager.Matching.TabType = 1;
		return new MatchingScene (); 
		} }
    	
    	public static IVFScene JudgeCommentSend
	{ get { return new JudgeCommentSendScene (); } }

    	public static IVFScene JudgeFinish
	{ get { return new JudgeFinishScene (); } }

	/// <summary>
	/// 外部からシーン文字列だけ指定して遷移させる関数
	/// </summary>
	/// <param name='sceneName'>
	/// Scene    address name.
	/// </param>
	public static void Move(string sceneName){
		//シーン変更前に、該当シーンへのスキップをフラグON。Story.Initがこのフラグを認識して次の場面へジャンプ
		if(sceneName == Name.EventStorySelectionChoice.ToString())
		{
			// Set before the lookup so the flag is already on when the scene built below starts.
			// Execution does not return here; the name goes on to the dictionary and moves
			// normally.
			SessionManager.Story.IsDisplayEventSelectionChoice = true;
		}

		//StartStoryとSelectStoryはエピソードをダイレクトに呼び出す為のシーン //ルートシナリオでは呼ばない事
		if(sceneName == Name.StartStory.ToString())
		{
			//シナリオ実行
			StoryManager.StartStory();
			// Returns without reading SceneDic, which has no StartStory key, so no scene object is
			// built by this method for this name.
			return;
		}
		else if(sceneName == Name.SelectStory.ToString())
		{
			// Reads the story id already stored in the session, so a caller must set
			// SessionManager.Story.StoryId before calling Move("SelectStory").
			StoryManager.SelectStoryStart(SessionManager.Story.StoryId);
			return;
		}
		
		// A missing name only logs and returns. A misspelled or unregistered name therefore causes
		// no exception and no scene change here, so check the log when a move does nothing.
		if(!SceneDic.ContainsKey(sceneName)) { Debug.Log("シーン定義がありません : "+sceneName); return; }
		// Invoke runs the stored lambda, which reads the property and builds a new scene, and Move
		// is then called on that fresh instance. For example, Move("Matching") sets
		// DisplayBorderId to 0 and TabType to 1, builds a MatchingScene, then calls its Move.
		SceneDic[sceneName].Invoke().Move();
	}
}

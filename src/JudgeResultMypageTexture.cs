/*
 * Holds shared static DlTexture references, each named by an image file name, for the judge result
 * screen. They are created once, when the class is first used, and the scene assigns them to its
 * builders.
 */
using UnityEngine;
using LANNEZO.Core;

public class JudgeResultMypageTexture {
	
	/// <summary>
	/// This background file name is not specific to the result screen, unlike the other files here.
	/// </summary>
	public readonly static IVFTexture Background = new DlTexture("bg_judge_common.png");
	public readonly static IVFTexture ResultCheckButton = new DlTexture("button_judge_result_check_result.png");
	public readonly static IVFTexture EffectReplayButton = new DlTexture("button_judge_result_replay_effect.png");
	public readonly static IVFTexture HowToCollectCardButton = new DlTexture("button_judge_result_how_to_get.png");
	public readonly static IVFTexture NextThemeAndCharaButton = new DlTexture("button_judge_result_theme_character.png");
	public readonly static IVFTexture NextJudgeInfoBg = new DlTexture("bg_judge_result_next_info.png");
	public readonly static IVFTexture TapButton = new DlTexture("button_judge_result_tap.png");
	public readonly static IVFTexture BlackBand = new DlTexture("bg_judge_result_black.png");
	public readonly static IVFTexture JudgeLogo = new DlTexture("object_judge_result_logo_small.png");
	public readonly static IVFTexture MatchingCaption = new DlTexture("object_judge_result_text_most_vote.png");
}

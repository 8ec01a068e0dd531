/*
 * Turns the stage clear result into an AchievementDto holding rank, scores, bonuses, mistake
 * count, episode name, image names wrapped as DlTexture, and the milume and motedo thresholds for
 * ranks S to C. Every field falls back to 0 or an empty string when its key is missing, and an
 * empty response gives no DTO at all.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// 外部通信を行い、ステージクリア結果を取得する。
/// </summary>
public class AchievementDao : AbstractVFHttpConnectDicDao<AchievementDto>
{	
	/// <summary>
	/// Cgiファイル名を返します。
	/// </summary>
	protected override IVFCgi Cgi
	{
		get { return WebCgi.Achievement; }
	}
	
	/// <summary>
	/// コンストラクタです。
	/// </summary>
	/// <param name="callback">結果返却先</param>
	public AchievementDao(Action<AchievementDto> callback)
		: base(callback, null)
    {
    }
	
	/// <summary>
	/// 通信結果を返します。
	/// </summary>
	/// <param name="result">API通信結果</param>
	/// <returns>通信結果</returns>
	protected override AchievementDto GetResult(VFJsonDictionary result)
	{
		// An empty response gives null instead of a DTO full of default values.
		if (result.Count == 0)
		{
			return null;
		}
		
		AchievementDto dto = new AchievementDto();
		// When the key is missing, 0 is cast to AchievementRank.
		dto.Rank = (AchievementRank)result.GetInt(Key.achievement_rank, 0);
		dto.DoubtPartScore = result.GetInt(Key.doubt_milume_score, 0);
		dto.EarlyClearBonus = result.GetInt(Key.early_clear_bonus, 0);
		dto.InsentiveBonus = result.GetInt(Key.appli_insentive_bonus, 0);
		dto.TotalMilume = result.GetInt(Key.milume_score, 0);
		dto.Mistake = result.GetInt(Key.mistake_count, 0);
		dto.DoubtNumberText = result.GetString(Key.episode_name, string.Empty);
		//画像系
		dto.RankImage = new DlTexture(result.GetString(Key.rank_image_file_name, string.Empty));
		
		string decorationImageFileName = result.GetString(Key.decoration_image_file_name, string.Empty);
			
		// Decoration stays unset when its file name is empty. The other images get a DlTexture
		// even for an empty name.
		if (!string.IsNullOrEmpty(decorationImageFileName))
		{
			dto.Decoration = new DlTexture(result.GetString(Key.decoration_image_file_name, string.Empty));
		}
		
		dto.DoubtNumberImage = new DlTexture(result.GetString(Key.cut_in_image_file_name, string.Empty));
		dto.EndDetail = new DlTexture(result.GetString(Key.end_judge_detail_image_file_name, string.Empty));
		
		// Each rank has one threshold in milume and one in motedo, and each is 0 when missing.
		dto.SRankHurdleMilume = result.GetInt(Key.s_rank_hurdle_milume, 0);
		dto.SRankHurdleMotedo = result.GetInt(Key.s_rank_hurdle_motedo, 0);
		dto.ARankHurdleMilume = result.GetInt(Key.a_rank_hurdle_milume, 0);
		dto.ARankHurdleMotedo = result.GetInt(Key.a_rank_hurdle_motedo, 0);
		dto.BRankHurdleMilume = result.GetInt(Key.b_rank_hurdle_milume, 0);
		dto.BRankHurdleMotedo = result.GetInt(Key.b_rank_hurdle_motedo, 0);
		dto.CRankHurdleMilume = result.GetInt(Key.c_rank_hurdle_milume, 0);
		dto.CRankHurdleMotedo = result.GetInt(Key.c_rank_hurdle_motedo, 0);
		
		return dto;
	}

	/// <summary>
	/// Each member is passed to the JSON getters as the key for one response field.
	/// </summary>
	private enum Key
	{
		achievement_rank ,
		doubt_milume_score ,
		early_clear_bonus ,
		appli_insentive_bonus ,
		milume_score ,
		mistake_count ,
		episode_name ,
		rank_image_file_name ,
		decoration_image_file_name ,
		cut_in_image_file_name ,
		end_judge_detail_image_file_name ,
		s_rank_hurdle_milume ,
		s_rank_hurdle_motedo ,
		a_rank_hurdle_milume ,
		a_rank_hurdle_motedo ,
		b_rank_hurdle_milume ,
	    b_rank_hurdle_motedo ,
	    c_rank_hurdle_milume ,
	    c_rank_hurdle_motedo
	}
}

using System.Collections.Generic;
using LANNEZO.Core;


/// <summary>
/// 投票サポート/投票/ボーナス/投票サポートタブ
/// </summary>
public class VoteRankingDto
{
	/// <summary>
	/// 自分の順位
	/// </summary>
	public int Rank{get;set;}
	/// <summary>
	/// 自分のポイントOR投票数
	/// </summary>
	public int VoteCount{get;set;}
	/// <summary>
	/// 自分の球団アイコン(卒業球団)
	/// </summary>
	public IVFTexture MyFile{get;set;}
	/// <summary>
	/// 自分の球団が選択されているか
	/// </summary>
	public bool IsMyFileSet{get;set;}
	/// <summary>
	/// 更新時間(表示側でHH:mm化 or MM or○時間前,○分前のテキスト化)
	/// </summary>
	public IVFMessage UpdateDate{get;set;}
	/// <summary>
	/// 順位指定ボーダー情報一覧
	/// </summary>
	public IList<VoteRankingBorderDto>	BorderList{get;set;}
	/// <summary>
	/// 順位一覧
	/// </summary>
	public IList<VoteRankingUserDto> UserRankList{ get; set; }
	/// <summary>
	/// 表示するボーダー
	/// </summary>
	public int DisplayBorderId{get;set;}
	/// <summary>
	/// 発表日(未発表時は日付のみ)
	/// </summary>
	public IVFMessage AnnounceDate{get;set;}
	/// <summary>
	/// 集計中の場合としてIsTrue
	/// </summary>
	public bool IsCalculating{get;set;}
	/// <summary>
	/// ボーナス対象者かどうか
	/// </summary>
	public bool IsWithinBonusRange{ get; set; }
}

/*
 * Parses the seal ranking response into a VoteRankingDto: the user's own rank and points, the
 * display texts, the flags, a list of border rows and a list of user rows. GetResult fills the
 * top-level fields and delegates the two arrays to GetBorderList and GetUserRankList. Each of
 * these returns null for a missing or empty array, as GetResult does for an empty response. Where
 * no custom image name is sent, both the user and the list rows fall back to the shared
 * VoteRankingTexture.MyFileDefault, so a texture is always set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using LANNEZO.Core;

/// <summary>
/// シール獲得ランキングDAO
/// </summary>
public class VoteRankingDao : AbstractVFHttpConnectDicDao<VoteRankingDto>
{
	#region キー定義
	private enum Key
	{
		/// 順位
		rank,
		/// 獲得格付けポイント
		vote_count,
		/// 獲得格付けポイント
		amount,
		/// マイファイル絵柄
		my_file_image_name,
		/// ランキング更新時間
		ranking_update_date,
		/// 店頭ランキング
		display_target_range_type,
		/// 集計中フラグ
		calculating_flag,
		/// 結果発表日
		announce_date,
		/// ボーナス範囲内フラグ
		within_bonus_range_flag,
		/// 境界リスト
		border_list,
		/// ランキング画面の境界の種類を識別するタイプ
		target_range_type,
		/// 表示文言
		display_text,
		/// 太字改行にする箇所を指示するタイプ
		scroll_view_position_type,
		/// リンクできるかどうかを判定するフラグ
		selectable_flag,
		/// ユーザーランキング情報リスト
		rank_list,
		/// ユーザー名
		name,
		/// 自身の順位かどうかのフラグ
		myrank_flag,
		/// 1つ前の境界
		prev_border,
		/// 称号
		grade
	}
	#endregion //キー定義

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="callback">成功時に呼ばれるコールバックメソッド</param>
	public VoteRankingDao(Action<VoteRankingDto> callback) : base(callback) { }

	/// <summary>
	/// Cgi情報
	/// </summary>
	protected override IVFCgi Cgi { get { return WebCgi.VoteRanking; } }

	/// <summary>
	/// ローディングインディケータを表示するかどうかを判定するプロパティ
	/// </summary>
	protected override bool IsShowIndicator { get { return true; } }

	/// <summary>
	/// ローディングインディケータを非表示にするかどうかを判断するプロパティ
	/// </summary>
	protected override bool IsHideIndicator { get { return true; } }

	/// <summary>
	/// Web通信後の結果セットから、目的のデータを取得するメソッド
	/// </summary>
	/// <param name="result">Web通信から得られた結果</param>
	/// <returns>取得した値</returns>
	protected override VoteRankingDto GetResult(VFJsonDictionary result)
	{
		if (result == null || result.Count == 0) return null;

		VoteRankingDto voteRankDto = new VoteRankingDto();
		voteRankDto.Rank = result.GetInt(Key.rank);		// 順位
		// At the top level vote_count is an object whose amount field holds the points. Inside
		// each rank_list entry the same key is a plain integer, read directly in GetUserRankList.
		voteRankDto.VoteCount = result.GetJsonDic(Key.vote_count).GetInt(Key.amount);	// 獲得格付けポイント amountしかないからget amount
		// The update time is shown as two lines: a fixed label, then the server's text after the
		// newline.
		voteRankDto.UpdateDate = new VFMessage("ランキング更新時間\n" + result.GetString(Key.ranking_update_date));

		voteRankDto.AnnounceDate = new VFMessage(result.GetString(Key.announce_date));	// 下部表示メッセージ

		voteRankDto.IsCalculating = result.GetBool(Key.calculating_flag);
		voteRankDto.IsWithinBonusRange = result.GetBool(Key.within_bonus_range_flag);
		//もしマイファイル絵柄に何かが入っていれば以下が実行される
		if (!string.IsNullOrEmpty(result.GetString(Key.my_file_image_name)))
		{
			// IsMyFileSet records whether the server sent an image name. MyFile itself is never
			// left empty, because the else branch supplies the default.
			voteRankDto.IsMyFileSet = true;
			voteRankDto.MyFile = new DlTexture(result.GetString(Key.my_file_image_name));		// マイファイル絵柄
		}
		else
		{
			voteRankDto.IsMyFileSet = false;
			voteRankDto.MyFile = VoteRankingTexture.MyFileDefault;		// デフォルトのマイファイル絵柄
		}
		// BorderList is null when border_list is missing or empty.
		voteRankDto.BorderList = GetBorderList(result.GetJsonArray(Key.border_list));		// 境界リストの取得
		// UserRankList follows the same rule: null for a missing or empty rank_list.
		voteRankDto.UserRankList = GetUserRankList(result.GetJsonArray(Key.rank_list));	// ユーザーランキング情報リストの取得
		// DisplayBorderId is read from display_target_range_type, a separate top-level value from
		// the per-border target_range_type.
		voteRankDto.DisplayBorderId = result.GetInt(Key.display_target_range_type);	// 店頭ランキングを判断するための各境界リストのIDを取得

		return voteRankDto;
	}
	/// <summary>
	/// 境界リストの生成
	/// </summary>
	/// <param name="result">取得したJSON</param>
	/// <returns>境界リスト</returns>
	private IList<VoteRankingBorderDto> GetBorderList(VFJsonArray result)
	{
		if (result == null || result.Count == 0) return null;

		IList<VoteRankingBorderDto> borderList = new List<VoteRankingBorderDto>();
		// The counter advances once per element, so SortNumber always equals the array index: the
		// first border gets 0 and the third gets 2, keeping the server's order.
		int borderTypelist = 0;	// ソート用のナンバー
		// 境界リスト
		for (int i = (0); i < (result.Count); i++)
		{
			VoteRankingBorderDto voteRankBorderDto = new VoteRankingBorderDto();
			VFJsonDictionary json = result.GetJsonDic(i);
			voteRankBorderDto.BorderId = json.GetInt(Key.target_range_type);		// タイプ
			voteRankBorderDto.BorderBody = new VFMessage(json.GetString(Key.display_text));		// 境界値下限以上の本文
			voteRankBorderDto.SortNumber = borderTypelist;		// ソート用のナンバー
			// The integer is cast straight to BorderPositionType. A value with no named member
			// still becomes an enum value rather than raising an error.
			voteRankBorderDto.ScrollPosition = (BorderPositionType)json.GetInt(Key.scroll_view_position_type);	// 境界値下限以上の本文を太字にする際に使用するスクロールの位置
			// IsSelectable comes straight from selectable_flag for each border row.
			voteRankBorderDto.IsSelectable = json.GetBool(Key.selectable_flag);		// 選択可能フラグ

			borderList.Add(voteRankBorderDto);	// 取得したデータをListに追加
			borderTypelist++;
		}

		return borderList;
	}

	/// <summary>
	/// ユーザーランキング情報リストの作成
	/// </summary>
	/// <param name="result">取得したJSON</param>
	/// <returns>ユーザーランキング情報リスト</returns>
	private IList<VoteRankingUserDto> GetUserRankList(VFJsonArray result)
	{
		// A missing or empty rank_list gives null instead of an empty list.
		if (result == null || result.Count == 0) return null;

		IList<VoteRankingUserDto> rankUserList = new List<VoteRankingUserDto>();
		// Rows keep the array order from the server. Each element is expected to be an object.
		for (int i = (0); i < (result.Count); i++)
		{
			var rankUserDto = new VoteRankingUserDto();
			VFJsonDictionary json = result.GetJsonDic(i);

			rankUserDto.Rank = json.GetInt(Key.rank);		// 順位
			// The honorific "さん" is appended, so a name "Aoi" displays as "Aoiさん", and an empty
			// name shows only "さん".
			rankUserDto.UserName = new VFMessage(json.GetString(Key.name) + "さん");	// ユーザー名
			rankUserDto.VoteCount = json.GetInt(Key.vote_count);	// 獲得格付けポイント
			rankUserDto.IsMyRank = json.GetBool(Key.myrank_flag);		// 自身の順位かどうかのフラグ
			//もしマイファイル絵柄に何かが入っていれば以下が実行される
			if (!string.IsNullOrEmpty(json.GetString(Key.my_file_image_name)))
			{
				rankUserDto.MyFile = new DlTexture(json.GetString(Key.my_file_image_name));		// マイファイル絵柄
			}
			else
			{
				// Rows without an image name share the same default texture as the top-level
				// MyFile.
				rankUserDto.MyFile = VoteRankingTexture.MyFileDefault;
			}

			// PrevBorder is taken as an integer for each row, as sent.
			rankUserDto.PrevBorder = json.GetInt(Key.prev_border);			// １つ前の境界
			//称号があるか確認
			if (!string.IsNullOrEmpty(json.GetString(Key.grade)))
			{
				// Grade is assigned only when the grade string is non-empty; otherwise it keeps
				// the DTO's default.
				rankUserDto.Grade = new VFMessage(json.GetString(Key.grade));
			}

			rankUserList.Add(rankUserDto);	// 取得したデータをListに追加
		}
		return rankUserList;
	}
}

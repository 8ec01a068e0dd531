/*
 * Parses the reply to a motedo exchange request into a MotedoExchangeDto holding the web result,
 * the exchange status, the updated coin and motedo counts and the mission flags.
 */
using System;
using LANNEZO.Core;

public class MotedoExchangeDao : AbstractVFHttpConnectDicDao<MotedoExchangeDto>
{
	#region Json用キー
	/// <summary>Json用キー</summary>
	private enum JsonKey
	{
		/// <summary>Web結果(0:成功 1:失敗)</summary>
		result,
		/// <summary>もてど交換結果(0:成功 1:失敗：割符不足 2:失敗：交換上限値を超えた)</summary>
		exchange_status,
		/// <summary>コイン数</summary>
		coin_count,
		/// <summary>もてど数</summary>
		motedo_count,
		/// <summary>もてど交換指定時：もてど交換ミッション発生フラグ(0:未発生 1:発生)</summary>
		is_motedo_mission_occurring,
		/// <summary>もてど交換指定時：もてど交換ミッションクリアフラグ(0:クリア 1:未クリア)</summary>
		is_motedo_mission_cleared,
		/// <summary>もてど交換指定時：ストーリーID</summary>
		story_id,
	}
	#endregion
	public MotedoExchangeDao(Action<MotedoExchangeDto> callback) : base(callback) { }

	protected override IVFCgi Cgi { get { return WebCgi.MotedoExchange; } }

	protected override MotedoExchangeDto GetResult(VFJsonDictionary result)
	{
		MotedoExchangeDto dto = new MotedoExchangeDto();
		dto.Result = result.GetInt(JsonKey.result);
		// Casting an int to an enum does no range check, so an unlisted status stays as a raw
		// number.
		dto.Status = (MotedoExchangeDto.StatusCode)result.GetInt(JsonKey.exchange_status);
		dto.CoinCount = result.GetInt(JsonKey.coin_count);
		dto.MotedoCount = result.GetInt(JsonKey.motedo_count);
		dto.IsMotedoMissionOccurring = result.GetBool(JsonKey.is_motedo_mission_occurring);
		dto.IsMotedoMissionCleared = result.GetBool(JsonKey.is_motedo_mission_cleared);

		// storyIDを受け取り格納
		SessionManager.Story.StoryId = result.GetInt(JsonKey.story_id);

		return dto;
	}
}

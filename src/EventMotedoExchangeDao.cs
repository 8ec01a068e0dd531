/*
 * Maps the platinum-coin to event motedo exchange response into a new MotedoExchangeDto. The DTO
 * holds the processing result, the exchange status, the updated coin and motedo counts, and the
 * two mission flags. Besides filling the DTO, the parse writes the mission's story id into
 * SessionManager.Story.StoryId, so it also changes shared session state.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// [API-024] モテ度PT交換.
/// </summary>
public class EventMotedoExchangeDao : AbstractVFHttpConnectDicDao<MotedoExchangeDto> {

    /// <summary>
    /// Jsonキー名.
    /// </summary>
    private enum JsonKey {
        result,                             // 処理結果 1:成功
        exchange_status,                    // 交換結果
        coin_count,                         // プラチナコイン所持数
        event_motedo_count,                 // イベント用モテ度保有数
        is_motedo_event_mission_occurring,  // モテ度ミッション発生フラグ
        is_motedo_event_mission_cleared,    // モテ度ミッション消化済みフラグ
        story_id,                           // ミッションのストーリーID
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    /// <param name="callback">呼出元へのコールバック.</param>
    public EventMotedoExchangeDao(Action<MotedoExchangeDto> callback) : base(callback) {
    }

    /// <summary>
    /// 継承先で必ず動的ロードサーバーphp名を指定すること.
    /// </summary>
    protected override IVFCgi Cgi {
        get { return WebCgi.EventMotedoExchange; }
    }

    /// <summary>
    /// 結果を返す.
    /// </summary>
    /// <param name="result">結果.</param>
    /// <returns>戻り値.</returns>
    protected override MotedoExchangeDto GetResult(VFJsonDictionary result) {
        // データ保持用クラスへ登録
        MotedoExchangeDto dto = new MotedoExchangeDto();

        dto.Result                 = result.GetInt(JsonKey.result);                 // 処理結果
        // The integer is cast straight to MotedoExchangeDto.StatusCode. A C# enum cast accepts any
        // int, so a code the enum does not define passes through as an unnamed value instead of
        // failing.
        dto.Status                 = (MotedoExchangeDto.StatusCode)result.GetInt(JsonKey.exchange_status);       // 交換結果

        dto.CoinCount              = result.GetInt(JsonKey.coin_count);             // プラチナコイン所持数
        dto.MotedoCount            = result.GetInt(JsonKey.event_motedo_count);     // イベント用モテ度所持数

        dto.IsMotedoMissionOccurring = result.GetBool(JsonKey.is_motedo_event_mission_occurring);   // ミッション発生フラグ
        dto.IsMotedoMissionCleared   = result.GetBool(JsonKey.is_motedo_event_mission_cleared);     // ミッション消化済みフラグ

        // This value bypasses the DTO and is written even when both mission flags are false.
        SessionManager.Story.StoryId = result.GetInt(JsonKey.story_id);              // ストーリーID

        return dto;
    }
}

using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// [API-028] イベントリザルト判定
/// APIにアクセスし、取得した値をEventResultJudgeDtoにセットする
/// </summary>
public class EventResultJudgeDao : AbstractVFHttpConnectDicDao<EventResultJudgeDto> {

    /// <summary>
    /// Json キー名.
    /// </summary>
    private enum Key {
        // EventResultJudgeDto
        user_miss_count,                // [X]ユーザーのバトル中のミス数
        clear_condition_miss_count,     // [X]イベントのクリア条件のミス数
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    /// <param name="callback">呼出元へのコールバック.</param>
    public EventResultJudgeDao(Action<EventResultJudgeDto> callback) : base(callback) {}

    /// <summary>
    /// [API-028] イベントリザルト判定サーバ切り替え
    /// </summary>
    protected override IVFCgi Cgi {
        get { return WebCgi.EventResultJudge; }
    }

    /// <summary>
    /// インジケータ表示工程.
    /// コールバック処理での処理を実行した直後に表示する
    /// </summary>
    protected override bool IsShowIndicator {
        get { return true; }
    }

    /// <summary>
    ///  インジケータ削除工程.
    /// </summary>
    protected override bool IsHideIndicator {
        get { return true; }
    }

    /// <summary>
    /// 結果を返す.
    /// </summary>
    /// <param name="result">結果.</param>
    /// <returns>戻り値.</returns>
    protected override EventResultJudgeDto GetResult(VFJsonDictionary result) {

        // A null or empty reply returns null, so the callback must handle null.
        if ((result == null) || (result.Count == 0)) {
            return null;
        }

        // Both counts are passed through raw; the clear comparison is left to the caller.
        EventResultJudgeDto resultJudgeDto = new EventResultJudgeDto();
        // ユーザーのバトル中のミス数
        resultJudgeDto.UserMissCount = result.GetInt(Key.user_miss_count);
        // イベントのクリア条件のミス数
        resultJudgeDto.ClearCondition = result.GetInt(Key.clear_condition_miss_count);

        return resultJudgeDto;
    }
}

using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 判定予測のデータ
/// </summary>
public class JudgeForecastDto
{
    // 予測対象判定が終了しているかどうか
    public bool ForecastTermEndFlag { get; set; }
    // 使用予定かどうかのフラグ
    public int UseType { get; set; }
    // 消費判定カード
    public int NeedJudgeCardAmount { get; set; }
    // 消費キャラコイン
    public int NeedCoinAmount { get; set; }
    // 対象キャラ画像ファイル名
    public IVFTexture ForecastPerfectCharaFileThumbnail { get; set; }
    // 対象キャラレア度
    public int ForecastPerfectCharaFileRarity { get; set; }
    // 結果発表日
    public IVFMessage ForecastLimitDate { get; set; }
    /// <summary>
    /// Held as a message like ForecastLimitDate, while ResultAnnouncementDateText stays plain text.
    /// </summary>
    public IVFMessage ForecastLimitTime { get; set; }
    // 判定結果発表日テキスト
    public string ResultAnnouncementDateText { get; set; }
    // 予測対象キャラリスト
    public List<JudgeForecastCharaDto> ForecastList { get; set; }
    // ポップアップ選択肢リスト
    public List<JudgeForecastCharaDto> PopupChoiceList { get; set; }
    // 判定についてのURL
    public string JudgeForecastInfoUrl { get; set; }

    /// <summary>
    /// ステータスコード
    /// </summary>
    public enum StatusCode
    {
        /// <summary> 成功 </summary>
        SUCCEED = 0,
        /// <summary> 失敗 </summary>
        FAILED = 99
    }
}

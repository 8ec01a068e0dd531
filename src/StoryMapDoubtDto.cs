using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ストーリーマップ疑惑編用DTO
/// </summary>
public class StoryMapDoubtDto
{
    /// <summary>
    /// クリア時演出フラグ
    /// </summary>
    public bool IsClearAnimation { get; set; }

    /// <summary>
    /// エピソードID
    /// </summary>
    public int EpisodeId { get; set; }

    /// <summary>
    /// エピソード名
    /// </summary>
    public string EpisodeName { get; set; }

    /// <summary>
    /// 疑惑原作ストーリーID
    /// </summary>
    public int StoryId { get; set; }

    /// <summary>
    /// チェッスピース(点灯)
    /// </summary>
    public IVFTexture ChessPieceOn { get; set; }

    /// <summary>
    /// チェッスピース(消灯)
    /// </summary>
    public IVFTexture ChessPieceOff { get; set; }

    /// <summary>
    /// "疑惑を読む"ボタンの画像
    /// </summary>
    public IVFTexture ReadDoubtButton { get; set; }

    /// <summary>
    /// ポップアップ(実績詳細)ヘッダ
    /// </summary>
    public IVFTexture EndPopupHeader { get; set; }

    /// <summary>
    /// ポップアップ(実績詳細)一覧
    /// </summary>
    public List<StoryMapDoubtEndDto> EndDtoList { get; set; }

    /// <summary>
    /// 真救済エンド解放フラグ
    /// </summary>
    public bool IsTrueEndRelease { get; set; }

    /// <summary>
    /// 秘匿エンド解放フラグ
    /// </summary>
    public bool IsSecretEndRelease { get; set; }

    /// <summary>
    /// 恋エンド解放フラグ
    /// </summary>
    public bool IsLoveEndRelease { get; set; }

    /// <summary>
    /// 駄エンド解放フラグ
    /// </summary>
    public bool IsDameoEndRelease { get; set; }

    /// <summary>
    /// 既読チャプター数
    /// </summary>
    public int ReadChapter { get; set; }

    /// <summary>
    /// 総チャプター数
    /// </summary>
    public int TotalChapter { get; set; }

    /// <summary>
    /// 実績ランク
    /// </summary>
    public AchievementRank Rank { get; set; }

    /// <summary>
    /// 実績ランク画像
    /// </summary>
    public IVFTexture RankImage { get; set; }

    /// <summary>
    /// 疑惑編ミルームスコア
    /// </summary>
    public IVFMessage DoubtMilumeScore { get; set; }

    /// <summary>
    /// 早期クリアボーナス
    /// </summary>
    public IVFMessage EarlyClearBonus { get; set; }

    /// <summary>
    /// アプリインセンティブボーナス
    /// </summary>
    public IVFMessage AppliInsentiveBonus { get; set; }

    /// <summary>
    /// ミルームスコア
    /// </summary>
    public IVFMessage MilumeScore { get; set; }

    /// <summary>
    /// メートースコア
    /// </summary>
    public IVFMessage MotedoScore { get; set; }

    /// <summary>
    /// 実績ポップアップ画像
    /// </summary>
    public IVFTexture AchievementPopupImage { get; set; }

    /// <summary>
    /// 疑惑数画像
    /// </summary>
    public VFTexture DoubtNumberImage { get; set; }

    /// <summary>
    /// プレイ可能フラグ
    /// </summary>
    public bool IsPlayable { get; set; }

    /// <summary>
    /// プレイ中フラグ
    /// </summary>
    public bool IsPlaying { get; set; }

    /// <summary>
    /// クリア済みフラグ
    /// </summary>
    public bool IsCleared { get; set; }

    /// <summary>
    /// エンドセット入手済み
    /// </summary>
    public bool IsEndSetPurchased { get; set; }

    /// <summary>
    /// はい/いいえ表示
    /// </summary>
    /// <remarks>取得済み又は期間過ぎのエンドセットには表示ボタンを表示しない。</remarks>
    public bool IsEndSetAvailable { get; set; }

    /// <summary>
    /// 「エンドセット詳細」ボタンの文言
    /// </summary>
    public IVFMessage EndSetButtonLabel { get; set; }

    /// <summary>
    /// エンドセットの商品名
    /// </summary>
    public string EndSetName { get; set; }

    /// <summary>
    /// エンドセットのレートID
    /// </summary>
    public int EpilogueSetRateId { get; set; }

    /// <summary>
    /// エンドセットの通常価格
    /// </summary>
    public int EndSetRegularPrice { get; set; }

    /// <summary>
    /// エンドセットの割引価格
    /// </summary>
    public int EndSetPrice { get; set; }

    /// <summary>
    /// バッドエンドストーリーID
    /// </summary>
    public int BadEndStoryId { get;set; }

    /// <summary>
    /// 未読の真救済・秘匿・ハピエン存在フラグ
    /// </summary>
    public bool HasUnreadEnd { get; set; }

    /// <summary>
    /// エンド情報表示フラグ
    /// </summary>
    public bool IsEndInfoEnabled { get; set; }
}

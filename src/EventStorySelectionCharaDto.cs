using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ストーリー選択画面の詳細情報
/// </summary>
public class EventStorySelectionCharaDto {

    /// <summary>
    /// 詳細ボタン
    /// </summary>
    public IVFTexture DetailButtonFile { get; set; }

    /// <summary>
    /// 詳細ボタン背景
    /// </summary>
    public IVFTexture DetailButtonBackgroundFile { get; set; }

    /// <summary>
    /// OKボタン
    /// </summary>
    public IVFTexture OkButtonFile { get; set; }

    /// <summary>
    /// 背景
    /// </summary>
    public IVFTexture BackgroundFile { get; set; }

    /// <summary>
    /// 選択中のキャラクターの枠
    /// </summary>
    public IVFTexture SelectedFrameFile { get; set; }

    /// <summary>
    /// Coming Soon
    /// </summary>
    public IVFTexture ComingSoonIconFile { get; set; }

    /// <summary>
    /// クリアしたアイコン
    /// </summary>
    public IVFTexture ClearedIconFile { get; set; }

    /// <summary>
    /// ヘッダーテキスト
    /// </summary>
    public string HeaderText { get; set; }

    /// <summary>
    /// キャラクター選択情報DTO
    /// </summary>
    public IList<StorySelectionCharaChoiceDto> SelectionCharaChoiceDtoList { get; set; }
}

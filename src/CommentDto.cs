using LANNEZO.Core;

/// <summary>
/// フリーイベントにおける「コメント」情報を管理するDtoクラス.
/// </summary>
public class CommentDto {

    /// <summary> キャラ名. </summary>
    public IVFMessage CharaName { get; set; }

    /// <summary> テキスト. </summary>
    public IVFMessage Text { get; set; }

    /// <summary> キャラのlwfファイル名. </summary>
    public string CharaLwfFileName { get; set; }

    /// <summary> キャラのlwfファイルをダウンロード先から読み込むかどうか. </summary>
    public bool IsDlCharaLwf { get; set; }

    /// <summary>
    /// All arguments are optional. A null CharaName drops the name and its separator line, and a
    /// null CharaLwfFileName drops the character animation.
    /// </summary>
    public CommentDto(IVFMessage text = null, IVFMessage charaName = null, string charaLwfFileName = null,
        bool isDlCharaLwf = false) {
        this.Text = text;
        this.CharaName = charaName;
        this.CharaLwfFileName = charaLwfFileName;
        this.IsDlCharaLwf = isDlCharaLwf;
    }
}

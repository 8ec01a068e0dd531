using LANNEZO.Core;

/// <summary>
/// コメントのテクスチャリソース情報.
/// </summary>
public static class CommentTexture {
    /// <summary> アセット.テクスチャー.Comment.テキストボックス-カーテン.png </summary>
    public static readonly IVFTexture TextBoxBase
        = new VFTexture("object_story_text_base.png", ResourceDirectory.CommentTexture);

    /// <summary> アセット.テクスチャー.Comment.テキストボックス-名前区切り線.png </summary>
    public static readonly IVFTexture TextBoxNameLine
        = new VFTexture("object_story_name_line.png", ResourceDirectory.CommentTexture);
}

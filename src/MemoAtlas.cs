/*****************************************
* @file            MemoAtlas.cs
* @brief           MemoAtlasのクラスファイル
*****************************************/

using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// メモアトラスクラス
/// </summary>
public class MemoAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "MemoAtlas";

    /// <summary>
    /// Shared atlas handed to every MemoSprite; static initializers run in textual order, so this
    /// must stay above the sprite fields or they would be built with a null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new MemoAtlas();

    /// <summary>
    /// Each public sprite is a MemoSprite, so it is looked up by name inside the shared memo atlas.
    /// </summary>
    public static readonly IVFSprite BackButton = new MemoSprite("button_note_back_slice");

    public static readonly IVFSprite Memo = new MemoSprite("object_note_base_advanced");

    public static readonly IVFSprite Outline = new MemoSprite("object_note_border_line_slice");

    public static readonly IVFSprite Background = new MemoSprite("bg_note");

    protected override string Name
    {
        get { return AtlasName; }
    }

    /// <summary>
    /// Directory comes from ResourceDirectory rather than the VF core directories used by prefab
    /// resources.
    /// </summary>
    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.MemoAtlas; }
    }

    /// <summary>
    /// Private sprite type that pins the atlas to ResourceAtlas, so each sprite field above only
    /// supplies its sprite name.
    /// </summary>
    private class MemoSprite : VFSprite
    {
        public MemoSprite(string name) :
            base(ResourceAtlas, name)
        {
        }
    }
}

/*
 * Builds the result shown after an event round. The cleared chapter name comes from the response.
 * The background, body and button images are fixed texture names turned into DlTextures through
 * CreateDlTexture. An empty response yields null.
 */
using System;
using Object = UnityEngine.Object;
using LANNEZO.Core;

/// <summary>
/// イベント通信をした後に返ってくるモア
/// </summary>
public class EventRoundRequestDao : AbstractVFHttpConnectDicDao<EventRoundRequestDto> {
    private enum Key {
        clear_chapter_name,
    }

    public EventRoundRequestDao(Action<EventRoundRequestDto> callback) : base(callback) {}

    protected override IVFCgi Cgi {
        get { return WebCgi.EventRoundRequest; }
    }

    protected override EventRoundRequestDto GetResult(VFJsonDictionary result) {
        if (result.Count == 0) {
            return null;
        }

        EventRoundRequestDto retDto = new EventRoundRequestDto();

        retDto.ClearedEpisodeName = result.GetString(Key.clear_chapter_name);
        // These names have no extension, so CreateDlTexture appends ".png": "bg_event_common"
        // becomes "bg_event_common.png".
        retDto.BackgroundImage = CreateDlTexture("bg_event_common");
        retDto.BodyImage = CreateDlTexture("bg_event_clear_popup");
        retDto.BackToCharactorSelectionButton = CreateDlTexture("button_event_clear_go_chara_select");

        return retDto;
    }

    /// <summary>
    /// DlTextureを生成する.
    /// </summary>
    /// <returns>The texture.</returns>
    /// <param name="result">Result.</param>
    /// <param name="key">Key.</param>
    private DlTexture GetDlTexture(VFJsonDictionary result, Key key) {
        // Returns null when the key's string is null or empty. A missing name therefore gives no
        // texture instead of a name that is only ".png".
        string texName = result.GetString(key);
        if (!string.IsNullOrEmpty(texName)) {
            return CreateDlTexture(texName);
        }
        return null;
    }
    
    /// <summary>
    /// DlTextureを生成する.
    /// </summary>
    /// <returns>The texture.</returns>
    /// <param name="filename">Filename.</param>
    private DlTexture CreateDlTexture(string filename) {
        return new DlTexture((filename.Contains(".png")) ? filename : filename + ".png");
    }
}

/*
 * Holds event state in settable properties: ids, flags, an end date and textures; nothing here
 * checks that they agree.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class EventSession {
    public EventSession() {
    }
    public bool IsEventOpen {
        get;
        set;
    }
    public int EventId {
        get;
        set;
    }
    public int CloseEventId {
        get;
        set;
    }
    public bool IsEventSceneDisplay {
        get;
        set;
    }
    /// <summary>
    /// Kept as raw text; nothing here parses or validates it.
    /// </summary>
    public string EventEndDate {
        get;
        set;
    }
    public bool EventEntryStatus {
        get;
        set;
    }
    public bool EntryExecuteFlag {
        get;
        set;
    }
    public int ConfirmEventId {
        get;
        set;
    }
    /// <summary>
    /// Null until assigned, because the constructor creates no list.
    /// </summary>
    public List<IVFTexture> TextureList {
        get;
        set;
    }
}

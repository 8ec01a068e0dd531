/*
 * Carries one ranking row in settable properties: integer rank, score and previous border, a flag,
 * and message and texture objects; nothing here is computed.
 */
using LANNEZO.Core;

public class EventRankingUserDto {
    public EventRankingUserDto() {
    }
    public int Rank {
        get;
        set;
    }
    public IVFMessage UserName {
        get;
        set;
    }
    public int EventMotedoScore {
        get;
        set;
    }
    public bool IsMyRank {
        get;
        set;
    }
    public IVFTexture MyFile {
        get;
        set;
    }
    public int PrevBorder {
        get;
        set;
    }
}

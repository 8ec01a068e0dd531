/*
 * Reads the miss-count limit from the event doubt-part info response into a dto; it returns null
 * for an empty response and sets 0 when the field is missing.
 */
using LANNEZO.Core;

public class EventDoubtPartInfoDao : AbstractVFHttpConnectDicDao<EventDoubtPartInfoDto> {
    public EventDoubtPartInfoDao(System.Action<EventDoubtPartInfoDto> callback) : base(callback) {}

    protected override IVFCgi Cgi { get { return WebCgi.EventDoubtPartInfo; } }

    protected override EventDoubtPartInfoDto GetResult(VFJsonDictionary result) {
        if (result.Count == 0) {
            return null;
        }

        EventDoubtPartInfoDto dto = new EventDoubtPartInfoDto();

        dto.MissCountLimit = result.GetInt(JsonKey.miss_count_limit, 0);

        return dto;
    }

    private enum JsonKey {
        // ミス回数上限
        miss_count_limit,
    }
}

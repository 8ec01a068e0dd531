/*
 * Collects the file names listed under delete_file_list in the event file-delete response and
 * wraps each one in a DeleteResource, in SortedKeys order.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class EventDeleteFileListDao : AbstractVFHttpConnectDicDao<IList<DeleteResource>> {
    public EventDeleteFileListDao(System.Action<IList<DeleteResource>> callback)
        : base(callback, null) {}

    protected override IVFCgi Cgi { get { return WebCgi.EventFileDelete; } }

    protected override IList<DeleteResource> GetResult(VFJsonDictionary result) {
        if (result == null || result.Count == 0) {
            return null;
        }

        VFJsonDictionary deleteFileList = result.GetJsonDic(JsonKey.delete_file_list);
        // A missing or empty list gives null rather than an empty list, the same result as an
        // empty response.
        if (deleteFileList == null || deleteFileList.Count == 0) {
            return null;
        }

        IList<DeleteResource> list = new List<DeleteResource>();
        foreach (string key in deleteFileList.SortedKeys) {
            list.Add(new DeleteResource(deleteFileList.GetString(key, string.Empty)));
        }

        return list;
    }

    private enum JsonKey {
        // 削除ファイルリスト
        delete_file_list,
    }
}

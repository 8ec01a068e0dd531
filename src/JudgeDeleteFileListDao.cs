/*
 * Reads the delete_file_list array from the judge file delete reply and wraps each file name
 * string in a DeleteResource, keeping array order.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class JudgeDeleteFileListDao : AbstractVFHttpConnectDicDao<IList<DeleteResource>>
{
    public JudgeDeleteFileListDao(Action<IList<DeleteResource>> callback) : base(callback) { }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.JudgeFileDelete; }
    }

    protected override IList<DeleteResource> GetResult(VFJsonDictionary result)
    {
        // 結果が無い
        if (result == null || result.Count == 0)
        {
            return null;
        }

        // 該当結果無し
        VFJsonArray deleteFileList = result.GetJsonArray(JsonKey.delete_file_list);
        // A reply with no array, or with an empty one, returns null rather than an empty list, so
        // callers must check for null before iterating.
        if (deleteFileList == null || deleteFileList.Count == 0)
        {
            return null;
        }

        IList<DeleteResource> deleteResouceFileList = new List<DeleteResource>();
        for (int i = 0; i < deleteFileList.Count; i++)
        {
            deleteResouceFileList.Add(new DeleteResource(deleteFileList.GetString(i)));
        }

        return deleteResouceFileList;
    }

    private enum JsonKey
    {
        delete_file_list = 0,
    }
}

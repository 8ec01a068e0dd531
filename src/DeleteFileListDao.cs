/*
 * Requests the file-delete list and turns it into DeleteResource entries for the callback. It
 * returns null when the response, its delete_file_list dictionary or that dictionary's contents
 * are missing or empty.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// リソース削除リスト取得
/// </summary>
public class DeleteFileListDao : AbstractVFHttpConnectDicDao<IList<DeleteResource>>
{
    /// <summary>
    /// kay
    /// </summary>
    private enum JsonKey
    {
        //アセットバンドル削除ファイルリスト
        delete_file_list = 0,    
    }
    public DeleteFileListDao(Action<IList<DeleteResource>> callback)
        : base(callback, null)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.FileDelete; }
    }
   
    protected override IList<DeleteResource> GetResult(VFJsonDictionary result)
    {
        if (result == null||result.Count==0)
        {
            return null;
        }

        VFJsonDictionary fileListDic = null;
        try
        {
            fileListDic = result.GetJsonDic(JsonKey.delete_file_list);
        }
        catch
        {
            return null;
        }

        if (fileListDic == null || fileListDic.Count == 0)
        {
            return null;
        }

        //削除するリソース
        IList<DeleteResource> resList = new List<DeleteResource>();

        foreach (string key in fileListDic.SortedKeys)
        {
            VFJsonArray deleteFileList = fileListDic.GetJsonArray(key);
            for (int i = 0; i < deleteFileList.Count; i++)
            {
                // Each key is a number shared by every file name in its array. For example, {"3":
                // ["a.png", "b.png"]} adds two resources, each with 3. int.Parse throws on a key
                // that is not an integer.
                resList.Add(new DeleteResource(deleteFileList.GetString(i, string.Empty), int.Parse(key)));
            }
        }

        return resList;
    }
}

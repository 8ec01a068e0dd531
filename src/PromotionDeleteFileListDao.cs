/*
 * Gets the promotion files to delete from WebCgi.PromotionFileDelete and wraps each name from the
 * delete_file_list dictionary in a DeleteResource. A null or empty response gives null rather than
 * an empty list. So does a missing or empty delete_file_list.
 */
using System;
using System.Collections.Generic;

using LANNEZO.Core;

public class PromotionDeleteFileListDao : AbstractVFHttpConnectDicDao<IList<DeleteResource>> {
    public PromotionDeleteFileListDao(Action<IList<DeleteResource>> callback) : base(callback)
    {
    }
    
    protected override IVFCgi Cgi {
        get { return WebCgi.PromotionFileDelete; }
    }
    
    protected override IList<DeleteResource> GetResult (VFJsonDictionary result)
    {
        if (result == null || result.Count == 0) {
            return null;
        }
        
        VFJsonDictionary deletefileList = result.GetJsonDic(JsonKey.delete_file_list);
        
        if (deletefileList == null || deletefileList.Count == 0) {
            return null;
        }
        
        IList<DeleteResource> deleteResources = new List<DeleteResource>();
        // Values are read as strings in the order SortedKeys yields, and the keys themselves are
        // dropped.
        foreach (string key in deletefileList.SortedKeys) {
            deleteResources.Add ( new DeleteResource(deletefileList.GetString (key)));
        }
        return deleteResources;
    }
    
    private enum JsonKey {
        delete_file_list,
    }
}

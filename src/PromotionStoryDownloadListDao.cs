/*
 * Builds the promotion story download list from WebCgi.PromotionDownloadList. Each dictionary
 * under download_file becomes a DownloadResource with its own name and version. Unlike the delete
 * list, a null result or a missing download_file gives an empty list, never null.
 */
using System;
using System.Collections.Generic;

using LANNEZO.Core;

public class PromotionStoryDownloadListDao : AbstractVFHttpConnectDicDao<IList<DownloadResource>> {
    public PromotionStoryDownloadListDao(Action<IList<DownloadResource>> callback) : base(callback)
    {
    }
    
    protected override IVFCgi Cgi {
        get { return WebCgi.PromotionDownloadList; }
    }
    
    protected override IList<DownloadResource> GetResult (VFJsonDictionary result)
    {
        List<DownloadResource> downloadResources = new List<DownloadResource>();
        VFJsonDictionary manifest = result == null ? null : result.GetJsonDic(JsonKey.download_file);
        if (manifest == null) {
            return downloadResources;
        }
        
        // ダウンロードリソースリストを取り出す
        foreach (string key in manifest.Keys) {
            // This loop uses Keys, not SortedKeys, so the list follows the dictionary's own key
            // order. Entries for which GetJsonDic gives null are skipped.
            VFJsonDictionary resourceListSet = manifest.GetJsonDic(key);
            
            if (resourceListSet == null) {
                continue;
            }
            
            downloadResources.Add (
                CreateDownloadResource (resourceListSet)
            );
            
        }
        
        return downloadResources;
    }
    
    /// <summary>
    /// Every resource gets the persistent directory and SrcServer.Init. Only the file name and
    /// version vary between resources.
    /// </summary>
    private DownloadResource CreateDownloadResource(VFJsonDictionary json) {
        return new DownloadResource(
            json.GetString (JsonKey.file_name),
            VFDownloadDirectory.Persistent,
            SrcServer.Init,
            json.GetInt (JsonKey.file_version)
        );
    }
    
    private enum JsonKey {
        download_file,
        file_name,
        file_version,
    }
}

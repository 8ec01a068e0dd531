/*
 * Persists the error log as a JSON file through ErrorLog. Reading gives an empty dictionary when
 * the file is absent or unreadable. Writing a null or empty dictionary deletes the file.
 */
using System.IO;
using System.Text;
using UnityEngine;
using LANNEZO.Core;

public static class ExternalFileDataUtil {

    public static VFJsonDictionary ErrorLog {
        get { return ExternalFileDataUtil.GetJson(ResourceText.ErrorLog); }
        set { ExternalFileDataUtil.SetJson(ResourceText.ErrorLog, value); }
    }

    private static VFJsonDictionary GetJson(IVFResource jsonFile) {
        if (!jsonFile.IsExist) {
            return new VFJsonDictionary();
        }
        VFJsonDictionary json;
        try {
            json = new VFJsonDictionary(File.ReadAllText(jsonFile.PathWithExtention));
        }
        catch {
            // A file that cannot be read or parsed is deleted, so later reads start empty.
            jsonFile.Delete();
            json = new VFJsonDictionary();
        }
        return json;
    }

    private static void SetJson(IVFResource jsonFile, VFJsonDictionary dic) {
        if (dic == null || dic.Count == 0) {
            jsonFile.Delete();
            return;
        }

        try {
            File.WriteAllText(jsonFile.PathWithExtention, dic.Json, Encoding.UTF8);
        }
        catch {
            // After a failed write the file is deleted, so the next read returns an empty
            // dictionary.
            jsonFile.Delete();
        }
    }

}

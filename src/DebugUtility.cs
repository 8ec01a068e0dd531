/*
 * Copies a file, given its path, into the persistent download directory under its bare file name,
 * creating that directory if needed. Start first clears all PlayerPrefs. Copy returns the file
 * name on success and null on any failure.
 */
using System.IO;
using UnityEngine;
using LANNEZO.Core;

public static class DebugUtility {

    public static string Start(string path) {
        PlayerPrefs.DeleteAll();
        return DebugUtility.Copy(path);
    }

    public static string Copy(string path) {
        try {
            var fileInfo = new FileInfo(path);
            string fileName = Path.GetFileName(path);
            using (var fs = new BinaryReader(File.Open(path, FileMode.Open))) {
                byte[] contextBytes = fs.ReadBytes((int)fileInfo.Length);
                if (Save(fileName, contextBytes)) {
                    return fileName;
                }
            }
        }
        catch {
        }
        // Reached when the read, the save or anything else throws, since every exception is
        // swallowed.
        return null;
    }

    public static bool Save(string name, byte[] contextBytes) {
        FileStream fs = null;
        BinaryWriter w = null;
        try {
            // FileMode.Create overwrites any existing file of the same name.
            fs = File.Open(DebugUtility.GetPath(name), FileMode.Create);
            w = new BinaryWriter(fs);
            w.Write(contextBytes);
            return true;
        }
        catch {
            return false;
        }
        finally {
            // The writer is closed before the stream it wraps, and both are closed on success and
            // failure alike.
            if (w != null) {
                w.Close();
            }
            if (fs != null) {
                fs.Close();
            }
        }
    }

    public static string GetPath(string name) {
        string path = Path.Combine(VFDownloadDirectory.Persistent.Path, name);
        string directory = Path.GetDirectoryName(path);
        if (!Directory.Exists(directory)) {
            Directory.CreateDirectory(directory);
        }
        return path;
    }

}

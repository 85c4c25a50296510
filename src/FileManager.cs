/*
 * Builds paths inside the app's persistent data folder and writes bytes to them, replacing any
 * file already there.
 */
using System.IO;
using UnityEngine;

public class FileManager
{
    public string PathForFile(string filename)
    {
        return Path.Combine(Application.persistentDataPath, filename);
    }

    public void SaveNativeFile(byte[] bytes, string path)
    {
        File.WriteAllBytes(path, bytes);
    }
}

// Stand-in for GooglePlayDownloader (Google Play OBB downloader plug-in): the expansion folder is persistentDataPath/obb,
// and FetchOBB writes a blank main file there, named main.<version>.<package>.obb as Google names it.
using System.IO;
using UnityEngine;

public class GooglePlayDownloader
{
    // The stand-in install's version code (the first one an app has).
    public static int GETObbVersion { get { return 1; } }

    public static string GetExpansionFilePath()
    {
        return Path.Combine(Application.persistentDataPath, "obb");
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        string main = MainFile(expansionFilePath);
        return File.Exists(main) ? main : null;
    }

    public static void FetchOBB()
    {
        string folder = GetExpansionFilePath();
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(MainFile(folder), new byte[0]);
    }

    static string MainFile(string folder)
    {
        return Path.Combine(folder, "main." + GETObbVersion + "." + Application.bundleIdentifier + ".obb");
    }
}

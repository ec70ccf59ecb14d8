// Stand-in for Easy Save 2 (Moodkie): raw bytes written to and deleted from a local file path.
using System.IO;

public class ES2
{
    static string Local(string path) { return path.StartsWith("file://") ? path.Substring(7) : path; }

    public static void SaveRaw(byte[] bytes, string path)
    {
        string file = Local(path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, bytes);
    }

    public static void Delete(string path)
    {
        string file = Local(path);
        if (File.Exists(file)) File.Delete(file);
    }
}

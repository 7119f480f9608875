using System.IO;

public static class UtilFormat
{
    /// <summary>
    /// The whole text of the file at path.
    /// </summary>
    public static string LoadFileLikeString(string path)
    {
        return File.ReadAllText(path);
    }
}

using System;
using System.IO;
using System.Text;

public static class FileInOut
{
    public static string ReadFile(string path, bool isEncrypt)
    {
        if (!File.Exists(path))
        {
            return string.Empty;
        }

        string data = File.ReadAllText(path);

        return isEncrypt ? Encoding.UTF8.GetString(Convert.FromBase64String(data)) : data;
    }

    public static void WriteFile(string path, string data, bool isEncrypt)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        File.WriteAllText(path, isEncrypt ? Convert.ToBase64String(Encoding.UTF8.GetBytes(data)) : data);
    }
}

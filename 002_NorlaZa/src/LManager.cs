/*
 * Stores and reads the license text as a small file in a folder under the user's roaming
 * application data, created on demand. I/O errors show a message box and are never rethrown.
 */
using System;
using System.IO;
using DevComponents.DotNetBar;

public class LManager
{
    // Lấy đường dẫn file an toàn
    private static string GetFilePath(string file)
    {
        string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "MapInfo", "MapBasic");
        if (!Directory.Exists(path)) Directory.CreateDirectory(path);

        // The name is lower-cased, so names that differ only in case refer to the same file.
        return Path.Combine(path, file.ToLower());
    }

    // 1. Lưu license
    public void SaveLicense(string content, string file)
    {
        try
        {
            string path = GetFilePath(file);
            // A file marked Hidden or System cannot be overwritten by WriteAllText, so those flags
            // are cleared first and set again after writing.
            if (File.Exists(path)) File.SetAttributes(path, FileAttributes.Normal);
            File.WriteAllText(path, content);
            File.SetAttributes(path, FileAttributes.Hidden | FileAttributes.System);
        }
        catch (Exception ex) { 
            MessageBoxEx.Show("Lỗi ghi file: " + ex.Message,
                "Đăng ký sử dụng LanlaNex", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand); 
        }
    }
        
    // 2. Đọc Thông Tin License
    public string ReadLicense(string file)
    {
        try
        {
            string path = GetFilePath(file);
            // The text is trimmed. A missing file or a read error returns an empty string, so
            // callers cannot tell "no license" from a damaged file.
            if (File.Exists(path)) return File.ReadAllText(path).Trim();
        }
        catch (Exception ex) {
            MessageBoxEx.Show("File lỗi hoặc bị can thiệp: " + ex.Message,
                "Đăng ký sử dụng LanlaNex", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand); }

        return string.Empty;
    }
}

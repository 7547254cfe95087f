/*
 * Turns a string into a fixed-length, URL- and key-friendly ID by hashing its UTF-8 bytes with
 * SHA-256 and encoding the 32 bytes as Base64 with '+' and '/' swapped for '-' and '_'.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public static class SecureHasher
{
    public static string ToFullHash(string input)
    {
        // Null or empty input returns empty instead of hashing.
        if (string.IsNullOrEmpty(input)) return string.Empty;

        using (SHA256 sha256 = SHA256.Create())
        {
            // 1. Băm dữ liệu vào mảng byte
            byte[] hashBytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(input));

            // 2. Chuyển mảng byte thành chuỗi Base64 (dễ đọc hơn Hex)
            string base64Hash = Convert.ToBase64String(hashBytes);

            // 3. Làm sạch ký tự: Thay thế '+' và '/' để an toàn cho Dictionary và URL
            return base64Hash.Replace("+", "-").Replace("/", "_");
        }
    }
}

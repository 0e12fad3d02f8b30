using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The program's string cipher for the application server: AES-256-CBC over the UTF-8 text, with the
/// key the SHA-256 hash of keySource and a zero IV as in AesCipher; the cipher text is Base64.
/// </summary>
internal static class Cipher
{
    /// <summary>
    /// Encrypts value with a key made from keySource.
    /// </summary>
    public static string Encrypt(string value, string keySource)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(value);
        return Convert.ToBase64String(Transform(bytes, keySource, true));
    }

    /// <summary>
    /// Undoes Encrypt with the same keySource; a wrong key or damaged text throws.
    /// </summary>
    public static string Decrypt(string value, string keySource)
    {
        byte[] bytes = Convert.FromBase64String(value);
        return Encoding.UTF8.GetString(Transform(bytes, keySource, false));
    }

    private static byte[] Transform(byte[] bytes, string keySource, bool encrypt)
    {
        using (SHA256 sha = SHA256.Create())
        using (Aes aes = Aes.Create())
        {
            aes.Mode = CipherMode.CBC;
            aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(keySource));
            aes.IV = new byte[16];
            using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
            {
                return transform.TransformFinalBlock(bytes, 0, bytes.Length);
            }
        }
    }
}

/*
 * Encrypts and decrypts strings with AES in CBC mode and returns the ciphertext as Base64. Both
 * public methods derive the same 32-byte key by hashing the stored passphrase with SHA-256, and
 * both use the same fixed 16-byte IV. As a result, only text produced by Encrypt round-trips
 * through Decrypt.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

internal static class AesCipher
{
    private static string passphrase = StringTable.Get(1764340666);
    public static string Encrypt(string toEncrypt)
    {
        using SHA256 sha = SHA256.Create();
        // ASCII encoding turns each non-ASCII passphrase character into '?'. The 32-byte SHA-256
        // digest makes this an AES-256 key.
        byte[] key = sha.ComputeHash(Encoding.ASCII.GetBytes(passphrase));
        byte[] iv = new byte[16];

        return Encrypt(toEncrypt, key, iv);
    }

    public static string Decrypt(string toDecrypt)
    {
        using SHA256 sha = SHA256.Create();
        byte[] key = sha.ComputeHash(Encoding.ASCII.GetBytes(passphrase));
        byte[] iv = new byte[16];

        return Decrypt(toDecrypt, key, iv);
    }

    private static string Encrypt(string toEncrypt, byte[] key, byte[] ivValue)
    {
        using Aes aes = Aes.Create();
        aes.Mode = CipherMode.CBC;
        aes.Key = key;
        aes.IV = ivValue;

        MemoryStream memoryStream = new MemoryStream();
        using ICryptoTransform encryptor = aes.CreateEncryptor();
        
        CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

        byte[] bytes;

        bytes = Encoding.UTF8.GetBytes(toEncrypt);

        cryptoStream.Write(bytes, 0, bytes.Length);

        // Writes the final padded block; without this call, ToArray would miss the last block. The
        // default PKCS7 padding rounds up to whole 16-byte blocks: 5 UTF-8 bytes give 16 cipher
        // bytes and 24 Base64 characters, while 16 bytes give 32 cipher bytes.
        cryptoStream.FlushFinalBlock();

        byte[] encryptedBytes = memoryStream.ToArray();

        memoryStream.Close();

        cryptoStream.Close();

        return Convert.ToBase64String(encryptedBytes, 0, encryptedBytes.Length);
    }
    
    private static string Decrypt(string toDecrypt, byte[] key, byte[] ivValue)
    {
        using Aes aes = Aes.Create();
        aes.Mode = CipherMode.CBC;
        aes.Key = key;
        aes.IV = ivValue;

        MemoryStream memoryStream = new MemoryStream();
        using ICryptoTransform decryptor = aes.CreateDecryptor();
        CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write);

        string returnValue = string.Empty;

        try
        {
            // Malformed Base64 throws FormatException here. A wrong key or damaged data usually
            // fails the padding check in FlushFinalBlock with CryptographicException. Both
            // exceptions propagate after the finally block closes the streams.
            byte[] bytes = Convert.FromBase64String(toDecrypt);

            cryptoStream.Write(bytes, 0, bytes.Length);
            cryptoStream.FlushFinalBlock();
                byte[] decryptedBytes = memoryStream.ToArray();
                returnValue = Encoding.UTF8.GetString(decryptedBytes, 0, decryptedBytes.Length);
        }
        finally
        {
            memoryStream.Close();
            cryptoStream.Close();
        }

        return returnValue;
    }
}

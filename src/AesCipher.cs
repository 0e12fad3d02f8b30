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
        byte[] keyVe = sha.ComputeHash(Encoding.ASCII.GetBytes(passphrase));
        byte[] IVva = new byte[16];

        return Encrypt(toEncrypt, keyVe, IVva);
    }

    public static string Decrypt(string toDecrypt)
    {
        using SHA256 sha = SHA256.Create();
        byte[] keyVe = sha.ComputeHash(Encoding.ASCII.GetBytes(passphrase));
        byte[] IVva = new byte[16];

        return Decrypt(toDecrypt, keyVe, IVva);
    }

    private static string Encrypt(string toEncrypt, byte[] key, byte[] ivValue)
    {
        using Aes aes = Aes.Create();
        aes.Mode = CipherMode.CBC;
        aes.Key = key;
        aes.IV = ivValue;

        MemoryStream memoryStream = new MemoryStream();
        using ICryptoTransform encryptor = aes.CreateEncryptor();
        
        CryptoStream cryptoStreamVal = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

        byte[] bytes;

        bytes = Encoding.UTF8.GetBytes(toEncrypt);

        cryptoStreamVal.Write(bytes, 0, bytes.Length);

        cryptoStreamVal.FlushFinalBlock();

        byte[] toEncryptArray = memoryStream.ToArray();

        memoryStream.Close();

        cryptoStreamVal.Close();

        string returnValue = Convert.ToBase64String(toEncryptArray, 0, toEncryptArray.Length);

        return returnValue;
    }
    
    private static string Decrypt(string toDecrypt, byte[] key, byte[] ivValue)
    {
        using Aes aes = Aes.Create();
        aes.Mode = CipherMode.CBC;
        aes.Key = key;
        aes.IV = ivValue;

        MemoryStream memoryStream = new MemoryStream();
        using ICryptoTransform decryptor = aes.CreateDecryptor();
        CryptoStream cryptoStreamVal = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write);

        string returnValue = string.Empty;

        try
        {
            byte[] bytes = Convert.FromBase64String(toDecrypt);

            cryptoStreamVal.Write(bytes, 0, bytes.Length);
            cryptoStreamVal.FlushFinalBlock();
                byte[] toEncryptArray = memoryStream.ToArray();
                returnValue = Encoding.UTF8.GetString(toEncryptArray, 0, toEncryptArray.Length);
        }
        finally
        {
            memoryStream.Close();
            cryptoStreamVal.Close();
        }

        return returnValue;
    }
}

using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Implementuje bezpečností funkce aplikace.
/// </summary>
internal sealed class SecureStorage
{
    /// <summary>
    /// Klíč pro šifrování lokálních parametrů.
    /// </summary>
    private static string encryptionKey = StringTable.iv(1764320465);
   
    /// <summary>
    /// Převede šifrovaný řetězec do podoby v jaké byl před zašifrováním.
    /// </summary>
    /// <param name="value">Šifrovaný řetězec.</param>
    /// <param name="resultValue">Nešifrovaný řetězec.</param>
    /// <returns>True, řetězec se podařilo převést.</returns>
    public static bool TryDecrypt(string value, out string resultValue)
    {
        var isConverted = false;
        resultValue = null;

        byte[] toDecryptByte = null;
        try
        {
            // A bad Base64 string, a wrong key or bad padding all end in the catch, returning
            // false with resultValue null.
            toDecryptByte = Convert.FromBase64String(value);

            using var md5 = new MD5CryptoServiceProvider();
            // MD5 yields 16 bytes, which is a valid TripleDES key length. Both methods derive the
            // key the same way, so changing encryptionKey makes every saved file unreadable.
            var key = md5.ComputeHash(Encoding.UTF8.GetBytes(encryptionKey));

            using var tripleDesCryptoService = new TripleDESCryptoServiceProvider();
            tripleDesCryptoService.Key = key;
            // ECB uses no IV, so the ciphertext alone is enough to decrypt. Mode and padding must
            // match TryEncrypt.
            tripleDesCryptoService.Mode = CipherMode.ECB;
            using var decryptor = tripleDesCryptoService.CreateDecryptor();
            var decryptedData = decryptor.TransformFinalBlock(toDecryptByte, 0, toDecryptByte.Length);
            resultValue = Encoding.UTF8.GetString(decryptedData);

            isConverted = true;
        }
        catch (Exception ex)
        {
            _ = ex.Message;
        }

        return isConverted;
    }

    /// <summary>
    /// Provede šifrování zdrojového řetězce.
    /// </summary>
    /// <param name="value">Nešifrovaný řetězec.</param>
    /// <param name="resultValue">Šifrovaný řetězec.</param>
    /// <returns>True, řetězec se podařilo převést.</returns>
    public static bool TryEncrypt(string value, out string resultValue)
    {
        var isConverted = false;
        resultValue = null;

        byte[] toEncryptByte = null;
        try
        {
            // A null value throws here and is reported as false.
            toEncryptByte = Encoding.UTF8.GetBytes(value);

            using var md5 = new MD5CryptoServiceProvider();
            var key = md5.ComputeHash(Encoding.UTF8.GetBytes(encryptionKey));
            
            using var tripleDesCryptoService = new TripleDESCryptoServiceProvider();
            tripleDesCryptoService.Key = key;
            tripleDesCryptoService.Mode = CipherMode.ECB;
            using var encryptor = tripleDesCryptoService.CreateEncryptor();
            resultValue = Convert.ToBase64String(
                encryptor.TransformFinalBlock(toEncryptByte, 0, toEncryptByte.Length));

            isConverted = true;
        }
        catch (Exception ex)
        {
            _ = ex.Message;
        }

        return isConverted;
    }

    /// <summary>
    /// Provede šifrování zdrojového řetězce a uložení do souboru.
    /// </summary>
    /// <param name="filePath">Jméno souboru.</param>
    /// <param name="value">Nešifrovaný řetězec.</param>
    /// <returns>True, řetězec se podařilo převést.</returns>
    public static bool SaveEncryptedFile(string filePath, string value)
    {
        var resultOk = false;
        var enc = Encoding.UTF8;
        FileStream fs = null;
        try
        {
            // FileMode.Create truncates an existing file before encryption is tried. If encryption
            // fails, the file is left empty and false is returned.
            fs = new FileStream(filePath, FileMode.Create);
            TextWriter tw = new StreamWriter(fs, enc);
            if (TryEncrypt(value, out var encValue))
            {
                // WriteLine adds a line break. Convert.FromBase64String ignores whitespace, so the
                // loaded text still decodes.
                tw.WriteLine(encValue);
                resultOk = true;
            }

            // Closing the writer flushes it and also closes fs, so the second Close has no further
            // effect.
            tw.Close();
            fs.Close();
        }
        catch
        {
            resultOk = false;
            fs?.Close();
        }

        return resultOk;
    }



    /// <summary>
    /// Načte ze souboru zašifrovaný text a dešifruje jej.
    /// </summary>
    /// <param name="filePath">Jméno souboru ze kterého se načítá zašifrovaný text.</param>
    /// <param name="resultValue">Dešifrovaný text zdrojového souboru.</param>
    /// <returns>True, dešifrování v pořádku proběhlo.</returns>
    public static bool TryLoadEncryptedFile(string filePath, out string resultValue)
    {
        var resultOk = false;
        // resultValue stays empty if the file cannot be opened, but becomes null if decryption
        // fails.
        resultValue = string.Empty;

        Stream fs = null;
        var enc = Encoding.UTF8;
        try
        {
            // A missing or unreadable file throws here and ends as false.
            fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            TextReader tr = new StreamReader(fs, enc);
            var encryptedValue = tr.ReadToEnd();
            fs.Close();

            resultOk = TryDecrypt(encryptedValue, out resultValue);
        }
        catch
        {
            fs?.Close();
        }

        return resultOk;
    }



}
